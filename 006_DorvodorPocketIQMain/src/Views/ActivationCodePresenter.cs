/*
 * Turns an activation code typed in the view into an application registration. The constructor
 * subscribes to the view's events. When the view is activated, any earlier error is cleared. When
 * a code is applied, it is length-checked, converted to bytes and wrapped with the vehicle
 * application's id and version and the service's serial number. The code is then passed to the
 * activation service, which either registers it and returns to the previous view, or leaves an
 * error shown in the view.
 */
using System.Text;
using Dorvodor.PocketIQ.Infrastructure.BusinessObjects;
using Dorvodor.IQ.Platform.ActivationCodeDecoder;
using Dorvodor.PocketIQ.Infrastructure.Services;
using Dorvodor.PocketIQ.Main.Services;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

namespace Dorvodor.PocketIQ.Main.Views
{
	internal class ActivationCodePresenter
	{
		/// <summary>
		/// The ActivationCode view.
		/// </summary>
		public readonly IActivationCodeView View = null;

		/// <summary>
		/// Initializes a new instance of the <see cref="ActivationCodePresenter"/> class.
		/// </summary>
		/// <param name="view">The ActivationCode view.</param>
		public ActivationCodePresenter(IActivationCodeView view)
		{
			View = view;
			View.Activated += new System.EventHandler<GenericEventArgs<ISmartPart>>(View_Activated);
			View.CodeApplied += new System.EventHandler(View_CodeApplied);
		}

		/// <summary>
		/// Must be set before the view raises CodeApplied, because its ApplicationId and Version go
		/// into every ActivationCode built.
		/// </summary>
		public VehicleApplication VehicleApplication { get; set; }

        /// <summary>
        /// Filled by the OpenNETCF.IoC container through the attribute, not by the constructor.
        /// </summary>
        [ServiceDependency]
        private IActivationCodeManagerService ActivationCodeManagerService { get; set; }

        [ServiceDependency]
        private IMessageDialogService MessageDialogService { get; set; }

		#region EventHandling

		private void View_Activated(object sender, GenericEventArgs<ISmartPart> e)
		{
			View.ShowErrorMessage(null);
		}

		protected void View_CodeApplied(object sender, System.EventArgs e)
		{
			ActivateApplication(View.ActivationCode);
        }

		#endregion

		private void ActivateApplication(string activationCodeString)
		{
			// Validate activation code.
			if (activationCodeString.Length != 26)
			{
				View.ShowErrorMessage(Strings.ActivationFailed);
				return;
			}
			var activationCode = GenerateActivationCode(activationCodeString);

			if (ActivationCodeManagerService.RegisterApplication(activationCode))
			{
				// The cache refresh starts only after a successful registration, before the
				// success dialog and navigation back.
				ActivationCodeManagerService.BeginUpdateInstalledApplicationsCache();
				MessageDialogService.Show(Strings.ActivationSuccessful, Strings.ActivateApplications, MessageViewButtons.OK, MessageViewType.Success);
				NavigationService.ShowPreviousView();
			}
			else
			{
				View.ShowErrorMessage(Strings.ActivationFailed);
			}
		}

		private ActivationCode GenerateActivationCode(string activationCodeString)
		{
			// Each character becomes one ASCII byte, so a 26-character code gives a 26-byte array.
			var activationCodeArray = Encoding.ASCII.GetBytes(activationCodeString);
			return new ActivationCode(VehicleApplication.ApplicationId, ActivationCodeManagerService.SerialNumber, activationCodeArray, VehicleApplication.Version);
		}
	}
}
