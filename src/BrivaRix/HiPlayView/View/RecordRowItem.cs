/*
 * Lays out one row of pooled record tiles centred on the row's origin, and animates the row
 * sliding up into place. Init builds the tiles. SetPosition fixes the resting position that
 * MoveAni slides toward. RefreshData fills the tiles by index from a GameRecordData, and MyDestroy
 * returns the tiles and the row to the pool.
 */
using BrivaRix.HiPlay.WordBound;
using BrivaRix.HiPlayView.View;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace BrivaRix.HiPlayView.View
{
	public class RecordRowItem : MonoBehaviour
	{

		[SerializeField] private GameObject prefab;
		[SerializeField] private RectTransform rect;
		[SerializeField] private CanvasGroup CanvasGroup;
		private int wordLength;
		private WordBoundPlayViewController viewCtrl;

		/// <summary>
		/// Resting anchored position; it is set only by SetPosition and is used as the slide
		/// target.
		/// </summary>
		private Vector3 initialPosition;
		private List<RecordItem> items = new List<RecordItem>();
		private bool isLastLine;
		private Coroutine curCoroutine;

		public void Init(WordBoundPlayViewController viewCtrl, int length, bool isLastLine)
		{
			this.viewCtrl = viewCtrl;
			this.wordLength = length;
			this.isLastLine = isLastLine;
			// Builds exactly length tiles, so RefreshData later expects at least that many entries
			// in RecordDatas.
			for(int i = 0; i < length; i++)
			{
				var instance = BoundResourcesManager.GetObj(prefab);
				var recordItem = instance.GetComponent<RecordItem>();
				instance.transform.SetParent(transform);
				instance.transform.localRotation = Quaternion.identity;
				instance.transform.localScale = Vector3.one;
				recordItem.SetPosition(GetPosition(i), this.isLastLine);
				recordItem.Init(viewCtrl);
				recordItem.RefreshData(null);
				items.Add(recordItem);
			}
		}

		public void PlayMoveAnimation(bool isLast)
		{
			// A running slide is stopped first so two coroutines never move the row at once.
			if(curCoroutine != null)
			{
				StopCoroutine(curCoroutine);
				curCoroutine = null;
			}
			// Coroutines cannot start on an inactive object, so an inactive row is left where it
			// is.
			if(this.gameObject.activeSelf)
				curCoroutine = StartCoroutine(MoveAni(isLast));
		}

		IEnumerator MoveAni(bool isLast)
		{
			CanvasGroup.alpha = 1;
			// The row starts one cell height below its rest position and reaches it after 0.2
			// seconds; the last row also fades from alpha 1 to 0.
			var start = new Vector3(initialPosition.x, initialPosition.y - WordBoundPlayViewController.GetSize(), initialPosition.z);
			rect.anchoredPosition3D = start;
			var time = 0.2f;
			var timer = time;
			while(true)
			{
				yield return null;
				timer -= Time.deltaTime;
				rect.anchoredPosition3D = Vector3.Lerp(start, initialPosition, 1 - timer / time);
				if(isLast)
					CanvasGroup.alpha = Mathf.Lerp(1, 0, 1 - timer / time);

				for(int i = 0; i < items.Count; i++)
				{
					// Tiles are re-placed each frame relative to this transform while it moves.
					items[i].SetRelativePosition(transform, GetPosition(i));
				}

				if(timer < 0)
					break;
			}
			rect.anchoredPosition3D = initialPosition;
			curCoroutine = null;
		}

		public void RefreshData(GameRecordData datas)
		{
			if(datas != null)
			{

				rect.gameObject.SetActive(true);
				for(int i = 0; i < items.Count; i++)
				{
					// Tile i takes RecordDatas[i]; both branches leave the row visible.
					items[i].RefreshData(datas.RecordDatas[i]);
				}
			}
			else
			{

				rect.gameObject.SetActive(true);

			}
		}

		public void SetPosition(Vector3 pos)
		{
			if(rect != null)
			{
				rect.anchoredPosition3D = pos;
				initialPosition = pos;
			}
		}

		public void Hide()
		{
			rect.gameObject.SetActive(false);
		}

		public Vector3 GetPosition(int index)
		{
			Vector3 pos = Vector3.zero;
			// wordLength of zero would throw in the modulo, so Init must run first.
			pos.x = GetPosition(index % wordLength, wordLength, WordBoundPlayViewController.GetSize(), WordBoundPlayViewController.BlockSize());
			pos.y = 0;
			return pos;
		}

		public float GetPosition(int index, int total, float cellsize, float space)
		{
			float x = 0;
			// Centres the tiles. With 4 tiles, half is 2.5, and indices 0 to 3 give -1.5, -0.5,
			// 0.5 and 1.5 steps of cellsize plus space. With 3 tiles, half is 2, and the indices
			// give -1, 0 and 1.
			if(total % 2 == 0)
			{
				int curIndex = index + 1;
				float half = total / 2 + 0.5f;
				x = (curIndex - half) * (cellsize + space);
			}
			else
			{
				int curIndex = index + 1;
				int half = (total + 1) / 2;
				if(curIndex != half)
				{
					x = (curIndex - half) * (cellsize + space);
				}
				else
				{
					x = 0;
				}
			}
			return x;
		}

		public void MyDestroy()
		{
			foreach(var item in items)
			{
				item.MyDestroy();
			}
			items.Clear();
			// Alpha is reset because the last-row fade can leave it at 0 when the object goes back
			// to the pool.
			CanvasGroup.alpha = 1f;
			BoundResourcesManager.PutObj(this.gameObject);
		}
	}
}
