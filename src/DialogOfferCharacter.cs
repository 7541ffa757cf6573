/// <summary>
/// Dialog panel offering a character for sale.
/// </summary>
public class DialogOfferCharacter : DialogInterface
{
    public int _indexChar;
    public int _skin;

    public void InitDialog(int indexChar, int skin)
    {
        _indexChar = indexChar;
        _skin = skin;
    }
}
