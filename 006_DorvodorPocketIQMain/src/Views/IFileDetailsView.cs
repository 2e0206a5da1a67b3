/*
 * Details screen for one file, filled in by SetFile, SetPreviewImage and SetVehicleId. Copy, print
 * and delete requests come back carrying the FileInfo, so the caller does not need to remember
 * which file was shown.
 */
using System;
using System.IO;
using Dorvodor.PocketIQ.Infrastructure.Interfaces;
using Dorvodor.PocketIQ.Infrastructure.Views;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;
using System.Drawing;

namespace Dorvodor.PocketIQ.Main.Views
{
    public interface IFileDetailsView : ISmartPart, IPocketView
    {
        event EventHandler<GenericEventArgs<FileInfo>> CopyFile;
        event EventHandler<GenericEventArgs<FileInfo>> PrintFile;
        event EventHandler<GenericEventArgs<FileInfo>> DeleteFile;

        void SetFile(FileInfo fileInfo);

        void SetPreviewImage(Image image);
        void SetVehicleId(string vehicleId);
    }
}
