/*
 * Shows this object's tip after the pointer rests on it for 0.2 seconds. Leaving cancels the
 * pending timer and hides the tip.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

public class HoverTip : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    [SerializeField] private string tipToShow;
    private float timeToWait = 0.2f;

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Stopping first keeps a quick re-entry from running two timers.
        StopAllCoroutines();
        StartCoroutine(StartTimer());
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        StopAllCoroutines();
        HoverManager.OnMouseLoseHover();
    }

    private void ShowMessage()
    {
        HoverManager.OnMouseHover(tipToShow, Input.mousePosition);
    }

    private IEnumerator StartTimer()
    {
        yield return new WaitForSeconds(timeToWait);
        ShowMessage();
    }

}
