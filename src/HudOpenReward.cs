using UnityEngine;

/// <summary>
/// Pop-up that opens a reward chest of the given kind.
/// </summary>
public class HudOpenReward : MonoBehaviour
{
    public HudController.TypeOpenChest _type;

    public void Init(HudController.TypeOpenChest type)
    {
        _type = type;
    }

    public void CompleteViewAds()
    {
    }

    public void CancelViewAds()
    {
    }
}
