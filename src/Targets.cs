/*
 * Reacts to triggers on this object. A DEATH trigger shows death text, raises gravity, drops the
 * box collider and loads GAME OVER after two seconds. A WINDOW trigger shows escape text, swaps
 * the window objects and loads GAME OVER after one second. Staying on FRUITS swaps the fruit
 * objects and opens the window after 1.5 seconds.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Targets : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI statetext;
    [SerializeField] private GameObject textinnit;
    [SerializeField] private GameObject[] deadfruits;
    [SerializeField] private GameObject openWindow;
    [SerializeField] private GameObject closeWindow;
    [SerializeField] private GameObject fliar;
    [SerializeField] private GameObject windowClosed;
    [SerializeField] private GameObject windowOpened;
    [SerializeField] private GameObject windowText;
    [SerializeField] private TextMeshProUGUI textEnd;


    private Rigidbody2D rb;
    private BoxCollider2D box;

    private void Awake()
    {
        // Both components must sit on this object; the death branch uses them.
        rb = GetComponent<Rigidbody2D>();
        box = GetComponent<BoxCollider2D>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    { 
        //if flor is on death floor flor will die
        if (collision.gameObject.tag == "DEATH")
        {
            textinnit.SetActive(true);
            statetext.text = "YOU ARE DEAD";
            rb.gravityScale = 3;
            // With the collider off, the body falls freely under the tripled gravity until the
            // scene changes.
            box.enabled = false;
            StartCoroutine(DeathIsHere());
        }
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

    private void OnTriggerStay2D(Collider2D collision)
    {
        //if flor is one fruits they will rot
        if(collision.gameObject.tag == "FRUITS")
        {
            // A new delayed swap starts on each stay step, and the later ones repeat the same
            // state changes.
            StartCoroutine(Rotten());
        }
    }

    IEnumerator LeaveGame()
    {
        yield return new WaitForSeconds(1);
        SceneManager.LoadScene("GAME OVER");
    }

    IEnumerator DeathIsHere()
    {
        yield return new WaitForSeconds(2);
        SceneManager.LoadScene("GAME OVER");

    }

    IEnumerator Rotten()
    {
        yield return new WaitForSeconds(1.5f);
        // deadfruits needs at least two entries: index 0 is hidden and index 1 is shown.
        deadfruits[0].SetActive(false);
        deadfruits[1].SetActive(true);
        openWindow.SetActive(true);
        closeWindow.SetActive(false);
    }
}
