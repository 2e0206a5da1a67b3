// Stand-in for OpenNETCF.IO.StreamInterfaceDriver (a Windows CE stream device driver handle).
// There is no such device here: opening and I/O controls succeed; a structure written to a device
// is kept, as a device driver keeps it while the program restarts, in the registry key
// HKLM\Drivers\StreamData (value named by the device), and read back by the next structure read;
// the backlight (BKL1:) starts at full brightness (255) on battery and on external power.
// Byte-buffer controls transfer nothing.
using System;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace OpenNETCF.IO
{
    public abstract class StreamInterfaceDriver : IDisposable
    {
        private const string DataKey = @"Drivers\StreamData";
        private static readonly byte[] FullBacklight = { 255, 0, 0, 0, 1, 0, 0, 0, 255, 0, 0, 0, 1, 0, 0, 0 };

        private readonly string portName;
        private bool isOpen;

        protected StreamInterfaceDriver(string deviceName)
        {
            portName = deviceName;
        }

        protected string PortName
        {
            get { return portName; }
        }

        protected bool IsOpen
        {
            get { return isOpen; }
        }

        protected void Open(FileAccess access, FileShare share)
        {
            isOpen = true;
        }

        protected void Close()
        {
            isOpen = false;
        }

        protected void DeviceIoControl(uint controlCode, byte[] inData, byte[] outData)
        {
            int bytesReturned = 0;
            DeviceIoControl(controlCode, inData, outData, ref bytesReturned);
        }

        /// <summary>
        /// Sends nothing; reports no bytes returned.
        /// </summary>
        protected void DeviceIoControl(uint controlCode, byte[] inData, byte[] outData, ref int bytesReturned)
        {
            CheckOpen();
            bytesReturned = 0;
        }

        /// <summary>
        /// Reads the device's data into the structure; a device holding none leaves it as it is.
        /// </summary>
        protected void DeviceIoControl<T>(uint controlCode, ref T data, out int bytesRead) where T : struct
        {
            CheckOpen();
            bytesRead = 0;
            byte[] bytes;
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(DataKey))
            {
                bytes = (key == null ? null : key.GetValue(portName) as byte[]) ?? (portName == "BKL1:" ? FullBacklight : null);
            }
            if (bytes == null || bytes.Length < Marshal.SizeOf(typeof(T)))
            {
                return;
            }
            GCHandle handle = GCHandle.Alloc(bytes, GCHandleType.Pinned);
            try
            {
                data = (T)Marshal.PtrToStructure(handle.AddrOfPinnedObject(), typeof(T));
                bytesRead = Marshal.SizeOf(typeof(T));
            }
            finally
            {
                handle.Free();
            }
        }

        /// <summary>
        /// Writes the structure to the device, which keeps it.
        /// </summary>
        protected void DeviceIoControl<T>(uint controlCode, T data) where T : struct
        {
            CheckOpen();
            byte[] bytes = new byte[Marshal.SizeOf(typeof(T))];
            GCHandle handle = GCHandle.Alloc(bytes, GCHandleType.Pinned);
            try
            {
                Marshal.StructureToPtr(data, handle.AddrOfPinnedObject(), false);
            }
            finally
            {
                handle.Free();
            }
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(DataKey))
            {
                key.SetValue(portName, bytes, RegistryValueKind.Binary);
            }
        }

        public void Dispose()
        {
            Close();
        }

        private void CheckOpen()
        {
            if (!isOpen)
            {
                throw new InvalidOperationException(portName + " is not open");
            }
        }
    }
}
