using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Dorvodor.PocketIQ.Controls
{
	/// <summary>
	/// The window, region and keyboard calls the controls make. Regions are kept as managed
	/// Region objects behind handles, and keyboard input goes to the focused control of the keyboard
	/// target's form, so the calls work on any platform.
	/// </summary>
	internal static class NativeMethods
	{
		public const int WM_MOUSEWHEEL = 0x020A;
		public const int MK_LBUTTON = 0x0001;
		public const int MK_RBUTTON = 0x0002;
		public const int MK_MBUTTON = 0x0010;
		public const int WS_EX_NOANIMATION = 0x04000000;
		public const int WS_EX_NOACTIVATE = 0x08000000;
		public const int WS_EX_NODRAG = 0x40000000;

		private static readonly Dictionary<IntPtr, Region> regions = new Dictionary<IntPtr, Region>();
		private static int nextRegion = 1;

		[Flags]
		public enum KeyStateFlags
		{
			KeyStateDownFlag = 0x0080,
			KeyShiftRightAltFlag = 0x0200,
			KeyShiftNoCharacterFlag = 0x10000,
			KeyShiftDeadFlag = 0x20000,
			KeyShiftAnyShiftFlag = 0x20000000,
			KeyShiftAnyCtrlFlag = 0x40000000
		}

		public enum RGN
		{
			AND = 1,
			OR = 2,
			XOR = 3,
			DIFF = 4,
			COPY = 5
		}

		public enum DFC
		{
			SCROLL = 3
		}

		[Flags]
		public enum DFCS
		{
			SCROLLCOMBOBOX = 0x0005,
			INACTIVE = 0x0100
		}

		public enum SIP_AUTODEPLOY_STATE
		{
			DISABLE = 0,
			ENABLE = 1
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct RECT
		{
			public int left;
			public int top;
			public int right;
			public int bottom;
		}

		[DllImport("aygshell.dll")]
		public static extern int SHSipSetAutoDeploy(IntPtr hwnd, SIP_AUTODEPLOY_STATE state);

		public static IntPtr CreateRectRgn(int left, int top, int right, int bottom)
		{
			lock (regions)
			{
				IntPtr handle = new IntPtr(nextRegion++);
				regions.Add(handle, new Region(Rectangle.FromLTRB(left, top, right, bottom)));
				return handle;
			}
		}

		public static int CombineRgn(IntPtr destination, IntPtr source1, IntPtr source2, RGN mode)
		{
			lock (regions)
			{
				Region result = regions[source1].Clone();
				Region other = regions[source2];
				switch (mode)
				{
					case RGN.AND: result.Intersect(other); break;
					case RGN.OR: result.Union(other); break;
					case RGN.XOR: result.Xor(other); break;
					case RGN.DIFF: result.Exclude(other); break;
					case RGN.COPY: result = other.Clone(); break;
				}
				regions[destination] = result;
				return 1;
			}
		}

		public static bool DeleteObject(IntPtr handle)
		{
			lock (regions)
			{
				return regions.Remove(handle);
			}
		}

		/// <summary>
		/// Like the native call, the window takes over the region handle.
		/// </summary>
		public static int SetWindowRgn(IntPtr hwnd, IntPtr rgn, bool redraw)
		{
			Region region;
			lock (regions)
			{
				if (!regions.TryGetValue(rgn, out region))
					return 0;
				regions.Remove(rgn);
			}
			Control control = Control.FromHandle(hwnd);
			if (control == null)
				return 0;
			control.Region = region;
			return 1;
		}

		public static bool DrawFrameControl(IntPtr hdc, ref RECT rect, DFC type, DFCS state)
		{
			using (Graphics graphics = Graphics.FromHdc(hdc))
			{
				ControlPaint.DrawComboButton(graphics, Rectangle.FromLTRB(rect.left, rect.top, rect.right, rect.bottom),
					(state & DFCS.INACTIVE) != 0 ? ButtonState.Inactive : ButtonState.Normal);
			}
			return true;
		}

		/// <summary>
		/// Delivers a key to the focused control of the keyboard target's form as typing would: a
		/// key-down message raises KeyDown, then KeyPress for each of its characters; a key-up message
		/// raises KeyUp.
		/// </summary>
		public static bool PostKeybdMessage(IntPtr hwnd, int virtualKey, KeyStateFlags keyState, int characters, KeyStateFlags[] shiftStates, int[] chars)
		{
			Control target = PocketKeyboardForm.Instance.Control;
			if (target == null)
				return true;

			// The keys go to the window that has the focus on its form, as on the device: a composite
			// control such as the address box hands them to its active field, and a view that moves
			// the focus to its next box gets the next keys there.
			Control active = target.FindForm() != null ? target.FindForm().ActiveControl : null;
			while (active is ContainerControl && ((ContainerControl)active).ActiveControl != null)
				active = ((ContainerControl)active).ActiveControl;
			if (active != null)
				target = active;

			Keys key = (Keys)virtualKey;
			if ((keyState & KeyStateFlags.KeyShiftAnyShiftFlag) != 0)
				key |= Keys.Shift;
			if ((keyState & KeyStateFlags.KeyShiftAnyCtrlFlag) != 0)
				key |= Keys.Control;
			if ((keyState & KeyStateFlags.KeyShiftRightAltFlag) != 0)
				key |= Keys.Alt;
			bool down = (keyState & KeyStateFlags.KeyStateDownFlag) != 0;
			typeof(Control).GetMethod(down ? "OnKeyDown" : "OnKeyUp", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, new object[] { new KeyEventArgs(key) });
			if (!down)
				return true;

			for (int i = 0; i < characters; i++)
			{
				if ((shiftStates[i] & KeyStateFlags.KeyShiftNoCharacterFlag) != 0 || (shiftStates[i] & KeyStateFlags.KeyShiftDeadFlag) != 0)
					continue;

				char ch = (char)chars[i];
				KeyPressEventArgs e = new KeyPressEventArgs(ch);
				typeof(Control).GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, new object[] { e });
				TextBoxBase textBox = target as TextBoxBase;
				if (e.Handled || textBox == null || textBox.ReadOnly)
					continue;

				if (ch == '\b')
				{
					if (textBox.SelectionLength == 0 && textBox.SelectionStart > 0)
					{
						textBox.SelectionStart--;
						textBox.SelectionLength = 1;
					}
					textBox.SelectedText = string.Empty;
				}
				else if (ch == '\r')
				{
					if (textBox.Multiline)
						textBox.SelectedText = Environment.NewLine;
				}
				else if (!char.IsControl(ch))
				{
					if (textBox.MaxLength > 0 && textBox.TextLength - textBox.SelectionLength >= textBox.MaxLength)
						continue;
					textBox.SelectedText = ch.ToString();
				}
			}
			return true;
		}
	}
}
