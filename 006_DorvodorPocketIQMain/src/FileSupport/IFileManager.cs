/*
 * Declares file operations keyed by vehicle identifier. They map between filenames and vehicle
 * ids, list, copy and delete files, and render or print a file through an IPrintController. The
 * members are signatures only, so any behaviour comes from the implementing class.
 */
using Dorvodor.IQ.Common;
using Dorvodor.IQ.Platform;
using Dorvodor.IQ.Reporting;
using Dorvodor.PocketIQ.Common;
using Dorvodor.PocketIQ.Infrastructure.Services;
using OpenNETCF.IoC;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Dorvodor.PocketIQ.Main.FileSupport
{
    internal interface IFileManager
    {
        string LocalPath { get; }
        bool OriginAtMargins { get; }
        bool SupportsRenderToBitmap { get; }

        FileInfo CopyTo(FileInfo source, string filename);
        void DeleteFiles(string[] filenames);
        string GetExternalFilename(string filename);
        string GetFilename(string vehicleId);
        FileInfo[] GetFiles(string vehicleId);
        string GetVehicleIdentifier(string filename);
        string[] GetVehicleIdentifiers();
        /// <summary>
        /// Sits beside SupportsRenderToBitmap, but the interface sets no rule about calling this
        /// when that flag is false.
        /// </summary>
        Bitmap RenderToBitmap(string filename);
        void Print(string filename, IPrintController controller);
    }
}
