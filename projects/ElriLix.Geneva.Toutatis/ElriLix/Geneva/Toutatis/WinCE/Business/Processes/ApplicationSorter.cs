/*
 * Assigns applications to two drawer lines, each holding at most five, according to the titrants
 * they need, and keeps the titrant of each line in the persisted system settings. Line titrants
 * start from the saved settings, and AddApplication either matches an application to a line's
 * titrant or claims a free line for it, saving each change. ReloadApplications sorts the whole set
 * twice: the first pass lets titrants settle and unused ones are released, then the lines are
 * emptied and refilled. Each titrant's SyringeId is set from the line chosen, so the same
 * application can map to reversed syringes.
 */
using System.Collections.Generic;
using System.Linq;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    /// <summary>
    /// Affecte les applications aux emplacements des tiroirs en fonction des titrants
    /// </summary>
    public class ApplicationSorter : IApplicationSorter
    {
        private const string ClassName = "AppSorter";
        /// <summary>
        /// Capacity passed to ListHelper.AddIfPossible for each line; an application refused there
        /// yields SortResult.FullLine.
        /// </summary>
        private const int MaxNumberOfApplicationsByLine = 5;

        private readonly ISystemSettingsProvider _systemSettingsProvider;
        /// <summary>
        /// Taken from the model parameters; 0 rejects every titrated application, 1 allows
        /// one-titrant applications on the first line only, 2 or more enables the second line and
        /// two-titrant applications.
        /// </summary>
        private readonly int _numberOfSyringes;
        private readonly ILogger _logger;

        public ApplicationSorter(IModelParameters modelParameters, ISystemSettingsProvider systemSettingsProvider,ILogger logger)
        {
            ApplicationsFirstLine = new List<ToutatisApplication>();
            ApplicationsSecondLine = new List<ToutatisApplication>() ;

            // Line titrants are read from the saved settings, so assignments made before a restart
            // constrain the first sort.
            _numberOfSyringes = modelParameters.NumberOfSyringes;
            _logger = logger;
            _systemSettingsProvider = systemSettingsProvider;
            TitrantFirstLine = _systemSettingsProvider.CurrentSettings.TitrantFirstLine;
            TitrantSecondLine = _systemSettingsProvider.CurrentSettings.TitrantSecondLine;
        }

        public IList<ToutatisApplication> ApplicationsFirstLine
        {
            get; 
            private set; 
        }

        public IList<ToutatisApplication> ApplicationsSecondLine
        {
            get;
            private set;
        }


        /// <summary>
        /// Enlève l'application dont l'identifiant est passé en paramètre
        /// </summary>
        /// <param name="applicationId"></param>
        internal void RemoveApplication(int applicationId)
        {
            // The break is required: removing from the list while the Where enumeration is still
            // running would make List<T> throw, so only the first match in each list is removed.
            // Line titrants stay as they are.
            foreach (var applicationsList in new[] { ApplicationsFirstLine, ApplicationsSecondLine })
            {
                foreach (var app in applicationsList.Where(app => app.DatabaseId == applicationId))
                {
                    applicationsList.Remove(app);
                    break;
                }
            }
        }


        /// <summary>
        /// Réorganiser toutes les applications passées en paramètre
        /// </summary>
        public SortResult ReloadApplications(IEnumerable<ToutatisApplication> applications)
        {
            // Snapshot taken before the first pass, used below to tell whether that pass gave the
            // second line a titrant it did not have.
            var secondTitrant = TitrantSecondLine != null ? TitrantSecondLine.LightClone() : null;

            //on vide les tiroirs
            ApplicationsFirstLine.Clear();
            ApplicationsSecondLine.Clear();

            List<ToutatisApplication> lstApplications = applications.ToList();

            foreach (var app in lstApplications)
            {
                AddApplication(app);
            }

            // Passing null resets a line's titrant when the current one is set and SameLine
            // reports no match with null, which releases titrants left over from applications no
            // longer present.
            if (!ApplicationsFirstLine.Any() || ApplicationsFirstLine.All(application => application.Titrants.Count == 0))
                AffectTitrantToFirstLine(null);

            if (!ApplicationsSecondLine.Any() || ApplicationsSecondLine.All(application => application.Titrants.Count == 0))
                AffectTitrantToSecondLine(null);


            // Example: the saved settings give the first line A and nothing on the second; the
            // remaining application needs B, so the first pass puts B on the second line, then the
            // first line is released as unused. B is moved to the first line so the second pass
            // fills the first line first.
            if (secondTitrant == null && TitrantSecondLine != null)
            {
                AffectTitrantToFirstLine(TitrantSecondLine.LightClone());
                AffectTitrantToSecondLine(null);
            }

            //on vide les tiroirs
            ApplicationsFirstLine.Clear();
            ApplicationsSecondLine.Clear();

            var returnResult = SortResult.NoError;
            foreach (var application in lstApplications)
            {
                var result = AddApplication(application);
                if (result != SortResult.NoError)
                {
                    // Later failures overwrite earlier ones, so the result is the last error met,
                    // or NoError if all were placed.
                    returnResult = result;
                    _logger.Log(LoggerSeverity.Error,"APP","{0}.ReloadApplications Error when sorting {1} application. Application skipped !",this,application.Name);
                }
            }

            return returnResult;
        }


        /// <summary>
        ///     Ajoute une application sur un des tiroirs en fonction du titrant.
        /// </summary>
        /// <param name="application"></param>
        public SortResult AddApplication(ToutatisApplication application)
        {
            var numberOfTitrants = application.Titrants.Count;

            //Application sans titrant
            if (numberOfTitrants == 0)
            {
                // Applications without titrants always go on the first line, limited only by its
                // capacity.
                return AddOnFirstLine(application);
            }

            //Application avec un titrant - Modèles avec au moins un titrant
            if (numberOfTitrants == 1 && _numberOfSyringes >= 1)
            {
                // Order of checks: an existing match on either line wins before a free line is
                // claimed, and the first line is claimed before the second.
                var applicationTitrant = application.Titrants[0].LightClone();

                if(applicationTitrant.SameLine(TitrantFirstLine))
                {
                    return AddOnFirstLine(application);
                }
                if((_numberOfSyringes > 1) && applicationTitrant.SameLine(TitrantSecondLine))
                {
                    return AddOnSecondLine(application);
                }

                if (TitrantFirstLine == null)
                    AffectTitrantToFirstLine(applicationTitrant);

                if (applicationTitrant.SameLine(TitrantFirstLine))
                {
                    return AddOnFirstLine(application);
                }

                if(_numberOfSyringes > 1)
                {
                    if (TitrantSecondLine == null)
                        AffectTitrantToSecondLine(applicationTitrant);
                    // Safe to dereference: if the line was free it has just received
                    // applicationTitrant, so the check passes and the application takes the second
                    // line.
                    if(TitrantSecondLine.SameLine(applicationTitrant))
                    {
                        return AddOnSecondLine(application);
                    }
               }
                _logger.Log(LoggerSeverity.Error, "APP", "{0}.AddApplication: App '{1}' ({2} titrants) is incompatible!", ClassName, application.Name, numberOfTitrants);
                return SortResult.NonCompatibleWithInstalledApplications;
            }

            //Application avec deux titrants - Modèles avec deux titrants
            if (numberOfTitrants == 2 && _numberOfSyringes >= 2)
            {
                var firstTitrant = application.Titrants[0].LightClone();
                var secondTitrant = application.Titrants[1].LightClone();

                if (TitrantFirstLine == null && TitrantSecondLine == null)
                {
                    AffectTitrantToFirstLine(firstTitrant);
                    AffectTitrantToSecondLine(secondTitrant);

                    return AddOnFirstLine(application);
                }

                if (firstTitrant.SameLine(TitrantFirstLine) && TitrantSecondLine == null)
                {
                    AffectTitrantToSecondLine(secondTitrant);
                    return AddOnFirstLine(application);
                }

                // Example: second line holds titrant X and the application needs X then Y; Y is
                // given to the first line and the application goes on the second line, where
                // AddOnSecondLine maps X to syringe Two and Y to syringe One.
                if (firstTitrant.SameLine(TitrantSecondLine) && TitrantFirstLine == null)
                {
                    AffectTitrantToFirstLine(secondTitrant);
                    return AddOnSecondLine(application);
                }

                if (secondTitrant.SameLine(TitrantFirstLine) && TitrantSecondLine == null)
                {
                    AffectTitrantToSecondLine(firstTitrant);
                    return AddOnSecondLine(application);
                }

                if (secondTitrant.SameLine(TitrantSecondLine) && TitrantFirstLine == null)
                {
                    AffectTitrantToFirstLine(firstTitrant);
                    return AddOnFirstLine(application);
                }

                // Both lines are set here, so the application fits only if its titrants match them
                // in one order or the other.
                if(TitrantFirstLine != null)
                {
                    if (firstTitrant.SameLine(TitrantFirstLine) && secondTitrant.SameLine(TitrantSecondLine))
                    {
                        return AddOnFirstLine(application);
                    }
                }
                if(TitrantSecondLine != null)
                {
                    if (firstTitrant.SameLine(TitrantSecondLine) && secondTitrant.SameLine(TitrantFirstLine))
                    {
                        return AddOnSecondLine(application);
                    }
                }
                _logger.Log(LoggerSeverity.Error, "APP", "{0}.AddApplication: App '{1}' ({2} titrants) is incompatible!", ClassName, application.Name, numberOfTitrants);
                return SortResult.NonCompatibleWithInstalledApplications;
            }

            // Also reached when the model has too few syringes, for example one titrant with zero
            // syringes or two titrants with one syringe.
            _logger.Log(LoggerSeverity.Error, "APP", "{0}.AddApplication: App '{1}' ({2} titrants): too many titrants!", ClassName, application.Name, numberOfTitrants);
            return SortResult.TooManyTitrantsRequired;
        }

        public Titrant TitrantFirstLine { get; private set; }

        public Titrant TitrantSecondLine { get; private set; }

        private void AffectTitrantToFirstLine(Titrant titrant)
        {
            // Settings are only written and saved on a real change, so repeated calls with the
            // same titrant do not save again.
            if ((TitrantFirstLine == null && titrant != null)
                || (TitrantFirstLine != null && !TitrantFirstLine.SameLine(titrant)))
            {
                TitrantFirstLine = titrant;
                _systemSettingsProvider.CurrentSettings.TitrantFirstLine = TitrantFirstLine;
                _systemSettingsProvider.Save();
            }
        }

        private void AffectTitrantToSecondLine(Titrant titrant)
        {
            if ((TitrantSecondLine == null && titrant != null)
                || (TitrantSecondLine != null && !TitrantSecondLine.SameLine(titrant)))
            {
                TitrantSecondLine = titrant;
                _systemSettingsProvider.CurrentSettings.TitrantSecondLine = TitrantSecondLine;
                _systemSettingsProvider.Save();
            }
        }

        private SortResult AddOnFirstLine(ToutatisApplication app)
        {
            if (app.Titrants.Count > 0)
            {
                // First line means the application's first titrant is on syringe One and its
                // second on syringe Two; AddOnSecondLine uses the reverse mapping.
                app.Titrants[0].SyringeId = SyringeId.One;
            }
            if (app.Titrants.Count > 1)
            {
                app.Titrants[1].SyringeId = SyringeId.Two;
            }

            // SyringeId values are already set before this call, whether or not the application is
            // accepted.
            if (ListHelper.AddIfPossible(ApplicationsFirstLine, app, MaxNumberOfApplicationsByLine))
                return SortResult.NoError;

            _logger.Log(LoggerSeverity.Error, "APP", "{0}.AddOnFirstLine: Add app '{1}' impossible!", ClassName, app.Name);
            return SortResult.FullLine;
        }

        private SortResult AddOnSecondLine(ToutatisApplication app)
        {
            if (app.Titrants.Count > 0)
            {
                // Reverse of the first line: Titrants[0] takes syringe Two and Titrants[1] syringe
                // One, matching how the two-titrant branches assign line titrants.
                app.Titrants[0].SyringeId = SyringeId.Two;
            }
            if (app.Titrants.Count > 1)
            {
                app.Titrants[1].SyringeId = SyringeId.One;
            }

            if (ListHelper.AddIfPossible(ApplicationsSecondLine, app, MaxNumberOfApplicationsByLine))
                return SortResult.NoError;

            _logger.Log(LoggerSeverity.Error, "APP", "{0}.AddOnSecondLine: Add app '{1}' impossible!", ClassName, app.Name);
            return SortResult.FullLine;
        }
    }
}
