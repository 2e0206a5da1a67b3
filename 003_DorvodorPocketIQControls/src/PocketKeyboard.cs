using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Dorvodor.PocketIQ.Controls
{
	/// <summary>
	/// Designer component that shows and hides the shared on-screen keyboard
	/// (<see cref="PocketKeyboardForm"/>) for a control of a view.
	/// </summary>
	public class PocketKeyboard : Component
	{
		public PocketKeyboard()
		{
		}

		public PocketKeyboard(IContainer container)
		{
			container.Add(this);
		}

		/// <summary>
		/// True while the keyboard is on screen.
		/// </summary>
		public static bool Visible
		{
			get { return PocketKeyboardForm.Instance.Visible; }
		}

		public static void HideKeyboard()
		{
			PocketKeyboardForm.Instance.Hide();
		}

		/// <summary>
		/// Shows the keyboard in its current view, typing into the control.
		/// </summary>
		public void Show(Control control)
		{
			Show(control, PocketKeyboardForm.Instance.View);
		}

		public void Show(Control control, KeyboardViewType view)
		{
			PocketKeyboardForm keyboard = PocketKeyboardForm.Instance;
			keyboard.Layout = KeyboardLayout.English_UnitedStates;
			keyboard.View = view;
			keyboard.Control = control;
			keyboard.Show();
		}

		public void Hide()
		{
			HideKeyboard();
		}
	}
}
