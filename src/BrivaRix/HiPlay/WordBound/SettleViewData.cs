using System.Collections.Generic;
using UnityEngine;

namespace BrivaRix.HiPlay.WordBound
{
    /// <summary>
    /// Where and how large the show row's cells are, for the settle view.
    /// </summary>
    public class SettleViewData
    {
        public Vector2 CellSize;
        public Vector2 CellScale;
        public int FontSize;
        public List<SettleViewCellData> ViewDatas;
    }

    /// <summary>
    /// One cell's place on the screen.
    /// </summary>
    public class SettleViewCellData
    {
        public Vector3 WorldPosition;
        public Vector2 WorldPivot;
    }
}
