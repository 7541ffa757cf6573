// Stand-in for Unity's UnityEngine.ParticleSystem (engine runtime replacement, not the real engine): play state and time only, no particles.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        [SerializeField] private float _duration = 5f;
        [SerializeField] private bool _loop = true;
        [System.NonSerialized] private bool _playing;
        [System.NonSerialized] private float _playStart;

        public float duration
        {
            get { return _duration; }
        }

        public bool isPlaying
        {
            get { return _playing && (_loop || Time.time - _playStart < _duration); }
        }

        // Seconds into the current cycle, on scaled time.
        public float time
        {
            get
            {
                if (!_playing)
                    return 0f;
                float t = Time.time - _playStart;
                return _loop ? t % _duration : Mathf.Min(t, _duration);
            }
            set { _playStart = Time.time - value; }
        }

        public void Play()
        {
            if (isPlaying)
                return;
            _playing = true;
            _playStart = Time.time;
        }
    }
}
