using BrivaRix.HiPlay.WordBound;
using BrivaRix.UIFramework;

namespace BrivaRix.HiPlayView.View
{
    /// <summary>
    /// What the RV tip window is opened with.
    /// </summary>
    public class RVTipUIData
    {
        public IWordBound2UIController PlayCtrl;
    }

    /// <summary>
    /// The play screen's windows.
    /// </summary>
    public static class PlayViewManager
    {
        public static UIWindowData GetRVTipUIWindowData(RVTipUIData data)
        {
            return new UIWindowData { WindowName = "RVTipUI", Data = data };
        }
    }
}
