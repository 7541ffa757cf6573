// Stand-in for Unity's UnityEngine.AudioSource (engine runtime replacement, not the real engine): play state only, nothing is heard.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        [SerializeField] private AudioClip _clip;
        [SerializeField] private bool _mute;
        [System.NonSerialized] private bool _playing;
        [System.NonSerialized] private float _playStart;

        public bool mute
        {
            get { return _mute; }
            set { _mute = value; }
        }

        public void Play()
        {
            _playing = _clip != null;
            _playStart = Time.unscaledTime;
        }

        public void Stop()
        {
            _playing = false;
        }
    }
}
