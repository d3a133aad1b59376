/*
 * Destroys the how-to-play object when NoTips is called, so it cannot be shown again.
 */
using UnityEngine;

public class ResetPosition : MonoBehaviour
{
    [SerializeField] private GameObject howtoPlay;
    
    public void NoTips()
   {
        Destroy(howtoPlay);
   }

}
