// Stand-in for Unity's UnityEngine.AudioClip (engine runtime replacement, not the real engine): a name and a length, no samples.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }
}
