/*
 * Builds a vertical stack of RecordRowItem rows under mask, one row per entry in a record list,
 * spaced by the controller's cell size plus gap. Init destroys any old rows and fills them from
 * recordData. It then sizes the background to a square of wordLength cells and calls InitRecord.
 * InitRecord runs AddRecord again with wordLength null entries. AddRecord reuses existing rows and
 * creates new ones only when the list is too short.
 */
using System;
using System.Collections.Generic;
using BrivaRix.HiPlay.WordBound;
using UnityEngine;
using UnityEngine.UI;

namespace BrivaRix.HiPlayView.View
{
    public class RecordWindowController : MonoBehaviour
    {
        [SerializeField] private GameObject recordPrefab;

        [SerializeField] private Image imageBG;
        [SerializeField] private RectTransform bgRect;
        [SerializeField] private RectTransform mask;
        private int wordLength;
        private WordBoundPlayViewController ctrl;
        /// <summary>
        /// Rows are kept across AddRecord calls, and the list only grows. Only Init and MyDestroy
        /// empty it.
        /// </summary>
        private List<RecordRowItem> recordItems = new List<RecordRowItem>();
        public void Init(WordBoundPlayViewController ctrl, List<GameRecordData> recordData, int curWordLength)
        {
            this.ctrl = ctrl;
            this.wordLength = curWordLength;
            // Old rows are destroyed and the list is cleared, so the following AddRecord builds
            // fresh rows for this word length.
            for (int i = 0; i < recordItems.Count; i++)
            {
                recordItems[i].MyDestroy();
            }
            recordItems.Clear();
            if (recordData != null)
            {
                Refresh(recordData);
            }
            imageBG.sprite = BoundResourcesManager.GetSprite(SpriteType.RecordBigBG);
            imageBG.type = Image.Type.Sliced;
            // The side length is wordLength times (cell size + gap), and 10 is added for padding.
            // For example, 5 letters with size 100 and gap 10 give 550, so the side is 560.
            float worldSize = (curWordLength * (WordBoundPlayViewController.GetSize() + WordBoundPlayViewController.BlockSize()));
            bgRect.sizeDelta = new Vector2(worldSize + 10, worldSize + 10);
            InitRecord();
            SetRecordPosition();
        }

        public void InitRecord()
        {
            // The list holds wordLength null entries, so AddRecord refreshes the first wordLength
            // rows with null data.
            List<GameRecordData> tempData = new List<GameRecordData>(wordLength);
            for (int i = 0; i < wordLength; i++)
            {
                tempData.Add(null);
            }
            AddRecord(tempData);
        }

        public void SetRecordPosition()
        {
            float offset;
            switch (wordLength)
            {
                case 3:
                    offset = 698;
                    break;
                case 4:
                    offset = 694.6f;
                    break;
                case 5:
                    offset = 685.5f;
                    break;
                case 6:
                    offset = 678.3f;
                    break;
                default:
                    offset = 698.2f;
                    break;
            }
        }

        public void Refresh(List<GameRecordData> datas, bool addRecord = false)
        {
            AddRecord(datas);
            if (addRecord)
            {
                for (int i = 0; i < recordItems.Count; i++)
                {
                    // Only the row whose index equals wordLength gets true. This is the same flag
                    // that row receives in Init.
                    recordItems[i].PlayMoveAnimation(wordLength == i);
                }
            }
        }

        private void AddRecord(List<GameRecordData> datas)
        {
            // Every row is hidden first. Then only the first datas.Count rows get RefreshData, and
            // the rest stay as Hide left them.
            for (int i = 0; i < recordItems.Count; i++)
            {
                recordItems[i].Hide();
            }
            for (int i = 0; i < datas.Count; i++)
            {
                // A new row is created only when no row exists yet at this index. For example,
                // with 3 rows and 5 entries, rows 3 and 4 are created.
                if (i >= recordItems.Count)
                {
                    var obj = BoundResourcesManager.GetObj(recordPrefab);
                    obj.name = recordPrefab.name;
                    RecordRowItem newItem = obj.GetComponent<RecordRowItem>();
                    obj.transform.SetParent(mask);
                    obj.transform.localScale = Vector3.one;
                    obj.transform.localRotation = Quaternion.identity;
                    newItem.SetPosition(new Vector2(0, i * (WordBoundPlayViewController.GetSize() + WordBoundPlayViewController.BlockSize())));
                    newItem.Init(ctrl, wordLength, wordLength == i);
                    recordItems.Add(newItem);
                }
                recordItems[i].RefreshData(datas[i]);
                // The position is set again on every call, so reused rows line up at y = i * (cell
                // size + gap).
                recordItems[i].SetPosition(new Vector2(0, i * (WordBoundPlayViewController.GetSize() + WordBoundPlayViewController.BlockSize())));
            }
        }

        public void MyDestroy()
        {
            for (int i = 0; i < recordItems.Count; i++)
            {
                recordItems[i].MyDestroy();
            }
            recordItems.Clear();
        }
    }
}
