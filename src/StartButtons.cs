/*
 * Button handlers that load the GAME or START scene by name, or quit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartButtons : MonoBehaviour
{
   public void StartGame()
   {
        SceneManager.LoadScene("GAME");
   }

   public void LeavingGame()
   {
        // Quit does nothing in the Editor, so only the log shows there.
        Application.Quit();
        Debug.Log("i work trust");
   }

   public void HomeScreen()
   {
        SceneManager.LoadScene("START");
   }

    public void RestartGame()
    {
        SceneManager.LoadScene("GAME");
    }
}
