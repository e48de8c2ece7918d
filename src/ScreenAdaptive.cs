/*
 * Every frame, maps the play view's HeightWidthProportion value from min to max onto 0 to 1,
 * clamped, and places the rect that far between two positions.
 */
using DG.Tweening;
using BrivaRix.HiBase.Common;
using UnityEngine;
using UnityEngine.UI;

public class ScreenAdaptive : MonoBehaviour
{
	[SerializeField]
	private float max;

	[SerializeField]
	private float min;

	[SerializeField] private Vector3 startPosition;
	[SerializeField] private Vector3 endPosition;

	[SerializeField] private RectTransform rect;

	private void Update()
	{
		float proportion = MonoSingleton<BrivaRix.HiPlay.View.PlayViewController>.Instance.HeightWidthProportion();

		// Equal bounds would divide by zero, so the rect is then left where it is.
		if (max - min != 0)
		{
			float scale = Mathf.Clamp((proportion - min) / (max - min), 0, 1);

			rect.anchoredPosition3D = Vector3.Lerp(startPosition, endPosition, scale);
		}

	}
}
