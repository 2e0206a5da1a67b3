/*
 * Shows a menu of four tool entries and turns each activation into one of the IAdvancedToolsView
 * events for whoever subscribes. The Record Data entry depends on the connection state: UpdateView
 * inserts or removes it, both on activation and when VehicleConnected changes. The scan vehicle
 * logging entry keeps its on/off state only as its sub-text, which ScanVehicleLoggingEnabled reads
 * and writes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Dorvodor.PocketIQ.Controls;


namespace Dorvodor.PocketIQ.Main.Views
{
    public partial class AdvancedToolsView : PocketView, IAdvancedToolsView
    {
        public AdvancedToolsView()
        {
            InitializeComponent();

            pocketList1.Font = PocketIq2Style.MenuListItemFont;
            pocketList1.ItemHeight = 100;

            itemRemoteAccess = new PocketListItem(Strings.RemoteAccess);
            itemBusDiagnostics = new PocketListItem(Strings.BusDiagnostics);
            itemRecordData = new PocketListItem(Strings.RecordData);
            // Must run before the list below is built, since itemScanVehicleLogging is only
            // created here.
            InitializeScanVehicleLoggingItem();
                                         
            // This order sets the menu order, with Record Data first, which is why UpdateView
            // reinserts it at index 0.
            List<PocketListItem> items = new List<PocketListItem>();
            items.Add(itemRecordData);
            items.Add(itemBusDiagnostics);
            items.Add(itemRemoteAccess);
            items.Add(itemScanVehicleLogging);
                        
            pocketList1.Items.AddRange(items.ToArray());
        }

        private void InitializeScanVehicleLoggingItem()
        {
            itemScanVehicleLogging = new PocketListItem(Strings.ScanVehicleLogging);
            // Starts as disabled; ScanVehicleLoggingEnabled reads the state back from this text.
            itemScanVehicleLogging.SubText = Strings.Disabled;
            itemScanVehicleLogging.ShowSubText = true;
        }

        public override void OnActivated()
        {
            // The constructor always adds Record Data, so if no connection was ever reported, the
            // entry is removed here.
            UpdateView();
            base.OnActivated();
        }

        private void UpdateView()
        {
            if (null != itemRecordData)
            {
                if (vehicleConnected)
                {
                    if (!pocketList1.Items.Contains(itemRecordData))
                    {
                        // Index 0 puts it back at the top, where the constructor first placed it.
                        pocketList1.Items.Insert(0, itemRecordData);
                    }
                }
                else if (pocketList1.Items.Contains(itemRecordData))
                {
                    pocketList1.Items.Remove(itemRecordData);
                }
            }
        }

        #region IAdvancedToolsView Members

        public event EventHandler BusDiagnostics;

        public event EventHandler RecordData;

        public event EventHandler RemoteAccess;

        public event EventHandler ToggleScanVehicleLogging;

        private bool vehicleConnected;
        public bool VehicleConnected 
        {
            get { return vehicleConnected; }
            set
            {
                // Acts only on a real change, so setting the same value again leaves the list
                // untouched.
                if(vehicleConnected != value)
                {
                    vehicleConnected = value;
                    UpdateView();
                }
            }
        }

        public bool ScanVehicleLoggingEnabled 
        {
            // The state has no separate field; it is true only while the sub-text equals
            // Strings.Enabled.
            get { return itemScanVehicleLogging.SubText == Strings.Enabled; }
            set { itemScanVehicleLogging.SubText = value ? Strings.Enabled : Strings.Disabled; }
        }

        #endregion

        private void pocketList1_ItemActivate(object sender, EventArgs e)
        {
            // Each branch compares by reference against the stored items, so a selection matching
            // none of them raises no event.
            PocketListItem selected = pocketList1.SelectedItem;
            if (selected == itemBusDiagnostics)
            {
                if (BusDiagnostics != null)
                {
                    BusDiagnostics(this, EventArgs.Empty);
                }
            }
            else if (selected == itemRecordData)
            {
                if (RecordData != null)
                {
                    RecordData(this, EventArgs.Empty);
                }
            }
            else if (selected == itemRemoteAccess)
            {
                if (RemoteAccess != null)
                {
                    RemoteAccess(this, EventArgs.Empty);
                }
            }
            else if (selected == itemScanVehicleLogging)
            {
                if (ToggleScanVehicleLogging != null)
                {
                    ToggleScanVehicleLogging(this, EventArgs.Empty);
                }
            }
        }
    }
}
