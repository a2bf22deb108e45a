namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    /// <summary>
    /// Choice made by the user (or the PC) on the view of an analysis state.
    /// </summary>
    public enum UserChoice
    {
        None,
        Next,
        Select,
        Start = Select,
        Exit,
        Retry = Exit,
        Replicate,
        NewSample,
        CellManagement,
        ProbeDisconnection,
        ValidateCalibration,
        RejectCalibration,
        RejectFullCalibration,
        ConfirmRejection,
        CancelRejection
    }
}
