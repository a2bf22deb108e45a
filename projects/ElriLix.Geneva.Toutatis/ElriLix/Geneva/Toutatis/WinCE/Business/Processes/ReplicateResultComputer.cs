using System.Collections.Generic;
using System.Linq;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using System;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
	/// <summary>
	/// Helper for computing "synthetic" result from all the replicate.
	/// </summary>
	internal static class ReplicateResultComputer
	{
		/// <summary>
		/// Compute and return a synthetic analysis result for a set of replicates.
		/// The synthetic result contains averages values for the operations results of the replicates
		/// not detected as 'rejected'.
		/// If all sample analysis results are detected as 'rejected', the returned value is the last one.
		/// </summary>
		/// <param name="replicates">collection of sample analysis results (between 1 and 3).</param>
		/// <returns>A synthetic sample analysis result.</returns>
		public static SampleAnalysisResults ComputeReplicateAnalysisResults(IEnumerable<SampleAnalysisResults> replicates)
		{
			var allReplicates = replicates as SampleAnalysisResults[] ?? replicates.ToArray();
			var summaryResult = allReplicates.Where(sar => !sar.Rejected);
			var sarArray = summaryResult as SampleAnalysisResults[] ?? summaryResult.ToArray();

			// if all SampleAnalysisResults are supposed rejected, we take the last one.
			if (!sarArray.Any())
				return allReplicates.Last();

			var averageResult = (SampleAnalysisResults)sarArray.First().Clone();

			var initialValue = 0d;
			var initialNullableValue = (double?)0d;
			foreach (var operationResult in averageResult.SelectMany((sampleOperationResult) => sampleOperationResult))
			{
				operationResult.Result.Value = initialValue;
				operationResult.StandardDeviation = initialNullableValue;
				operationResult.Duration.Value = initialValue;
				operationResult.Temperature.Value = initialValue;
				operationResult.Alarms = 0;
			}

			foreach (var sampleAnalysisResults in sarArray)
			{
				for (var i = 0; i < sampleAnalysisResults.Count; i++)
				{
					var sampleOperationResult = sampleAnalysisResults[i];
					for (var j = 0; j < sampleOperationResult.Count; j++)
					{
						var operationResult = sampleOperationResult[j];

						averageResult[i][j].Result.Value += operationResult.Result.Value;
						averageResult[i][j].StandardDeviation += Math.Pow(operationResult.Result.Value, 2);
						averageResult[i][j].Duration.Value += operationResult.Duration.Value;
						averageResult[i][j].Temperature.Value += operationResult.Temperature.Value;

						averageResult[i][j].Alarms = averageResult[i][j].Alarms | operationResult.Alarms;
					}
				}
			}

			{
				var nrMeasured = sarArray.Count();
				foreach (var operationResult in averageResult.SelectMany((sampleOperationResult) => sampleOperationResult))
				{
					operationResult.Result.Value /= nrMeasured;
					if (operationResult.StandardDeviation != null)
						operationResult.StandardDeviation = Math.Sqrt(operationResult.StandardDeviation.Value / nrMeasured - Math.Pow(operationResult.Result.Value, 2));
					operationResult.Temperature.Value /= nrMeasured;
				}

				return averageResult;
			}
		}
	}
}
