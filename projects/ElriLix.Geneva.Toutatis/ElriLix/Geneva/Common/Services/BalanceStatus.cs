namespace ElriLix.Geneva.Common.Services
{
    /// <summary>
    /// States of balance connexion.
    /// </summary>
    public enum BalanceStatus
    {
        Connected,
        WrongFormat,
        Disconnected
    }
}
