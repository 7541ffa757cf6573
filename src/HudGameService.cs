using UnityEngine;

/// <summary>
/// Game service screen (leaderboards and achievements).
/// </summary>
public class HudGameService : BaseHUDScreen
{
    public override void InitIn()
    {
    }

    public void OnButtonTapOut()
    {
    }
}
