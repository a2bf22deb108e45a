/*
 * Repository of ToutatisApplication items that adds lookup by name, an application's XML file by
 * name, and a cache validity check.
 */
using ElriLix.Geneva.Common.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    public interface IApplicationsRepository : IRepository<ToutatisApplication>
    {
        ToutatisApplication GetApplicationByName(string applicationName);

        string GetApplicationXMLFileByName(string applicationName);

        bool AreApplicationsXMLFilesInCacheInvalid();
    }
}
