/*
 * Drives one letter slot of a displayed word. It restyles its text, shows a letter, a faded hint
 * letter or nothing, picks a normal or tip background, and plays overlay card animations. Init
 * must run before Refresh, which uses its sprites, and Refresh and MoveHide put the letter back at
 * the start position stored by SetPosition. CleanAni either redraws hint slots at once or slides
 * the letter out and then redraws it, and a click reports the slot's index to the controller's
 * Clean. MyDestroy stops coroutines and animations, takes back the detached block background and
 * returns the slot to the pool.
 */
using BrivaRix.HiPlay.WordBound;
using BrivaRix.HiBase.Common;
using BrivaRix.HiPlayView.View;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace BrivaRix.HiPlayView.View
{
	public class ShowItem : MonoBehaviour
	{
		[SerializeField]
		private Text txt;
		[SerializeField]
		private Button btn;
		[SerializeField]
		private RectTransform rect;
		[SerializeField]
		private Image bg;
		[SerializeField]
		private RectTransform scaleAdpater;
		[SerializeField]
		private RectTransform currentEffectPoint;
		[SerializeField]
		private RectTransform wrrongEffectPoint;

		[SerializeField]
		private Image blockBG;

		private int index;
		private ShowWindowController ctrl;

		[SerializeField] private GameObject showPoint;
		[SerializeField] private Image showPointImage;
		[SerializeField] private CanvasGroup group;

		[SerializeField] private BtnAniController curBtnAni;
		[SerializeField] private BtnAniController showBtnAni;
		[SerializeField] private BtnAniController showExistExtraWordBtnAni;
		[SerializeField] private BtnAniController wrongBtnAni;
		[SerializeField] private BtnAniController inputBtnAni;

		[SerializeField] private RectTransform hintEffectPoint;

		/// <summary>
		/// Background sprites loaded by Init; Refresh and the card animations switch between them.
		/// </summary>
		private Sprite normal;
		private Sprite tip;
		private GameGridShowData showData;

		/// <summary>
		/// Last data passed to Refresh; IsClearLast and MyDestroy clear it.
		/// </summary>
		private GameGridShowData lastInputs;
		/// <summary>
		/// Running MoveHide coroutine, kept so ShowAni and MyDestroy can stop it.
		/// </summary>
		private Coroutine hideAni;
		private Coroutine cleanAni;
		private Vector3 startPos;

		private float startScale;
		[SerializeField] private GuideCellController guideCellCtroller;

		public int GetID()
		{
			// Returns 0 when no data has been set.
			int id = 0;
			if(showData != null)
			{
				id = showData.ShowGridID;
			}

			return id;
		}

		public void Init(ShowWindowController ctrl)
		{
			Init();
			this.ctrl = ctrl;
			// Old listeners are removed so repeated Init calls do not stack click handlers.
			btn.onClick.RemoveAllListeners();
			btn.onClick.AddListener(Onclick);
		}

		private void Init()
		{
			normal = BoundResourcesManager.GetSprite(SpriteType.ShowLetterBG);
			tip = BoundResourcesManager.GetSprite(SpriteType.ShowTipBG);
			blockBG.sprite = BoundResourcesManager.GetSprite(SpriteType.CommonBlack2);
			bg.sprite = normal;

			var scale = WordBoundPlayViewController.GetScale();
			scaleAdpater.localScale = new Vector3(scale, scale, scale);
			blockBG.transform.localScale = new Vector3(scale, scale, scale);

			startScale = scale;

		}

		public void Refresh(GameGridShowData showData, int index, bool isPlayAni = false)
		{
			var data = BoundResourcesManager.GetTextData(TextContentType.ShowGrid);

			if(showData != null)
				this.name = string.Format("ShowItem_{0}", showData.ShowGridID);
			this.showData = showData;
			this.index = index;
			wrongBtnAni.StopPlay();
			curBtnAni.StopPlay();

			txt.font = data.TextFont;
			txt.alignment = data.TextAnchor;
			txt.fontStyle = data.FontStyle;
			txt.color = data.FontColor;
			txt.fontSize = data.FontSize;
			// Overrides the colour set above to force full alpha; the hint branch below lowers it
			// to 0.7.
			txt.color = new Color(data.FontColor.r, data.FontColor.g, data.FontColor.b, 1);

			// With no placed letter, the show animations stop, and the slot shows either nothing
			// or the hint letter at 0.7 alpha, back at its start position.
			if(showData == null || showData.GameCharData == null)
			{
				HideShowAni();
				if(this.showData == null || this.showData.HintData == null || !this.showData.HintData.IsHint)
				{
					showPoint.SetActive(false);
				}
				else
				{
					rect.anchoredPosition3D = startPos;
					showPoint.SetActive(true);
					group.alpha = 1;
					txt.color = new Color(data.FontColor.r, data.FontColor.g, data.FontColor.b, 0.7f);
					txt.text = this.showData.HintData.CharData.Letter.ToString();
				}
			}
			else
			{
				txt.text = showData.GameCharData.Letter.ToString();
				group.alpha = 1;
				rect.anchoredPosition3D = startPos;
				showPoint.SetActive(true);
			}

			// Hint slots use the tip background while empty or letterless, and dim the point image
			// to 0.6 alpha when no letter is placed; a null showData also gets the tip background.
			if(this.showData != null && this.showData.HintData != null && this.showData.HintData.IsHint)
			{
				showPointImage.color = new Color(1, 1, 1, 1);
				if(this.showData.GameCharData == null || showData.State == ShowState.Empty)
				{
					bg.sprite = tip;
					if(this.showData.GameCharData == null)
					{

						showPointImage.color = new Color(1, 1, 1, 0.6f);
					}
				}
				else
				{
					bg.sprite = normal;
				}
			}
			else if(showData == null || (this.showData.HintData != null && this.showData.HintData.IsHint && showData.State == ShowState.Empty))
			{
				bg.sprite = tip;
			}
			else
			{
				bg.sprite = normal;
			}
			// Without a new animation, a show card still playing from an earlier call hides the
			// static point, so only the card shows the letter.
			if(isPlayAni)
			{
				ShowAni();
			}
			else if(showExistExtraWordBtnAni.IsPlay() || showBtnAni.IsPlay())
			{
				showPoint.SetAct(false);
			}

			lastInputs = showData;
			RefreshGuideCellID();
		}

		public RectTransform GetHintEffectPoint()
		{
			return hintEffectPoint;
		}

		public void RefreshGuideCellID()
		{
			// The guide id is the placed letter; slots without one keep their previous id.
			if(showData != null && guideCellCtroller != null && showData.GameCharData != null)
			{
				guideCellCtroller.GuideId = showData.GameCharData.Letter.ToString();
			}
		}

		private void HideShowAni()
		{
			showExistExtraWordBtnAni.StopPlay();
			showBtnAni.StopPlay();
		}

		public void SetInputState(bool isCur)
		{

			// Any running input animation is stopped; only the current slot plays it again.
			inputBtnAni.StopPlay();
			if(isCur)
			{
				inputBtnAni.PlayOneShot();
			}
		}

		public void IsClearLast(bool isCur)
		{
			if(isCur)
			{
				lastInputs = null;
			}
		}

		public void DoScale(float delayTime)
		{
			// Stored so MyDestroy can stop a delayed highlight that has not fired yet.
			cleanAni = StartCoroutine(PlayCur(delayTime));
		}

		public void Show(bool isShow)
		{
			if(this.gameObject != null)
			{
				this.gameObject.SetActive(isShow);
			}
		}

		public void SetPosition(Vector3 pos)
		{
			rect.anchoredPosition3D = pos;
			startPos = pos;
			// The block background is moved to the parent as its first sibling so it draws behind
			// all sibling slots; Destroy and MyDestroy handle it separately for that reason.
			blockBG.transform.SetParent(this.transform.parent);
			blockBG.transform.SetAsFirstSibling();
		}

		public void Onclick()
		{
			// The index is the one passed to the latest Refresh.
			ctrl.Clean(index);
		}

		public void Destroy()
		{
			if(blockBG.gameObject != null)
				GameObject.Destroy(blockBG.gameObject);
		}

		public void CleanAni(GameGridShowData data)
		{
			if(data.HintData != null)
			{
				// Hint and default-hint slots are redrawn at once from the data; others slide out
				// first.
				if(data.HintData.IsHint || data.HintData.IsDefaultHint)
				{
					Refresh(data, index, false);
				}
				else
				{
					HideAni(data);
				}
			}
			else
			{
				HideAni(data);
			}
		}

		private void ShowAni()
		{
			// Runs unless both show animations are already playing.
			if(((!showExistExtraWordBtnAni.IsPlay()) || (!showBtnAni.IsPlay())))
			{
				showExistExtraWordBtnAni.StopPlay();
				showBtnAni.StopPlay();
				if(hideAni != null)
				{
					StopCoroutine(hideAni);
					hideAni = null;
				}

				showPoint.SetAct(false);

				if(((!showExistExtraWordBtnAni.IsPlay()) || (!showBtnAni.IsPlay())))
				{

					// Slots with hint data use the extra-word card and others the plain card;
					// showData must be non-null here.
					var ani = (showData.HintData != null) ? showExistExtraWordBtnAni : showBtnAni;

					ani.PlayOneShot();
					var img = ani.GetComponentBindTool().GetImage("CardBackgound");
					var res = ani.GetComponentBindTool().GetText("CardTxt");
					var textRect = res.GetComponent<RectTransform>();

					var textData = BoundResourcesManager.GetTextData(TextContentType.ShowGrid);
					res.font = textData.TextFont;
					res.fontSize = textData.FontSize;
					res.alignment = txt.alignment;
					res.text = txt.text;
					res.color = textData.FontColor;
					res.transform.position = txt.transform.position;
					textRect.sizeDelta = new Vector2(1000, 1000);


					if(img != null)
					{
						// The card shows the tip sprite only when the hint letter's LetterID
						// matches the placed letter's.
						if(showData.HintData != null && showData.HintData.IsHint)
						{

							if(showData.GameCharData != null && showData.HintData != null && showData.HintData.CharData.LetterID == showData.GameCharData.LetterID)
							{
								img.sprite = tip;
							}
							else
							{
								img.sprite = normal;
							}

						}
						else
						{
							img.sprite = normal;
						}
					}
				}
			}
		}

		private void HideAni(GameGridShowData data)
		{

			// Starts a slide-out unless one is already running with no show animation playing;
			// show animations are stopped first.
			if((hideAni == null) || showBtnAni.IsPlay() || showExistExtraWordBtnAni.IsPlay())
			{

				if(showBtnAni.IsPlay())
				{
					showBtnAni.StopPlay();
				}
				if(showExistExtraWordBtnAni.IsPlay())
				{
					showExistExtraWordBtnAni.StopPlay();
				}
				hideAni = StartCoroutine(MoveHide(data));
			}
		}

		IEnumerator MoveHide(GameGridShowData data)
		{
			// timer drops by twice the frame time, so the 0.4 value runs out after about 0.2
			// seconds, while alpha falls from 1 to 0 and the letter drifts 10 units down.
			var time = 0.4f;
			var endpos = (startPos) + new Vector3(0, -10, 0);
			var timer = time;

			// The data is cloned before waiting, and the final Refresh uses that clone.
			var newData = data.ShallowClone();

			while(true)
			{
				yield return null;
				timer -= Time.deltaTime * 2;
				group.alpha = (timer / time);
				rect.anchoredPosition3D = Vector3.Lerp(endpos, (startPos), (timer / time));
				if((timer / time) <= 0)
				{
					// Position, point and alpha are reset before Refresh redraws the slot without
					// animation.
					rect.anchoredPosition3D = (startPos);
					showPoint.SetAct(false);
					group.alpha = 1;
					break;
				}
			}

			Refresh(newData, index);
			hideAni = null;
		}


		public void PlayWrong()
		{
			HideShowAni();
			wrongBtnAni.PlayOneShot();
			var img = wrongBtnAni.GetComponentBindTool().GetImage("CardBackgound");
			// The card's background ends up as the slot's current background sprite.
			img.sprite = normal;
			img.sprite = bg.sprite;
			var res = wrongBtnAni.GetComponentBindTool().GetText("CardTxt");
			var textRect = res.GetComponent<RectTransform>();
			var txtRect = txt.GetComponent<RectTransform>();

			var textData = BoundResourcesManager.GetTextData(TextContentType.ShowGrid);

			res.font = textData.TextFont;
			res.fontSize = textData.FontSize;
			res.alignment = txt.alignment;
			res.text = txt.text;
			res.color = textData.FontColor;
			res.transform.position = txt.transform.position;
			// The card's text box is twice the size of the letter's own text box.
			textRect.sizeDelta = (txtRect.sizeDelta) * 2.0f;
		}

		IEnumerator PlayCur(float delayTime)
		{
			// After the delay, the highlight card shows the letter on the tip background.
			yield return new WaitForSeconds(delayTime);
			curBtnAni.PlayOneShot();

			var img = curBtnAni.GetComponentBindTool().GetImage("CardBackgound");
			img.sprite = tip;
			var res = curBtnAni.GetComponentBindTool().GetText("CardTxt");
			var textRect = res.GetComponent<RectTransform>();
			var txtRect = txt.GetComponent<RectTransform>();

			var textData = BoundResourcesManager.GetTextData(TextContentType.ShowGrid);

			res.font = textData.TextFont;
			res.fontSize = textData.FontSize;
			res.alignment = txt.alignment;
			res.text = txt.text;
			res.color = textData.FontColor;
			res.transform.position = txt.transform.position;
			textRect.sizeDelta = (txtRect.sizeDelta) * 2.0f;
		}

		public Vector3 GetImageWorldPosition()
		{
			return showPoint.transform.position;
		}

		public Vector2 GetImagePivot()
		{
			return showPoint.transform.GetComponent<RectTransform>().pivot;
		}

		public void MyDestroy()
		{
			if(hideAni != null)
			{
				StopCoroutine(hideAni);
				hideAni = null;
			}
			if(cleanAni != null)
				StopCoroutine(cleanAni);
			showData = null;
			lastInputs = null;
			// The block background is reparented back so it goes to the pool with this slot.
			blockBG.gameObject.transform.SetParent(this.transform);
			curBtnAni.StopPlay();
			showBtnAni.StopPlay();
			showExistExtraWordBtnAni.StopPlay();
			wrongBtnAni.StopPlay();
			inputBtnAni.StopPlay();
			BoundResourcesManager.PutObj(this.gameObject);
		}
	}
}
