/*
 * Names the start, cancel and finish notifications for each burette operation, grouped three per
 * operation, mostly in that order. Values are implicit integers in declaration order from 0, so
 * inserting or moving a member renumbers every member after it.
 */
namespace ElriLix.Geneva.Common.Services
{
    /// <summary>
    /// The different operations of the Burette.
    /// Each one carries a name of operation and a status.
    /// </summary>
    public enum BuretteMessageOperation
    {
        FillStarted,
        FillCanceled,
        FillFinished,
        
        ManualFillStarted,
        ManualFillCanceled,
        ManualFillFinished,
        
        DeliverStarted,
        DeliverCanceled,
        DeliverFinished,
        
        EmptyToBeakerStarted,
        EmptyToBeakerCanceled,
        EmptyToBeakerFinished,
        
        PurgeStarted,
        PurgeCanceled,
        PurgeFinished,
        
        DoseStarted,
        DoseCanceled,
        DoseFinished,

        EmptyToBottleCanceled,
        EmptyToBottleStarted,
        EmptyToBottleFinished,
        
        RinseStarted,
        RinseCanceled,
        RinseFinished,

        ReplaceMoveUpAllCanceled,
        ReplaceMoveUpAllFinished,

        ReplaceMoveDownAllStarted,
        ReplaceMoveDownAllCanceled,
        ReplaceMoveDownAllFinished,
    }
}
