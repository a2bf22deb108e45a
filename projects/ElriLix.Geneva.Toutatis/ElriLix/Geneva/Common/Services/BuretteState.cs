namespace ElriLix.Geneva.Common.Services
{
    /// <summary>
    /// The different state of the Burette
    /// </summary>
    public enum BuretteState
    {
        Idle, 
        DeliverInProgress, 
        DoseInProgress, 
        FillInProgress,
        ManualFillInProgress, 
        EmptyToBeakerInProgress, 
        EmptyToBottleInProgress, 
        PurgeInProgress, 
        RinseInProgress, 
        ReplaceMoveDownInProgress,
    }
}
