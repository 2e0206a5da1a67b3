/*
 * A borderless 240×320 base form hands its painting and resizing to a PocketContainer and gives
 * derived forms virtual hooks for hardware keys. When Up or Down is pressed, the key is left to
 * the focused combo box, tree view or touch list while that control can still move. At the
 * control's first or last entry, focus moves to the previous or next control instead, and the last
 * or first entry there is selected. Enter toggles check boxes, Right moves focus forward, and Left
 * is swallowed on key down and acts as Back on key up. Mouse-wheel messages are decoded and
 * forwarded to the focused control when it implements IPocketControl, and the busy-message methods
 * marshal to the UI thread before calling the task dialog service.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using Message = System.Windows.Forms.Message;
using Dorvodor.CE.Drawing;
using Dorvodor.CE.Windows.Forms;
using Dorvodor.CE.Windows.Win32;
using Dorvodor.IQ.TouchControls;
using Dorvodor.PocketIQ.Common;
using Dorvodor.PocketIQ.Infrastructure.Services;
using OpenNETCF.IoC;

namespace Dorvodor.PocketIQ.Controls
{
	public partial class PocketForm : NativeForm
	{
		#region Fields

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Built in the constructor. It receives this form's OnPaint and OnResize calls and raises
		/// Draw back into pocketContainer_Draw.
		/// </summary>
		private PocketContainer pocketContainer;

		#endregion

		#region Methods

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// PocketForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(240, 320);
			this.ControlBox = false;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.KeyPreview = true;
			this.Name = "PocketForm";
			this.ResumeLayout(false);

		}

		#endregion

		#region Constructors and Destructors

		public PocketForm()
		{
			// Created before InitializeComponent so that the resize caused by setting ClientSize
			// there already reaches the container; the null checks in OnPaint and OnResize cover
			// calls made before this assignment.
			pocketContainer = new PocketContainer(this);
			pocketContainer.Draw += new PaintEventHandler(pocketContainer_Draw);
			InitializeComponent();
		}

		#endregion

		#region Public methods

		/// <summary>
		/// From a worker thread this re-enters itself on the UI thread through a synchronous
		/// Invoke, so the caller blocks until the dialog is hidden; ShowBusyMessage and
		/// UpdateBusyMessage follow the same pattern.
		/// </summary>
		public void HideBusyMessage()
		{
			if (InvokeRequired)
			{
				Invoke(new MethodInvoker(() => HideBusyMessage()));
				return;
			}

			// The dialog service is looked up from RootWorkItem on every call rather than cached.
			RootWorkItem.Services.Get<ITaskDialogService>().Hide();
		}

		public void ShowBusyMessage()
		{
			ShowBusyMessage(string.Empty);
		}

		public void ShowBusyMessage(string text)
		{
			if (InvokeRequired)
			{
				Invoke(new MethodInvoker(() => ShowBusyMessage(text)));
				return;
			}

			RootWorkItem.Services.Get<ITaskDialogService>().Show(text);
		}

		/// <summary>
		/// Does exactly what ShowBusyMessage(text) does: it calls Show on the dialog service with
		/// the new text.
		/// </summary>
		public void UpdateBusyMessage(string text)
		{
			if (InvokeRequired)
			{
				Invoke(new MethodInvoker(() => UpdateBusyMessage(text)));
				return;
			}

			RootWorkItem.Services.Get<ITaskDialogService>().Show(text);
		}

		/// <summary>
		/// Depth-first search in Controls order that returns the first control reporting Focused,
		/// or null when none does. The argument must not be null, because control.Focused is read
		/// before anything else.
		/// </summary>
		public Control FindFocusedControl(Control control)
		{
			if (control.Focused)
			{
				return control;
			}
			foreach (Control child in control.Controls)
			{
				Control focused = FindFocusedControl(child);
				if (focused != null)
					return focused;
			}
			return null;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Hooks raised from OnKeyUp: F1 calls home, Left or F2 calls back, and F3 calls print. The
		/// base versions do nothing.
		/// </summary>
		protected virtual void OnBackKeyPressed()
		{
		}

		/// <summary>
		/// Called after pocketContainer_Draw has cleared the surface to BackColor, so overrides
		/// draw on a blank background.
		/// </summary>
		protected virtual void OnDraw(PaintEventArgs e)
		{
		}

		protected virtual void OnHomeKeyPressed()
		{
		}

		protected virtual void OnPrintKeyPressed()
		{
		}

		/// <summary>
		/// Runs after base.OnHandleCreated because both native calls need Handle. Automatic
		/// input-panel deployment is disabled only on Windows Embedded Compact, while the NODRAG
		/// and NOANIMATION extended styles are added on every platform.
		/// </summary>
		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			if (DevicePlatform.Instance.IsWindowsEmbeddedCompact)
			{
				NativeMethods.SHSipSetAutoDeploy(Handle, NativeMethods.SIP_AUTODEPLOY_STATE.DISABLE);
			}
			Win32Window.UpdateWindowStyleExtended(Handle, 0, NativeMethods.WS_EX_NODRAG | NativeMethods.WS_EX_NOANIMATION);
		}

		/// <summary>
		/// KeyPreview is on, so these keys reach the form before the focused control. The helpers
		/// set Handled first, and base.OnKeyDown then raises KeyDown with that value. Left is only
		/// marked handled here; its Back action happens in OnKeyUp.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.Down:
					HandleDownKeyDown(e);
					break;

				case Keys.Enter:
					HandleEnterKeyDown(e);
					break;

				case Keys.Left:
					e.Handled = true;
					break;

				case Keys.Right:
					HandleRightKeyDown(e);
					break;

				case Keys.Up:
					HandleUpKeyDown(e);
					break;
			}
			base.OnKeyDown(e);
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.F1:
					OnHomeKeyPressed();
					e.Handled = true;
					break;

				case Keys.Left:
				case Keys.F2:
					OnBackKeyPressed();
					e.Handled = true;
					break;

				case Keys.F3:
					OnPrintKeyPressed();
					e.Handled = true;
					break;
			}
			base.OnKeyUp(e);
		}

		/// <summary>
		/// All painting goes through pocketContainer; base.OnPaint is not called, so the form's own
		/// Paint event is not raised.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			if (pocketContainer != null)
			{
				pocketContainer.OnPaint(e);
			}
		}

		/// <summary>
		/// Left empty so Windows does not erase the background before painting;
		/// pocketContainer_Draw clears to BackColor instead.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}

		protected override void OnResize(EventArgs e)
		{
			if (pocketContainer != null)
			{
				pocketContainer.OnResize(e);
			}
			base.OnResize(e);
		}

		/// <summary>
		/// For WM_MOUSEWHEEL, the low word of wParam holds the MK_ button flags and the high word
		/// holds the signed wheel delta. The low and high words of lParam hold the screen x and y.
		/// The message is always passed on to base.WndProc, whether or not it was forwarded.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			switch (m.Msg)
			{
				case NativeMethods.WM_MOUSEWHEEL:
					{
						Control control = FindFocusedControl(this);
						if (control != null)
						{
							IPocketControl pocketControl = control as IPocketControl;
							if (pocketControl != null)
							{
								int buttonFlags = (m.WParam.ToInt32() & 0xFFFF);
								MouseButtons buttons = GetButtons(buttonFlags);
								// An arithmetic shift keeps the sign: a wParam of 0xFF880000 gives
								// a delta of -120. The same shift sign-extends yPos, while the
								// mask keeps xPos non-negative.
								int delta = m.WParam.ToInt32() >> 16;

								int xPos = m.LParam.ToInt32() & 0xFFFF;
								int yPos = (m.LParam).ToInt32() >> 16;

								MouseEventArgsEx e = new MouseEventArgsEx(buttons, 0, xPos, yPos, delta);

								pocketControl.OnMouseWheel(e);
							}
						}
						break;
					}
			}

			base.WndProc(ref m);
		}

		private void pocketContainer_Draw(object sender, PaintEventArgs e)
		{
			e.Graphics.Clear(BackColor);
			OnDraw(e);
		}

		#endregion

		#region Private Members

		/// <summary>
		/// Maps only the three button bits and ignores any other flags. For example, MK_LBUTTON |
		/// MK_RBUTTON becomes MouseButtons.Left | MouseButtons.Right, and no bits give 0.
		/// </summary>
		private MouseButtons GetButtons(int buttonFlags)
		{
			MouseButtons buttons = 0;

			if ((buttonFlags & NativeMethods.MK_LBUTTON) == NativeMethods.MK_LBUTTON)
			{
				buttons |= MouseButtons.Left;
			}
			if ((buttonFlags & NativeMethods.MK_RBUTTON) == NativeMethods.MK_RBUTTON)
			{
				buttons |= MouseButtons.Right;
			}
			if ((buttonFlags & NativeMethods.MK_MBUTTON) == NativeMethods.MK_MBUTTON)
			{
				buttons |= MouseButtons.Middle;
			}

			return buttons;
		}

		/// <summary>
		/// Ctrl+Down returns at once and leaves the key unhandled, as does the case with no focused
		/// control. A combo box with its drop-down open keeps the key, and so does a tree view with
		/// a next visible node. A touch list keeps it while its index is below Count-1, using
		/// FocusedIndex in multi-select mode and SelectedIndex otherwise. For example, a 5-item
		/// list at index 4 gives 4 &lt; 4, which is false, so focus moves on.
		/// </summary>
		private void HandleDownKeyDown(KeyEventArgs e)
		{
			bool isDown = false;
			bool isDefined = false;
			bool assign = false;

			if ((e.Modifiers & Keys.Control) == Keys.Control)
			{
				return;
			}

			Control control = FindFocusedControl(this);
			if (control != null)
			{
				if (!isDefined)
				{
					PocketComboBox comboBox = control as PocketComboBox;
					if (comboBox != null)
					{
						isDefined = true;
						if (comboBox.DropDownShown)
						{
							isDown = true;
						}
					}
				}
				if (!isDefined)
				{
					PocketTreeView treeView = control as PocketTreeView;
					if (treeView != null)
					{
						isDefined = true;
						if (treeView.SelectedNode != null)
						{
							if (treeView.SelectedNode.NextVisibleNode != null)
							{
								isDown = true;
							}
						}
					}
				}
				if (!isDefined)
				{
					TouchList listView = control as TouchList;
					if (listView != null)
					{
						isDefined = true;
						if (listView.MultiSelect)
						{
							if (listView.FocusedIndex < listView.BaseItems.Count - 1)
							{
								isDown = true;
							}
						}
						else
						{
							if (listView.SelectedIndex < listView.BaseItems.Count - 1)
							{
								isDown = true;
							}
						}
					}
				}

				if (!isDown)
				{
					// The arguments are forward, tab stops only, nested, and wrap around. The
					// assign flag makes only the first matching type get a selection; a combo box
					// gets none.
					if (SelectNextControl(control, true, true, true, true))
					{
						// The new focus is searched only under the old control's parent, or under
						// the form when there is no parent. If focus left that parent, nothing gets selected.
						control = FindFocusedControl(control.Parent ?? this);
						if (!assign)
						{
							PocketComboBox comboBox = control as PocketComboBox;
							if (comboBox != null)
							{
								assign = true;
							}
						}
						if (!assign)
						{
							PocketTreeView treeView = control as PocketTreeView;
							if (treeView != null)
							{
								assign = true;
								if (treeView.Nodes.Count > 0)
								{
									treeView.SelectedNode = treeView.Nodes[0];
								}
							}
						}
						if (!assign)
						{
							TouchList listView = control as TouchList;
							if (listView != null)
							{
								assign = true;
								if (listView.BaseItems.Count > 0)
								{
									if (listView.MultiSelect)
									{
										listView.FocusedIndex = 0;
									}
									else
									{
										listView.SelectedIndex = 0;
									}
								}
							}
						}
					}
					// Handled is set whenever the focused control could not move, even if
					// SelectNextControl found nothing to select.
					e.Handled = true;
				}
			}
		}

		/// <summary>
		/// Unhandled Enter keys pass on to the control. A RadioButtonEx is only ever checked, never
		/// unchecked, while both check-box types toggle.
		/// </summary>
		private void HandleEnterKeyDown(KeyEventArgs e)
		{
			Control control = FindFocusedControl(this);
			if (control != null)
			{
				CheckBox checkBox = control as CheckBox;
				if (checkBox != null)
				{
					e.Handled = true;
					checkBox.Checked = !checkBox.Checked;
				}
				else
				{
					CheckBoxEx checkBoxEx = control as CheckBoxEx;
					if (checkBoxEx != null)
					{
						e.Handled = true;
						checkBoxEx.Checked = !checkBoxEx.Checked;
					}
					else
					{
						RadioButtonEx radioButtonEx = control as RadioButtonEx;
						if (radioButtonEx != null)
						{
							e.Handled = true;
							if (!radioButtonEx.Checked)
							{
								radioButtonEx.Checked = true;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Moves focus forward with wrap-around but, unlike Down, selects nothing in the new
		/// control. The key is marked handled even when nothing has focus.
		/// </summary>
		private void HandleRightKeyDown(KeyEventArgs e)
		{
			Control control = FindFocusedControl(this);
			if (control != null)
			{
				SelectNextControl(control, true, true, true, true);
			}
			e.Handled = true;
		}

		/// <summary>
		/// Mirror of HandleDownKeyDown, except that there is no Ctrl check. The focused control
		/// keeps the key while it has a previous visible node or an index above 0. Otherwise focus
		/// moves backward and the new control gets its last entry selected.
		/// </summary>
		private void HandleUpKeyDown(KeyEventArgs e)
		{
			bool isUp = false;
			bool isDefined = false;
			bool assign = false;

			Control control = FindFocusedControl(this);
			if (control != null)
			{
				if (!isDefined)
				{
					PocketComboBox comboBox = control as PocketComboBox;
					if (comboBox != null)
					{
						isDefined = true;
						if (comboBox.DropDownShown)
						{
							isUp = true;
						}
					}
				}
				if (!isDefined)
				{
					PocketTreeView treeView = control as PocketTreeView;
					if (treeView != null)
					{
						isDefined = true;
						if (treeView.SelectedNode != null)
						{
							if (treeView.SelectedNode.PreviousVisibleNode != null)
							{
								isUp = true;
							}
						}
					}
				}
				if (!isDefined)
				{
					TouchList listView = control as TouchList;
					if (listView != null)
					{
						isDefined = true;
						if (listView.MultiSelect)
						{
							if (listView.FocusedIndex > 0)
							{
								isUp = true;
							}
						}
						else
						{
							if (listView.SelectedIndex > 0)
							{
								isUp = true;
							}
						}
					}
				}

				if (!isUp)
				{
					if (SelectNextControl(control, false, true, true, true))
					{
						control = FindFocusedControl(control.Parent ?? this);
						if (!assign)
						{
							PocketComboBox comboBox = control as PocketComboBox;
							if (comboBox != null)
							{
								assign = true;
							}
						}
						if (!assign)
						{
							PocketTreeView treeView = control as PocketTreeView;
							if (treeView != null)
							{
								assign = true;
								if (treeView.Nodes.Count > 0)
								{
									// Starts at the last root node and follows NextVisibleNode to
									// the end, which reaches the bottom-most node shown in the
									// expanded tree.
									PocketTreeNode nextVisibleNode = treeView.Nodes[treeView.Nodes.Count - 1];
									while (nextVisibleNode.NextVisibleNode != null)
									{
										nextVisibleNode = nextVisibleNode.NextVisibleNode;
									}
									treeView.SelectedNode = nextVisibleNode;
									e.Handled = true;
								}
							}
						}
						if (!assign)
						{
							TouchList listView = control as TouchList;
							if (listView != null)
							{
								assign = true;
								if (listView.BaseItems.Count > 0)
								{
									if (listView.MultiSelect)
									{
										// For a 5-item list this selects index 4.
										listView.FocusedIndex = listView.BaseItems.Count - 1;
									}
									else
									{
										listView.SelectedIndex = listView.BaseItems.Count - 1;
									}
									e.Handled = true;
								}
							}
						}
					}
					e.Handled = true;
				}
			}
		}
		#endregion
	}
}
