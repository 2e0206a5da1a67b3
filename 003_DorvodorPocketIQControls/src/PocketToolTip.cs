/*
 * Wraps a single PocketToolTipForm, created in each constructor, and passes every appearance
 * property and every show or hide call straight to it. Callers configure and display the tooltip
 * through this component and never touch the form, which lives and is disposed with the component.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace Dorvodor.PocketIQ.Controls {
	public class PocketToolTip : Component {
		private System.ComponentModel.IContainer components;
		private PocketToolTipForm toolTipForm;

		protected override void Dispose( bool disposing ) {
			if(disposing) {
				// The form is released only on explicit disposal, because managed objects must not
				// be touched when running from a finalizer.
				toolTipForm.Dispose();
			}
			if(disposing && components != null) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
		}

		public PocketToolTip() {
			InitializeComponent();
			toolTipForm = new PocketToolTipForm();
		}

		public PocketToolTip( System.ComponentModel.IContainer container ) {
			// Adding to the container lets it dispose this component, and so the form, when the
			// container is disposed.
			container.Add( this );
			InitializeComponent();
			toolTipForm = new PocketToolTipForm();
		}

		public Color BackColor {
			get { return toolTipForm.BackColor; }
			set {  toolTipForm.BackColor = value; }
		}

		public Color BorderColor {
			get { return toolTipForm.BorderColor; }
			set {  toolTipForm.BorderColor = value; }
		}

		public Font Font {
			get { return toolTipForm.Font; }
			set { toolTipForm.Font = value; }
		}

		public Color ForeColor {
			get { return toolTipForm.ForeColor; }
			set {  toolTipForm.ForeColor = value; }
		}

		public string Title {
			get { return toolTipForm.Title; }
			set {  toolTipForm.Title = value; }
		}

		public Font TitleFont {
			get { return toolTipForm.TitleFont; }
			set {  toolTipForm.TitleFont = value; }
		}

		public void Hide() {
			toolTipForm.Hide();
		}

		public void Show(string text, Control control, int x, int y, int duration) {
			toolTipForm.Show( text, control, x, y, duration );
		}

		public void Show(string text, int duration) {
			toolTipForm.Show( text, duration );
		}
	}
}
