/*
 * Shows the shuffle button's free count, or else its cost, taken from the play controller. Clicks
 * are passed to the view controller's Shuffle. Init must run before Refresh or OnClick, because
 * both use the stored controllers.
 */
using System.Linq;
using BrivaRix.HiPlay.WordBound;
using UnityEngine;
using UnityEngine.UI;

namespace BrivaRix.HiPlayView.View
{
    public class ShuffleBtnController : MonoBehaviour
    {
        [SerializeField] private Text costText;
        [SerializeField] private Text countText;
        [SerializeField] private Image image;
        [SerializeField] private GameObject costPoint;
        [SerializeField] private GameObject countPoint;
        private IWordBound2UIController playController;
        private WordBoundPlayViewController wordBoundPlayViewController;
        public void Init(WordBoundPlayViewController wordBoundPlayViewController,IWordBound2UIController playController)
        {
            this.playController = playController;
            image.sprite = BoundResourcesManager.GetSprite(SpriteType.Shuffle);
            this.wordBoundPlayViewController = wordBoundPlayViewController;
            Refresh();
        }

        public void Refresh()
        {
            // A positive count shows the count badge and hides the cost. Otherwise the count badge
            // is hidden and the cost shows only if ShuffleCost > 0, so with count 0 and cost 0
            // both are hidden. Both labels are written in every case.
            if (playController.ShuffleCount > 0)
            {
                costPoint.SetAct(false);
                countPoint.SetAct(true);
            }
            else
            {
                countPoint.SetAct(false);
                costPoint.SetAct(playController.ShuffleCost>0);
            }
            SetCountInfo(playController.ShuffleCount);
            SetCostInfo(playController.ShuffleCost);
        }
        /// <summary>
        /// Receives ShuffleCount despite the parameter name.
        /// </summary>
        public void SetCountInfo(int cost)
        {
            countText.text = cost+"";
        }
        public void SetCostInfo(int cost)
        {
            costText.text = cost + "";
        }

        /// <summary>
        /// The click does not call Refresh, so the labels change only when Refresh is called again.
        /// </summary>
        public void OnClick()
        {
            wordBoundPlayViewController.Shuffle();
        }
    }
}
