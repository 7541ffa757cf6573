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
    }
}
