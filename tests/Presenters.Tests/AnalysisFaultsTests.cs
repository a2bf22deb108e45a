using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Presenters;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;
using Ninject;
using Xunit;

namespace Presenters.Tests
{
    /// <summary>
    /// Applications whose data the screens got wrong.
    /// </summary>
    public class AnalysisFaultsTests
    {
        [Fact]
        public void ApplicationWithATitrantInMgPerMLIsShownInTheEditor()
        {
            string database = Path.Combine(PathParameters.ToutatisDatabaseFolder, PathParameters.ToutatisDatabaseFileName);
            File.Delete(database);
            Assert.True(new DatabaseVersionManager(new NullLogger()).UpdateDatabaseToLastVersion());
            var application = new ToutatisApplication { Name = "Chloride", DataModelVersion = ToutatisApplication.CurrentDataModelVersion };
            application.Titrants.Add(new Titrant { UsageId = "T1", SolutionName = "AgNO3", NominalConcentration = new TitrantConcentration(1, TitrantUnit.mgPermL) });
            application.Methods.Add(new AgitationMethod { Name = "Stir", ActiveOnSampleAnalysis = true, Time = new Duration(5, DurationUnit.s) });
            new ApplicationsSqlDataAccess(new NullLogger()).Save(application);

            // The repositories of the instrument, as Program binds them on the device.
            using (var program = new InstrumentProgram(kernel =>
            {
                kernel.Rebind<IApplicationsRepository>().To<ApplicationsCacheAccess>().WithConstructorArgument("repository", kernel.Get<ApplicationsSqlDataAccess>());
                kernel.Rebind<IResultsRepository>().To<ResultsCacheAccess>().WithConstructorArgument("repository", kernel.Get<ResultsSqlDataAccess>());
            }))
            {
                program.Tap("tileSettings");
                program.Tap("tileApplications");
                ((IListBoxSelectionView)program.View).ChoiceSelected = 0;
                program.Press(Keys.F3);

                Assert.IsType<ApplicationEditorPresenter>(program.Current);
                var properties = (List<PropertiesGroup>)typeof(ApplicationEditorPresenter)
                    .GetField("_applicationProperties", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(program.Current);
                Assert.Contains(properties, group => group.Name.EndsWith("AgNO3 1 mg/mL"));
            }
        }
    }
}
