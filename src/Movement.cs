/*
 * Moves the object at a fixed speed toward the world point of the last left click. Touching a
 * collider resets the target to the current position, so the object stops there. Entering a WINDOW
 * trigger hides fliar, shows the escape text, swaps the window objects and loads GAME OVER.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;
using TMPro;

public class Movement : MonoBehaviour
{
    [SerializeField] private float speed;
    [SerializeField] private GameObject windowClosed;
    [SerializeField] private GameObject windowOpened;
    [SerializeField] private GameObject windowText;
    [SerializeField] private TextMeshProUGUI textEnd;
    [SerializeField] private GameObject fliar;

    private Vector3 target;

    private void Start()
    {
        target = transform.position;
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            target = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Keeping the object's own z stops the converted point's camera depth from pulling it
            // along z.
            target.z = transform.position.z;
        }

        // MoveTowards never overshoots, so the object halts exactly on the target; speed is in
        // units per second through deltaTime.
        transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
    }

    private void OnCollisionStay2D(Collision2D collision)
    {
        // While in contact the target keeps being reset, so a click toward the obstacle gives only
        // frame-long moves.
        target = transform.position;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "WINDOW")
        {
            fliar.SetActive(false);
            windowText.SetActive(true);
            textEnd.text = "YOU HAVE ESCAPED";
            windowClosed.SetActive(false);
            windowOpened.SetActive(true);
            StartCoroutine(LeaveGame());
        }
    }

    IEnumerator LeaveGame()
    {
        yield return new WaitForSeconds(0);
        SceneManager.LoadScene("GAME OVER");
    }
}
