using System;
using System.Collections.Generic;
using System.Linq;

namespace BrivaRix.HiPlay.WordBound
{
    /// <summary>
    /// The game of one word: its letters, the show row's cells, the past guesses and what shuffles
    /// and rewarded videos are left.
    /// </summary>
    public class WordBoundPlayController : IWordBound2UIController
    {
        private static readonly Random random = new Random();

        public WordBoundPlayController(string word)
        {
            WordLength = word.Length;
            for (int i = 0; i < word.Length; i++)
            {
                Letters.Add(new GameCharData { Letter = word[i], LetterID = i });
                // IDs start at 1, because ShowItem.GetID gives 0 for a cell with no data.
                ShowDatas.Add(new GameGridShowData { ShowGridID = i + 1 });
            }
        }

        public int WordLength { get; }
        public List<GameCharData> Letters { get; private set; } = new List<GameCharData>();
        public List<GameGridShowData> ShowDatas { get; } = new List<GameGridShowData>();
        public List<GameRecordData> RecordDatas { get; } = new List<GameRecordData>();
        public int ShuffleCount { get; set; }
        public int ShuffleCost { get; set; }
        public int Coin { get; set; }
        public int RVRewardCount { get; set; }
        public bool IsCanPlayRV => RVRewardCount > 0;

        /// <summary>
        /// Every cell from index on loses its letter; its hint stays.
        /// </summary>
        public void Clean(int index)
        {
            for (int i = index; i < ShowDatas.Count; i++)
            {
                ShowDatas[i].GameCharData = null;
                ShowDatas[i].State = ShowState.Empty;
            }
        }

        /// <summary>
        /// Spends a free shuffle while any are left, else pays ShuffleCost; with too few coins it
        /// changes nothing.
        /// </summary>
        public void Shuffle()
        {
            if (ShuffleCount > 0)
            {
                ShuffleCount--;
            }
            else if (Coin >= ShuffleCost)
            {
                Coin -= ShuffleCost;
            }
            else
            {
                return;
            }
            Letters = Letters.OrderBy(letter => random.Next()).ToList();
        }
    }
}
