// Plain stand-in for Unity's event system: the host calls the handlers as it would.
namespace UnityEngine.EventSystems;

public class PointerEventData
{
}

public interface IPointerEnterHandler
{
    void OnPointerEnter(PointerEventData eventData);
}

public interface IPointerExitHandler
{
    void OnPointerExit(PointerEventData eventData);
}
