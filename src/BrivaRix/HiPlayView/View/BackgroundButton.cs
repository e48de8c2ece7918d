/*
 * Every frame, resizes this RectTransform to cover the screen. Height comes from how much taller
 * the screen is than the nearest CanvasScaler's reference resolution, and width from the image's
 * width factor.
 */
using DG.Tweening;
using BrivaRix.HiBase.Common;
using UnityEngine;
using UnityEngine.UI;

namespace BrivaRix.HiPlayView.View
{
    public class BackgroundButton : MonoBehaviour
    {
        CanvasScaler tempCanvasScaler;
        RectTransform bg;
        [SerializeField]
        float imageWidth = 1024.0f;
        [SerializeField]
        float imageBaseWidth = 1024.0f;
        void Start()
        {
            bg = this.transform as RectTransform;
            tempCanvasScaler = transform.GetComponentInParent<CanvasScaler>();
            // GetComponentInParent also checks this object, so a scaler is added here only when
            // none exists up the hierarchy.
            if(tempCanvasScaler == null)
                tempCanvasScaler = transform.gameObject.AddComponent<CanvasScaler>();
            SetScale();
        }

        private void Update()
        {
            SetScale();
        }

        private void SetScale()
        {
            float rate = Screen.height * tempCanvasScaler.referenceResolution.x / (Screen.width * tempCanvasScaler.referenceResolution.y);
            if(rate < 1)
                rate = 1;
            // Example: reference 750 by 1334 on a 1080 by 2340 screen gives rate ≈1.218, times
            // 1344, so the background is ≈1637 units tall.
            rate *= tempCanvasScaler.referenceResolution.y + 10.0f;
            bg.sizeDelta = new Vector2(rate * (imageWidth / imageBaseWidth), rate);
        }
    }
}
