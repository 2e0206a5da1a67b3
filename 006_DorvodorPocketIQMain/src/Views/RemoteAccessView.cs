/*
 * Presents a device's remote access state with one toggle button. The caller sets DeviceName and
 * RemoteAccessEnabled, and each change redraws the labels through UpdateView, as does OnActivated.
 * The button does not change the state itself. It raises EnableRemoteAccess or DisableRemoteAccess
 * according to the current flag, and the display changes only once RemoteAccessEnabled is set to
 * the new value.
 */
using System.Windows.Forms;
using Dorvodor.PocketIQ.Controls;
using Dorvodor.PocketIQ.Infrastructure.Views;

namespace Dorvodor.PocketIQ.Main.Views
{
    /// <summary>
    /// Implements the main user interface for Remote Access
    /// </summary>
    public partial class RemoteAccessView : PocketView, IRemoteAccessView
    {
		private string deviceName;
		private bool remoteAccessEnabled = false;

    	public RemoteAccessView()
        {
			InitializeComponent();
			// Set after InitializeComponent so it overrides the font applied from resources there.
			this.pocketLabelAccessStatus.Font = PocketIq2Style.HeadingFont;
        }

		#region IRemoteAccessView Members

		public event System.EventHandler EnableRemoteAccess;

		public event System.EventHandler DisableRemoteAccess;

		/// <summary>
		/// The new modifier hides an inherited member of the same name, so callers holding the base
		/// type reach that member, not this one.
		/// </summary>
		public new string DeviceName
		{
			get { return this.deviceName; }
			set
			{
				if (this.deviceName != value)
				{
					this.deviceName = value;
					UpdateView();
				}
			}
		}

		public bool RemoteAccessEnabled
		{
			get { return this.remoteAccessEnabled; }
			set
			{
				if (this.remoteAccessEnabled != value)
				{
					this.remoteAccessEnabled = value;
					UpdateView();
				}
			}
		}

		#endregion

		/// <summary>
		/// Redrawing here covers a fresh view, whose setters skip UpdateView when given a null name
		/// or false.
		/// </summary>
		public override void OnActivated()
		{
			UpdateView();
			base.OnActivated();
		}

		private void UpdateView()
		{
			if (this.remoteAccessEnabled)
			{
				this.pocketLabelAccessStatus.Text = Strings.RemoteAccessEnabled;
				this.pocketButton1.Text = Strings.Disable;
			}
			else
			{
				this.pocketLabelAccessStatus.Text = Strings.RemoteAccessDisabled;
				this.pocketButton1.Text = Strings.Enable;
			}

			// A null deviceName is formatted as empty text in the placeholder.
			this.pocketLabelDeviceName.Text = string.Format(Strings.DeviceName, this.deviceName);
		}

		private void pocketButton1_Click(object sender, System.EventArgs e)
		{
			// Only the cached flag is read here; it stays unchanged until a handler sets
			// RemoteAccessEnabled.
			if (this.remoteAccessEnabled)
			{
				if (this.DisableRemoteAccess != null)
					this.DisableRemoteAccess(this, System.EventArgs.Empty);
			}
			else
			{
				if (this.EnableRemoteAccess != null)
					this.EnableRemoteAccess(this, System.EventArgs.Empty);
			}
		}
    }
}
