using UnityEngine;

namespace BrivaRix.HiBase.Common
{
    /// <summary>
    /// A text and the style it is drawn in.
    /// </summary>
    public class TextData
    {
        public string Value;
        public int FontSize;
        public Color FontColor;
        public Font TextFont;
        public TextAnchor TextAnchor;
        public FontStyle FontStyle;
    }
}
