/*
 * Lets callers enable or disable the pump, burette and balance controls, and show or hide the
 * CleanPtPtElectrode, live-measurement and syringe-verification items on a maintenance screen.
 */
using ElriLix.Geneva.Common.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Views {
    public interface IMaintenanceView : IView {
        void SetPumpActivationControlItem( bool isEnable );
        void SetBuretteActivationControlItem( bool isEnable );
        bool CleanPtPtElectrodeVisible { get; set; }
        bool LiveMeasurementVisible { get; set; }
        void BalanceItemEnable( bool isEnable );
        bool SyringeVerificationVisible { get; set; }
    }
}
