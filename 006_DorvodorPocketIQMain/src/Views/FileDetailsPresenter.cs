/*
 * Pushes a file, its preview image and a vehicle id, which must be set on the properties
 * beforehand, into the details view on each activation. It turns the view's copy, delete and print
 * events into calls to the matching caller-supplied callbacks. The callbacks receive the FileInfo
 * property, not the FileInfo carried in the event arguments, and an unassigned callback makes its
 * event do nothing.
 */
using System;
using System.Drawing;
using System.IO;
using Dorvodor.PocketIQ.Main.Services;
using OpenNETCF.IoC;

namespace Dorvodor.PocketIQ.Main.Views
{
    internal class FileDetailsPresenter
    {
        public FileDetailsPresenter(IFileDetailsView view)
        {
            View = view;

            View.Activated += View_Activated;
            View.CopyFile += View_CopyFile;
            View.DeleteFile += View_DeleteFile;
            View.PrintFile += View_PrintFile;
        }

        public IFileDetailsView View { get; private set; }
        public FileInfo FileInfo { get; set; }
        public Image PreviewImage { get; set; }
        public string VehicleId { get; set; }

        public Action<FileInfo> OnCopy { get; set; }
        public Action<FileInfo> OnDelete { get; set; }
        public Action<FileInfo> OnPrint { get; set; }

        /// <summary>
        /// All three values are re-sent on every activation, so property changes made between
        /// activations show up the next time the view opens.
        /// </summary>
        private void View_Activated(object sender, GenericEventArgs<OpenNETCF.IoC.UI.ISmartPart> e)
        {
            View.SetFile(FileInfo);
            View.SetPreviewImage(PreviewImage);
            View.SetVehicleId(VehicleId);
        }

        private void View_CopyFile(object sender, GenericEventArgs<FileInfo> e)
        {
            if (OnCopy != null)
            {
                OnCopy(FileInfo);
            }
        }

        private void View_DeleteFile(object sender, GenericEventArgs<FileInfo> e)
        {
            if (OnDelete != null)
            {
                OnDelete(FileInfo);
            }
        }

        private void View_PrintFile(object sender, GenericEventArgs<FileInfo> e)
        {
            if (OnPrint != null)
            {
                OnPrint(FileInfo);
            }
        }
    }
}
