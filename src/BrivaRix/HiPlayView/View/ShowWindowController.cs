/*
 * Lays out one horizontal row of length ShowItem cells, centred on point, and passes grid data,
 * input state and animations to them. Init sets length, sizes the background, destroys the old
 * cells, builds new ones placed by GetPosition, and then calls Refresh. Cells call back through
 * Clean, which forwards to the view controller, so InitCtrl must run first. GetViewData collects
 * each cell's image world position and pivot for a settle view.
 */
using System.Collections.Generic;
using BrivaRix.HiPlay.WordBound;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace BrivaRix.HiPlayView.View
{
    public class ShowWindowController : MonoBehaviour
    {
        [SerializeField] private GameObject prefab;

        [SerializeField] private Image bg;
        [SerializeField] private RectTransform bgRect;
        [SerializeField] private RectTransform point;
        private WordBoundPlayViewController ctrl;
        private int length;
        /// <summary>
        /// The cells are in index order from left to right, and cell i is driven by datas[i].
        /// </summary>
        private List<ShowItem> items = new List<ShowItem>();

        public void InitCtrl(WordBoundPlayViewController ctrl)
        {
            this.ctrl = ctrl;
        }

        private void InitBlack()
        {
        }
        

        /// <summary>
        /// Old cells are destroyed, not pooled, and then length new cells are built. The datas list
        /// must have at least length entries, because Refresh indexes it by cell.
        /// </summary>
        public void Init(List<GameGridShowData> datas, int length)
        {
            this.length = length;
            SetBG();

            for (int i = 0; i < items.Count; i++)
            {
                Destroy(items[i].gameObject);
            }
            items.Clear();
            for (int i = 0; i < length; i++)
            {
                var obj = BoundResourcesManager.GetObj(prefab);
                ShowItem newItem = obj.GetComponent<ShowItem>();
                obj.transform.SetParent(point);
                obj.transform.localRotation = Quaternion.identity;
                obj.transform.localScale = Vector3.one;
                newItem.Init(this);
                newItem.SetPosition(GetPosition(i));
                items.Add(newItem);
            }
            Refresh(datas, false);
            InitBlack();
        }

        /// <summary>
        /// Only the cell at index is marked as the input cell. Cells at index and after get
        /// IsClearLast(true). For example, with index 2 of 5, cells 2, 3 and 4 get true.
        /// </summary>
        public void SetCurInput(int index)
        {
            for (int i = 0; i < items.Count; i++)
            {
                items[i].SetInputState(index == i);
                items[i].IsClearLast(i >= index);
            }
        }

        private void SetBG()
        {
            bg.sprite = BoundResourcesManager.GetSprite(SpriteType.ShowBigBG);
            bg.type = Image.Type.Sliced;
            float mSize = WordBoundPlayViewController.GetSize() + WordBoundPlayViewController.BlockSize();
            // Width is length cells plus gaps, minus one trailing gap, plus a padding of 20 times
            // the scale. Height is one cell plus the same padding.
            bgRect.sizeDelta = new Vector2(mSize * length + 20 * WordBoundPlayViewController.GetScale()- WordBoundPlayViewController.BlockSize(), WordBoundPlayViewController.GetSize() + 20 * WordBoundPlayViewController.GetScale());
        }

        public void Clean(int index)
        {
            ctrl.Clean(index);
        }

        public void RefreshScaleAnimation(List<GameGridShowData> datas)
        {
            Refresh(datas);
            for (int i = 0; i < items.Count; i++)
            {
                // Each cell's scale starts 0.05 s after the previous one. For example, cell 3
                // starts at 0.15 s.
                items[i].DoScale(i * 0.05f);
            }
        }

        public void RefreshWrongAnimation(List<GameGridShowData> datas)
        {
            Refresh(datas);
            for (int i = 0; i < items.Count; i++)
            {
                items[i].PlayWrong();
            }
        }

        public void Refresh(List<GameGridShowData> datas, bool isNeedPlayShow = false)
        {
            bool hasChar = false;
            // The loop walks from right to left. hasChar turns true at the rightmost cell with
            // non-null GameCharData and then stays true, so only that cell can get the play-show
            // flag. For example, with chars in cells 0 to 2 of 5, only cell 2 is flagged. datas
            // needs at least items.Count entries.
            for (int i = items.Count-1; i >=0; i--)
            {
                bool lastHasChar = hasChar;
                if (!hasChar)
                {
                    hasChar = datas[i].GameCharData != null;
                }
                items[i].Refresh(datas[i],i, (hasChar != lastHasChar) && isNeedPlayShow);
            }
        }

        public void ShowItem(bool isShow)
        {
            for (int i = 0; i < items.Count; i++)
            {
                items[i].Show(isShow);
            }
        }

        public void MyDestroy()
        {
            for (int i = 0; i < items.Count; i++)
            {
                items[i].MyDestroy();
            }
            items.Clear();
        }

        public void CleanAni(int index, List<GameGridShowData> data)
        {
            for (int i = 0; i < items.Count; i++)
            {
                // Only cells at index and to its right play the clean animation.
                if (index <= i)
                {
                    items[i].CleanAni(data[i]);
                }
            }
        }

        public Vector3 GetPosition(int index)
        {
            Vector3 pos = Vector3.zero;
            // The index wraps with modulo length, so length must not be zero.
            pos.x = GetPosition(index % length, length, WordBoundPlayViewController.GetSize(), WordBoundPlayViewController.BlockSize());
            pos.y = 0;
            return pos;
        }
        /// <summary>
        /// Returns the hint point of the last cell whose ID matches, or Vector3.zero when no cell
        /// matches.
        /// </summary>
        public Vector3 GetItemPosition(int showID)
        {
            var pos = Vector3.zero;
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i].GetID() == showID)
                {
                    pos = items[i].GetHintEffectPoint().position;
                }
            }
            return pos;
 
        }
        /// <summary>
        /// Returns the cell's x offset from the row centre, with a step of s = cellsize + space.
        /// Even case: with total 4, the indices give -1.5s, -0.5s, 0.5s and 1.5s. Odd case: with
        /// total 3, _half is 2, giving -s, 0 and s.
        /// </summary>
        public float GetPosition(int index, int total, float cellsize, float space)
        {
            float result = 0f;
            if (total % 2 == 0) //偶数排列
            {
                int half = (total / 2);
                int curIndex = index + 1;
                float _half = half + 0.5f;
                result = (curIndex - _half) * (cellsize + space);
            }
            else
            {
                int curIndex = index + 1;
                int _half = (total+1) / 2;
                if (curIndex != _half)
                {
                   result = (curIndex - _half) * (cellsize + space);
                }
                else
                {
                    result = 0;
                }
            }
            return result;
        }

        public SettleViewData GetViewData()
        {
            SettleViewData viewData = new SettleViewData();
            // The cell size and font size are fixed values. Only the scale follows the controller.
            viewData.CellSize = new Vector2(129, 136);
            viewData.CellScale = new Vector2(WordBoundPlayViewController.GetScale(),WordBoundPlayViewController.GetScale());
            viewData.FontSize = 96;
            viewData.ViewDatas = new List<SettleViewCellData>();
            for (int i = 0; i < items.Count; i++)
            {
                SettleViewCellData cellViewData = new SettleViewCellData();
                cellViewData.WorldPosition = items[i].GetImageWorldPosition();
                cellViewData.WorldPivot = items[i].GetImagePivot();
                viewData.ViewDatas.Add(cellViewData);
            }

            return viewData;
        }
    }
}
