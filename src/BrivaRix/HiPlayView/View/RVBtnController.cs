/*
 * Shows or hides a rewarded-video marker based on the play controller's IsCanPlayRV flag, and
 * opens the RV tip window when the marker is clicked. Update re-reads the flag every CD seconds.
 * Init must run before the first Update, because Refresh reads playController.
 */
using BrivaRix.HiPlay.WordBound;
using UnityEngine;
using UnityEngine.UI;
using BrivaRix.UIFramework;
using MyLib;

namespace BrivaRix.HiPlayView.View
{
    public class RVBtnController : MonoBehaviour
    {
        private IWordBound2UIController playController;

        [SerializeField] private GameObject rvPoint;
        [SerializeField] private GameObject rvRewardCountPoint;
        [SerializeField] private Text rvRewardCountText;
        [SerializeField] private BtnAniController btnAniController;
        private WordBoundPlayViewController wordBoundPlayViewController;
        /// <summary>
        /// Seconds since the last poll. A refresh happens on the first frame where this exceeds CD
        /// (3), and the timer then resets to 0.
        /// </summary>
        private float timer = 0;
        public const float CD = 3f;
        public void Init(WordBoundPlayViewController wordBoundPlayViewController, IWordBound2UIController playController)
        {
            this.playController = playController;
            this.wordBoundPlayViewController = wordBoundPlayViewController;
            Refresh();
            timer = 0;
            // The one-shot animation starts only when it is not already playing, so calling Init
            // again does not restart it.
            if (!btnAniController.IsPlay())
            {
                btnAniController.PlayOneShot();
            }
            btnAniController.SetCanvasLayer(wordBoundPlayViewController.GetMostCanvasLayer());
        }

        public void Update()
        {
            timer += Time.deltaTime;
            if (timer > CD)
            {
                Refresh();
                timer = 0;
            }
        }

        public void Refresh()
        {
            rvPoint.SetAct(playController.IsCanPlayRV);
        }

        public Vector3 GetWorldPosition()
        {
            return transform.position;
        }

        public void OnClick()
        {
            // Clicks are ignored while the marker is hidden or while the view controller blocks
            // touch.
            if (rvPoint.activeSelf&& wordBoundPlayViewController.IsCanTouch())
            {
                AudioManager.Instance.PlayAudio("s_click");
                // The flag is read again here instead of trusting the last poll. Refresh runs
                // before the window opens so the marker matches the value just read.
                bool isSuccess = playController.IsCanPlayRV;
                if (isSuccess)
                {
                    Refresh();
                    var windowData = PlayViewManager.GetRVTipUIWindowData(new RVTipUIData { PlayCtrl=playController});
                    HiUIManager.Instance.Show(windowData);
                }
            }
        }
    }
}
