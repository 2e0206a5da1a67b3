/*
 * Shows one network adapter's name, connection state and IP settings, and raises ExitRequested
 * when the exit button is pressed. AdapterAlias and Connected are kept in fields, and each change
 * to them redraws the status and error labels through UpdateView. Address, SubnetMask and
 * DefaultGateway keep no copy and read or write their labels directly.
 */
using System;
using System.Windows.Forms;
using Dorvodor.PocketIQ.Controls;
using Dorvodor.PocketIQ.Infrastructure.Views;

namespace Dorvodor.PocketIQ.Main.Views
{
    /// <summary>
    /// Displays the connection status of a network adapter
    /// </summary>
    public partial class NetworkAdapterStatusView : PocketView, INetworkAdapterStatusView
    {
		/// <summary>
		/// Starts false, and UpdateView is not called in the constructor, so the labels keep their
		/// designer text until AdapterAlias or Connected actually changes.
		/// </summary>
		private bool connected = false;
		private string adapterAlias;

		public NetworkAdapterStatusView()
        {
			InitializeComponent();
		}

		/// <summary>
		/// Connected shows "alias Connected" and clears the red error label; disconnected shows the
		/// alias alone and puts the failure message in the error label.
		/// </summary>
		private void UpdateView()
		{
			if (this.connected)
			{
				this.pocketLabelError.Text = null;
				this.pocketLabelStatus.Text = string.Format("{0} {1}", this.AdapterAlias, Strings.Connected);
			}
			else
			{
				this.pocketLabelError.Text = Strings.ConnectionFailed;
				this.pocketLabelStatus.Text = this.AdapterAlias;
			}
		}

		private void pocketButtonExit_Click(object sender, System.EventArgs e)
		{
			// Guards against raising the event when nothing has subscribed.
			if (this.ExitRequested != null)
				this.ExitRequested(this, EventArgs.Empty);
		}

		#region INetworkAdapterStatusView Members

		public event EventHandler ExitRequested;

		public string AdapterAlias
		{
			get
			{
				return this.adapterAlias;
			}
			set
			{
				// The equality check skips redundant redraws, so assigning false to Connected on a
				// fresh view never calls UpdateView.
				if (this.adapterAlias != value)
				{
					this.adapterAlias = value;
					this.UpdateView();
				}
			}
		}

		public bool Connected
		{
			get
			{
				return this.connected;
			}
			set
			{
				if (this.connected != value)
				{
					this.connected = value;
					this.UpdateView();
				}
			}
		}

		/// <summary>
		/// The label text is the only store for this value.
		/// </summary>
		public string Address
		{
			get { return this.pocketLabelSetIPAddress.Text; }
			set { this.pocketLabelSetIPAddress.Text = value; }
		}

		public string SubnetMask
		{
			get { return this.pocketLabelSetMask.Text; }
			set { this.pocketLabelSetMask.Text = value; }
		}

		public string DefaultGateway
		{
			get { return this.pocketLabelSetGateway.Text; }
			set { this.pocketLabelSetGateway.Text = value; }
		}

		#endregion
    }
}
