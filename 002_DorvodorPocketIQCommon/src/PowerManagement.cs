/*
 * Wraps Windows CE power calls from coredll.dll as static helpers that reset the device, keep it
 * awake, and read or set one device's power state. HardReset sets the clean-reboot flag before
 * calling SoftReset, so the flag is already in place when the reset runs. User activity is
 * signalled through a named auto-reset event rather than a native call. No state is kept between
 * calls.
 */
using System;
using System.Runtime.InteropServices;

using Dorvodor.CE.Threading;

namespace Dorvodor.PocketIQ.Common
{
	public class PowerManagement
	{
		#region Enumerations

		[Flags]
		enum PowerRequirements : uint
		{
			Name = 0x1, 
			Force = 0x1000,
			DumpDw = 0x2000
		}

		[Flags]
		enum PowerState : uint
		{
			On = 0x00010000, 
			Off = 0x00020000, 
			Critical = 0x00040000, 
			Boot = 0x00080000, 
			Idle = 0x00100000,
			Suspend = 0x00200000,
			Unattended = 0x00400000, 
			Reset = 0x00800000, 
			UserIdle = 0x01000000, 
			BackLightOn = 0x02000000, 
			Password = 0x10000000 
		} 

		#endregion

		#region Native Methods

		[DllImport("coredll.dll", CharSet=CharSet.Unicode)]
		static extern void SetCleanRebootFlag();

		[DllImport("coredll.dll", CharSet=CharSet.Unicode)]
		static extern UInt32 SetSystemPowerState(string psState, PowerState StateFlags, PowerRequirements Options);

		[DllImport("coredll.dll", CharSet=CharSet.Unicode)]
		static extern void SystemIdleTimerReset();

		[DllImport("coredll.dll")]
		static extern UInt32 SetDevicePower(string pvDevice, uint dwDeviceFlags, DevicePowerState dwState);

		[DllImport("coredll.dll")]
		static extern UInt32 GetDevicePower(string pvDevice, uint dwDeviceFlags, ref DevicePowerState pdwState);

		#endregion

		#region Untility

		public static void HardReset()
		{
			PowerManagement.SetCleanRebootFlag(); // Set the boot flag
			PowerManagement.SoftReset(); // Do a soft reset
		}

		public static void SoftReset()
		{
			// A null state name means the Reset flag alone picks the target state, and Force asks
			// for it without waiting.
			PowerManagement.SetSystemPowerState(null, PowerState.Reset, PowerRequirements.Force);
		}

		public static void ResetUserActivityTimer()
		{
			// The event is opened by name on each call, so it reaches the power manager's activity
			// timer.
			EventWaitHandle evt = new EventWaitHandle(false, EventResetMode.AutoReset, "PowerManager/ActivityTimer/UserActivity"); 
			evt.Set();
		}

		public static void ResetSystemIdleTimer()
		{
			PowerManagement.SystemIdleTimerReset();
		}

		public static DevicePowerState GetDevicePowerState(string name)
		{
			DevicePowerState state = DevicePowerState.PwrDeviceUnspecified;
			// Flag 1 matches PowerRequirements.Name, so the string is read as a device name; if
			// the call fails, PwrDeviceUnspecified is returned.
			GetDevicePower(name, 1, ref state);
			return state;
		}

		public static void SetDevicePowerState(string name, DevicePowerState state)
		{
			SetDevicePower(name, 1, state);
		}

		#endregion
	}
}
