/*
 * Registers the business-process services with the Ninject kernel. Each binding is a singleton, so
 * each kernel hands out one shared instance. Callers that ask for CellOverflowManager or
 * IApplicationSaver receive the KF and serializer implementations.
 */
using ElriLix.Geneva.Common.Services;
using Ninject.Modules;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes {
    /// <summary>
    /// Business Processes Ninject module.
    /// </summary>
    public class BusinessProcessesModule : NinjectModule {
        /// <summary>
        /// Loads the module into the kernel.
        /// </summary>
        public override void Load() {
            Bind<SampleAnalysisSequencer>().ToSelf().InSingletonScope();

            Bind<ElectrodeCalibrationSequencer>().ToSelf().InSingletonScope();

            Bind<TitrantCalibrationSequencer>().ToSelf().InSingletonScope();

            // Requests for the CellOverflowManager base type resolve to the KFCellOverflowManager
            // implementation.
            Bind<CellOverflowManager>().To<KFCellOverflowManager>().InSingletonScope();

            Bind<IApplicationSaver>().To<ApplicationSerializer>().InSingletonScope();
        }
    }
}
