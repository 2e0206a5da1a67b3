/*
 * Lets the user pair a vehicle application with a detected controller by hand, and returns the
 * resulting items through ManualIdItems. OnLoad fills the application list from the
 * activation-code service's cache and the controller list from the items passed to the
 * constructor, with every controller row disabled. Choosing an application asks AutoId, one
 * protocol at a time, which addresses that application's module supports, and enables the matching
 * controller rows. Choosing a controller then builds manualIdItems from that controller plus
 * AutoId's additional items. The two selection handlers share the selected application and the
 * ghost-module flag, so an application must be chosen before a controller selection can produce
 * items.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using Dorvodor.PocketIQ.Controls;
using Dorvodor.IQ.Common;
using Dorvodor.IQ.Xvds;
using Dorvodor.PocketIQ.Common;
using Dorvodor.IQ.Platform.ActivationCodeDecoder;
using ApplicationId = Dorvodor.IQ.Platform.ActivationCodeDecoder.ApplicationId;
using RegistrationStatus = Dorvodor.IQ.Platform.ActivationCodeDecoder.RegistrationStatus;
using Dorvodor.PocketIQ.Infrastructure.Services;
using OpenNETCF.IoC;

namespace Dorvodor.PocketIQ.Main.Dialogs
{
	public class ManualLoadDialog : PocketDialog
	{
		private IContainer components;
		private PocketList pocketListControllers;
		private PocketList pocketListApplications;
		private PocketButton pocketButtonCancel;
		private PocketButton pocketButtonLoad;
		private PocketLabel pocketLabelSelectApplication;
		private PocketLabel pocketLabelSelectController;
        private PocketHeader pocketHeader1;
        /// <summary>
        /// Detected controllers supplied by the caller; each becomes one controller row, and the
        /// item is kept in that row's Tag.
        /// </summary>
        private readonly List<AutoIdItem> autoIdItems;

        /// <summary>
        /// Resolved from the root work item's services while the object is constructed, before the
        /// constructor body runs.
        /// </summary>
        private readonly IActivationCodeManagerService activationCodeManagerService = RootWorkItem.Services.Get<IActivationCodeManagerService>();

        /// <summary>
        /// Returned as-is by ManualIdItems; the same instance is cleared and refilled on each
        /// controller selection.
        /// </summary>
        private List<AutoIdItem> manualIdItems;

        /// <summary>
        /// Set by UpdateControllerListItems when a supported-address list holds the ghost-module
        /// code for a protocol that some detected controller uses; reset on each application
        /// selection.
        /// </summary>
        private bool useGhostModule;

        private VehicleApplication selectedApplication;
        private AutoIdItem? selectedAutoIdItem;

        #region Clean up

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #endregion

        #region InitializeComponent

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pocketHeader1 = new Dorvodor.PocketIQ.Controls.PocketHeader();
            this.pocketListControllers = new Dorvodor.PocketIQ.Controls.PocketList();
            this.pocketListApplications = new Dorvodor.PocketIQ.Controls.PocketList();
            this.pocketButtonCancel = new Dorvodor.PocketIQ.Controls.PocketButton();
            this.pocketButtonLoad = new Dorvodor.PocketIQ.Controls.PocketButton();
            this.pocketLabelSelectApplication = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketLabelSelectController = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.SuspendLayout();
            // 
            // pocketHeader1
            // 
            this.pocketHeader1.Dock = System.Windows.Forms.DockStyle.Top;
            this.pocketHeader1.Location = new System.Drawing.Point(0, 0);
            this.pocketHeader1.Name = "pocketHeader1";
            this.pocketHeader1.Size = new System.Drawing.Size(720, 60);
            this.pocketHeader1.Text = "Manual Connect";
            // 
            // pocketListControllers
            // 
            this.pocketListControllers.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pocketListControllers.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pocketListControllers.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.pocketListControllers.HideSelection = false;
            this.pocketListControllers.Location = new System.Drawing.Point(10, 698);
            this.pocketListControllers.Name = "pocketListControllers";
            this.pocketListControllers.Size = new System.Drawing.Size(700, 260);
            this.pocketListControllers.TabIndex = 3;
            this.pocketListControllers.SelectedIndexChanged += new System.EventHandler(this.pocketListControllers_SelectedIndexChanged);
            // 
            // pocketListApplications
            // 
            this.pocketListApplications.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pocketListApplications.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pocketListApplications.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.pocketListApplications.HideSelection = false;
            this.pocketListApplications.Location = new System.Drawing.Point(10, 118);
            this.pocketListApplications.Name = "pocketListApplications";
            this.pocketListApplications.Size = new System.Drawing.Size(700, 500);
            this.pocketListApplications.TabIndex = 1;
            this.pocketListApplications.SelectedIndexChanged += new System.EventHandler(this.pocketListApplications_SelectedIndexChanged);
            // 
            // pocketButtonCancel
            // 
            this.pocketButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.pocketButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.pocketButtonCancel.Location = new System.Drawing.Point(10, 990);
            this.pocketButtonCancel.Name = "pocketButtonCancel";
            this.pocketButtonCancel.Size = new System.Drawing.Size(345, 100);
            this.pocketButtonCancel.Style = Dorvodor.PocketIQ.Controls.PocketButtonStyle.Negative;
            this.pocketButtonCancel.TabIndex = 5;
            this.pocketButtonCancel.Text = "Cancel";
            // 
            // pocketButtonLoad
            // 
            this.pocketButtonLoad.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pocketButtonLoad.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.pocketButtonLoad.Location = new System.Drawing.Point(365, 990);
            this.pocketButtonLoad.Name = "pocketButtonLoad";
            this.pocketButtonLoad.Size = new System.Drawing.Size(345, 100);
            this.pocketButtonLoad.TabIndex = 4;
            this.pocketButtonLoad.Text = "Load";
            // 
            // pocketLabelSelectApplication
            // 
            this.pocketLabelSelectApplication.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pocketLabelSelectApplication.Location = new System.Drawing.Point(10, 72);
            this.pocketLabelSelectApplication.Name = "pocketLabelSelectApplication";
            this.pocketLabelSelectApplication.Size = new System.Drawing.Size(700, 40);
            this.pocketLabelSelectApplication.TabIndex = 0;
            this.pocketLabelSelectApplication.Text = "1. Select a vehicle application...";
            // 
            // pocketLabelSelectController
            // 
            this.pocketLabelSelectController.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pocketLabelSelectController.Location = new System.Drawing.Point(10, 652);
            this.pocketLabelSelectController.Name = "pocketLabelSelectController";
            this.pocketLabelSelectController.Size = new System.Drawing.Size(700, 40);
            this.pocketLabelSelectController.TabIndex = 2;
            this.pocketLabelSelectController.Text = "2. Select a controller...";
            // 
            // ManualLoadDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(720, 1100);
            this.Controls.Add(this.pocketLabelSelectController);
            this.Controls.Add(this.pocketLabelSelectApplication);
            this.Controls.Add(this.pocketButtonLoad);
            this.Controls.Add(this.pocketButtonCancel);
            this.Controls.Add(this.pocketListControllers);
            this.Controls.Add(this.pocketListApplications);
            this.Controls.Add(this.pocketHeader1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ManualLoadDialog";
            this.Text = "ManualLoadDialog";
            this.ResumeLayout(false);

        }
        #endregion InitializeComponent

        public ManualLoadDialog(List<AutoIdItem> autoIdItems)
        {
            InitializeComponent();
            // Row height is set here after InitializeComponent, since the designer code leaves it
            // at its default; translation runs only for a non-default culture.
            pocketListApplications.ItemHeight = 100;
            pocketListControllers.ItemHeight = 100;
            if ( !CustomResourceManager.Instance.IsDefaultCulture )
            {
                CustomResourceManager.Instance.UpdateControls( this );
            }

            this.autoIdItems = autoIdItems;
            manualIdItems = new List<AutoIdItem>();
        }
        public List<AutoIdItem> ManualIdItems
        {
            get
            {
                return manualIdItems;
            }
        }

        #region Event Handlers

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Applications are listed before controllers, and UpdateView runs last, so Load starts
            // disabled with nothing selected.
            LoadInstalledApplications();

            LoadDetectedModules();

            UpdateView();
        }

        /// <summary>
        /// Rows start disabled; only an application selection can enable them, through
        /// UpdateControllerListItems.
        /// </summary>
        private void LoadDetectedModules()
        {
            pocketListControllers.BeginUpdate();
            foreach (AutoIdItem a in autoIdItems)
            {
                string name = null;
                // Channel 0 shows the bare name; for channel 2 the name is followed by
                // Strings.Channel formatted with 2, in parentheses.
                if (a.Channel == 0)
                {
                    name = a.EcuLongName;
                }
                else
                {
                    name = string.Format("{0} ({1})", a.EcuLongName, string.Format(Strings.Channel, a.Channel));
                }

                PocketListItem pli = new PocketListItem(name);
                pli.Enabled = false;
                pli.ShowSubText = true;
                pli.SubText = a.Protocol.ToString();
                pli.Tag = a;
                this.pocketListControllers.Items.Add(pli);
            }
            pocketListControllers.EndUpdate();
        }
        private void LoadInstalledApplications()
        {
            var installedApplications = activationCodeManagerService.GetInstalledApplicationsFromCache();
            pocketListApplications.BeginUpdate();
            pocketListApplications.Items.Clear();

            foreach (VehicleApplication va in installedApplications)
            {
                if ( va.ApplicationId == ApplicationId.CMPQUAD || (int)va.ApplicationId == 12008 )
                {
                    continue;
                }

                if (va.IsSuite)
                {
                    // && binds tighter than ||, so a suite's members are listed when the suite is
                    // registered, or when it has a non-zero usage limit and has not expired; the
                    // suite row itself is never added.
                    if (va.IsRegistered || va.MaxUsageCount != 0 && !va.IsExpired)
                    {
                        foreach (var sva in va.SuiteApplications)
                        {
                            if (sva.ModuleId != 1048)
                            {
                                AddVehicleApplication(sva);
                            }
                        }
                    }
                }
                else
                {
                    AddVehicleApplication(va);
                }
            }
            pocketListApplications.EndUpdate();
        }

        private void AddVehicleApplication(VehicleApplication application)
        {
            string status;

            PocketListItem pli = new PocketListItem(application.Description);
            switch (application.RegistrationStatus)
            {
                case RegistrationStatus.Activated:
                    status = Strings.Dormant;
                break;

                case RegistrationStatus.Trial:
                    // A trial at or past its limit, for example 5 uses of 5, is labelled expired
                    // and its row is disabled.
                    if (application.UsageCount >= application.MaxUsageCount)
                    {
                        status = Strings.Expired;
                        pli.Enabled = false;
                    }
                    else
                    {
                        status = Strings.Evaluation;
                    }
                break;

                case RegistrationStatus.Registered:
                    status = Strings.Registered;
                break;

                default:
                    status = Strings.Unknown;
                break;
            }
            pli.ShowSubText = true;
            pli.SubText = status;
            pli.Tag = application;

            pocketListApplications.Items.Add(pli);
        }

        /// <summary>
        /// Touches only rows whose protocol matches. Such a row is enabled when the list holds its
        /// EcuId or 255, and is otherwise left disabled; rows of other protocols keep their state.
        /// </summary>
        private void UpdateControllerListItems(Protocol protocol, short[] addresses)
        {
            foreach (PocketListItem o in pocketListControllers.Items)
            {
                AutoIdItem autoIdItem = (AutoIdItem)o.Tag;
                if (autoIdItem.Protocol == protocol)
                {
                    /* Module Address Coding

                        '255' - functional address
                        '-50' - ghost module
                    */

                    o.Enabled = false;
                    foreach( short a in addresses )
                    {
                        if( a == autoIdItem.EcuId || a == 255 )
                        {
                            o.Enabled = true;
                            break;
                        }
                        // The loop stops at the first match, so the ghost code counts only when it
                        // comes before a matching address.
                        if( a == -50 )
                        {
                            useGhostModule = true;
                        }
                    }
                }
            }
        }

        private void pocketListApplications_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With no selection, selectedApplication becomes null and the handler returns, leaving
            // the controller rows unchanged.
            selectedApplication = pocketListApplications.SelectedIndex != -1 ? pocketListApplications.SelectedItem.Tag as VehicleApplication : null;
            if ( selectedApplication == null )
            {
                return;
            }

            // Both resets come before the queries: the ghost flag is rebuilt from this
            // application's addresses alone, and the user must choose a controller again.
            useGhostModule = false;
            pocketListControllers.SelectedIndex = -1;
            short[] addresses;
            using (AutoId autoId = new AutoId(Settings.Language))
            {
                // Registered before the six queries and unregistered after them. Rows whose
                // protocol is not among the six keep their earlier state.
                autoId.Register();
                addresses = autoId.GetSupportedAddresses((short)selectedApplication.ModuleId, Protocol.J1850_VPW);
                UpdateControllerListItems(Protocol.J1850_VPW, addresses);
                addresses = autoId.GetSupportedAddresses((short)selectedApplication.ModuleId, Protocol.ISO_14230_KWP);
                UpdateControllerListItems(Protocol.ISO_14230_KWP, addresses);
                addresses = autoId.GetSupportedAddresses((short)selectedApplication.ModuleId, Protocol.ISO_14230_KWP71);
                UpdateControllerListItems(Protocol.ISO_14230_KWP71, addresses);
                addresses = autoId.GetSupportedAddresses((short)selectedApplication.ModuleId, Protocol.J1850_PWM);
                UpdateControllerListItems(Protocol.J1850_PWM, addresses);
                addresses = autoId.GetSupportedAddresses((short)selectedApplication.ModuleId, Protocol.GM_MSCAN);
                UpdateControllerListItems(Protocol.GM_MSCAN, addresses);
                addresses = autoId.GetSupportedAddresses((short)selectedApplication.ModuleId, Protocol.ISO_15765_CAN);
                UpdateControllerListItems(Protocol.ISO_15765_CAN, addresses);
                autoId.Unregister();
            }

            // In the ghost case, a bare item marked critical and visible is filled from the
            // application alone and added to manualIdItems, without any controller being chosen.
            if (useGhostModule)
            {
                AutoIdItem manual = new AutoIdItem { IsCritical = true, IsVisible = true };
                PopulateManualIdItems(manual, selectedApplication);
            }
        }

        private void pocketListControllers_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing first makes a new selection replace the previous result, including any
            // ghost-module item, rather than extend it.
            manualIdItems.Clear();
            if (pocketListControllers.SelectedIndex != -1 && selectedApplication != null)
            {
                // AutoIdItem is a value type, so the Tag cast yields a copy; the fields
                // PopulateManualIdItems sets do not change the row's stored item.
                selectedAutoIdItem = (AutoIdItem)pocketListControllers.SelectedItem.Tag;
                PopulateManualIdItems(selectedAutoIdItem.Value, selectedApplication);
            }
            UpdateView();
        }

        /// <summary>
        /// Describes the controller to AutoId as ModuleInformation, then stamps the application's
        /// name, module id, status and id onto the item. The item is appended first, followed by
        /// every additional item AutoId returns. FamilyIndex is taken from the first additional
        /// item when there is one; otherwise the item keeps its own value.
        /// </summary>
        private void PopulateManualIdItems(AutoIdItem autoIdItem, VehicleApplication application)
        {
            using (AutoId autoId = new AutoId(Settings.Language))
            {
                autoId.Register();
                ModuleInformation mi = new ModuleInformation
                {
                    BusSpeed = autoIdItem.BusSpeed,
                    CanHeaderType = autoIdItem.CanHeaderType,
                    Channel = autoIdItem.Channel,
                    EcuAddress = autoIdItem.EcuId,
                    ModuleId = application.ModuleId,
                    Protocol = (short)autoIdItem.Protocol
                };

                AutoIdItem[] additionalItems = autoId.GetAdditionalAutoIdItems(mi);

                autoIdItem.ApplicationName = application.Description;
                autoIdItem.ModuleId = (short)application.ModuleId;
                autoIdItem.RegistrationStatus = application.RegistrationStatus;
                autoIdItem.UsageCountModuleId = (short)application.ApplicationId;
                if ( additionalItems.Length > 0 )
                {
                    autoIdItem.FamilyIndex = additionalItems[0].FamilyIndex;
                }
                manualIdItems.Add(autoIdItem);

                foreach (AutoIdItem mid in additionalItems)
                {
                    manualIdItems.Add(mid);
                }

                autoId.Unregister();
            }
        }

        #endregion Event Handlers


        #region Public Methods

        private void UpdateView()
        {
            // Load is enabled only while a controller and an application are selected. Selecting a
            // controller then always fills manualIdItems.
            pocketButtonLoad.Enabled = pocketListControllers.SelectedIndex != -1 && selectedApplication != null;
        }

        #endregion
    }
}
