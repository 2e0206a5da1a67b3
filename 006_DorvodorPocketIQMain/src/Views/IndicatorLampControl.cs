/*
 * Shows a bus status as a lamp image with a text line. Signal picks the image and text for each
 * BusStatus. For Checking it enables the timer, whose ticks switch the lamp between yellow and
 * grey every 250 ms until a later Signal stops it. previousStatus remembers the last signal so
 * that repeated Active signals leave the display untouched.
 */
using System;
using System.Windows.Forms;
using Dorvodor.IQ.BusDiagnostics;
using Dorvodor.PocketIQ.Main.Properties;
using Dorvodor.PocketIQ.Controls;
using System.Drawing;

namespace Dorvodor.PocketIQ.Main.Views
{
	public partial class IndicatorLampControl : UserControl
	{
		private Image imageDim;
		private Image imageGreen;
		private Image imageYellow;
		private Image imageRed;
		/// <summary>
		/// Holds the image the next tick will show: true means yellow, false means grey.
		/// </summary>
		private bool flash = false;
		private BusStatus previousStatus = BusStatus.Null;

		public IndicatorLampControl()
		{
			InitializeComponent();

			imageDim = Resources.Circle_Grey_HD;
			imageGreen = Resources.Circle_Green_HD;
			imageYellow = Resources.Circle_Yellow_HD;
			imageRed = Resources.Circle_Red_HD;

			previousStatus = BusStatus.Null;
		}

		#region Properties

		/// <summary>
		/// Reads the timer's own state, so there is no separate flag that could fall out of step
		/// with it.
		/// </summary>
		private bool IsFlashing
		{
			get { return timer.Enabled; }
		}

		#endregion

		public void Signal(BusStatus status)
		{
			switch (status)
			{
				case BusStatus.Null: // Test Not Started
					StopFlashing();
					pictureBoxLamp.Image = imageDim;
					pocketLabelStatus.Text = "Test Not Started";
					break;
				// The image is not set here, so the lamp keeps its last image until the first
				// tick. Starting only when not already flashing keeps repeated Checking signals
				// from restarting the yellow/grey cycle.
				case BusStatus.Checking:
					if (!IsFlashing)
					{
						StartFlashing();
					}
					pocketLabelStatus.Text = "Checking...";
					break;
				case BusStatus.Idle:
					StopFlashing();
					pictureBoxLamp.Image = imageYellow;
					pocketLabelStatus.Text = "Bus Idle";
					break;
				case BusStatus.Active:
					// Repeated Active signals skip the redraw, while previousStatus is still
					// updated below.
					if (previousStatus != BusStatus.Active)
					{
						StopFlashing();
						pictureBoxLamp.Image = imageGreen;
						pocketLabelStatus.Text = "Bus Active";
					}
					break;
				case BusStatus.Cancelled:
					StopFlashing();
					pictureBoxLamp.Image = imageRed;
					pocketLabelStatus.Text = "Test Stopped";
					break;
			}

			pocketLabelStatus.Update();
			previousStatus = status;
		}

		void StartFlashing()
		{
			// Setting flash before enabling the timer makes the first tick show yellow.
			flash = true;
			timer.Enabled = true;
		}

		void StopFlashing()
		{
			timer.Enabled = false;
		}

		void timer_Tick(object sender, EventArgs e)
		{
			if (flash)
			{
				pictureBoxLamp.Image = imageYellow;
				flash = false;
			}
			else
			{
				pictureBoxLamp.Image = imageDim;
				flash = true;
			}
		}
	}
}
