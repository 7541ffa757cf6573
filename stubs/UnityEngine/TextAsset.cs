// Stand-in for Unity's UnityEngine.TextAsset (a .json/.txt file under Resources).
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly string _text;

        public TextAsset() : this("") { }

        public TextAsset(string text) { _text = text ?? ""; }

        public string text { get { return _text; } }

        public byte[] bytes { get { return Encoding.UTF8.GetBytes(_text); } }

        public override string ToString() { return _text; }
    }
}
