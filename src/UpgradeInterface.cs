using UnityEngine;

/// <summary>
/// Shop item of an upgradable power-up; _lvlUpgrade is the next level on sale.
/// </summary>
public class UpgradeInterface : MonoBehaviour
{
    public SaveGame.PowerUp.enumPowerUp _type;
    public int _lvlUpgrade;

    void Start()
    {
        LoadPower();
    }

    public void LoadPower()
    {
        _lvlUpgrade = SaveGame._this.dataSaveDetail._listPowerUp[(int)_type]._level + 1;
    }
}
