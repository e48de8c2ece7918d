/*
 * Shrinks a RectTransform away from a banner. SetNormal zeroes both offsets so the edges sit on
 * their anchors, then SetBannerSite pulls in the top or bottom edge by size.
 */
using BrivaRix.App.Main;
using BrivaRix.HiPlay.View.Data;
using UnityEngine;

namespace BrivaRix.HiPlay.View
{
	public class BannerAdapterMove : MonoBehaviour
	{
		private RectTransform rect;

		private float screenAdaptValue = 1334f / Screen.height;

		void Start()
		{
			if(rect == null)
			{
				rect = transform.GetComponent<RectTransform>();
			}
		}

		public void SetBannerSite(BannerUISite bannerUISite, float size)
		{
			// Start is called directly so rect is fetched even if Unity has not yet run Start.
			Start();

			if(rect == null)
			{
				Start();
			}

			SetNormal();
			var bias = 0f;

			switch(bannerUISite)
			{
				case BannerUISite.Top:
					rect.offsetMin = Vector2.zero;
					rect.offsetMax = new Vector2(rect.offsetMin.x, -size - bias);
					break;

				// Down lifts the bottom edge by size; other sites keep the zero offsets from
				// SetNormal.
				case BannerUISite.Down:
					rect.offsetMax = new Vector2(0, -bias);
					rect.offsetMin = new Vector2(rect.offsetMin.x, size);
					break;
			}
		}

		public void SetNormal()
		{
			Start();
			rect.offsetMin = Vector2.zero;
			rect.offsetMax = Vector2.zero;
		}
	}
}
