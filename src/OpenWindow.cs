/*
 * After 180 seconds the window swaps from closed to opened. While it stays in a WINDOW trigger, it
 * shows the escape text, hides the closed window and loads GAME OVER two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;
using TMPro;

public class OpenWindow : MonoBehaviour
{
    [SerializeField] private GameObject windowOpened;
    [SerializeField] private GameObject windowClosed;
    [SerializeField] private GameObject windowText;
    [SerializeField] private TextMeshProUGUI textEnd;

    void FixedUpdate()
    {
        // A new delayed coroutine starts on every physics step, and each one makes the same swap
        // after its own 180 seconds.
        StartCoroutine(OpenWindowLater());
    }

    IEnumerator OpenWindowLater()
    {
        yield return new WaitForSeconds(180);
        windowOpened.SetActive(true);
        windowClosed.SetActive(false);
    }

    IEnumerator LeaveGame()
    {
        yield return new WaitForSeconds(2);
        SceneManager.LoadScene("GAME OVER");
    }
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "WINDOW")
        {
            windowText.SetActive(true);
            textEnd.text = "YOU HAVE ESCAPED";
            windowClosed.SetActive(false);
            StartCoroutine(LeaveGame());
        }
    }
}
