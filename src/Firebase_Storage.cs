using UnityEngine;

/// <summary>
/// The game's Firebase storage access: the cloud copy of the save game.
/// </summary>
public class Firebase_Storage : MonoBehaviour
{
    public static Firebase_Storage Instance;

    [HideInInspector]
    public SaveGame.SynResult resultSyn = SaveGame.SynResult.NotSupport;
    [HideInInspector]
    public bool _syncComplete;

    void Awake()
    {
        Instance = this;
        resultSyn = SaveGame.SynResult.NotSupport;
        _syncComplete = false;
    }

    public void CreateReference()
    {
    }

    public void SyncDataSave()
    {
        _syncComplete = false;
    }
}
