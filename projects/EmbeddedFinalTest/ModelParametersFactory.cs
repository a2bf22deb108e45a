/*
 * Builds the instrument model settings once and caches them. It reads the first line of a model
 * text file in flash storage and creates that file with a fixed default model text if it is
 * missing. It turns that line into ModelParameters and attaches one default 10 mL syringe, or two
 * when the model has more than one syringe.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using ElriLix.Geneva.Toutatis.WinCE.Data;


namespace Embedded_FinalTest
{
    public class ModelParametersFactory
    {
        private static ModelParameters _modelParameters { get; set;}

        internal ModelParametersFactory()
        {
            // Creating an instance clears the shared cache, so the next call reads the file again.
            _modelParameters = null;
        }

        public static ModelParameters GetModelParameters()
        {
            string pathFile;

            if (_modelParameters == null)
            {
                pathFile = Path.Combine(ElriLix.Geneva.WinCE.Tools.PathHelper.DevicePath(Emb_FinalForm.ApplicationFolder), "Model.txt");

                if (!File.Exists(pathFile))
                {
                    // The folder must exist before File.CreateText can create the file, and
                    // CreateDirectory does nothing if it is already there.
                    Directory.CreateDirectory(Path.GetDirectoryName(pathFile));
                    StreamWriter createdwriter = File.CreateText(pathFile);
                    createdwriter.WriteLine("AT1122");
                    createdwriter.Close();
                }

                using (StreamReader reader = new StreamReader(pathFile))
                {
                    //Read first liane to get Model
                    string modelText = reader.ReadLine();
                    // Only the first line counts, and an empty file makes ReadLine return null,
                    // which is passed on unchanged.
                    _modelParameters = ModelParameters.CreateFromModel(modelText);
                    // Any syringe count above one gets exactly two syringes; for example, a count
                    // of 3 still yields a list of 2.
                    if (_modelParameters.NumberOfSyringes > 1)
                    {
                        _modelParameters.SyringesParameters = new List<ElriLix.Geneva.Common.Data.SyringeParameters>
						{
							ToutatisDefaultParameters.CreateHamilton10mLSyringe(),
							ToutatisDefaultParameters.CreateHamilton10mLSyringe()
						};
                    }
                    else
                    {
                        _modelParameters.SyringesParameters = new List<ElriLix.Geneva.Common.Data.SyringeParameters>
						{
							ToutatisDefaultParameters.CreateHamilton10mLSyringe()
						};
                    }
                }
            }

            return _modelParameters;
        }
    }
}
