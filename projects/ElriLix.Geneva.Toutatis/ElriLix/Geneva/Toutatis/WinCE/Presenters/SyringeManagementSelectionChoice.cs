namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    /// <summary>
    /// Define the choice offer to the user in the syringe management view
    /// </summary>
    internal enum SyringeManagementSelectionChoice
    {
        SyringeOne,
        SyringeTwo
    }
}
