using System.Collections.Generic;

namespace BrivaRix.HiPlay.WordBound
{
    /// <summary>
    /// What the play view reads of the game and asks it to do.
    /// </summary>
    public interface IWordBound2UIController
    {
        int RVRewardCount { get; }
        bool IsCanPlayRV { get; }
        int ShuffleCount { get; }
        int ShuffleCost { get; }
        int WordLength { get; }
        List<GameGridShowData> ShowDatas { get; }
        List<GameRecordData> RecordDatas { get; }

        void Clean(int index);

        void Shuffle();
    }
}
