namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    /// <summary>
    /// Steps of the gravimetric syringe test (VolumeDispenseWorker, the final test's BuretteForm).
    /// Member order matters: BuretteForm.GoToNextStep advances with ++, so the Init steps run first, then
    /// the measuring loop from Deliver to Fill, then Computation and End. Inserting or moving a
    /// member changes every transition.
    /// </summary>
    public enum BuretteTestStep
    {
        PurgeSyringes,
        DeliverInit,
        SamplerBottomInit,
        SamplerTopInit,
        BalanceTare,
        FillInit,
        Deliver,
        SamplerBottom,
        SamplerTop,
        ReadWeight,
        Fill,
        Computation,
        End
    }
}
