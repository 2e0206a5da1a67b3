/*
 * Lets the user choose a destination from SelectableItem objects shown as radio buttons, and
 * relays the view's actions as events. SetDisplayedDestinationItems rebuilds the buttons, tagging
 * each with its item. Checking or unchecking a button writes the state back to that item and
 * raises DestinationSelected. UpdateDestinationItem finds the button whose tag matches an item and
 * refreshes it. Cancel and Continue clicks are forwarded as CancelClicked and ContinueClicked with
 * empty arguments.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Dorvodor.PocketIQ.Controls;
using Dorvodor.PocketIQ.Main.Model;
using System.Drawing;
using OpenNETCF.IoC;

namespace Dorvodor.PocketIQ.Main.Views
{
	public partial class SelectDriveView : PocketView, ISelectDriveView
	{
		#region Events

		public event EventHandler CancelClicked;
		public event EventHandler ContinueClicked;
		public event EventHandler<GenericEventArgs<SelectableItem>> DestinationSelected;

		private void OnCancelClicked(EventArgs e)
		{
			// Copying the delegate to a local first means a handler removed between the null check
			// and the call cannot lead to a call on null.
			EventHandler clicked = CancelClicked;
			
			if (clicked != null)
			{
				clicked(this, e);
			}
		}

		private void OnContinueClicked(EventArgs e)
		{
			EventHandler clicked = ContinueClicked;
			
			if (clicked != null)
			{
				clicked(this, e);
			}
		}

		private void OnDestinationSelected(GenericEventArgs<SelectableItem> e)
		{
			EventHandler<GenericEventArgs<SelectableItem>> selected = DestinationSelected;

			if (selected != null)
			{
				selected(this, e);
			}
		}

		#endregion

		#region Constructor

		public SelectDriveView()
		{
			InitializeComponent();
			// This is set after InitializeComponent, so it replaces the font applied from
			// resources.
			pocketLabel1.Font = PocketIq2Style.SubHeadingFont;
		}

		#endregion

		#region Event Handlers

		private void pocketButtonContinue_Click(object sender, EventArgs e)
		{
			OnContinueClicked(EventArgs.Empty);
		}

		private void pocketButtonCancel_Click(object sender, EventArgs e)
		{
			OnCancelClicked(EventArgs.Empty);
		}

		#endregion

		public void SetDisplayedDestinationItems(IEnumerable<SelectableItem> items)
		{
			// Buttons are gathered first and disposed in a second loop, because disposing a
			// control removes it from Controls, which would break the foreach over that
			// collection.
			List<Control> oldButtons = new List<Control>();

			foreach (Control c in Controls)
			{
				if (c is PocketRadioButton)
				{
					oldButtons.Add(c);
				}
			}

			foreach (Control c in oldButtons)
			{
				c.Dispose();
			}

			// The first button sits 40 px below the label, and each later button sits 90 px
			// further down. For example, with a label bottom of 60, tops are 100, 190, 280. With a
			// width of 300, each button is 300 - 40 - 40 = 220 px wide.
			int left = 40;
			int height = 50;
			int offset = 40;
			int top = pocketLabel1.Bottom + offset;
			int tabIndex = 1;
			
			foreach (SelectableItem item in items)
			{
				PocketRadioButton radioButton = new PocketRadioButton();
				radioButton.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
				radioButton.Bounds = new Rectangle(left, top, Width - left - offset, height);
				radioButton.Checked = item.Selected;
				radioButton.Enabled = item.Enabled;
				radioButton.TabIndex = tabIndex;
				// The tag links each button back to its item, so both the handler and
				// UpdateDestinationItem can find it.
				radioButton.Tag = item;
				radioButton.Text = item.Text;
				// This fires on every change of Checked, so DestinationSelected is raised both
				// when a button becomes checked and when it is unchecked.
				radioButton.CheckedChanged += radioButton_CheckedChanged;

				Controls.Add(radioButton);

				top = top + height + offset;
				tabIndex ++;
			}
		}

		void radioButton_CheckedChanged(object sender, EventArgs e)
		{
			PocketRadioButton radioButton = sender as PocketRadioButton;
			SelectableItem item = radioButton.Tag as SelectableItem;
				
			// The item is updated before the event, so listeners read its current state.
			item.Selected = radioButton.Checked;

			OnDestinationSelected(new GenericEventArgs<SelectableItem>(item));
		}

		public void UpdateDestinationItem(SelectableItem item)
		{
			foreach (Control control in Controls)
			{
				PocketRadioButton radioButton = control as PocketRadioButton;

				if (radioButton != null)
				{
					SelectableItem selectableItem = radioButton.Tag as SelectableItem;

					// Only the first matching button is refreshed; the loop stops there.
					if (selectableItem != null && selectableItem == item)
					{
						radioButton.Checked = item.Selected;
						radioButton.Enabled = item.Enabled;
						radioButton.Text = item.Text;

						break;
					}
				}
			}
		}
	}
}
