// Replacements for the Unity UI Extensions classes Gradient, TextPic and VRInputModule, written from their callers.
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.UI.Extensions
{
    /// <summary> Keeps the two colours; colouring the mesh is the renderer's work and is not rebuilt. </summary>
    public class Gradient : BaseMeshEffect
    {
        public Color vertex1 = Color.white;
        public Color vertex2 = Color.white;
    }

    /// <summary> Finding the clicked link needs the text renderer: the host raises onHrefClick with the link's name. </summary>
    public class TextPic : Text
    {
        public class HrefClickEvent : UnityEvent<string> { }

        public HrefClickEvent onHrefClick = new HrefClickEvent();
    }

    /// <summary> Sends the cursor's pointer events to the handlers on the touched object. </summary>
    public static class VRInputModule
    {
        public static Vector3 cursorPosition;

        public static void PointerEnter(GameObject obj)
        {
            foreach (var handler in obj.GetComponents<IPointerEnterHandler>())
                handler.OnPointerEnter(new PointerEventData());
        }

        public static void PointerExit(GameObject obj)
        {
            foreach (var handler in obj.GetComponents<IPointerExitHandler>())
                handler.OnPointerExit(new PointerEventData());
        }

        public static void PointerSubmit(GameObject obj)
        {
            foreach (var handler in obj.GetComponents<ISubmitHandler>())
                handler.OnSubmit(new BaseEventData());
        }
    }
}
