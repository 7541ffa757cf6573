// Stand-in for I2 Localization's namespace I2.Loc (only imported by the game, so an empty marker).
namespace I2.Loc
{
    internal static class LocalizationMarker
    {
    }
}
