using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseInnit : MonoBehaviour
{
   public void Pause()
   {
        // A zero time scale halts scaled time, freezing movement and any WaitForSeconds timers.
        Time.timeScale = 0;
   }

    public void Resume()
    {
        Time.timeScale = 1;
    }

    /// <summary>
    /// Restores normal time, so the home screen does not start frozen, then loads it.
    /// </summary>
    public void Home()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene("START");
    }
}
