namespace ElriLix.Geneva.Toutatis.WinCE
{
    /// <summary>
    /// Status indicator
    /// </summary>
    public enum StatusIndicator
    {
        Normal, Good, Warning, Bad
    }
}
