/// <summary>
/// Stage of the rating dialog.
/// </summary>
public enum RattingState
{
    NONE,
    STAR,
    REVIEW,
    THANKS
}
