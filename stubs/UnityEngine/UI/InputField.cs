// Stand-in for Unity's UnityEngine.UI.InputField (engine runtime replacement, not the real engine).
namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        [SerializeField] private string _text = "";

        public string text
        {
            get { return _text; }
            set { _text = value ?? ""; }
        }
    }
}
