namespace Pine.Util
{
    /// <summary>
    /// Small math helpers shared by the HUD and the pickups.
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
    }
}
