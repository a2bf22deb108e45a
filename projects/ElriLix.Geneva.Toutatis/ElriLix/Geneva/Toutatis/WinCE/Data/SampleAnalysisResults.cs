using System.Collections.Generic;
using System.Linq;
using ElriLix.Geneva.Common.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    /// <summary>
    /// The results of one sample of an analysis (a replicate, or the final result): its operation results, by electrode and titrant.
    /// </summary>
    public class SampleAnalysisResults : List<SampleOperationResults>, IDatabaseStorable
    {
        /// <summary>
        /// Gets or sets the database identifier.
        /// </summary>
        public int DatabaseId { get; set; }

        /// <summary>
        /// Gets or sets the sample (or standard solution) analysed.
        /// </summary>
        public Solution Solution { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the operator rejected this replicate.
        /// </summary>
        public bool Rejected { get; set; }

        /// <summary>
        /// Gets the temperature of the sample: that of its first operation that measured one, else unknown (NaN).
        /// </summary>
        public Celsius Temperature
        {
            get
            {
                var measured = this.FirstOrDefault(operations => !double.IsNaN(operations.Temperature.Value));
                return measured != null ? measured.Temperature : new Celsius(double.NaN);
            }
        }

        /// <summary>
        /// Gets how long the sample's operations lasted.
        /// </summary>
        public Duration Duration
        {
            get { return new Duration(this.Sum(operations => operations.Duration.ToSeconds()), DurationUnit.s); }
        }

        /// <summary>
        /// Gives the titrant volume of a blank: its titration result, which a blank gives in mL.
        /// </summary>
        public Volume GetAsBlankVolume()
        {
            var blank = this.SelectMany(operations => operations).OfType<TitrationResult>().First().Result;
            return new Volume(blank.Value, VolumeUnit.mL, blank.Resolution);
        }

        /// <summary>
        /// Creates a copy whose operation results can be changed without changing these (the solution, titrants and curves are shared).
        /// </summary>
        public object Clone()
        {
            var clone = new SampleAnalysisResults { DatabaseId = DatabaseId, Solution = Solution, Rejected = Rejected };
            foreach (var operations in this)
            {
                var operationsClone = new SampleOperationResults
                                          {
                                              DatabaseId = operations.DatabaseId,
                                              Date = operations.Date,
                                              ElectrodeName = operations.ElectrodeName,
                                              Titrant = operations.Titrant,
                                              Curve = operations.Curve,
                                              SecondaryCurve = operations.SecondaryCurve
                                          };
                operationsClone.AddRange(operations.Select(result => (OperationResult)result.Clone()));
                clone.Add(operationsClone);
            }

            return clone;
        }

        /// <summary>
        /// Gives the text that shows this result where it serves as a blank: its blank volume.
        /// </summary>
        public string ToBlankDisplay()
        {
            return GetAsBlankVolume().ToString();
        }
    }
}
