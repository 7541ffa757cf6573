using System.IO;
using System.Text;
using Firebase.Storage;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// The game's Firebase storage access: the cloud copy of the save game (saves/&lt;user id&gt;.json).
/// The copy with more actions (ActionPlay counts every start of a run and every purchase) is the newer.
/// </summary>
public class Firebase_Storage : MonoBehaviour
{
    public static Firebase_Storage Instance;

    [HideInInspector]
    public SaveGame.SynResult resultSyn = SaveGame.SynResult.NotSupport;
    [HideInInspector]
    public bool _syncComplete;

    StorageReference _reference;

    void Awake()
    {
        Instance = this;
        resultSyn = SaveGame.SynResult.NotSupport;
        _syncComplete = false;
    }

    public void CreateReference()
    {
        _reference = FirebaseStorage.DefaultInstance.GetReference("saves").Child(Firebase_Auth.Instance._userId + ".json");
    }

    /// <summary>A newer cloud copy replaces the local save (ServerIsNew); else the local save is uploaded.</summary>
    public void SyncDataSave()
    {
        _syncComplete = false;
        SaveGame._this.DataSave();
        byte[] cloud = _reference.GetBytes();
        if (cloud != null && ((int?)JObject.Parse(Encoding.UTF8.GetString(cloud))["ActionPlay"] ?? 0) > SaveGame._this.dataSaveDetail.ActionPlay)
        {
            File.WriteAllBytes(SaveGame.GetPath(), cloud);
            SaveGame._this.DataLoad();
            resultSyn = SaveGame.SynResult.ServerIsNew;
        }
        else
        {
            _reference.PutBytes(File.ReadAllBytes(SaveGame.GetPath()));
            resultSyn = SaveGame.SynResult.NotSupport;
        }
        _syncComplete = true;
    }
}
