using System.Collections.Generic;
using System.Linq;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    /// <summary>
    /// Data helpers.
    /// </summary>
    public static class DataHelper
    {
        /// <summary>
        /// Gets the application information from electrode usage settings in project.
        /// </summary>
        /// <param name="application">The application.</param>
        /// <returns>The application information.</returns>
        public static IEnumerable<string> GetApplicationInformation(this ToutatisApplication application)
        {
            var information = new List<string>();
            if (application != null)
            {
                information.Add(application.ElectrodesRequiredDescription());
            }
            return information;
        }

        /// <summary>
        /// Determines if this application uses at least a KF method. 
        /// </summary>
        /// <param name="application">The application.</param>
        /// <returns>True if at least a KF method.</returns>
        public static bool HasKfMethod(this ToutatisApplication application)
        {
            return application.Methods.OfType<TitrationMethod>().Any(titrationMethod => titrationMethod.Addition is KFAdditionParameters);
        }

        /// <summary>
        /// Gets the titrant information from the given titrant.
        /// </summary>
        /// <param name="titrant">The titrant.</param>
        /// <returns>Titrant information.</returns>
        public static string GetTitrantInformation(this TitrantBase titrant)
        {
            if (titrant != null)
            {
                return titrant.ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// Gets the titrant short information from the given titrant
        /// </summary>
        /// <param name="titrant">Titrant</param>
        /// <returns>Titrant information.</returns>
        public static string GetTitrantShortInformation(this TitrantBase titrant)
        {
            if (titrant != null)
            {
                return titrant.ToShortString();
            }
            return string.Empty;
        }

        /// <summary>
        /// Gets if the given titrant calibration has expired
        /// </summary>
        /// <param name="titrant">Titrant</param>
        /// <param name="titranInformation">titrant information</param>
        /// <returns>true if calibration expired, false if not</returns>
        public static bool GetTitrantCalibrationExpired(this Titrant titrant, Common.Data.TitrantInformation titranInformation)
        {
            if (titrant != null && titrant.CalibrationMethod != null && titrant.CalibrationMethod.Reminder > 0 && titranInformation.CalibrationDate != null)
            {
                var timeSpan = System.DateTime.Now - titranInformation.CalibrationDate.Value;
                return timeSpan.Days < 0 || timeSpan.Days >= titrant.CalibrationMethod.Reminder;
            }

            return false;
        }
    }
}
