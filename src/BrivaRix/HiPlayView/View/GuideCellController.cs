using UnityEngine;

namespace BrivaRix.HiPlayView.View
{
    /// <summary>
    /// Marks a cell for the guide by the letter it holds.
    /// </summary>
    public class GuideCellController : MonoBehaviour
    {
        public string GuideId;
    }
}
