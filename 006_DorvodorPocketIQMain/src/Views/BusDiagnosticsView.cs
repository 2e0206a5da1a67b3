/*
 * Shows bus diagnostics by raising events (protocol change, open, close, timer tick) for an
 * outside handler and taking state and data back through its IBusDiagnosticsView members. Setting
 * Connected turns the update timer on or off and switches the button between Start and Stop. Each
 * timer tick raises MessageTimerEvent. AddMessageList keeps at most FetchMessageListSize rows by
 * dropping the oldest rows from the top, and UpdateModuleList merges per-module rates into a
 * sorted list that pocketListModules mirrors. ShowRp1210Error sets lockMessages, and
 * AddMessageList ignores new data until UpdateView runs while connected.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using OpenNETCF.IoC;
using Dorvodor.IQ.BusDiagnostics;
using Dorvodor.PocketIQ.Controls;

namespace Dorvodor.PocketIQ.Main.Views
{
	public partial class BusDiagnosticsView : PocketView, IBusDiagnosticsView
	{
		#region Private fields

		private const int InitialModuleListSize = 10;
		/// <summary>
		/// Number of leading bytes in each message that GetMessageString skips.
		/// </summary>
		private const int TimeStampByteCount = 5;
		private const string Space = " ";
		private const string MsgPerSecFormat = "{0:0.0}";

		private BusStatus busStatus;
		/// <summary>
		/// Keyed by module name; its order matches the row order of pocketListModules, so a key's
		/// index is also its row index.
		/// </summary>
		private SortedList<string, PocketListItem> moduleList;
		private bool lockMessages;
		private bool connected;
		private string connectionSpeed;
		/// <summary>
		/// Reused for every message and cleared by setting Length to zero, not created anew.
		/// </summary>
		private StringBuilder messageBuilder;
		#endregion

		#region Constructors

		public BusDiagnosticsView()
		{
			InitializeComponent();
			messageBuilder = new StringBuilder(InitialModuleListSize);
			moduleList = new SortedList<string, PocketListItem>();
			pocketListMessagesReceived.ItemHeight = 60;
			pocketListModules.ItemHeight = 60;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region PocketView Overrides
		public override void OnActivated()
		{
			UpdateView();
			base.OnActivated();
		}

		public override void OnDeactivated()
		{
			// Stops ticks while the view is inactive; OnActivated does not turn the timer back on.
			timerUpdateMessages.Enabled = false;
			base.OnDeactivated();
		}

		#endregion

		#region Private methods

		private static PocketListItem CreatePocketListItem(string text)
		{
			PocketListItem item = new PocketListItem(text);
			item.Selectable = false;
			return item;
		}

		/// <summary>
		/// Overwrites the existing rows in place, so the list must already hold
		/// FetchMessageListSize rows and messageList at least that many entries.
		/// </summary>
		private void AddMessageListReplaceAll(List<List<byte>> messageList)
		{
			for (int i = 0; i < FetchMessageListSize; i++)
			{
				pocketListMessagesReceived.Items[i].Text = GetMessageString(messageList[i]);
			}
		}

		/// <summary>
		/// Writes each byte after the timestamp in decimal, followed by a space; for example, bytes
		/// [t,t,t,t,t,18,255] give "18 255 ".
		/// </summary>
		private string GetMessageString(List<byte> message)
		{
			messageBuilder.Length = 0;

			for (int i = TimeStampByteCount; i < message.Count; i++)
			{
				messageBuilder.Append(message[i]);
				messageBuilder.Append(BusDiagnosticsView.Space);
			}
			return messageBuilder.ToString();
		}

		/// <summary>
		/// A known module only has its Msg/s sub-item updated, formatted to one decimal (12.345
		/// gives "12.3"). A new module is added to moduleList first, so IndexOfKey returns its
		/// sorted position and the row is inserted there.
		/// </summary>
		private void UpdateModule(string moduleName, double moduleMsgPerSec)
		{
			PocketListItem existingModule;
			if (moduleList.TryGetValue(moduleName, out existingModule))
			{
				existingModule.SubItems[1].Text = string.Format(MsgPerSecFormat, moduleMsgPerSec);
				return;
			}

			PocketListItem item = CreatePocketListItem(moduleName);
			item.Selectable = false;
			item.SubItems.Add(string.Format(MsgPerSecFormat, moduleMsgPerSec));
			moduleList.Add(moduleName, item);
			int selectIndex = moduleList.IndexOfKey(moduleName);
			pocketListModules.Items.Insert(selectIndex, item);
		}

		private void UpdateView()
		{
			if (Connected)
			{
				pocketButtonStartStop.Text = "Stop";
				pocketComboBoxProtocols.Enabled = false;
				// This is the only place lockMessages is cleared after an error.
				lockMessages = false;
			}
			else
			{
				pocketButtonStartStop.Text = "Start";
				pocketComboBoxProtocols.Enabled = true;
			}
		}

		private void PocketButtonStartStop_Click(object sender, EventArgs e)
		{
			// Stays disabled until the Connected setter re-enables it, so repeated clicks cannot
			// raise a second open or close first.
			pocketButtonStartStop.Enabled = false;
			if (Connected)
			{
				if (CloseConnection != null)
					CloseConnection(this, EventArgs.Empty);
			}
			else
			{
				if (OpenConnection != null)
					OpenConnection(this, EventArgs.Empty);
			}
		}

		private void timerUpdateMessages_Tick(object sender, EventArgs e)
		{
			try
			{
				if (MessageTimerEvent != null)
				{
					MessageTimerEvent(sender, e);
					// update the display
					Application.DoEvents();
				}
			}
			catch (Exception ex)
			{
				// A handler exception becomes an error row, which also locks the message list.
				ShowRp1210Error(string.Format("Error reading bus messages: {0}", ex.Message));
			}
		}

		private void pocketComboBoxProtocols_SelectedIndexChanged(object sender, EventArgs e)
		{
			// SelectedIndex is -1 after ShowProtocols clears the items, so the event is only
			// raised for a real selection.
			if (pocketComboBoxProtocols.SelectedIndex >= 0 && ProtocolChanged != null)
			{
				this.ProtocolChanged(this, new GenericEventArgs<string>(pocketComboBoxProtocols.SelectedItem.Text));
			}
		}
		#endregion

		#region IBusDiagnosticsView Members

		public event EventHandler<GenericEventArgs<string>> ProtocolChanged;

		public event EventHandler OpenConnection;

		public event EventHandler CloseConnection;

		public event EventHandler MessageTimerEvent;

		public BusStatus BusStatus
		{
			get { return busStatus; }
			set
			{
				if (busStatus != value)
				{
					busStatus = value;
					indicatorLampBusStatus.Signal(value);

					// None clears both lists and moduleList together, so row indices and sorted
					// keys stay in step.
					if (busStatus == BusStatus.None)
					{
						pocketListMessagesReceived.Items.Clear();
						pocketListModules.Items.Clear();
						moduleList.Clear();
					}
				}
			}
		}

		public string CableId
		{
			get
			{
				return pocketLabelCableIdValue.Text;
			}
			set
			{
				pocketLabelCableIdValue.Text = value;
			}
		}

		public bool Connected
		{
			get { return connected; }
			set
			{
				if (connected != value)
				{
					connected = value;
					timerUpdateMessages.Enabled = connected;
					UpdateView();
				}
				// Re-enabled even when the state is unchanged, so an open or close that fails and
				// reports the same state still frees the button.
				pocketButtonStartStop.Enabled = true;
			}
		}

		public string ConnectionSpeed
		{
			get { return connectionSpeed; }
			set
			{
				if (connectionSpeed != value)
				{
					connectionSpeed = value;
					pocketLabelBaudRateValue.Text = connectionSpeed;
				}
			}
		}

		public short FetchMessageListSize
		{
			get { return 6; }
		}

		public void ShowRp1210Error(string message)
		{
			lockMessages = true;

			// Remove rows from the top.
			if (pocketListMessagesReceived.Items.Count > 0)
			{
				// With 6 rows, 1 is removed and the error makes 6 again; with 3 rows none are
				// removed and the count becomes 4.
				int rowsToDelete = Math.Max(0, pocketListMessagesReceived.Items.Count - FetchMessageListSize + 1);
				for (int i = 0; i < rowsToDelete; i++)
				{
					pocketListMessagesReceived.Items.RemoveAt(0);
				}
			}

			// Add rows to the bottom.
			pocketListMessagesReceived.Items.Add(CreatePocketListItem(message));
		}

		public void AddMessageList(List<List<byte>> messageList, int messageCount)
		{
			if (lockMessages)
			{
				return;
			}

			pocketListMessagesReceived.BeginUpdate();

			int messagesToAdd = Math.Min((int)FetchMessageListSize, messageCount);

			// if all rows will be updated, simply replace current rows
			if (messagesToAdd == FetchMessageListSize && pocketListMessagesReceived.Items.Count == FetchMessageListSize)
			{
				AddMessageListReplaceAll(messageList);
			}
			else
			{
				int existingMessages = pocketListMessagesReceived.Items.Count;

				// step 1: Remove rows from the top.
				int rowsToDelete = Math.Max(messagesToAdd + existingMessages - FetchMessageListSize, 0);
				for (int i = 0; i < rowsToDelete; i++)
				{
					pocketListMessagesReceived.Items.RemoveAt(0);
				}

				int totalMessages = pocketListMessagesReceived.Items.Count;

				// step 2: Add rows to the bottom.
				for (int i = totalMessages; i < totalMessages + messagesToAdd; i++)
				{
					string messageString = GetMessageString(messageList[i - totalMessages]);
					PocketListItem item = CreatePocketListItem(messageString);
					pocketListMessagesReceived.Items.Add(item);
				}
			}
			pocketListMessagesReceived.EndUpdate();
		}

		public void ShowProtocols(IEnumerable<string> protocols)
		{
			pocketComboBoxProtocols.BeginUpdate();
			pocketComboBoxProtocols.Items.Clear();

			if (protocols != null)
			{
				foreach (var protocol in protocols)
				{
					pocketComboBoxProtocols.Items.Add(protocol);
				}
			}
			pocketComboBoxProtocols.EndUpdate();

			// Setting the index raises SelectedIndexChanged, which passes the first protocol on
			// through ProtocolChanged.
			if (pocketComboBoxProtocols.Items.Count > 0)
			{
				// select the first protocol
				pocketComboBoxProtocols.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Only adds or updates rows; a module missing from the argument keeps its row until
		/// BusStatus becomes None.
		/// </summary>
		public void UpdateModuleList(SortedList<string, double> moduleList)
		{
			foreach (KeyValuePair<string, double> module in moduleList)
			{
				UpdateModule(module.Key, module.Value);
			}
		}
		#endregion
	}
}
