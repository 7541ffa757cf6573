// Stand-in for Unity's UnityEngine.QualitySettings (only the current level).
namespace UnityEngine
{
    public static class QualitySettings
    {
        internal const int DefaultLevel = 2;
        internal static int _level = DefaultLevel;

        public static int GetQualityLevel() { return _level; }

        /// <summary>
        /// Unlike Unity, this applies no settings and ignores applyExpensiveChanges.
        /// </summary>
        public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) { _level = Mathf.Clamp(index, 0, 5); }
    }
}
