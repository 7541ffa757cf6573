/// <summary>
/// Dialog panel asking to change the difficulty mode.
/// </summary>
public class DialogChangeMode : DialogInterface
{
    public void ChangeDifficult()
    {
    }
}
