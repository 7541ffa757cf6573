/// <summary>
/// Dialog panel choosing the boosts for the next run.
/// </summary>
public class DialogSellectRun : DialogInterface
{
    public void Init()
    {
    }
}
