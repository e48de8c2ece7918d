using BrivaRix.HiPlay.WordBound;
using BrivaRix.HiPlayView.View;
using UnityEngine;

namespace BrivaRix.App.Main
{
    /// <summary>
    /// The start: makes the game of the word and sets the play view going with it.
    /// </summary>
    public class GameMain : MonoBehaviour
    {
        [SerializeField] private WordBoundPlayViewController playView;
        [SerializeField] private string word;
        [SerializeField] private int shuffleCount;
        [SerializeField] private int shuffleCost;
        [SerializeField] private int coin;
        [SerializeField] private int rvRewardCount;

        private void Start()
        {
            playView.Init(new WordBoundPlayController(word)
            {
                ShuffleCount = shuffleCount,
                ShuffleCost = shuffleCost,
                Coin = coin,
                RVRewardCount = rvRewardCount
            });
        }
    }
}
