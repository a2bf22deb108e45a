/*
 * Gives lazy access to this assembly's embedded resources named BuretteTest.Properties.Resources,
 * plus a settable culture value.
 */
using System.Reflection;
using System.Resources;
using System.Globalization;
using System.ComponentModel;

namespace BuretteTest.Properties 
{
    internal class Resources
    {
        static ResourceManager _resMgr;
        static CultureInfo _resCulture;

        internal Resources(){}

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager
        {
            get
            {
                // Created on first access and cached, so later calls return the same manager.
                if (ReferenceEquals(_resMgr, null))
                {
                    ResourceManager temp = new ResourceManager("BuretteTest.Properties.Resources", typeof(Resources).Assembly);

                    _resMgr = temp;
                }
                return _resMgr;
            }
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]        
        public static CultureInfo Culture
        {
            // Only stores the value; it returns null until it is set.
            get { return _resCulture; }
            set { _resCulture = value; }
        }
    }
}
