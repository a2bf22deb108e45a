/*
 * Contract for saving a named application to a given location.
 */
namespace ElriLix.Geneva.Common.Services
{
    public interface IApplicationSaver
    {
        void Save(string applicationName, string location);
    }
}
