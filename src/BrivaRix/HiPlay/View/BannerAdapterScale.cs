/*
 * Every frame, scales this object uniformly to fit its parent against a 750 by 1334 layout. It
 * uses the larger of height/1334 and the aspect-corrected value, capped at 1.
 */
using BrivaRix.App.Main;
using BrivaRix.HiPlay.View.Data;
using UnityEngine;

namespace BrivaRix.HiPlay.View
{
	public class BannerAdapterScale : MonoBehaviour
	{
		[SerializeField]
		private RectTransform parentRect;
		private RectTransform rect;

		void Start()
		{
			if(rect == null)
			{
				rect = transform.GetComponent<RectTransform>();
			}
		}

		public void Update()
		{
			SetBannerSite();
		}

		public void SetBannerSite()
		{
			Start();

			var scl = parentRect.rect.height * 750f / (parentRect.rect.width * 1334f);
			var tempScl = parentRect.rect.height / 1334f;

			if(scl < tempScl)
			{
				scl = tempScl;
			}

			// Example: a 375 by 1334 parent gives 2 against 1, so the scale is capped to 1.
			if (scl > 1)
			{
				scl = 1;
			}

			rect.localScale = new Vector3(scl, scl, scl);
		}
	}
}
