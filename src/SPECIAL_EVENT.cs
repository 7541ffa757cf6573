/// <summary>
/// Reskin event a ReskinSpecialEventParams asset belongs to.
/// </summary>
public enum SPECIAL_EVENT
{
    NONE,
    XMAS_EVENT,
    SPRING_EVENT
}
