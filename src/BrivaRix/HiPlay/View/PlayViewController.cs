using BrivaRix.HiBase.Common;
using UnityEngine;

namespace BrivaRix.HiPlay.View
{
	/// <summary>
	/// The play screen's shape.
	/// </summary>
	public class PlayViewController : MonoSingleton<PlayViewController>
	{
		public float HeightWidthProportion()
		{
			return (float)Screen.height / Screen.width;
		}
	}
}
