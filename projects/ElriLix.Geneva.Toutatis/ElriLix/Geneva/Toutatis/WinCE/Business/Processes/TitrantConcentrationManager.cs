using System;
using System.Collections.Generic;
using System.Linq;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Toutatis.WinCE.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    /// <summary>
    /// Gives the concentration of the titrants of an application from their last calibration in the results,
    /// and stores a concentration set by hand as a direct calibration.
    /// </summary>
    public class TitrantConcentrationManager : ITitrantConcentrationManager
    {
        private readonly IResultsRepository _repository;
        private readonly IList<Titrant> _titrants;

        /// <summary>
        /// Creates the manager of these titrants.
        /// </summary>
        /// <param name="repository">Results, where the titrant calibrations are stored.</param>
        /// <param name="titrants">Titrants of the application.</param>
        public TitrantConcentrationManager(IResultsRepository repository, IList<Titrant> titrants)
        {
            _repository = repository;
            _titrants = titrants;
        }

        /// <summary>Concentration of the titrant of this usage id: its last calibration, else its titer.</summary>
        public TitrantConcentration GetConcentration(string titrantUsageId)
        {
            var titrant = GetTitrant(titrantUsageId);
            var information = _repository == null ? null : _repository.GetLastTitrantCalibration(titrant);
            if (information != null && information.Concentration != null)
            {
                return information.Concentration;
            }
            return new TitrantConcentration(titrant.Titer.Value, titrant.NominalConcentration.Unit, titrant.Titer.Resolution);
        }

        /// <summary>Unit of the concentration of the titrant of this usage id.</summary>
        public TitrantUnit GetConcentrationUnit(string titrantUsageId)
        {
            return GetTitrant(titrantUsageId).NominalConcentration.Unit;
        }

        /// <summary>
        /// Stores a concentration set by the user as a titrant calibration of no sample (a direct calibration),
        /// whose titer GetLastTitrantCalibration reads back.
        /// </summary>
        public void SetConcentration(TitrantConcentration concentration, string titrantUsageId, User user, string applicationName)
        {
            var titrant = GetTitrant(titrantUsageId);
            titrant.Titer = new Titer(concentration.Value) { Resolution = concentration.Resolution };
            var result = new ToutatisResult
            {
                Type = ResultType.TitrantCalibration,
                Date = DateTime.Now,
                User = user,
                ApplicationName = applicationName
            };
            var operationResults = new SampleOperationResults { Date = result.Date, Titrant = titrant };
            result.AnalysisResults.Final = new SampleAnalysisResults { Solution = new Sample() };
            result.AnalysisResults.Final.Add(operationResults);
            _repository.Save(result);
        }

        private Titrant GetTitrant(string titrantUsageId)
        {
            var titrant = _titrants.FirstOrDefault(t => t.UsageId == titrantUsageId);
            if (titrant == null)
            {
                throw new ArgumentException("No titrant of usage id " + titrantUsageId, "titrantUsageId");
            }
            return titrant;
        }
    }
}
