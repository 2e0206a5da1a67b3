// Stand-in for the maker's CAB support types: the status of a CAB item, installer errors and
// transfer progress.
using System;

namespace Dorvodor.IQ.CabSupport
{
    public enum CabStatus
    {
        None,
        Available,
        Queued,
        Running,
        Preinstalled,
        Skipped,
        Unknown,
        Download,
        Downloading,
        Downloaded,
        DownloadComplete,
        DownloadFailed,
        DownloadError,
        Copying,
        Copied,
        CopyComplete,
        CopyFailed,
        CopyError,
        Installing,
        Installed,
        InstallComplete = Installed,
        AlreadyInstalled,
        InstallError,
        InstallFailed,
        InstallFailure,
        Failed,
        Uninstalling,
        Uninstalled,
        UninstallSuccess,
        UninstallFailed,
        UninstallError,
    }

    /// <summary>An error code from the installer.</summary>
    public class WceLoadError
    {
        /// <summary>Code used when the application to uninstall is not installed.</summary>
        public const int NotInstalled = 1;

        public WceLoadError(int code)
        {
            Code = code;
        }

        public int Code { get; private set; }

        public override string ToString()
        {
            return "wceload error " + Code;
        }
    }

    public class DownloadProgressChangedEventArgs : EventArgs
    {
        public DownloadProgressChangedEventArgs(long bytesReceived, long totalBytesToReceive)
        {
            BytesReceived = bytesReceived;
            TotalBytesToReceive = totalBytesToReceive;
        }

        public long BytesReceived { get; private set; }

        /// <summary>-1 when the length is not known.</summary>
        public long TotalBytesToReceive { get; private set; }
    }

    public delegate void DownloadProgressChangedEventHandler(object sender, DownloadProgressChangedEventArgs e);
}
