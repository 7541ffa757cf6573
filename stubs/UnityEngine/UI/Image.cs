// Stand-in for Unity's UnityEngine.UI.Image (engine runtime replacement, not the real engine).
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        [SerializeField] private Sprite _sprite;
        [SerializeField] private bool _preserveAspect;

        public Sprite sprite
        {
            get { return _sprite; }
            set { _sprite = value; }
        }

        public bool preserveAspect
        {
            get { return _preserveAspect; }
            set { _preserveAspect = value; }
        }

        // Sizes the RectTransform to the sprite's pixel rect.
        public override void SetNativeSize()
        {
            RectTransform rectTransform = transform as RectTransform;
            if (_sprite == null || rectTransform == null)
                return;
            rectTransform.sizeDelta = new Vector2(_sprite.rect.width, _sprite.rect.height);
        }
    }
}
