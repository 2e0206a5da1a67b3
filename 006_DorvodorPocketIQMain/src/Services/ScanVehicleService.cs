/*
 * Runs a vehicle protocol scan and reports its progress and results through the
 * ScanVehicleStateChanged event. BeginScan runs ScanThread on a thread-pool thread and Scan runs
 * it on the caller's thread. Both store the mode in ScanMode first, because ScanThread reads it
 * from there. ScanThread raises Started, then gets items from the bypass file or from a live
 * AutoId scan, and raises Failed if none were found. Otherwise it reorders the items with
 * SortAutoIdItems, stores them in AutoIdItems and raises Completed.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Dorvodor.IQ.Xvds;
using Dorvodor.PocketIQ.Common;
using Dorvodor.PocketIQ.Infrastructure.Entities;
using Dorvodor.PocketIQ.Infrastructure.Services;

namespace Dorvodor.PocketIQ.Main.Services
{
	/// <summary>
	/// Service for scanning protocols.
	/// </summary>
	public class ScanVehicleService : IScanVehicleService
	{
		/// <summary>
		/// AutoIdItems starts as an empty list, so readers never see null before the first scan
		/// finishes.
		/// </summary>
		public ScanVehicleService()
  		{
			AutoIdItems = new List<AutoIdItem>();
		}

        #region IScanVehicleService Members

        /// <summary>
        /// The add and remove accessors are Synchronized, so each one holds a lock on this instance
        /// while it changes the handler chain.
        /// </summary>
        private ScanVehicleEventHandler scanVehicleStateChanged;
        /// <summary>
        /// Event for scan state changes.
        /// </summary>
        public event ScanVehicleEventHandler ScanVehicleStateChanged
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this.scanVehicleStateChanged = System.Delegate.Combine(this.scanVehicleStateChanged, value) as ScanVehicleEventHandler;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this.scanVehicleStateChanged = System.Delegate.Remove(this.scanVehicleStateChanged, value) as ScanVehicleEventHandler;
            }
        }

		/// <summary>
		/// List of AutoIdItems found during vehicle scan.
		/// </summary>
		public List<AutoIdItem> AutoIdItems		{get; private set;}

		/// <summary>
		/// True to do an auto id scan on application startup.
		/// </summary>
		public bool AutoScanOnStartup				{get; set;}

		/// <summary>
		/// True when the bypass list was used instead of an auto id scan.
		/// </summary>
		public bool BypassAutoId					{get; private set;} // set internally

		private AutoIdScanMode scanMode;
		/// <summary>
		/// The type of scan protocols.
		/// </summary>
		public AutoIdScanMode ScanMode
		{
			get { return scanMode; }
			set
			{
				if (scanMode != value)
				{
					scanMode = value;
				}
			}
		}
		/// <summary>
		/// The current scan state.
		/// </summary>
		public ScanVehicleState ScanState {get; private set;}
		private string BypassXmlPath
		{
			// Built again on each read, and read on every scan that loads the bypass file.
			get { return System.IO.Path.Combine(Dorvodor.IQ.Common.Paths.ApplicationDirectory, "Bypass.xml"); }
		}

		/// <summary>
		/// Begins a protocol scan using ScanMode.Normal.
		/// </summary>
		public void BeginScan()
		{
			BeginScan(AutoIdScanMode.Normal);
		}
		/// <summary>
		/// Begins a protocol scan.
		/// </summary>
		public void BeginScan(AutoIdScanMode scanMode)
		{
			ScanMode = scanMode;
			// Returns at once, so callers get the result only through the event and AutoIdItems.
			ThreadPool.QueueUserWorkItem(ScanThread);
		}
		/// <summary>
		/// Runs a protocol scan on the calling thread with the specified ScanMode.
		/// </summary>
		/// <param name="scanMode"></param>
		public void Scan(AutoIdScanMode scanMode)
		{
			ScanMode = scanMode;
			// Same work as BeginScan, but handlers are called on this thread before Scan returns.
			ScanThread(null);
		}
		/// <summary>
		/// Sort certain ecu's to the top of the list.
		/// </summary>
		/// <param name="autoIdItems"></param>
		public List<AutoIdItem> SortAutoIdItems(List<AutoIdItem> autoIdItems)
		{
			// Works on a copy, so the caller's list is not changed. The temp snapshot lets the
			// first three passes remove items from restoreItems while looping.
			List<AutoIdItem> restoreItems = new List<AutoIdItem>(autoIdItems);
			List<AutoIdItem> sortedItems = new List<AutoIdItem>();
			AutoIdItem[] temp = restoreItems.ToArray();
			// Data Acquisition
			foreach (AutoIdItem ai in temp)
			{
				// This pass has no break, so every matching item moves to the front. Each later
				// pass moves only the first match.
				if (ai.Protocol == Protocol.SAEJ1708 && ai.EcuId == 0)
				{
					sortedItems.Add(ai);
					restoreItems.Remove(ai);
				}
			}
			// Haldex (Bendix)
			foreach (AutoIdItem ai in temp)
			{
				if (ai.Protocol == Protocol.J1939 && ai.EcuId == 128)
				{
					sortedItems.Add(ai);
					restoreItems.Remove(ai);
					break;
				}
			}
			// KTL3
			foreach (AutoIdItem ai in temp)
			{
				if (ai.Protocol == Protocol.Volvo_86_111 && ai.EcuId == 2016)
				{
					sortedItems.Add(ai);
					restoreItems.Remove(ai);
					break;
				}
			}
			// Volvo CAN 608
			foreach (AutoIdItem ai in restoreItems)
			{
				// The break right after Remove ends the loop before the enumerator advances, which
				// List would reject once the list has changed.
				if (ai.Protocol == Protocol.Gen2_CAN608 && ai.EcuId == 0)
				{
					sortedItems.Add(ai);
					restoreItems.Remove(ai);
					break;
				}
			}
			// CAN250
			foreach (AutoIdItem ai in restoreItems)
			{
				if (ai.Protocol == Protocol.CAN250)
				{
					sortedItems.Add(ai);
					restoreItems.Remove(ai);
					break;
				}
			}
			// Cummins
			foreach (AutoIdItem ai in restoreItems)
			{
				if (ai.Protocol == Protocol.SAEJ1708 && ai.EcuId == 11)
				{
					sortedItems.Add(ai);
					restoreItems.Remove(ai);
					break;
				}
			}
			// PACCAR
			foreach (AutoIdItem ai in restoreItems)
			{
				if (ai.Protocol == Protocol.J1939 && ai.EcuId == 136)
				{
					sortedItems.Add(ai);
					restoreItems.Remove(ai);
					break;
				}
			}
			// Volvo 1708
			foreach (AutoIdItem ai in restoreItems)
			{
				if (ai.Protocol == Protocol.SAEJ1708 && ai.EcuId == 3)
				{
					sortedItems.Add(ai);
					restoreItems.Remove(ai);
					break;
				}
			}

			// Eaton
			foreach (AutoIdItem ai in restoreItems)
			{
				if (ai.Protocol == Protocol.J1939 && ai.EcuId == 130)
				{
					sortedItems.Add(ai);
					restoreItems.Remove(ai);
					break;
				}
			}

			// Items that matched no rule keep their order at the end. For example, [J1939/0,
			// SAEJ1708/11, SAEJ1708/0] becomes [SAEJ1708/0, SAEJ1708/11, J1939/0].
			sortedItems.AddRange(restoreItems);

			return sortedItems;
		}

		private void OnScanVehicleStateChanged(ScanVehicleEventArgs e)
		{
			// ScanState is set before the handlers run, so they read the new state.
			ScanState = e.State;
			if (scanVehicleStateChanged != null)
			{
				scanVehicleStateChanged(this, e);
			}
		}
		private List<AutoIdItem> LoadBypassItems(AutoIdScanMode scanMode)
		{
			List<AutoIdItem> autoIdItems = new List<AutoIdItem>();
			switch (scanMode)
			{
				// Only these two modes read the bypass file. Any other mode gets an empty list
				// here, which forces a live scan.
				case AutoIdScanMode.Normal: 
				case AutoIdScanMode.tcpvnlance:
					autoIdItems = new List<AutoIdItem>(AutoIdBypass.Load(BypassXmlPath));
					break;
			}
			return autoIdItems;
		}
		private List<AutoIdItem> ScanVehicle(AutoIdScanMode scanMode)
		{
			List<AutoIdItem> autoIdItems = LoadBypassItems(scanMode);
			// A non-empty bypass list skips the live AutoId scan entirely.
			BypassAutoId = autoIdItems.Count > 0;
			if (scanMode == AutoIdScanMode.SingleECU)
			{
				Thread.Sleep(2000);
			}
			if (!BypassAutoId)
			{
				using (AutoId autoId = new AutoId(Settings.Language))
				{
					autoId.Register();
					// Register is called before Scan. If Scan returns false, nothing is added, so
					// the caller later reports Failed.
					if (autoId.Scan(ScanMode))
					{
						autoIdItems.AddRange(autoId.AutoIdItems);
					}
				}
			}
			return autoIdItems;
		}
		private void ScanThread(object state)
		{
			OnScanVehicleStateChanged(new ScanVehicleEventArgs(ScanVehicleState.Started));
			AutoIdItems = ScanVehicle(ScanMode);

			// The Failed event carries no items, and AutoIdItems is left as the empty list.
			if (AutoIdItems.Count == 0)
			{
				OnScanVehicleStateChanged(new ScanVehicleEventArgs(ScanVehicleState.Failed));
				return;
			}
			AutoIdItems = SortAutoIdItems(AutoIdItems);
			OnScanVehicleStateChanged(new ScanVehicleEventArgs(ScanVehicleState.Completed, AutoIdItems));
		}
		#endregion
	}
}
