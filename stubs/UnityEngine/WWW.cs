// Stand-in for Unity's UnityEngine.WWW (no network here: done at once, with no data).
using System;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        /// <summary>
        /// The url is ignored, unlike Unity's WWW, which starts fetching it here.
        /// </summary>
        public WWW(string url)
        {
        }

        public bool isDone { get { return true; } }

        public int bytesDownloaded { get { return 0; } }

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

        public void Dispose()
        {
        }
    }
}
