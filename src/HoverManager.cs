/*
 * Shows one tooltip window through two static events that other scripts raise. Handlers attach
 * only while this component is enabled, and the window starts hidden.
 */
using TMPro;
using UnityEngine;

public class HoverManager : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI tipText;
    [SerializeField] private RectTransform tipWindow;

    /// <summary>
    /// Stays null until an enabled HoverManager subscribes ShowTip.
    /// </summary>
    public static System.Action<string, Vector2> OnMouseHover;
    public static System.Action OnMouseLoseHover;

    private void OnEnable()
    {
        OnMouseHover += ShowTip;
        OnMouseLoseHover += HideTip;
    }

    private void OnDisable()
    {
        OnMouseHover -= ShowTip;
        OnMouseLoseHover -= HideTip;
    }

    private void Start()
    {
        HideTip();
    }

    private void ShowTip(string tip, Vector2 mousePos)
    {
        tipText.text = tip;
        // Width is capped at 200, so a preferred width of 350 gives 200 and 120 stays 120; height
        // follows the text.
        tipWindow.sizeDelta = new Vector2(tipText.preferredWidth > 200 ? 200 : tipText.preferredWidth, tipText.preferredHeight);

        // Places the tip at the pointer.
        tipWindow.position = mousePos;
        tipWindow.gameObject.SetActive(true);
    }

    private void HideTip()
    {
        tipText.text = default;
        tipWindow.gameObject.SetActive(false);
    }
}
