// Stand-in for Unity's UnityEngine.AudioSource (engine runtime replacement, not the real engine): play state only, nothing is heard.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        [SerializeField] private AudioClip _clip;
        [SerializeField] private float _volume = 1f;
        [SerializeField] private bool _mute;
        [SerializeField] private bool _loop;
        [System.NonSerialized] private bool _playing;
        [System.NonSerialized] private float _playStart;

        public AudioClip clip
        {
            get { return _clip; }
            set { _clip = value; }
        }

        public float volume
        {
            get { return _volume; }
            set { _volume = Mathf.Clamp01(value); }
        }

        public bool mute
        {
            get { return _mute; }
            set { _mute = value; }
        }

        public bool loop
        {
            get { return _loop; }
            set { _loop = value; }
        }

        // Audio runs on unscaled time; a non-looping clip stops after its length.
        public bool isPlaying
        {
            get { return _playing && _clip != null && (_loop || Time.unscaledTime - _playStart < _clip.length); }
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

        public void PlayOneShot(AudioClip clip)
        {
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
        }
    }
}
