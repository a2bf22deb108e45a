using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Network.Services;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Presenters;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;
using Ninject;

namespace Presenters.Tests
{
    /// <summary>
    /// The instrument program as its Main builds it off the device: the Ninject kernel of Program (simulation
    /// bindings: fake drivers and repositories), the settings loaded, then the home navigation on the main view.
    /// Drives the views as a user does: a tap on a tile, the soft keys (F1, F3) and the Home key.
    /// service: the bindings of the service start (fake repositories); false: those of the normal start (the database, the PC link listening).
    /// </summary>
    internal sealed class InstrumentProgram : IDisposable
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        private readonly NavigationManager _navigation;

        public InstrumentProgram(Action<IKernel> rebind = null, bool service = true)
        {
            Type program = Assembly.Load("Toutatis").GetType("ElriLix.Geneva.Toutatis.WinCE.Program", true);
            Messenger.Reset();
            Kernel = (IKernel)program.GetMethod("ConfigureDependencyInjectionContainer", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { service });
            program.GetField("_logger", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, Kernel.Get<ILogger>());
            if (rebind != null)
            {
                rebind(Kernel);
            }

            Kernel.Get<ISystemSettingsProvider>().Load();
            if (!service)
            {
                Kernel.Get<IExternalCommunicationManager>().StartListening();
            }

            _navigation = Kernel.Get<NavigationManager>();
            _navigation.Initialize(false);
            Pump();
        }

        public IKernel Kernel { get; private set; }

        public NavigationManager Navigation
        {
            get { return _navigation; }
        }

        /// <summary>The presenter on screen.</summary>
        public IPresentable Current
        {
            get
            {
                object context = typeof(NavigationManager).GetField("_context", Private).GetValue(_navigation);
                return (IPresentable)context.GetType().GetProperty("CurrentPresenter").GetValue(context, null);
            }
        }

        /// <summary>The view of the presenter on screen.</summary>
        public IView View
        {
            get { return Current.BaseView; }
        }

        /// <summary>Taps the tile held in the given field of the view on screen.</summary>
        public void Tap(string tileField)
        {
            var tile = (Control)Field(tileField);
            typeof(Control).GetMethod("OnClick", Private).Invoke(tile, new object[] { EventArgs.Empty });
            Pump();
        }

        /// <summary>The control held in the given field of the view on screen.</summary>
        public object Field(string name)
        {
            return FindField(View.GetType(), name).GetValue(View);
        }

        /// <summary>
        /// Presses a key of the instrument (F1/F3: left/right soft key, Home, arrows, digits); a key that the view lets
        /// through goes on to the control focused when it was pressed, as Windows Forms hands it on (a digit then as its character).
        /// </summary>
        public void Press(Keys key)
        {
            MethodInfo processCmdKey = View.GetType().GetMethod("ProcessCmdKey", Private, null,
                new[] { typeof(Message).MakeByRefType(), typeof(Keys) }, null);
            Control focused = (Control)View;
            while (focused is ContainerControl && ((ContainerControl)focused).ActiveControl != null)
            {
                focused = ((ContainerControl)focused).ActiveControl;
            }

            if (!(bool)processCmdKey.Invoke(View, new object[] { new Message(), key }))
            {
                typeof(Control).GetMethod("OnKeyDown", Private).Invoke(focused, new object[] { new KeyEventArgs(key) });
                if (key >= Keys.D0 && key <= Keys.D9)
                {
                    typeof(Control).GetMethod("OnKeyPress", Private).Invoke(focused, new object[] { new KeyPressEventArgs((char)key) });
                }
            }

            Pump();
        }

        /// <summary>Runs the messages that the presenters posted to the user interface.</summary>
        public static void Pump()
        {
            for (int i = 0; i < 5; i++)
            {
                Application.DoEvents();
            }
        }

        /// <summary>Runs the user interface's messages until the condition holds (work the presenters hand to threads), for at most 20 s (or the seconds given).</summary>
        public static bool PumpUntil(Func<bool> condition, int seconds = 20)
        {
            var watch = Stopwatch.StartNew();
            while (!condition() && watch.Elapsed.TotalSeconds < seconds)
            {
                Pump();
                Thread.Sleep(50);
            }

            return condition();
        }

        /// <summary>The program with the applications repository of the instrument (as Program binds it on the device), on a new database holding only the given applications.</summary>
        public static InstrumentProgram WithApplication(params ToutatisApplication[] applications)
        {
            NewDatabase(applications);
            return new InstrumentProgram(kernel => kernel.Rebind<IApplicationsRepository>().To<ApplicationsCacheAccess>()
                .InSingletonScope().WithConstructorArgument("repository", kernel.Get<ApplicationsSqlDataAccess>()));
        }

        /// <summary>A new database (as the program's start makes it) holding only the given applications.</summary>
        public static void NewDatabase(params ToutatisApplication[] applications)
        {
            string database = Path.Combine(PathParameters.ToutatisDatabaseFolder, PathParameters.ToutatisDatabaseFileName);
            if (File.Exists(database))
            {
                File.Delete(database);
            }

            Xunit.Assert.True(new DatabaseVersionManager(new NullLogger()).UpdateDatabaseToLastVersion());
            foreach (var application in applications)
            {
                new ApplicationsSqlDataAccess(new NullLogger()).Save(application);
            }
        }

        /// <summary>Saves, through the program's results repository, a sample analysis of the application Acidity that measured the given pH (in each of the replicates given), as a result of the given name.</summary>
        public void SaveSampleResult(string sampleName, double pHValue, int replicates = 1, string resultName = "pH")
        {
            var operations = new SampleOperationResults { Date = DateTime.Now, ElectrodeName = "PHC" };
            operations.Add(new MeasurementResult(resultName, new pH(pHValue, Resolution.TwoDecimals), new Celsius(25), new Duration(10, DurationUnit.s)));
            var sample = new SampleAnalysisResults { Solution = new Sample(sampleName, new Amount(1.5, AmountUnit.mL, Resolution.TwoDecimals)) };
            sample.Add(operations);
            var result = new ToutatisResult { Type = ResultType.SampleAnalysis, Date = DateTime.Now, User = new User("Alice"), ApplicationName = "Acidity", ApplicationId = 1 };
            for (int i = 0; i < replicates; i++)
            {
                result.AnalysisResults.Add(sample);
            }

            result.AnalysisResults.Final = sample;
            Kernel.Get<IResultsRepository>().Save(result);
        }

        public void Dispose()
        {
            // A run that a failed test left waiting holds the process's one run lock: the next tests' runs would not start.
            AnalysisSequencer sequencer = Kernel.Get<RunContext>().AnalysisSequencer;
            if (sequencer != null && sequencer.IsRunning)
            {
                // Aborted beside the screens (the run may be sending to them; Mono may not end its wait), 10 s at most.
                new Thread(sequencer.Abort) { IsBackground = true }.Start();
                PumpUntil(() => !sequencer.IsRunning, 10);
            }

            _navigation.Terminate();
            Pump();
            // ECM.Stop leaves its server listening (dropped, not closed): close it, so that the next program's link gets the port.
            var server = (MessageServer)typeof(ExternalCommunicationManager).GetField("_server", Private).GetValue(Kernel.Get<IExternalCommunicationManager>());
            if (server != null)
            {
                server.Stop();
            }

            Kernel.Dispose();
        }

        private static FieldInfo FindField(Type type, string name)
        {
            for (; type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, Private);
                if (field != null)
                {
                    return field;
                }
            }

            throw new MissingFieldException(name);
        }
    }
}
