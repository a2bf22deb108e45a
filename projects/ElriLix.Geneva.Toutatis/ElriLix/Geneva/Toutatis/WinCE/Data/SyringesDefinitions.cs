using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.WinCE.Tools; 

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    /// <summary>
    /// Represents syringes definitions.
    /// </summary>   
    public class SyringesDefinitions : ISyringesDefinitions
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SyringesDefinitions"/> class.
        /// </summary> 
        private SyringesDefinitions()
        {
        }  
    
        /// <summary>
        /// Syringe list.
        /// </summary> 
        public List<SyringeParameters> Syringes { get; set; }

        /// <summary>
        /// Creates the syringes definitions from hard coded values.
        /// </summary>
        /// <returns>Syringes definitions.</returns>
        public static SyringesDefinitions CreateFromHardCodedValues()
        {
            return new SyringesDefinitions
                       {
                           Syringes = new List<SyringeParameters>
                                          {
                                              ToutatisDefaultParameters.CreateHamilton2Point5mLSyringe(),
                                              ToutatisDefaultParameters.CreateHamilton5mLSyringe(),
                                              ToutatisDefaultParameters.CreateHamilton10mLSyringe(),
                                              ToutatisDefaultParameters.CreateHamilton25mLSyringe()
                                          }
                       };
        }

        /// <summary>
        /// Creates the syringes definitions from file.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <returns>Syringes definitions.</returns>
        public static SyringesDefinitions CreateFromFile(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                return null;
            }
            try
            {
                var xmlSerializer = new XmlSerializer(typeof(SyringesDefinitions));
                using (var fileStream = new FileStream(filePath, FileMode.Open))
                { 
                        var syringesDefinitions = (SyringesDefinitions)xmlSerializer.Deserialize(fileStream); 
                        return syringesDefinitions;
                    } 
            } catch( Exception)
            {
                return null;
            }
        }
    }
}
