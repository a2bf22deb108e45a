namespace ElriLix.Geneva.Measurement
{
    /// <summary>
    /// Ratios between the current units.
    /// </summary>
    internal static class CurrentComposite
    {
        /// <summary>Nanoamperes in one microampere.</summary>
        public const double NanoPerMicro = 1000;
    }
}
