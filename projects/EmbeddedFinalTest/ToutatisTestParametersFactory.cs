/*
 * Loads the test parameters from a fixed XML path on the hard disk on the first call and keeps
 * them in a static field. Later calls return the same object without reading the file again.
 */
using System.Diagnostics.CodeAnalysis;
using System.IO;
using ElriLix.Geneva.Toutatis.WinCE.Hardware;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Common.Services;

namespace Embedded_FinalTest
{
    public class ToutatisTestParametersFactory
    {
        static ToutatisTestParameters _toutatisTestParameters = null;

        internal ToutatisTestParametersFactory()
        {
            // Creating an instance clears the shared cache, so the next call rereads the file.
            _toutatisTestParameters = null;
        }

        public static ToutatisTestParameters GetToutatisTestParameters() 
        {
            string pathFileToutatisTestResourceNames;

            if (_toutatisTestParameters == null) 
            {
                pathFileToutatisTestResourceNames = Path.Combine(Emb_FinalForm.InstallationFolder,
                                                       "ToutatisTestParameters.xml");


                // If the reader yields null, the cache stays empty and the next call tries the
                // file again.
                _toutatisTestParameters = ToutatisTestParametersXmlReader.ReadToutatisTestParameters(pathFileToutatisTestResourceNames);
            }

            return _toutatisTestParameters;
        }
    }
}
