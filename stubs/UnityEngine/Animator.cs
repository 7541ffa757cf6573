// Stand-in for Unity's UnityEngine.Animator (engine runtime replacement, not the real engine): animates nothing.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public float speed { get; set; } = 1f;
    }
}
