namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    /// <summary>
    /// Steps of the gravimetric syringe test run by VolumeDispenseWorker (same order as in the final test's BuretteForm).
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
