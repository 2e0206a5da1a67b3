using System;
using System.ComponentModel;
using System.Windows.Forms;
using Dorvodor.IQ.Xvds;
using Dorvodor.PocketIQ.Controls;

namespace Dorvodor.PocketIQ.Main.Views
{
    /// <summary>
    /// The main view showing all main options.
    /// </summary>
    public class HomeView : PocketView, IHomeView
    {
        private IContainer components;
        private PocketHeader pocketHeader1;
        private PocketList pocketList1;
        private PocketListItem itemAdmin;
        private PocketListItem itemAdvancedTools;
        private PocketListItem itemConnect;
        private PocketListItem itemDisconnect;
        private PocketListItem itemExit;
        private PocketListItem itemVehicleSummary;
        private PocketListItem itemManageSavedFiles;
        private PocketListItem itemRunTests;
        private PocketListItem itemViewChangeParameters;
        private PocketListItem itemViewFaults;
        private PocketListItem itemViewLiveData;
        private PocketListItem itemViewSpecsTrip;

        #region Implementation of IHomeView

        /// <summary>
        /// Occurs when [admin].
        /// </summary>
        public event EventHandler Admin = delegate { };
        /// <summary>
        /// Occurs when [advanced tools].
        /// </summary>
        public event EventHandler AdvancedTools = delegate { };
        /// <summary>
        /// Occurs when [connect].
        /// </summary>
        public event EventHandler Connect = delegate { };
        /// <summary>
        /// Occurs when [disconnect].
        /// </summary>
        public event EventHandler Disconnect = delegate { };
        /// <summary>
        /// Occurs when [exit].
        /// </summary>
        public event EventHandler Exit = delegate { };
        /// <summary>
        /// Occurs when [ManageSavedFiles].
        /// </summary>
        public event EventHandler ManageSavedFiles = delegate { };
        /// <summary>
        /// Occurs when [RunTests].
        /// </summary>
        public event EventHandler RunTests = delegate { };
        /// <summary>
        /// Occurs when [VehicleSummary].
        /// </summary>
        public event EventHandler VehicleSummary = delegate { };
        /// <summary>
        /// Occurs when [ViewChangeParameters].
        /// </summary>
        public event EventHandler ViewChangeParameters = delegate { };
        /// <summary>
        /// Occurs when [ViewFaults].
        /// </summary>
        public event EventHandler ViewFaults = delegate { };
        /// <summary>
        /// Occurs when [ViewLiveData].
        /// </summary>
        public event EventHandler ViewLiveData = delegate { };
        /// <summary>
        /// Occurs when [ViewSpecsTrip].
        /// </summary>
        public event EventHandler ViewSpecsTrip = delegate { };

        /// <summary>
        /// Updates the view.
        /// </summary>
        public void UpdateView()
        {
            pocketList1.BeginUpdate();
            // The menu is rebuilt from scratch on every call. Setting VehicleConnected alone does
            // not refresh it, so UpdateView must be called after changing it.
            pocketList1.Items.Clear();

            if (VehicleConnected)
            {
                // Connected layout, ten entries: summary, faults, tests, live data, specs,
                // parameters, saved files, Disconnect, advanced tools, admin.
                pocketList1.Items.AddRange(new[]
                {
                    itemVehicleSummary,
                    itemViewFaults,
                    itemRunTests,
                    itemViewLiveData,
                    itemViewSpecsTrip,
                    itemViewChangeParameters,
                    itemManageSavedFiles,
                    itemDisconnect,
                    itemAdvancedTools,
                    itemAdmin
                });
            }
            else
            {
                // Disconnected layout. The five blank, disabled items are not any of the item
                // fields, so selecting one raises no event. They push Connect, AdvancedTools and
                // Admin to entries seven to nine. itemExit is in neither layout, so Exit is never
                // raised from this list.
                pocketList1.Items.AddRange(new[]
                {
                    itemManageSavedFiles,
                    new PocketListItem
                        {
                            Enabled = false
                        },
                    new PocketListItem
                        {
                            Enabled = false
                        },
                    new PocketListItem
                        {
                            Enabled = false
                        },
                    new PocketListItem
                        {
                            Enabled = false
                        },
                    new PocketListItem
                        {
                            Enabled = false
                        },
                    itemConnect,
                    itemAdvancedTools,
                    itemAdmin
                });
            }

            pocketList1.EndUpdate();
        }

