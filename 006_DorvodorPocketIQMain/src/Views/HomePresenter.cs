/*
 * Runs the home screen: view button events open other screens through NavigationService, and some
 * of them also start or drive a disconnect. The exitOnDisconnect flag links View_Exit,
 * View_Deactivated and ConnectionService_ConnectionTypeChanged. When an adapter is connected, exit
 * is put off until the connection service reports Disconnected, and only then is ExitClicked
 * raised. The presenter listens for connection changes only between activation and deactivation,
 * except while an exit is pending. The view's mode and connected state are refreshed only when the
 * session id has changed or a disconnect has been seen.
 */
using Dorvodor.PocketIQ.Infrastructure.Services;
using Dorvodor.PocketIQ.Infrastructure.Entities;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;
using Dorvodor.IQ.Xvds;
using System;

namespace Dorvodor.PocketIQ.Main.Views
{
	class HomePresenter
	{
		#region --- Fields ---

		/// <summary>
		/// Set only by View_Exit for adapter connections and never cleared here, so once an exit is
		/// pending every later Disconnected raises ExitClicked and deactivation keeps the
		/// subscription.
		/// </summary>
		bool exitOnDisconnect;
		/// <summary>
		/// Starts as a fresh random id, so the first activation is expected to see a different
		/// session id and refresh the view.
		/// </summary>
		Guid sessionId = Guid.NewGuid();

		#endregion

		#region --- Public Methods ---

		/// <summary>
		/// Keeps the view and wires every view event to its handler up front; the handlers use the
		/// injected services, so those must be filled in before any view event fires.
		/// </summary>
		public HomePresenter(IHomeView view)
		{
			this.View = view;

			this.View.Activated += new EventHandler<GenericEventArgs<ISmartPart>>(View_Activated);
			this.View.Deactivated += new EventHandler<GenericEventArgs<ISmartPart>>(View_Deactivated);
			this.View.Admin += new EventHandler(View_Admin);
			this.View.AdvancedTools += new EventHandler(View_AdvancedTools);
			this.View.Connect += new EventHandler(View_Connect);
			this.View.Disconnect += new EventHandler(View_Disconnect);
			this.View.Exit += new EventHandler(View_Exit);
			this.View.VehicleSummary += new EventHandler(View_VehicleSummary);
			this.View.ManageSavedFiles += new EventHandler(View_ManageSavedFiles);
			this.View.RunTests += new EventHandler(View_RunTests);
			this.View.ViewChangeParameters += new EventHandler(View_ViewChangeParameters);
			this.View.ViewFaults += new EventHandler(View_ViewFaults);
			this.View.ViewLiveData += new EventHandler(View_ViewLiveData);
            this.View.ViewSpecsTrip += new EventHandler(View_ViewSpecsTrip);
		}

		public IHomeView View { get; private set; }

		#endregion

		#region --- Dependened Services ---

		/// <summary>
		/// These properties are filled in by OpenNETCF.IoC injection, not by the constructor.
		/// </summary>
		[ServiceDependency]
		Services.ConnectionService ConnectionService { get; set; }
		[ServiceDependency]
		Services.ModuleService ModuleService { get; set; }
		[ServiceDependency]
		IScanVehicleService ScanVehicleService { get; set; }

		#endregion

		#region --- Event Handlers ---

		void View_Admin(object sender, EventArgs e)
		{
			Services.NavigationService.ShowAdminView();
		}
		void View_AdvancedTools(object sender, EventArgs e)
		{
			Services.NavigationService.ShowAdvancedToolsView();
		}
		void View_Connect(object sender, EventArgs e)
		{
			Services.NavigationService.ShowScanMenuView();
		}
		void View_Disconnect(object sender, EventArgs e)
		{
			// The disconnect is only started here; the scan view is shown while it runs, and the
			// result comes back later through ConnectionTypeChanged.
			this.ConnectionService.BeginDisconnect();
			Services.NavigationService.ShowScanView();
		}
		void View_Exit(object sender, EventArgs e)
		{
			// If we are connected, initiate a disconnect and listen for connection
			// state changes to decide when to exit
			if (this.ConnectionService.ConnectionType == ConnectionType.Adapter)
			{
				// Setting the flag before BeginDisconnect means that when Disconnected arrives,
				// even after the view has been deactivated, the handler raises ExitClicked instead
				// of refreshing.
				this.exitOnDisconnect = true;
				this.ConnectionService.BeginDisconnect();

				// Show the scan view while disconnecting
				Services.NavigationService.ShowScanView();
			}
			else
			{
				// File, demo and disconnected states need no disconnect here, so exit is raised at
				// once.
				this.OnExitClicked(EventArgs.Empty);
			}
		}
		void View_VehicleSummary(object sender, EventArgs e)
		{
			Services.NavigationService.ShowVehicleSummaryView();
		}
		void View_ManageSavedFiles(object sender, EventArgs e)
		{
			Services.NavigationService.ShowManageFilesView();
		}
		void View_RunTests(object sender, EventArgs e)
		{
			// With no selected module, or no test category on it, the user must first pick a
			// category; OnCategorySelected then opens the matching screen.
			if (this.ModuleService.SelectedModuleItem == null || this.ModuleService.SelectedModuleItem.TestCategory == null)
			{
				Services.NavigationService.ShowChangeSessionView(CategoryType.Test, Main.Strings.Tests, OnCategorySelected);
			}
			else
			{
				Services.NavigationService.ShowTestsView();
			}
		}
		void View_ViewChangeParameters(object sender, EventArgs e)
		{
			if (this.ModuleService.SelectedModuleItem == null || this.ModuleService.SelectedModuleItem.ProgrammableCategory == null)
			{
                Services.NavigationService.ShowChangeSessionView(CategoryType.Calibration, Main.Strings.Parameters, OnCategorySelected);
			}
			else
			{
				Services.NavigationService.ShowCalibrationsView();
			}
		}
		void View_ViewFaults(object sender, EventArgs e)
		{
			Services.NavigationService.ShowFaultsView();
		}
		void View_ViewLiveData(object sender, EventArgs e)
		{
			if (this.ModuleService.SelectedModuleItem == null || this.ModuleService.SelectedModuleItem.DataListCategory == null)
			{
                Services.NavigationService.ShowChangeSessionView(CategoryType.DataList, Main.Strings.LiveData, OnCategorySelected);
			}
			else
			{
				Services.NavigationService.ShowLiveDataView();
			}
		}
		void View_ViewSpecsTrip(object sender, EventArgs e)
		{
			Services.NavigationService.ShowSpecsTripView();
		}

