namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    /// <summary>
    /// Message shown to the user during an excess titrant addition.
    /// </summary>
    public enum ExcessTitrantAdditionMessage
    {
        HideUserMessage,
        Fill,
        Manual,
        AutomaticStart,
        CheckTitrantUsedForAdditionWithCube,
        CheckTitrantUsedForAdditionWithAutomaticTitrator,
        AutoAdditionWaitingForReaction,
        AdditionEnding
    }
}
