/*
 * Rebuilds one countdown label per enabled promotion on each Init, retention offer first and daily
 * offer second, and opens the promotion dialog for the tapped one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Panel listing the running promotion offers (retention and daily flow) with their countdowns.
/// </summary>
public class HudPromos : MonoBehaviour
{
    [Serializable]
    public class Promo
    {
        public PromotionConfig.Promotion _typePromo;
        public Text _strTime;

        public void UpdateTimeCoolDown(TimeSpan time)
        {
            _strTime.text = Pine.Util.StaticFunction.FormatTimeLeft(time);
        }
    }

    public static HudPromos Instance;

    public List<Promo> _listPromo = new List<Promo>();

    void Awake()
    {
        Instance = this;
    }

    public void Init()
    {
        for (int i = 0; i < _listPromo.Count; i++)
        {
            // Labels are made at run time, so the old ones are destroyed before the list is
            // rebuilt.
            Destroy(_listPromo[i]._strTime.gameObject);
        }
        _listPromo.Clear();
        // This order sets the indices: with retention off, the daily offer is index 0.
        AddPromo(SaveGame._this.dataSaveDetail._retentionFlow.IsEnable(), SaveGame._this.dataSaveDetail._retentionFlow._typePromo);
        AddPromo(SaveGame._this.dataSaveDetail._dailyFlow.IsEnable(), SaveGame._this.dataSaveDetail._dailyFlow._typePromo);
    }

    void AddPromo(bool enable, PromotionConfig.Promotion type)
    {
        if (!enable)
        {
            return;
        }
        Promo promo = new Promo();
        promo._typePromo = type;
        promo._strTime = new GameObject(type.ToString(), typeof(Text)).GetComponent<Text>();
        // Passing false keeps the new label's local layout under this panel instead of its world
        // position.
        promo._strTime.transform.SetParent(transform, false);
        // The countdown is written once here, from the time left when the label is created.
        promo.UpdateTimeCoolDown(GameManagerConrol.Instance.GetTimeSpan(type));
        _listPromo.Add(promo);
    }

    /// <summary>Opens the dialog of the offer listed at index.</summary>
    public void OnButtonPromo(int index)
    {
        CharacterSoundPlay._this.PlaySoundButton();
        // Stored on HudController before InitDialog, which gets no offer in its own arguments.
        HudController.Instance._typePromo = _listPromo[index]._typePromo;
        HudController.Instance.InitDialog(Dialog.TypeDialog.Promotion, string.Empty, string.Empty, null, null, false, false, "No", "Yes");
    }
}
