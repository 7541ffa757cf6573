using UnityEngine;

/// <summary>
/// Upgrade screen; page 0 is the first page, the back key returns there before closing.
/// </summary>
public class HudUpgrade : BaseHUDScreen
{
    private int _currentPage;

    public override void InitIn()
    {
        _currentPage = 0;
    }

    public override void InitOut()
    {
    }

    public int getCurrentPage()
    {
        return _currentPage;
    }

    public void SwitchPage(int page)
    {
        _currentPage = page;
    }
}
