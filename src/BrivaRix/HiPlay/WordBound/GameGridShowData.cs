namespace BrivaRix.HiPlay.WordBound
{
    /// <summary>
    /// A letter of the word; LetterID is its position in the word.
    /// </summary>
    public class GameCharData
    {
        public char Letter;
        public int LetterID;
    }

    /// <summary>
    /// A cell's hint: the letter it shows faded while no letter is placed.
    /// </summary>
    public class HintData
    {
        public bool IsHint;
        public bool IsDefaultHint;
        public GameCharData CharData;
    }

    /// <summary>
    /// Whether a cell holds a placed letter.
    /// </summary>
    public enum ShowState
    {
        Empty,
        Fill
    }

    /// <summary>
    /// One cell of the show row.
    /// </summary>
    public class GameGridShowData
    {
        public int ShowGridID;
        public GameCharData GameCharData;
        public HintData HintData;
        public ShowState State;

        public GameGridShowData ShallowClone()
        {
            return (GameGridShowData)MemberwiseClone();
        }
    }
}
