// The sequencers, workers and the PC link share the one instrument, probe, database and port: no parallel runs.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Business.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using ElriLix.Geneva.Common.Services;
    using ElriLix.Geneva.Toutatis.Printer;
    using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
    using ElriLix.Geneva.Toutatis.WinCE.Data;
    using ElriLix.Geneva.Toutatis.WinCE.Hardware;
    using ElriLix.Geneva.WinCE.Tools;
    using Ninject;
    using Xunit;

    /// <summary>
    /// The instrument composed as Program.ConfigureDependencyInjectionContainer composes it off the device: the model AT1111,
    /// the code's fake stepper motor, electrovalves, stirrer and pumps, the database file, the printer stand-in, the
    /// simulated smart probe on COM3 and the PC link (started once: it keeps its port).
    /// </summary>
    internal static class Instruments
    {
        /// <summary>
        /// One NullLogger is shared by the kernel binding, the link and every fake device made
        /// here.
        /// </summary>
        public static readonly ILogger Logger = new NullLogger();

        /// <summary>
        /// Lazy, so the link is built and starts listening on first use of Link and only once per
        /// test run; every kernel from Compose and the PC link test share it, with its own fake
        /// repository and model parameters rather than the kernel's.
        /// </summary>
        private static readonly Lazy<ExternalCommunicationManager> LinkInstance = new Lazy<ExternalCommunicationManager>(() =>
        {
            var link = new ExternalCommunicationManager(Logger, new FakeApplicationsRepository(), new FakeModelParameters(), CreateStirrer());
            link.StartListening();
            return link;
        });

        public static ExternalCommunicationManager Link => LinkInstance.Value;

        /// <summary>
        /// Each call makes a new stirrer on a fake driver; the kernel binds it in singleton scope,
        /// so there is one per kernel, and the link holds a separate one.
        /// </summary>
        public static Stirrer CreateStirrer()
        {
            return new Stirrer(new FakeStirrerDriver(), Logger);
        }

        /// <summary>
        /// A new kernel on an empty database.
        /// </summary>
        public static IKernel Compose()
        {
            // Deleting the file and running the version manager gives each kernel an empty
            // database at the latest version; the test fails if the update returns false.
            var database = Path.Combine(PathParameters.ToutatisDatabaseFolder, PathParameters.ToutatisDatabaseFileName);
            if (File.Exists(database))
                File.Delete(database);
            Assert.True(new DatabaseVersionManager(Logger).UpdateDatabaseToLastVersion());

            var kernel = new StandardKernel(new BusinessProcessesModule());
            kernel.Bind<ILogger>().ToConstant(Logger);
            kernel.Bind<ISystemSettingsProvider>().To<SettingsProvider>().InSingletonScope();
            // SystemSettings resolves to the provider's CurrentSettings, so every consumer in one
            // kernel shares the same in-memory object.
            kernel.Bind<SystemSettings>().ToMethod(c => c.Kernel.Get<ISystemSettingsProvider>().CurrentSettings);
            kernel.Bind<IModelParameters>().ToConstant(ModelParameters.CreateFromModel("AT1111"));
            kernel.Bind<IApplicationsRepository>().To<ApplicationsSqlDataAccess>().InSingletonScope();
            kernel.Bind<IResultsRepository>().To<ResultsSqlDataAccess>().InSingletonScope();
            kernel.Bind<IResultsSavingFullIndicator>().To<FakeResultsSavingFullIndicator>().InSingletonScope();
            kernel.Bind<RunContext>().ToSelf().InSingletonScope();
            kernel.Bind<AnalysisStateObserver>().ToSelf().InSingletonScope();
            // IViewNavigator resolves to the same singleton observer, so the state changes Run
            // listens to come through the navigator the sequencers use.
            kernel.Bind<IViewNavigator>().ToMethod(c => c.Kernel.Get<AnalysisStateObserver>());
            // Binding the constant reads Link, which starts the shared link the first time any
            // kernel is composed.
            kernel.Bind<IExternalCommunicationManager>().ToConstant(Link);
            kernel.Bind<IRawDataFile>().To<RawDataFile>().InSingletonScope().WithConstructorArgument("rootFolder", Path.Combine(PathHelper.GetApplicationPath(), "RawData"));
            kernel.Bind<IRemoteDebugger>().To<COMGraphRemoteDebugger>().InSingletonScope();
            kernel.Bind<IRemoteDebuggerWriter>().To<COMGraphWriter>().InSingletonScope();
            // The remote debugger port and the balance port are both given COM5.
            kernel.Bind<IRemoteDebuggerPort>().To<ComGraphSerialPort>().InSingletonScope().WithConstructorArgument("portName", "COM5");
            kernel.Bind<IBalanceSerialPort>().To<BalanceSerialPort>().InSingletonScope().WithConstructorArgument("portName", "COM5");
            kernel.Bind<IWeightProvider>().To<WeightProvider>().InSingletonScope();
            kernel.Bind<ISoundsPlayer>().To<SoundsPlayer>().InSingletonScope().WithConstructorArgument("path", "Sounds");
            kernel.Bind<IBrightness>().To<FakeBrightness>().InSingletonScope();
            kernel.Bind<IStirrer>().ToMethod(c => CreateStirrer()).InSingletonScope();
            kernel.Bind<IPumpsContainer>().To<FakePumpsContainer>().InSingletonScope();
            kernel.Bind<IBurette>().ToMethod(c => CreateBurette(c.Kernel.Get<IModelParameters>())).InSingletonScope();
            kernel.Bind<ToutatisPrinter>().ToSelf().InSingletonScope();
            kernel.Bind<ToutatisInstrument>().ToSelf().InSingletonScope().WithConstructorArgument("softwareVersion", "test");

            // The simulated probe is one instance shared by every kernel and test.
            kernel.Bind<ISmartProbeConnector>().ToConstant(SharedTests.SimulatedTitration.Probes.Value);

            // Resolving the burette here creates it and calls Fill before the kernel is returned.
            kernel.Get<IBurette>().Fill();
            return kernel;
        }

        /// <summary>
        /// Makes one syringe for each syringe parameter set of the model, each with its own
        /// electrovalve on a fake driver, and drives them all with a single fake stepper motor.
        /// </summary>
        private static Burette CreateBurette(IModelParameters model)
        {
            var syringes = model.SyringesParameters.Select(p => new Syringe(p, new Electrovalve(new FakeElectrovalveDriver(), Logger))).ToList();
            return new Burette(Logger, model.BuretteParameters, new ReadOnlyCollection<Syringe>(syringes), new FakeStepperMotoSt6470());
        }

        /// <summary>
        /// Plays the user: answers each analysis state with the choice the map gives (after the sequencer waits for it),
        /// records the states, and ends when the sequence terminates.
        /// </summary>
        public static List<AnalysisState> Run(IKernel kernel, AnalysisSequencer sequencer, Func<bool> start, Func<AnalysisState, UserChoice?> choose, params AnalysisState[] ends)
        {
            // The observer is a kernel singleton, so the handler below sees every state change of
            // this kernel's run.
            var observer = kernel.Get<AnalysisStateObserver>();
            var states = new List<AnalysisState>();
            var done = new ManualResetEvent(false);
            EventHandler<AnalysisStateChangedEventArgs> handler = (s, e) =>
            {
                // The lock guards the list against adds from the thread that raises the event.
                lock (states) states.Add(e.AnalysisState);
                // An end state only signals completion and gets no answer; every other state goes
                // to choose, and a null choice means no answer.
                if (ends.Contains(e.AnalysisState))
                {
                    done.Set();
                    return;
                }
                var choice = choose(e.AnalysisState);
                if (choice.HasValue)
                    ThreadPool.QueueUserWorkItem(o => { Thread.Sleep(300); sequencer.SetUserChoice(choice.Value); });
            };
            observer.AnalysisStateChanged += handler;
            try
            {
                // The sequencer is put into RunContext and given a user before start is called.
                kernel.Get<RunContext>().AnalysisSequencer = sequencer;
                sequencer.SelectedUser = new User { Name = "Alice" };
                Assert.True(start());
                // Waits at most three minutes for an end state; on timeout the message lists the
                // states seen so far.
                Assert.True(done.WaitOne(TimeSpan.FromMinutes(3)), "no end; states: " + string.Join(", ", states));
                // Then allows up to 100 × 100 ms, about 10 s, for the sequencer to stop running,
                // without failing if it does not.
                for (int i = 0; i < 100 && sequencer.IsRunning; i++)
                    Thread.Sleep(100);
                return states;
            }
            finally
            {
                // Unsubscribing matters because the observer outlives the run and would otherwise
                // keep answering states.
                observer.AnalysisStateChanged -= handler;
            }
        }
    }

    /// <summary>
    /// System settings kept in memory, as the program's XML settings provider keeps them between saves.
    /// </summary>
    internal sealed class SettingsProvider : ISystemSettingsProvider
    {
        /// <summary>
        /// Each provider instance holds one settings object, and the methods below do nothing, so
        /// no settings are loaded, saved or reset.
        /// </summary>
        public SystemSettings CurrentSettings { get; } = new SystemSettings();

        public void CheckCurrentUserExist(IUsersRepository userRepository)
        {
        }

        public void Load()
        {
        }

        public void Save()
        {
        }

        public void Reset(bool resetNumberOfAnalysis)
        {
        }
    }
}
