/*
 * Every frame, copies the target's world x and/or y onto this object's transform, as the two flags
 * select, and leaves the other axis as it was.
 */
using DG.Tweening;
using BrivaRix.HiBase.Common;
using UnityEngine;
using UnityEngine.UI;

public class BindPosition : MonoBehaviour
{
	[SerializeField]
	private Transform targetRect;
	[SerializeField]
	private bool bindY;
	[SerializeField]
	private bool bindX;

	private Transform rect;


	void Start()
	{
		rect = this.transform;
	}

    void Update()
    {
		if(bindX)
		{
			if(rect.position.x != targetRect.position.x)
			{
				// Assigning a Vector2 to position also sets world z to 0.
				rect.position = new Vector2(targetRect.position.x, rect.position.y);
			}
		}

		if(bindY)
		{
			if(rect.position.y != targetRect.position.y)
			{
				rect.position = new Vector2(rect.position.x, targetRect.position.y);
			}
		}
	}
}
