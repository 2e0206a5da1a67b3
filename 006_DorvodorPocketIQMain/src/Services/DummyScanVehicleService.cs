/*
 * Fakes vehicle scanning for demo use: BeginScan runs ScanThread on a thread-pool thread, while
 * Scan runs it on the caller's thread and returns after all of its events have fired. ScanThread
 * raises ScanStarted and gets items from ScanVehicle for the stored ScanMode. It then raises
 * ScanFailed for an empty list, or ScanSucceeded carrying the list otherwise.
 * OnScanVehicleStateChanged stores each state in ScanState before any handler runs, so a handler
 * that reads ScanState sees the state it is being told about.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Dorvodor.IQ.Xvds;
using Dorvodor.PocketIQ.Infrastructure.Entities;
using Dorvodor.PocketIQ.Infrastructure.Services;
using Dorvodor.PocketIQ.Main.Entities;
using System.Threading;

namespace Dorvodor.PocketIQ.Main.Services
{
    /// <summary>
    /// Represents the Scan Vehicle Service.
    /// </summary>
    class DummyScanVehicleService : IScanVehicleService
    {
        #region Member Variables

        /// <summary>
        /// Backing delegate for ScanVehicleStateChanged; it is null until a handler is added, which
        /// is why OnScanVehicleStateChanged checks it before calling.
        /// </summary>
        private ScanVehicleEventHandler scanVehicleStateChanged;

        #endregion

        #region Public Methods

        public event ScanVehicleEventHandler ScanVehicleStateChanged
        {
            add { scanVehicleStateChanged += value; }
            remove { scanVehicleStateChanged -= value; }
        }

        public List<AutoIdItem> AutoIdItems { get; private set; }

        public bool AutoScanOnStartup { get; set; }

        public bool BypassAutoId { get; private set; }

        public AutoIdScanMode ScanMode { get; set; }

        public ScanVehicleState ScanState { get; private set; }

        public void BeginScan(AutoIdScanMode scanMode)
        {
            ScanMode = scanMode;
            // Handlers are then raised on the pool thread, not the caller's thread; ScanMode is
            // set first because ScanThread reads the property rather than taking the mode as an
            // argument.
            ThreadPool.QueueUserWorkItem(ScanThread);
        }

        public void Scan(AutoIdScanMode scanMode)
        {
            ScanMode = scanMode;
            ScanThread(null);
        }

        /// <summary>
        /// Returns the same list unchanged, so ScanSucceeded carries the items in the order
        /// ScanVehicle added them.
        /// </summary>
        public List<AutoIdItem> SortAutoIdItems(List<AutoIdItem> autoIdItems)
        {
            return autoIdItems;
        }

        #endregion

        #region Private Methods

        private void ScanThread(object state)
        {
            OnScanVehicleStateChanged(new ScanVehicleEventArgs(ScanVehicleState.ScanStarted));
            AutoIdItems = ScanVehicle(ScanMode);
            if (AutoIdItems.Count == 0)
            {
                OnScanVehicleStateChanged(new ScanVehicleEventArgs(ScanVehicleState.ScanFailed));
            }
            else
            {
                AutoIdItems = SortAutoIdItems(AutoIdItems);
                OnScanVehicleStateChanged(new ScanVehicleEventArgs(ScanVehicleState.ScanSucceeded, AutoIdItems));
            }
        }

        private List<AutoIdItem> ScanVehicle(AutoIdScanMode scanMode)
        {
            List<AutoIdItem> autoIdItems = new List<AutoIdItem>();

            // With BypassAutoId set, the switch is skipped, and the empty list leads to
            // ScanFailed.
            if (!BypassAutoId)
            {
                switch (scanMode)
                {
                    // NormalMode only waits and adds nothing, so it ends in ScanFailed; modes
                    // without a case return at once with no items and fail the same way.
                    case AutoIdScanMode.NormalMode:
                        // Wait for 3 seconds to fake the vehicle scaning.
                        System.Threading.Thread.Sleep(3000);
                        break;

                    case AutoIdScanMode.PowertrainMode:
                        // PowertrainMode yields one fixed engine entry, and it is the only path
                        // that reaches ScanSucceeded.
                        AutoIdItem engine = new AutoIdItem
                        {
                            ApplicationName = "Demo Mode",
                            EcuId = 128,
                            EcuLongName = "Engine #1",
                            EcuShortName = "Engine 1",
                            FamilyIndex = 128,
                            IsCritical = true,
                            IsVisible = true,
                            ModuleId = 1048,
                            Protocol = 0,
                            UsageCountModuleId = 12000
                        };

                        autoIdItems.Add(engine);
                        break;
                }
            }
            return autoIdItems;
        }

        private void OnScanVehicleStateChanged(ScanVehicleEventArgs e)
        {
            ScanState = e.State;
            if (scanVehicleStateChanged != null)
            {
                scanVehicleStateChanged(this, e);
            }
        }

        #endregion
    }
}
