namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    /// <summary>
    /// Define the choice the user have in the pump replacement selection view
    /// </summary>
    internal enum PumpCassetteReplacementSelectionChoice
    {
        PumpOne,
        PumpTwo,
        ExternalPump
    }
}
