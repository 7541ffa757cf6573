/*
 * Runs a shop screen with four tab pages (World, Dancer, Felix, Boost) and a row of tab buttons in
 * _listTag, one of them highlighted at a time. InitIn hides every page and dims every button once.
 * InitShop then shows a chosen page at once, and the click handlers call SwitchTag with effects to
 * slide the old page out and the new one in, the side set by the two tags' enum order. The PlayIn
 * and PlayOut coroutines share _tag, so a page that finishes sliding out checks whether it became
 * current again before it is hidden.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HudCharacterShop : BaseHUDScreen
{
	public static HudCharacterShop Instance;
	/// <summary>
	/// Values double as indexes into _listTag and set slide direction by their order; None is only
	/// ever stored in _prevTag.
	/// </summary>
	public enum Tag
	{
		World,
		Dancer,
		Felix,
		Boost,
		None,
	}

	private enum DirecMove
	{
		Left_To_Right,
		Right_To_Left,
	}

	#region ---------- Properties ----------

	[Header("Button")]
	public RectTransform _rectTopButton;

	public ButtonTitle[] _listTag;

	public Tag_World _tagWorld;
	public Tag_Dancer _tagDancer;
	public Tag_Felix _tagFelix;
	public Tag_Boost _tagBoost;

	private Tag _tag;
	/// <summary>
	/// Set only in PlayIn to a fixed value per page (None for Dancer, Dancer for the rest), not to
	/// the page shown before.
	/// </summary>
	private Tag _prevTag;
	/// <summary>
	/// Makes InitIn act once, so later calls leave page and button state as they are.
	/// </summary>
	private bool isInited = false;
	#endregion

	public Tag GetPreviousTag()
	{
		return _prevTag;
	}
	public Tag GetCurrentTag()
	{
		return _tag;
	}

	#region ---------- MonoBehaviour Functions ----------
	void Awake()
	{
		Instance = this;
	}

	public override void InitIn()
	{
		if (!isInited)
		{
			_tagWorld.gameObject.SetActive(false);
			_tagDancer.gameObject.SetActive(false);
			_tagFelix.gameObject.SetActive(false);
			_tagBoost.gameObject.SetActive(false);

			for (int i = 0; i < _listTag.Length; i++)
			{
				_listTag[i].Disable(24);
			}
			isInited = true;
		}
	}

	public override void InitOut()
	{
	}

	/// <summary>
	/// Hides all four pages first because the no-effect branch of SwitchTag only turns the chosen
	/// page on and never hides the old one.
	/// </summary>
	public void InitShop(Tag tag = Tag.Dancer)
	{
		_tagWorld.gameObject.SetActive(false);
		_tagDancer.gameObject.SetActive(false);
		_tagFelix.gameObject.SetActive(false);
		_tagBoost.gameObject.SetActive(false);

		_tag = tag;
		SwitchTag(_tag, false);
	}

	void OnDestroy()
	{
		Instance = null;
	}
	#endregion

	#region ----------- Gui Functions ----------
	public void OnClickButtonDancer()
	{
		CharacterSoundPlay._this.PlaySoundButton();
		RelicHudObject._this.SetOffAllTexture();
		SwitchTag(Tag.Dancer, true);
	}

	public void OnClickButtonWorld()
	{
		CharacterSoundPlay._this.PlaySoundButton();
		SwitchTag(Tag.World, true);
	}

	public void OnClickButtonFelix()
	{
		CharacterSoundPlay._this.PlaySoundButton();
		SwitchTag(Tag.Felix, true);
	}

	public void OnClickButtonBoots()
	{
		CharacterSoundPlay._this.PlaySoundButton();
		SwitchTag(Tag.Boost, true);
	}
	#endregion


	#region ----------- Logic Functions ----------
	/// <summary>
	/// Updates the button highlight, then either animates between pages or, without effect, snaps
	/// the chosen page to centre at full alpha and loads it.
	/// </summary>
	public void SwitchTag(Tag tag, bool playEffect)
	{
		Tag prev = _tag;
		_tag = tag;

		for (int i = 0; i < _listTag.Length; i++)
		{
			_listTag[i].Disable(24);
		}
		// The enum value is the index, so _listTag must be ordered like Tag.
		_listTag[(int)_tag].Enable(28);

		if (playEffect)
		{
			// Clicking the current tab only refreshes the buttons; no slide or Load happens.
			if (prev == _tag)
			{
				return;
			}

			DirecMove direcOut = DirecMove.Left_To_Right;
			DirecMove direcIn = DirecMove.Left_To_Right;

			// Example: from Felix (2) to World (0), 0 < 2 gives Left_To_Right, so Felix slides
			// toward +300 while World enters from -300; moving to a higher tag mirrors this.
			if (_tag < prev)
			{
				direcOut = DirecMove.Left_To_Right;
				direcIn = DirecMove.Left_To_Right;
			}
			else
			{
				direcOut = DirecMove.Right_To_Left;
				direcIn = DirecMove.Right_To_Left;
			}

			switch (prev)
			{
				case Tag.World:
					StartCoroutine(PlayOut(_tagWorld.GetComponent<RectTransform>(), _tagWorld.GetComponent<CanvasGroup>(), direcOut, prev));
					break;

				case Tag.Dancer:
					StartCoroutine(PlayOut(_tagDancer.GetComponent<RectTransform>(), _tagDancer.GetComponent<CanvasGroup>(), direcOut, prev));
					break;

				case Tag.Felix:
					StartCoroutine(PlayOut(_tagFelix.GetComponent<RectTransform>(), _tagFelix.GetComponent<CanvasGroup>(), direcOut, prev));
					break;

				case Tag.Boost:
					StartCoroutine(PlayOut(_tagBoost.GetComponent<RectTransform>(), _tagBoost.GetComponent<CanvasGroup>(), direcOut, prev));
					break;
			}

			switch (_tag)
			{
				case Tag.World:
					StartCoroutine(PlayIn(_tagWorld.GetComponent<RectTransform>(), _tagWorld.GetComponent<CanvasGroup>(), direcIn));
					break;

				case Tag.Dancer:
					StartCoroutine(PlayIn(_tagDancer.GetComponent<RectTransform>(), _tagDancer.GetComponent<CanvasGroup>(), direcIn));
					break;

				case Tag.Felix:
					StartCoroutine(PlayIn(_tagFelix.GetComponent<RectTransform>(), _tagFelix.GetComponent<CanvasGroup>(), direcIn));
					break;

				case Tag.Boost:
					StartCoroutine(PlayIn(_tagBoost.GetComponent<RectTransform>(), _tagBoost.GetComponent<CanvasGroup>(), direcIn));
					break;
			}

		}
		else
		{
			switch (_tag)
			{
				case Tag.World:
					_tagWorld.gameObject.SetActive(true);
					_tagWorld.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
					_tagWorld.GetComponent<CanvasGroup>().alpha = 1.0f;
					_tagWorld.Load();
					break;

				case Tag.Dancer:
					_tagDancer.gameObject.SetActive(true);
					_tagDancer.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
					_tagDancer.GetComponent<CanvasGroup>().alpha = 1.0f;
					_tagDancer.Load();
					break;

				case Tag.Felix:
					_tagFelix.gameObject.SetActive(true);
					_tagFelix.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
					_tagFelix.GetComponent<CanvasGroup>().alpha = 1.0f;
					_tagFelix.Load();
					break;

				case Tag.Boost:
					_tagBoost.gameObject.SetActive(true);
					_tagBoost.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
					_tagBoost.GetComponent<CanvasGroup>().alpha = 1.0f;
					_tagBoost.Load();
					break;
			}
		}
	}

	private IEnumerator PlayIn(RectTransform rect, CanvasGroup canvas, DirecMove direc)
	{
		// The 0.2 s delay lets the outgoing page get partway through its 0.5 s slide before the
		// new one appears.
		yield return new WaitForSeconds(0.2f);

		rect.gameObject.SetActive(true);
		PlayInTopRect();

		switch (_tag)
		{
			case Tag.World:
				_prevTag = Tag.Dancer;
				_tagWorld.Load();
				break;

			case Tag.Dancer:
				_prevTag = Tag.None;
				_tagDancer.Load();
				break;

			case Tag.Felix:
				_prevTag = Tag.Dancer;
				_tagFelix.Load();
				break;

			case Tag.Boost:
				_prevTag = Tag.Dancer;
				_tagBoost.Load();
				break;
		}
		
		// Hidden and moved off-centre after Load, so the tweens below start from alpha 0 at ±300.
		canvas.alpha = 0;

		int posX = -300;
		if (direc == DirecMove.Right_To_Left)
		{
			posX = 300;
		}

		Vector2 posNew = new Vector2(posX, rect.anchoredPosition.y);
		rect.anchoredPosition = posNew;
		// The start value is read after the move above, so x tweens from ±300 to 0 over 0.75 s
		// while alpha rises to 1.
		LeanTween.value(rect.gameObject, rect.anchoredPosition.x, 0, 0.75f).setEase(LeanTweenType.easeOutQuart).setOnUpdate((float val) =>
		{
			posNew = new Vector2(val, rect.anchoredPosition.y);
			rect.anchoredPosition = posNew;
		});
		LeanTween.alphaCanvas(canvas, 1.0f, 0.75f).setEase(LeanTweenType.easeOutQuad);
		yield return new WaitForSeconds(1f);
	}

	private IEnumerator PlayOut(RectTransform rect, CanvasGroup canvas, DirecMove direc, Tag tag)
	{
		// The sign is opposite to PlayIn's start: with Left_To_Right the old page leaves toward
		// +300 as the new one enters from -300, so both travel the same way.
		int posX = 300;
		if (direc == DirecMove.Right_To_Left)
		{
			posX = -300;
		}

		LeanTween.value(rect.gameObject, rect.anchoredPosition.x, posX, 0.5f).setEase(LeanTweenType.easeOutQuart).setOnUpdate((float val) =>
		{
			Vector2 posNew = new Vector2(val, rect.anchoredPosition.y);
			rect.anchoredPosition = posNew;
		});
		LeanTween.alphaCanvas(canvas, 0.0f, 0.5f).setEase(LeanTweenType.easeOutQuad);
		yield return new WaitForSeconds(0.5f);
		// The page is turned off only after the 0.5 s fade, so it stays visible while sliding out;
		// a page chosen again meanwhile stays on.
		if (_tag != tag)
		{
			rect.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Called at the start of each animated slide-in, so the top button bar is shown again after
	/// any animated switch; PlayOutTopRect hides it.
	/// </summary>
	public void PlayInTopRect()
	{
		_rectTopButton.gameObject.SetActive(true);
	}

	public void PlayOutTopRect()
	{
		_rectTopButton.gameObject.SetActive(false);
	}
	#endregion
}
