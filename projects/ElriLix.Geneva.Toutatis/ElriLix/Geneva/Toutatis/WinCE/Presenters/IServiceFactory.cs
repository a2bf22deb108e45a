/*
 * Produces ILogger instances. The CA1724 suppression silences the warning that this type name
 * matches a namespace.
 */
using System.Diagnostics.CodeAnalysis;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    [SuppressMessage("Microsoft.Usage", "CA1724:TypeNamesShouldNotMatchNamespaces", MessageId = "ElriLix.Geneva.Toutatis.WinCE.Presenters.IServiceFactory", Justification = "Temp")]
    public interface IServiceFactory
    {
        ILogger CreateLogger();
    }
}
