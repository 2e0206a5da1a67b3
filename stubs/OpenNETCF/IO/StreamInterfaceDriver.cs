// Stand-in for OpenNETCF.IO.StreamInterfaceDriver (a Windows CE stream device driver handle).
// There is no such device here: opening and I/O controls succeed and transfer nothing.
using System;
using System.IO;

namespace OpenNETCF.IO
{
    public abstract class StreamInterfaceDriver : IDisposable
    {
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
        /// Leaves the data as it is; reports no bytes read.
        /// </summary>
        protected void DeviceIoControl<T>(uint controlCode, ref T data, out int bytesRead) where T : struct
        {
            CheckOpen();
            bytesRead = 0;
        }

        protected void DeviceIoControl<T>(uint controlCode, T data) where T : struct
        {
            CheckOpen();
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
