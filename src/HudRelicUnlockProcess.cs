using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Relic unlock progress shown during a run while a relic is being unlocked.
/// </summary>
public class HudRelicUnlockProcess : MonoBehaviour
{
    public static HudRelicUnlockProcess Instance;

    public Text _text;

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        gameObject.SetActive(false);
    }

    /// <summary>Shows the relic being unlocked and how many relics are complete.</summary>
    public void SetAppearRelicUnlock()
    {
        List<SaveGame.Relic> relics = SaveGame._this.dataSaveDetail._listRelic;
        int index = relics.FindIndex(r => r._state == SaveGame.Relic.StateRelic.Relic_Active);
        if (index < 0)
        {
            return;
        }
        _text.text = "Relic " + (index + 1) + ": " + relics.FindAll(r => r._state == SaveGame.Relic.StateRelic.Relic_Complete).Count + "/" + relics.Count;
        gameObject.SetActive(true);
    }

    public void SetRunOutRelicUnlock()
    {
        gameObject.SetActive(false);
    }
}
