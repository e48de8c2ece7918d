using System.Collections.Generic;

namespace BrivaRix.HiPlay.WordBound
{
    /// <summary>
    /// One past guess: the row's cells as they were.
    /// </summary>
    public class GameRecordData
    {
        public List<GameGridShowData> RecordDatas = new List<GameGridShowData>();
    }
}