		#endregion

		void ConnectionService_ConnectionTypeChanged(object sender, EventArgs e)
		{
			// The switch runs inside RootWorkItem.Invoke, so the view is updated through the root
			// work item rather than directly on the thread that raised the event.
			RootWorkItem.Invoke((Action)delegate
			{
				switch (this.ConnectionService.ConnectionType)
				{
					case ConnectionType.Disconnected:
						if (this.exitOnDisconnect)
						{
							// The user has requested exit - now that we're disconnected
							// raise the exit clicked event
							this.OnExitClicked(EventArgs.Empty);
						}
						else
						{
							UpdateView();
						}
						break;
					// Connected states do nothing here; those sessions are shown through
					// View_Activated once the session id changes.
					case ConnectionType.Adapter:
					case ConnectionType.File:
					case ConnectionType.Demo:
						break;
					// Any other connection type refreshes the view, the same as a plain
					// disconnect.
					default:
						UpdateView();
						break;
				}
			});
		}
		/// <summary>
		/// Subscribes again on every activation; View_Deactivated removes the handler, because
		/// removing a new delegate with the same target and method drops a matching one.
		/// </summary>
		void View_Activated(object sender, GenericEventArgs<ISmartPart> e)
		{
			this.ConnectionService.ConnectionTypeChanged += new EventHandler(ConnectionService_ConnectionTypeChanged);

			// Update the view only when the session has changed
            if (sessionId != this.ConnectionService.SessionId)
            {
                this.sessionId = this.ConnectionService.SessionId;
                UpdateView();
            }
		}
		void View_Deactivated(object sender, GenericEventArgs<ISmartPart> e)
		{
			// Do not unregister when receiving a Disconnect from an Exit request
			if (!this.exitOnDisconnect)
			{
				this.ConnectionService.ConnectionTypeChanged -= new EventHandler(ConnectionService_ConnectionTypeChanged);
			}
		}
		/// <summary>
		/// Called back by the change-session view and routes each category type to its screen;
		/// other category types do nothing.
		/// </summary>
		void OnCategorySelected(CategoryType categoryType, Category category)
		{
			switch (categoryType)
			{
				case CategoryType.DataList:
					Services.NavigationService.ShowLiveDataView();
					break;
				case CategoryType.Calibration:
					Services.NavigationService.ShowCalibrationsView();
					break;
				case CategoryType.Test:
					Services.NavigationService.ShowTestsView();
					break;
			}
		}
		#region --- Event Raisers ---

		EventHandler exitClicked;
		public event EventHandler ExitClicked
		{
			// Synchronized add and remove lock on the presenter instance, so subscribers can be
			// added or removed from other threads without losing updates.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				exitClicked += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				exitClicked -= value;
			}
		}
		void OnExitClicked(EventArgs e)
		{
			// Raised only when at least one handler is subscribed.
			if (exitClicked != null)
			{
				exitClicked(this, e);
			}
		}

		/// <summary>
		/// Copies the scan mode, then works out the connected flag: Adapter, File or Demo gives
		/// true, and any other type gives false. View.UpdateView is called last so it redraws from
		/// values that have already been set.
		/// </summary>
		void UpdateView()
		{
			this.View.ScanMode = this.ScanVehicleService.ScanMode;
			// Adapter, file and demo sessions all count as connected.
			this.View.VehicleConnected = (this.ConnectionService.ConnectionType == ConnectionType.Adapter
				|| this.ConnectionService.ConnectionType == ConnectionType.File
				|| this.ConnectionService.ConnectionType == ConnectionType.Demo);
			this.View.UpdateView();
		}

		#endregion
	}
}
