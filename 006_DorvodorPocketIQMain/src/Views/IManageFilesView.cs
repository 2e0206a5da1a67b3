/*
 * File manager filtered two ways, by file type and by vehicle id. Each filter is a string list
 * with its own selection setter and change event. Bulk copy and delete carry a sequence of
 * FileInfo, ShowDetails carries one file, and RemoveDisplayedFile drops a single entry without
 * re-sending the list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Dorvodor.PocketIQ.Infrastructure.Interfaces;
using Dorvodor.PocketIQ.Infrastructure.Views;
using Dorvodor.PocketIQ.Main.Model;
using Dorvodor.IQ.Xvds;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

namespace Dorvodor.PocketIQ.Main.Views
{
    interface IManageFilesView : ISmartPart, IPocketView
    {
        event EventHandler<GenericEventArgs<IEnumerable<FileInfo>>> CopyFiles;
        event EventHandler<GenericEventArgs<IEnumerable<FileInfo>>> DeleteFiles;
        event EventHandler<GenericEventArgs<string>> SelectedFileTypeChanged;
        event EventHandler<GenericEventArgs<string>> SelectedIdChanged;
        event EventHandler<GenericEventArgs<FileInfo>> ShowDetails;

        void RemoveDisplayedFile(FileInfo file);

        void SetDisplayedFiles(IEnumerable<FileInfo> files);
        void SetDisplayedFileTypes(IEnumerable<string> items);
        void SetSelectedFileType(string fileType);
        void SetDisplayedVehicleIds(IEnumerable<string> items);
        void SetSelectedVehicleId(string vehicleId);
    }
}
