/*
 * Runs the data jobs against a real database file: a fresh file is upgraded in each test's
 * constructor, then each test saves objects through one data access class, reads them back and
 * checks filtering, updating, deleting and duplicate handling. The results, applications, users
 * and syringe data access classes each open the same file that the version manager upgraded, so
 * that upgrade must succeed before any of them is used. A private helper builds a sample analysis
 * result tree that the result tests save and read back. The external command parser is checked
 * without the database, by writing messages and parsing them back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Data.PCCommunication;
using ElriLix.Geneva.WinCE.Tools;
using Xunit;

namespace Core.Tests.Data
{
    /// <summary>
    /// The data jobs through the real data access on a real database file (SQLite behind the SQL Server Compact stand-in).
    /// Each test starts from an empty file brought to the last version, as at the instrument's first start.
    /// </summary>
    public class DataAccessTests
    {
        /// <summary>
        /// One path shared by all tests; the constructor deletes it, so no test can see rows left
        /// by another.
        /// </summary>
        private static readonly string DatabaseFile = Path.Combine(PathParameters.ToutatisDatabaseFolder, PathParameters.ToutatisDatabaseFileName);
        private readonly DatabaseVersionManager _versionManager = new DatabaseVersionManager(new NullLogger());

        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts from a deleted file
        /// brought up to the last version.
        /// </summary>
        public DataAccessTests()
        {
            // The file is removed first so the upgrade runs from no database at all rather than
            // from a previous run's schema.
            if (File.Exists(DatabaseFile))
            {
                File.Delete(DatabaseFile);
            }

            // A failed upgrade stops the test here, before any data access hits a partial schema.
            Assert.True(_versionManager.UpdateDatabaseToLastVersion());
        }

        [Fact]
        public void DatabaseUpgradeFromAnEmptyFileReachesTheLastVersionOnce()
        {
            // Version 7 is the last one the manager reaches; a second upgrade still reports
            // success and leaves it at 7, so running the upgrade at every start is harmless.
            Assert.Equal(7, _versionManager.Version);
            Assert.True(_versionManager.UpdateDatabaseToLastVersion());
            Assert.Equal(7, _versionManager.Version);
        }

        [Fact]
        public void ApplicationIsSavedReadBackAndUpdated()
        {
            var applications = new ApplicationsSqlDataAccess(new NullLogger());
            var application = new ToutatisApplication { Name = "Acidity" };
            application.Methods.Add(new MeasurementMethod { Name = "pH", Result = new MeasurementResultParameters { Name = "Value" } });
            application.Methods.Add(new AgitationMethod { Name = "Stir", Time = new Duration(5, DurationUnit.s) });

            // Save returns the new row's id, which is the key for GetItemById and the DatabaseId
            // seen by GetApplicationByName.
            var id = applications.Save(application);
            var readBack = applications.GetItemById(id);

            // Relies on the application's equality covering its name and its two methods, so the
            // method list survives the round trip.
            Assert.Equal(application, readBack);
            Assert.Equal(id, applications.GetApplicationByName("Acidity").DatabaseId);
            readBack.Name = "Acidity 2";
            // Update writes into the existing row: AllItems still holds a single application, now
            // under the new name.
            Assert.True(applications.Update(readBack));
            Assert.Equal("Acidity 2", applications.AllItems.Single().Name);
        }

        [Fact]
        public void ResultIsSavedFilteredReadBackAndDeletedWithItsOperations()
        {
            // Results are saved through the fake "saving full" indicator, so no real storage check
            // decides whether saving is allowed.
            var results = new ResultsSqlDataAccess(new NullLogger(), new FakeResultsSavingFullIndicator());
            var id = results.Save(CreateResult("Acidity", 7.01));
            results.Save(CreateResult("Hardness", 3.5));

            // Both results are dated today; the application name filter alone drops "Hardness", so
            // Single proves the filter is applied.
            results.Filter = new FilterInformation { ResultType = ResultType.SampleAnalysis, ApplicationName = "Acidity", DateFilterType = DateFilterType.Today };
            var found = results.GetToutatisResultsAccordingFilter(true).Single();

            Assert.Equal(id, found.DatabaseId);
            // The user comes from CreateResult's "Alice", read back through the saved result.
            Assert.Equal("Alice", found.User.Name);
            // Final is the sample analysis, whose single operations group holds the single "pH"
            // measurement.
            var operation = found.AnalysisResults.Final.Single().Single();
            Assert.Equal("pH", operation.Name);
            Assert.Equal(7.01, operation.Result.Value, 6);
            // The same filter object is changed in place; with both results dated now, Yesterday
            // matches nothing.
            results.Filter.DateFilterType = DateFilterType.Yesterday;
            Assert.Empty(results.GetToutatisResultsAccordingFilter(true));

            Assert.True(results.Delete(id));
            // Deleting "Acidity" leaves only "Hardness" in the results count, and the deleted id
            // no longer reads back.
            Assert.Equal(1, ToutatisResultsDao.NumberOfResultsInDatabase);
            Assert.Null(results.GetItemById(id));
        }

        [Fact]
        public void ResultWithoutValueIsListedWithItsNaN()
        {
            var results = new ResultsSqlDataAccess(new NullLogger(), new FakeResultsSavingFullIndicator());
            // A NaN pH must still be saved and listed, and come back as NaN rather than zero or a
            // missing row.
            results.Save(CreateResult("Acidity", double.NaN));

            results.Filter = new FilterInformation { ResultType = ResultType.SampleAnalysis, DateFilterType = DateFilterType.Today };
            var found = results.GetToutatisResultsAccordingFilter(true).Single();

            Assert.True(double.IsNaN(found.AnalysisResults.Final.Single().Single().Result.Value));
        }

        [Fact]
        public void UserIsAddedOnceAndFound()
        {
            var users = new UsersSqlDataAccess(new NullLogger());

            var id = users.Save(new User("Alice"));

            // Saving a second user with the same name returns the first id instead of adding a
            // row, so AllItems holds one user.
            Assert.Equal(id, users.Save(new User("Alice")));
            Assert.Equal("Alice", users.GetItemById(id).Name);
            Assert.Single(users.AllItems);
        }

        [Fact]
        public void SyringeTestResultIsStored()
        {
            var repository = new SyringeResultsSqlDataAccess(new NullLogger(), new FakeResultsSavingFullIndicator());
            var volumeResult = new SyringeTestVolumeResult
            {
                CurrentVolume = 1.0, AverageVolume = 0.998, DateTime = DateTime.Now, SyringeType = SyringeId.One, SyringeVolume = "10",
                Operator = "Alice", RoomTemperature = "22", BarometricPressure = "1013", RoomHumidity = "40", TestStatus = TestStatus.Passed
            };
            // One replicate result with an empty volume, a 0.998 volume and a temperature text.
            volumeResult.SyringeTestOneReplicateResults = new List<SyringeTestOneReplicateResult> { new SyringeTestOneReplicateResult(new SyringeVolume(), new SyringeVolume(0.998), "22.1") };
            var results = new SyringeTestResults { _syringeTestVolumeResults = new List<SyringeTestVolumeResult> { volumeResult } };

            // The ids returned by the save are what LoadResult takes to read the same results
            // back.
            var ids = repository.SaveSyringeResults(results);

            var readBack = repository.LoadResult(ids).Single()._syringeTestVolumeResults.Single();
            Assert.Equal("Alice", readBack.Operator);
            Assert.Equal(0.998, readBack.AverageVolume, 6);
            // The saved result is also the one entry listed for the data log.
            Assert.Single(repository.GetSyringeResultForDataLog(true));
        }

        [Fact]
        public void ExternalCommandIsWrittenAndParsed()
        {
            // A typed message carries both the command type and the serialized user; GetObject
            // recovers the user from the same string.
            var message = ExternalCommandParser.BuildMessage<User>(ExternalCommandType.SetUser, new User("Bob"));

            Assert.Equal(ExternalCommandType.SetUser, ExternalCommandParser.GetCommandType(message));
            Assert.Equal("Bob", ExternalCommandParser.GetObject<User>(message).Name);
            // A message built without an object still parses back to its command type.
            Assert.Equal(ExternalCommandType.RunMethod, ExternalCommandParser.GetCommandType(ExternalCommandParser.BuildMessage(ExternalCommandType.RunMethod)));
            // An unknown command name yields Undefined instead of an exception.
            Assert.Equal(ExternalCommandType.Undefined, ExternalCommandParser.GetCommandType("NoSuchCommand::<x/>"));
        }

        /// <summary>
        /// Builds result, sample, operations group and one pH measurement at 25 °C, so a test can
        /// read the value back through AnalysisResults.Final.
        /// </summary>
        private static ToutatisResult CreateResult(string applicationName, double pH)
        {
            var operations = new SampleOperationResults { Date = DateTime.Now, ElectrodeName = "PHC" };
            operations.Add(new MeasurementResult("pH", new pH(pH, Resolution.TwoDecimals), new Celsius(25), new Duration(10, DurationUnit.s)));
            var sample = new SampleAnalysisResults { Solution = new Sample("S1", new Amount(1.5, AmountUnit.mL, Resolution.TwoDecimals)) };
            sample.Add(operations);
            // ApplicationId is fixed at 1; tests filter by ApplicationName, not by this id.
            var result = new ToutatisResult { Type = ResultType.SampleAnalysis, Date = DateTime.Now, User = new User("Alice"), ApplicationName = applicationName, ApplicationId = 1 };
            result.AnalysisResults.Add(sample);
            // Final points at the same sample that was added, which is where the result tests look
            // for the measurement.
            result.AnalysisResults.Final = sample;
            return result;
        }
    }
}
