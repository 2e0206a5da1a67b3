/*
 * Builds the scan menu and turns a chosen entry into a scan. The DPF regen and LMT entries are
 * enabled by whether their applications appear in the activation-code cache. Activation is matched
 * against the same resource strings used as item text. Most entries show the scan view and then
 * call BeginScan with a fixed mode. The LMT entry runs licence checks and then one or two dialogs,
 * and may end in a direct BeginConnect with chosen auto-id items rather than BeginScan.
 */
using Dorvodor.PocketIQ.Infrastructure.Entities;
using Dorvodor.PocketIQ.Infrastructure.Services;
using Dorvodor.PocketIQ.Main.Model;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;
using Dorvodor.IQ.Common;
using Dorvodor.IQ.Platform.ActivationCodeDecoder;
using ApplicationId = Dorvodor.IQ.Platform.ActivationCodeDecoder.ApplicationId;
using Dorvodor.IQ.Urs;
using Dorvodor.IQ.Xvds;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dorvodor.PocketIQ.Main.Views
{
	class ScanMenuPresenter
	{
		#region --- Public Methods ---

		/// <summary>
		/// Each activation of the view rebuilds the whole item list.
		/// </summary>
		public ScanMenuPresenter(IScanMenuView view)
		{
			this.View = view;

			this.View.Activated += new EventHandler<GenericEventArgs<ISmartPart>>(View_Activated);
			this.View.ItemActivate += new EventHandler<GenericEventArgs<string>>(View_ItemActivate);
		}

		#endregion

		#region --- Properties ---

		public IScanMenuView View { get; private set; }

		#endregion

		#region --- Dependened Services ---

		/// <summary>
		/// Injected by OpenNETCF.IoC; the activation-code service supplies the cached
		/// installed-application lookups used to enable items and gate LMT.
		/// </summary>
		[ServiceDependency]
		IActivationCodeManagerService ActivationCodeManagerService { get; set; }
		[ServiceDependency]
		Services.ConnectionService ConnectionService { get; set; }
		[ServiceDependency]
		IScanVehicleService ScanVehicleService { get; set; }

		#endregion

		#region --- Private Methods ---

		void View_Activated(object sender, EventArgs e)
		{
			UpdateView();
		}
		void View_ItemActivate(object sender, GenericEventArgs<string> e)
		{
            // Items are matched by their displayed text, so renaming a resource string changes
            // both the menu and this dispatch together. Text that matches none of the cases does
            // nothing.
            if (e.Value == Dorvodor.PocketIQ.Main.Strings.HeavyDutyScanAuto)
			{
				Dorvodor.PocketIQ.Main.Services.NavigationService.ShowScanView();
				this.ScanVehicleService.BeginScan(AutoIdScanMode.HeavyDutyAutoMode);
			}
            else if (e.Value == Dorvodor.PocketIQ.Main.Strings.HeavyDutyScanManual)
            {
                Dorvodor.PocketIQ.Main.Services.NavigationService.ShowScanView();
                this.ScanVehicleService.BeginScan(AutoIdScanMode.HeavyDutyManualMode);
            }
            else if (e.Value == Dorvodor.PocketIQ.Main.Strings.OBDIIScan)
			{
				Dorvodor.PocketIQ.Main.Services.NavigationService.ShowScanView();
				this.ScanVehicleService.BeginScan(AutoIdScanMode.Obd2ModeDynamicScan);
			}
            else if (e.Value == Dorvodor.PocketIQ.Main.Strings.DpfRegen)
			{
				Dorvodor.PocketIQ.Main.Services.NavigationService.ShowScanView();
				ScanVehicleService.BeginScan(AutoIdScanMode.HdrManualMode);
			}
            else if (e.Value == Dorvodor.PocketIQ.Main.Strings.LMT)
			{
				// LMT does not start a scan directly; ShowLmtSelectionView decides whether to
				// scan, show a message or open dialogs.
				ShowLmtSelectionView();
			}
            else if (e.Value == Dorvodor.PocketIQ.Main.Strings.DemoScan)
			{
				Dorvodor.PocketIQ.Main.Services.NavigationService.ShowScanView();
				ScanVehicleService.BeginScan(AutoIdScanMode.ModuleConfigurationMode);
			}
		}
		/// <summary>
		/// Only the DPF regen and LMT entries vary; they are enabled from the cache lookups, and
		/// the others are fixed.
		/// </summary>
		void UpdateView()
		{
			SelectableItem dpfRegenItem = new SelectableItem()
			{
				Enabled = this.DpfRegenIsInstalled(),
                Text = Dorvodor.PocketIQ.Main.Strings.DpfRegen
			};
			SelectableItem lmtItem = new SelectableItem()
			{
				Enabled = this.LmtIsInstalled(),
                Text = Dorvodor.PocketIQ.Main.Strings.LMT
			};
			// The array order is the order in which the view shows the items.
			SelectableItem[] itemArray = new SelectableItem[]
			{
				new SelectableItem(Dorvodor.PocketIQ.Main.Strings.HeavyDutyScanAuto),
                new SelectableItem(Dorvodor.PocketIQ.Main.Strings.HeavyDutyScanManual),
                new SelectableItem(Dorvodor.PocketIQ.Main.Strings.OBDIIScan),
				dpfRegenItem,
				lmtItem,
				new SelectableItem(string.Empty, false),
				new SelectableItem(string.Empty, false),
				new SelectableItem(string.Empty, false),
				new SelectableItem(string.Empty, false),
                new SelectableItem(Dorvodor.PocketIQ.Main.Strings.DemoScan),
			};

			this.View.DisplayItems(itemArray);
		}
		/// <summary>
		/// Counts an application as installed whenever the cache returns an entry, even an expired
		/// one; expiry is checked later in ShowLmtSelectionView.
		/// </summary>
		bool LmtIsInstalled()
		{
			VehicleApplication lmtApplication = this.ActivationCodeManagerService.GetInstalledApplicationFromCache((ApplicationId)12009);
			return lmtApplication != null;
		}
		bool DpfRegenIsInstalled()
		{
			VehicleApplication lmtApplication = this.ActivationCodeManagerService.GetInstalledApplicationFromCache((ApplicationId)12008);
			return lmtApplication != null;
		}

		/// <summary>
		/// Checks in order: no LMT and no OBD II gives a message; no LMT with expired OBD II gives
		/// a message; no LMT with valid OBD II runs an OBD II dynamic scan; expired LMT gives a
		/// message; a valid LMT opens the selection dialog.
		/// </summary>
		void ShowLmtSelectionView()
		{
			VehicleApplication lmtApplication = this.ActivationCodeManagerService.GetInstalledApplicationFromCache((ApplicationId)12009);
			if ((lmtApplication != null) && (lmtApplication.IsSuite))
			{
				VehicleApplication veApplication = lmtApplication.SuiteApplications.FirstOrDefault<VehicleApplication>((VehicleApplication l) => { return l.ModuleId == (int)AutoIdModuleCode.Ic; });
			}

			VehicleApplication obdApplication = this.ActivationCodeManagerService.GetInstalledApplicationFromCache((ApplicationId)12000);
			if ((obdApplication != null) && (obdApplication.IsSuite))
			{
				VehicleApplication obdVeApplication = obdApplication.SuiteApplications.FirstOrDefault<VehicleApplication>((VehicleApplication l) => { return l.ModuleId == (int)AutoIdModuleCode.Eld; });
			}

			// Without LMT, a valid OBD II installation falls back to the OBD II dynamic scan.
			if (lmtApplication == null)
			{
				if (obdApplication == null)
				{
                    Infrastructure.Views.MessageViewHelper.Show(Dorvodor.PocketIQ.Main.Strings.NoLmtAndOBDIIInstalled,
											   Dorvodor.PocketIQ.Main.Strings.AutoIdSelection_SelectModule,
											   Infrastructure.BusinessObjects.MessageViewButtons.OK,
											   Infrastructure.BusinessObjects.MessageViewType.Information);
					return;
				}
				else if (obdApplication.IsExpired)
				{
                    Infrastructure.Views.MessageViewHelper.Show(Dorvodor.PocketIQ.Main.Strings.NoLmtInstalledOBD2Expired,
										   Dorvodor.PocketIQ.Main.Strings.AutoIdSelection_SelectModule,
										   Infrastructure.BusinessObjects.MessageViewButtons.OK,
										   Infrastructure.BusinessObjects.MessageViewType.Information);
					return;
				}
				else
				{
					Services.NavigationService.ShowScanView();
					ScanVehicleService.BeginScan(AutoIdScanMode.Obd2ModeDynamicScan);
				}
			}
			else if (lmtApplication.IsExpired)
			{
                Infrastructure.Views.MessageViewHelper.Show(Dorvodor.PocketIQ.Main.Strings.LMTExpired,
										   Dorvodor.PocketIQ.Main.Strings.AutoIdSelection_SelectModule,
										   Infrastructure.BusinessObjects.MessageViewButtons.OK,
										   Infrastructure.BusinessObjects.MessageViewType.Information);
			}
			else
			{
				// The using blocks dispose each dialog once it closes, whatever the result; a
				// cancelled dialog starts nothing.
				using (Dialogs.LmtSelectionDialog dialog = new Dialogs.LmtSelectionDialog())
				{
					if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
					{
						// Any mode other than AutoIdSelection is passed straight to BeginScan.
						if (dialog.ScanMode != AutoIdScanMode.AutoIdSelection)
						{
							Services.NavigationService.ShowScanView();
							this.ScanVehicleService.BeginScan(dialog.ScanMode);
						}
						else if (dialog.AutoIdItems.Count == 1)
						{
							// A single auto-id item skips the picker; for example, a count of 1
							// connects at once, while a count of 3 opens AutoIdSelectionDialog.
							// The scan mode is set to ECU-by-ECU and the connection is started
							// with those items.
							Services.NavigationService.ShowScanView();
							this.ScanVehicleService.ScanMode = AutoIdScanMode.AutoIdEcuByEcuMode;
							this.ConnectionService.BeginConnect(dialog.AutoIdItems);
						}
						else
						{
							// For any count other than one, including zero, the user picks from
							// the items; only an OK result connects, with the chosen subset.
							using (Dialogs.AutoIdSelectionDialog dlg = new Dialogs.AutoIdSelectionDialog())
							{
								dlg.DisplayedAutoIdItems = dialog.AutoIdItems;
								System.Windows.Forms.DialogResult result = dlg.ShowDialog();
								if (result == System.Windows.Forms.DialogResult.OK)
								{
									Services.NavigationService.ShowScanView();
									List<Dorvodor.IQ.Xvds.AutoIdItem> selectedAutoIdItems = dlg.SelectedAutoIdItems;
									this.ScanVehicleService.ScanMode = AutoIdScanMode.AutoIdEcuByEcuMode;
									this.ConnectionService.BeginConnect(selectedAutoIdItems);
								}
							}
						}
					}
				}
			}
		}

		#endregion
	}
}
