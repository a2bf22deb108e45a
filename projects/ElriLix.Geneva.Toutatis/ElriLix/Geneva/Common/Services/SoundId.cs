/*
 * Identifies the sounds that can be played. Values count up from InstrumentReady at 0, so
 * inserting a member shifts every later value.
 */
namespace ElriLix.Geneva.Common.Services
{
    /// <summary>
    /// The different sounds.
    /// </summary>
    public enum SoundId 
    { 
        InstrumentReady = 0, 
        SwitchOff, 
        Information,
        ErrorAlarm,
        ResultsOk,
        ResultsNoOk,
        WrongEntry,
        ClearKeyPress,
        AcceptKeyPress,
        MoreKeyPress,
        DirectionKeyPress,
        NumericKeyPress
    };
}
