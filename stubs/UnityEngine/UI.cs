// Stand-in for Unity's UI components; drawing them is the renderer's work and is not rebuilt.
namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform => (RectTransform)transform;
        public void SetAllDirty() { }
    }

    public class Image : Graphic
    {
        public Sprite sprite;

        /// <summary> The size becomes the sprite's. </summary>
        public void SetNativeSize() => rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
    }

    public class Text : Graphic
    {
        public string text;
    }

    public class BaseMeshEffect : MonoBehaviour { }
    public class VerticalLayoutGroup : MonoBehaviour { }
    public class ContentSizeFitter : MonoBehaviour { }
    public class ToggleGroup : MonoBehaviour { }
}
