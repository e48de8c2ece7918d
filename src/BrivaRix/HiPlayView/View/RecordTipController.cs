/*
 * Shows a title and content tip that fades in over 0.2 s, stays for 1.5 s, fades out over 0.2 s
 * and then hides. One coroutine does the work, and curCoroutine holds its handle. ShowTip stops
 * any running tip before it starts a new one, so only one tip animates at a time. EndGame stops
 * the tip and hides it at once.
 */
using DG.Tweening;
using BrivaRix.HiBase.Common;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace BrivaRix.HiPlayView.View
{
    public class RecordTipController : MonoBehaviour
    {
        [SerializeField] private RectTransform aniPoint;
        [SerializeField] private Text content;
        [SerializeField] private Text title;
        [SerializeField] private CanvasGroup canvasGroup;

        /// <summary>
        /// The handle of the running tip coroutine, or null when none runs. The coroutine clears it
        /// when it finishes, so a later ShowTip or EndGame does not try to stop a coroutine that
        /// has already ended.
        /// </summary>
        private Coroutine curCoroutine = null;

        private const float ShowAniTime = 0.2f;
        private const float ShowTime = 1.5f;
        private const float HideAniTime = 0.2f;

        public void SetWorldPosition(Vector3 worldPosition)
        {
            transform.position = worldPosition;
        }

        public void ShowTip(TextData  title, TextData tipInfo)
        {
            if (curCoroutine != null)
            {
                StopCoroutine(curCoroutine);
                curCoroutine = null;
            }
            curCoroutine = StartCoroutine(ShowTipAni(title, tipInfo));
        }

        public void EndGame()
        {
            if (curCoroutine != null)
            {
                StopCoroutine(curCoroutine);
                curCoroutine = null;
            }
            canvasGroup.alpha = 0;
            aniPoint.gameObject.SetActive(false);
            curCoroutine = null;
        }

        private IEnumerator ShowTipAni(TextData title, TextData tipInfo)
        {
            // Alpha starts at 0 before the object is activated, so the tip never flashes at full
            // opacity.
            canvasGroup.alpha = 0;
            aniPoint.gameObject.SetActive(true);
            this.title.text = title.Value;
            this.title.fontSize = title.FontSize;
            content.text = tipInfo.Value;
            content.fontSize = tipInfo.FontSize;
            this.title.color = title.FontColor;
            this.content.color = tipInfo.FontColor;
            // The timer counts down from ShowAniTime, and alpha is 1 - timer / ShowAniTime. For
            // example, after 0.1 s of 0.2 s, alpha is 0.5.
            float timer = ShowAniTime;
            while (true)
            {
                // The text colours are applied again on every fade-in frame, not only once before
                // the loop.
                this.title.color = title.FontColor;
                this.content.color = tipInfo.FontColor;
                yield return null;
                timer -= Time.deltaTime;
                canvasGroup.alpha = 1 - timer / ShowAniTime;
                if (timer <= 0)
                {
                    break;
                }
            }
            yield return new WaitForSeconds(ShowTime);
            // The fade-out mirrors the fade-in, with alpha = timer / HideAniTime going from 1 down
            // to 0.
            timer = HideAniTime;
            while (true)
            {
                yield return null;
                timer -= Time.deltaTime;
                canvasGroup.alpha = timer / HideAniTime;
                if (timer <= 0)
                {
                    break;
                }
            }
            // Clearing the handle here marks the tip as finished for the next ShowTip or EndGame.
            aniPoint.gameObject.SetActive(false);
            curCoroutine = null;
        }
    }
}
