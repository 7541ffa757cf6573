/// <summary>
/// Dialog panel asking to change the difficulty mode. Nothing in the save holds a difficulty, so the panel
/// shows only the text InitDialog gives it.
/// </summary>
public class DialogChangeMode : DialogInterface
{
    public void ChangeDifficult()
    {
    }
}
