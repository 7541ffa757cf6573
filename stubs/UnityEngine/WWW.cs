// Stand-in for Unity's UnityEngine.WWW (no network here: done at once, with an error and no data).
using System;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        public WWW(string url)
        {
            this.url = url;
            error = "Cannot connect to destination host";
        }

        public string url { get; private set; }

        public string error { get; private set; }

        public bool isDone { get { return true; } }

        public float progress { get { return 1f; } }

        public int bytesDownloaded { get { return 0; } }

        public byte[] bytes { get { return new byte[0]; } }

        public string text { get { return ""; } }

        public Texture2D texture
        {
            get
            {
                Texture2D t = (Texture2D)Activator.CreateInstance(typeof(Texture2D));
                t.name = "WWW texture";
                return t;
            }
        }

        public override bool keepWaiting { get { return false; } }

        public void Dispose() { }
    }
}
