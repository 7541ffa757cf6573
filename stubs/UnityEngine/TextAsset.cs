// Stand-in for Unity's UnityEngine.TextAsset (a .json/.txt file under Resources).
namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly string _text;

        public TextAsset() : this("") { }

        public TextAsset(string text) { _text = text ?? ""; }

        public string text { get { return _text; } }

        public override string ToString() { return _text; }
    }
}
