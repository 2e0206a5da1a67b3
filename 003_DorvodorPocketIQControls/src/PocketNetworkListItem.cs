namespace Dorvodor.PocketIQ.Controls
{
	/// <summary>
	/// A row of a <see cref="PocketNetworkList"/>: a wireless network with its signal strength
	/// (dBm), whether it is secured and connected, or a label row between groups of networks.
	/// </summary>
	public class PocketNetworkListItem : PocketListItem
	{
		private int signalStrength;
		private bool isConnected;
		private bool isLabel;
		private bool isSecure;

		public PocketNetworkListItem()
		{
		}

		public PocketNetworkListItem(string text) : base(text)
		{
		}

		public int SignalStrength
		{
			get { return this.signalStrength; }
			set
			{
				if (this.signalStrength != value)
				{
					this.signalStrength = value;
					this.UpdateItem();
				}
			}
		}

		public bool IsConnected
		{
			get { return this.isConnected; }
			set
			{
				if (this.isConnected != value)
				{
					this.isConnected = value;
					this.UpdateItem();
				}
			}
		}

		public bool IsLabel
		{
			get { return this.isLabel; }
			set
			{
				if (this.isLabel != value)
				{
					this.isLabel = value;
					this.UpdateItem();
				}
			}
		}

		public bool IsSecure
		{
			get { return this.isSecure; }
			set
			{
				if (this.isSecure != value)
				{
					this.isSecure = value;
					this.UpdateItem();
				}
			}
		}
	}
}
