/*
 * Pairs a ToutatisApplication with an XmlSignature as two settable properties, with no validation
 * or logic.
 */
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Toutatis.WinCE.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    public class SecuredToutatisApplication
    {
        public ToutatisApplication ToutatisApplication { get; set; }

        public XmlSignature ApplicationSignature { get; set; }
    }
}
