using System;

using ElriLix.Geneva.Toutatis.WinCE.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters {

	/// <summary>
	/// This is the navigator for calibrating volume
	/// </summary>
	internal class VolumeCalibrationNavigator: Navigator {

		#region attributes
		/// <summary>
		/// The name of class for tracing purpose
		/// </summary>
		private const string ClassName = "VolumeCalibrationNavigator";
		#endregion

		#region constructors
		/// <summary>
		/// Constructs a new VolumeCalibrationNavigator
		/// </summary>
		/// <param name="context">The NavigatorContext</param>
		public VolumeCalibrationNavigator(NavigatorContext context)
			: base(context) {
		}
		#endregion

		#region methods
		/// <summary>
		/// Gets the initial presenter
		/// </summary>
		/// <returns></returns>
		public override IPresentable GetInitialPresenter() {
			bool lockedInstrument = false;
			var presenter = Context.CurrentPresenter as CalibratePresenter;
			if (presenter != null) {
				lockedInstrument = presenter.Instrument.IsLocked;
			}

			// Checks if the Sample Volume calibration is protected
			if (!Context.SystemSettingsProvider.CurrentSettings.SecuritySampleVolumeCalibration || lockedInstrument) {
				return Context.Factory.GetPresenter(PresentableId.CalibrationVolumeApplicationSelection);
			} else {
				//security enabled: checks the password
				IPresentable target = Context.Factory.GetPresenter(PresentableId.SystemSettings_Security_PasswordChecker);
				((SystemSecurityPasswordCheckerPresenter)target).Profile = NavigationProfile.VerifyPasswordAndCalibrateVolume;
				return target;
			}
		}

		/// <summary>
		/// Gets the navigation target (next dialog)
		/// </summary>
		/// <param name="args">The arguments of the event</param>
		/// <param name="changeNavigator">Delegate to change the navigator</param>
		/// <returns></returns>
		public override IPresentable GetNavigationTarget(NavigationEventArgs args, Action<Navigator> changeNavigator) {
			// main menu
			if (args.Profile == NavigationProfile.HomePageMain || args.Mode == NavigationMode.Home) {
				changeNavigator(new HomeNavigator(this.Context));
				return null;
			} else if (args.Profile == NavigationProfile.VerifyPasswordAndCalibrateSyringe) {
				this.Context.PasswordVerificationAction = PasswordVerificationAction.NoPasswordVerificationNeeded;
				changeNavigator(new TitrantCalibrationNavigator(this.Context));
				return null;
			} else if (args.Profile == NavigationProfile.PerformTestOfClosedSystem) {
				changeNavigator(new RunNavigator(this.Context));
				return null;
			} else if ((args.Mode == NavigationMode.Forward) && (args.Profile == NavigationProfile.None)) {
				if ((Context.CurrentPresenter.Id == PresentableId.CalibrationVolumeApplicationSelection) || (Context.CurrentPresenter.Id == PresentableId.SystemSettings_Security_PasswordChecker)) {
					// exit volume calibration sub application
					changeNavigator(new HomeNavigator(this.Context));
					return null;
				}
				return this.Context.Factory.GetPresenter(PresentableId.Calibration);
			} else if ((args.Mode == NavigationMode.Backward) && (args.Profile == NavigationProfile.None)) {
				// back
				changeNavigator(new HomeNavigator(this.Context));
			}
			if (args.Profile == NavigationProfile.VerifyPasswordAndCalibrateVolume) {
				return this.Context.Factory.GetPresenter(PresentableId.CalibrationVolumeApplicationSelection);
			}

			return null;
		}

		/// <summary>
		/// Returns a string representation of the object
		/// </summary>
		/// <returns>The string representation</returns>
		public override string ToString() {
			return ClassName;
		}
		#endregion

	}
}
