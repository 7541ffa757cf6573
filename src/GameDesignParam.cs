/*
 * Keeps two tuning values at their inline defaults until LoadDefalutValue, which returns early if
 * Data/GameDesignParam is absent; otherwise it overwrites both from that JSON, where a missing key
 * makes its float cast throw.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// Single design values (hint and ad timings), read from Data/GameDesignParam.
/// </summary>
public class GameDesignParam : MonoBehaviour
{
    public static GameDesignParam Instance;

    public float _timeDelayHintSlo = 3f;
    public float _timeShowAdsAfterGame = 60f;

    void Awake()
    {
        Instance = this;
    }

    public void LoadDefalutValue()
    {
        TextAsset data = Resources.Load<TextAsset>("Data/GameDesignParam");
        if (data == null)
        {
            return;
        }
        JObject values = JObject.Parse(data.text);
        _timeDelayHintSlo = (float)values["_timeDelayHintSlo"];
        _timeShowAdsAfterGame = (float)values["_timeShowAdsAfterGame"];
    }
}