        /// <summary>
        /// Sets the scan mode.
        /// </summary>
        /// <value>The scan mode.</value>
        public AutoIdScanMode ScanMode { get; set; }
        /// <summary>
        /// Sets the vehicle connected.
        /// </summary>
        /// <value>The vehicle connected.</value>
        public bool VehicleConnected { get; set; }

        #endregion

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="T:System.Windows.Forms.Control"/> and its child controls and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(HomeView));
            pocketHeader1 = new PocketHeader();
            pocketList1 = new PocketList();
            SuspendLayout();
            // 
            // pocketHeader1
            // 
            resources.ApplyResources(pocketHeader1, "pocketHeader1");
            pocketHeader1.Name = "pocketHeader1";
            // 
            // pocketList1
            // 
            resources.ApplyResources(pocketList1, "pocketList1");
            pocketList1.Name = "pocketList1";
            pocketList1.ItemActivate += new EventHandler(pocketList1_ItemActivate);
            // 
            // HomeView
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            Controls.Add(pocketList1);
            Controls.Add(pocketHeader1);
            Name = "HomeView";
            ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="HomeView"/> class.
        /// </summary>
        public HomeView()
            : base()
        {
            InitializeComponent();

            // Set after InitializeComponent so these values override the resource settings.
            pocketList1.Font = PocketIq2Style.MenuListItemFont;
            pocketList1.ItemHeight = 100;

            // Each item is created once and reused by every UpdateView. pocketList1_ItemActivate
            // matches the selection by reference against these fields, so the list must hold these
            // same instances. Until this runs the fields are null, so UpdateView must not be
            // called earlier.
            itemAdmin = new PocketListItem(Strings.Admin);
            itemAdvancedTools = new PocketListItem(Strings.AdvancedTools);
            itemConnect = new PocketListItem(Strings.ConnectVehicle);
            itemDisconnect = new PocketListItem(Strings.DisconnectVehicle);
            itemExit = new PocketListItem(Strings.Exit);
            itemVehicleSummary = new PocketListItem(Strings.VehicleSummary);
            itemManageSavedFiles = new PocketListItem(Strings.ManageSavedFiles);
            itemRunTests = new PocketListItem(Strings.RunTests);
            itemViewChangeParameters = new PocketListItem(Strings.ViewChangeParameters);
            itemViewFaults = new PocketListItem(Strings.ViewFaults);
            itemViewLiveData = new PocketListItem(Strings.ViewLiveData);
            itemViewSpecsTrip = new PocketListItem(Strings.ViewSpecsTrip);
        }

        /// <summary>
        /// Handles the ItemActivate event of the pocketList1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void pocketList1_ItemActivate(object sender, EventArgs e)
        {
            // The selection can be a blank placeholder or null. Neither equals any item field, so
            // no branch runs and nothing is raised.
            var activeItem = pocketList1.SelectedItem;

            if (activeItem == itemAdmin)
            {
                // Every event starts with an empty delegate, so raising it without a null check is
                // always valid.
                Admin(this, EventArgs.Empty);
            }
            else if (itemAdvancedTools != null && activeItem == itemAdvancedTools)
            {
                AdvancedTools(this, EventArgs.Empty);
            }
            else if (activeItem == itemConnect)
            {
                Connect(this, EventArgs.Empty);
            }
            else if (activeItem == itemDisconnect)
            {
                Disconnect(this, EventArgs.Empty);
            }
            else if (activeItem == itemExit)
            {
                Exit(this, EventArgs.Empty);
            }
            else if (activeItem == itemVehicleSummary)
            {
                VehicleSummary(this, EventArgs.Empty);
            }
            else if (activeItem == itemManageSavedFiles)
            {
                ManageSavedFiles(this, EventArgs.Empty);
            }
            else if (activeItem == itemRunTests)
            {
                RunTests(this, EventArgs.Empty);
            }
            else if (activeItem == itemViewChangeParameters)
            {
                ViewChangeParameters(this, EventArgs.Empty);
            }
            else if (activeItem == itemViewFaults)
            {
                ViewFaults(this, EventArgs.Empty);
            }
            else if (activeItem == itemViewLiveData)
            {
                ViewLiveData(this, EventArgs.Empty);
            }
            else if (activeItem == itemViewSpecsTrip)
            {
                ViewSpecsTrip(this, EventArgs.Empty);
            }
        }
    }
}
