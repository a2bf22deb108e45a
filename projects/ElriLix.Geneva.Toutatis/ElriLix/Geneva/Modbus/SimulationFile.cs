/*
 * Parses a simulation text file whose first line is a header and whose other lines are
 * measurements. A null file, an unparsable header or line, a thrown exception, or a file with no
 * measurement lines all return null, so the caller gets either complete data or nothing.
 */
using System.IO;
using System.Collections.Generic;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Modbus
{
	internal static class SimulationFile 
	{
		public static SimulatedData GetSimulatedData(FileInfo file)
		{
			if (file == null)
				return null;
			
			var data = new SimulatedData();

			try
			{
				using (var fileStream = file.OpenText())
				{
					string line = fileStream.ReadLine();
					var header = SimulatedDataHeader.Parse(line);
					
					if (header == null)
						return null;
					data.Header = header;
					data.Measurements = new List<SimulatedDataMeasurement>();
					
					while ((line = fileStream.ReadLine()) != null)
					{
						// Every line is parsed, and the first line that fails aborts the whole
						// load.
						SimulatedDataMeasurement measurement = SimulatedDataMeasurement.Parse(line);
						if (measurement == null)
						{
							return null;
						}
						
						data.Measurements.Add(measurement);
					}
					
					if (data.Measurements.Count == 0)  // the complete file is empty: an error
					{
						return null;
					}
				}
			}
			catch
			{
				// Any I/O or parsing exception is turned into a null result.
				return null;
			}
			
			return data;
		}
	}
}
