namespace BrivaRix.HiPlayView.View
{
    /// <summary>
    /// The play screen's sprites, loaded by name.
    /// </summary>
    public enum SpriteType
    {
        ShowBigBG,
        RecordBigBG,
        Shuffle,
        ShowLetterBG,
        ShowTipBG,
        CommonBlack2
    }

    /// <summary>
    /// The play screen's text styles.
    /// </summary>
    public enum TextContentType
    {
        ShowGrid
    }
}
