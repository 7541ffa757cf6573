namespace Pine.Util
{
    /// <summary>
    /// Small math and text helpers shared by the HUD and the pickups.
    /// </summary>
    public static class StaticFunction
    {
        public static float GetValueColor(int value)
        {
            return value / 255f;
        }

        public static float EaseInQuad(float start, float end, float t)
        {
            return start + (end - start) * t * t;
        }

        /// <summary>A countdown as hours:minutes:seconds, the hours counted in total.</summary>
        public static string FormatTime(System.TimeSpan time)
        {
            return string.Format("{0:D2}:{1:D2}:{2:D2}", (int)time.TotalHours, time.Minutes, time.Seconds);
        }

        /// <summary>Shows the object at index and hides the others (the pages of a screen).</summary>
        public static void ShowOnly(UnityEngine.GameObject[] objects, int index)
        {
            for (int i = 0; i < objects.Length; i++)
            {
                objects[i].SetActive(i == index);
            }
        }

        /// <summary>FormatTime of a time left, 00:00:00 once it has run out.</summary>
        public static string FormatTimeLeft(System.TimeSpan time)
        {
            return FormatTime(time.TotalSeconds < 0 ? System.TimeSpan.Zero : time);
        }
    }
}
