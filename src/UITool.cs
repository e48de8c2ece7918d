using DG.Tweening;
using BrivaRix.HiBase;
using BrivaRix.HiBase.Common;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class UITool
{
    /// <summary>
    /// Resets the local transform after reparenting so the child sits at the parent's origin with
    /// unit scale.
    /// </summary>
    public static void SetMyParent(this Transform transform, Transform parent)
	{
		transform.SetParent(parent);
		transform.localPosition = Vector3.zero;
		transform.localScale = Vector3.one;
		transform.localRotation = Quaternion.identity;
	}

	/// <summary>
	/// Sets the object active or not, only where that changes it.
	/// </summary>
	public static void SetAct(this GameObject obj, bool isAct)
	{
		if(obj.activeSelf != isAct)
		{
			obj.SetActive(isAct);
		}
	}
}
