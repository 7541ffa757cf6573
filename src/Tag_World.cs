using UnityEngine;

/// <summary>
/// World page of the character shop: shows the world being played.
/// </summary>
public class Tag_World : MonoBehaviour
{
    public void Load()
    {
        HudWorld.Instance.LoadWorldInfo(SaveGame._this.dataSaveDetail._currentWorld);
    }
}
