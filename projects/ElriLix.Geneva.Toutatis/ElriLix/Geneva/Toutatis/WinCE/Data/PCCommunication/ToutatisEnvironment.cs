using System.Collections.Generic;

namespace ElriLix.Geneva.Toutatis.WinCE.Data.PCCommunication
{
    /// <summary>
    /// This holds the informations a PC-Application needs to know about a Toutatis.
    /// </summary>
    public class ToutatisEnvironment 
    {
        /// <summary>
        /// The name of the model i.e "DM-55".
        /// </summary>
        public string ModelName { get; set; }

        /// <summary>
        /// The list of the installed applications on the Toutatis.
        /// </summary>
        public List<ToutatisApplication> ApplicationInstalled { get; set; }
    }
}
