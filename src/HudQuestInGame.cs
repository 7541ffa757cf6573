/*
 * Plays an in-run banner of the current quests. Start records each quest entry's resting height.
 * The coroutine drops the entries in from 200 units above, holds them, then lifts them out again,
 * with _isPlayEffect marking the visible part.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;
using DG.Tweening;

public class HudQuestInGame : MonoBehaviour
{
    public static HudQuestInGame Instance;
    public RectTransform _effectQuestTop;
    public QuestHudManager _questHudManger;
    [HideInInspector]
    public bool _isPlayEffect;

    private void Awake()
    {
        Instance = this;
        _isPlayEffect = false;
    }
    private void Start()
    {
        // Resting heights must be captured here, before any effect shifts the entries, since every
        // later move is relative to CurrentLocalY.
        for (int i = 0; i < _questHudManger.listQuestHud.Length; i++)
        {
            _questHudManger.listQuestHud[i].CurrentLocalY = _questHudManger.listQuestHud[i].transform.localPosition.y;
        }
    }
    public void StartEffectQuestHud()
    {
        StartCoroutine(CoroutineStartEffectQuestHud());
    }
    IEnumerator CoroutineStartEffectQuestHud()
    {
        _isPlayEffect = true;
        _questHudManger.InitText(false);
        _effectQuestTop.gameObject.SetActive(true);
        
        for (int i = 0; i < _questHudManger.listQuestHud.Length; i++)
        {
            Vector3 pos = _questHudManger.listQuestHud[i].transform.localPosition;
            pos.y = _questHudManger.listQuestHud[i].CurrentLocalY + 200;
            _questHudManger.listQuestHud[i].transform.localPosition = pos;
            _questHudManger.listQuestHud[i].canvasGroup.alpha = 0;
        }
        // WaitForSeconds uses scaled time, so the sequence pauses with Time.timeScale.
        yield return new WaitForSeconds(1f);
        
        // Entries enter from last to first, 0.1 s apart, and leave from first to last with the
        // same stagger.
        for (int i = _questHudManger.listQuestHud.Length - 1; i >= 0; i--)
        {

            _questHudManger.listQuestHud[i].gameObject.transform.DOLocalMoveY(_questHudManger.listQuestHud[i].CurrentLocalY, 0.5f).SetEase(Ease.OutBack);
            _questHudManger.listQuestHud[i].canvasGroup.DOFade(1, 0.5f).SetEase(Ease.Linear);
            yield return new WaitForSeconds(0.1f);
        }
        yield return new WaitForSeconds(5f);
        for (int i = 0; i < _questHudManger.listQuestHud.Length; i++)
        {
            _questHudManger.listQuestHud[i].gameObject.transform.DOLocalMoveY(_questHudManger.listQuestHud[i].CurrentLocalY + 200, 0.5f).SetEase(Ease.InOutQuad);
            _questHudManger.listQuestHud[i].canvasGroup.DOFade(0, 0.5f).SetEase(Ease.Linear);
            yield return new WaitForSeconds(0.1f);
        }
        // The flag clears once the exit tweens start, while the top effect object stays on for
        // another 2 s.
        _isPlayEffect = false;
        yield return new WaitForSeconds(2f);
        _effectQuestTop.gameObject.SetActive(false);
    }
    public void ForceCloseQuestHud()
    {
        // Only hides the top effect object; the entries and the flag are left to the coroutine.
        if(_effectQuestTop.gameObject.activeSelf)
        {
            _effectQuestTop.gameObject.SetActive(false);
        }
    }
}
