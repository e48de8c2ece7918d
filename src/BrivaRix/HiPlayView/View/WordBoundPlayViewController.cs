using System;
using BrivaRix.HiPlay.WordBound;
using UnityEngine;

namespace BrivaRix.HiPlayView.View
{
    /// <summary>
    /// The play view: it sets its windows and buttons going from the game's controller and passes
    /// their actions on to it.
    /// </summary>
    public class WordBoundPlayViewController : MonoBehaviour
    {
        [SerializeField] private ShowWindowController showWindow;
        [SerializeField] private RecordWindowController recordWindow;
        [SerializeField] private RVBtnController rvBtn;
        [SerializeField] private ShuffleBtnController shuffleBtn;
        private IWordBound2UIController ctrl;
        private bool canTouch;

        /// <summary>
        /// The tile's screen-derived scale: 1 on a 750x1334 screen or a taller one, less on a wider one.
        /// </summary>
        public static float GetScale()
        {
            return Math.Min(1, Screen.width * 1334f / (Screen.height * 750f));
        }

        public static float GetSize()
        {
            return 129 * GetScale();
        }

        public static float BlockSize()
        {
            return 10 * GetScale();
        }

        public void Init(IWordBound2UIController ctrl)
        {
            this.ctrl = ctrl;
            showWindow.InitCtrl(this);
            showWindow.Init(ctrl.ShowDatas, ctrl.WordLength);
            recordWindow.Init(this, ctrl.RecordDatas, ctrl.WordLength);
            rvBtn.Init(this, ctrl);
            shuffleBtn.Init(this, ctrl);
            canTouch = true;
        }

        public int GetMostCanvasLayer()
        {
            return GetComponent<Canvas>().sortingOrder + 1;
        }

        public bool IsCanTouch()
        {
            return canTouch;
        }

        public void Clean(int index)
        {
            ctrl.Clean(index);
            showWindow.CleanAni(index, ctrl.ShowDatas);
            showWindow.SetCurInput(index);
        }

        public void Shuffle()
        {
            ctrl.Shuffle();
            shuffleBtn.Refresh();
        }
    }
}
