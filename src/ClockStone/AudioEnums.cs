/*
 * Enums that select how an audio item picks its sub-items and what kind each sub-item is.
 */
namespace ClockStone
{
    /// <summary>
    /// Members are numbered 0 to 8 in declaration order, with Disabled as 0.
    /// </summary>
    public enum AudioPickSubItemMode
    {
        Disabled,
        Random,
        RandomNotSameTwice,
        Sequence,
        SequenceWithRandomStart,
        AllSimultaneously,
        TwoSimultaneously,
        StartLoopSequenceWithFirst,
        RandomNotSameTwiceOddsEvens
    }

    public enum AudioSubItemType
    {
        Clip,
        Item
    }
}
