using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Dorvodor.IQ.Common;
using Dorvodor.IQ.Reporting;

namespace Dorvodor.PocketIQ.Main.FileSupport
    {
    /// <summary>
    /// Implements <see cref="IFileManager"/>.
    /// </summary>
    internal class VehicleReportFileManager : IFileManager
        {
        /// <summary>
        /// Gets the local path to the external files handled by this file manager.
        /// </summary>
        public string LocalPath
            {
            // Reports are stored as Reports\<vehicleId>\<timestamp>.pdf, one directory per
            // vehicle.
            get { return Path.Combine(Paths.ApplicationDirectory, "Reports"); }
            }

        /// <summary>
        /// Gets whether to use the current origin for the print controller or translate the origin to print at page margins.
        /// </summary>
        public bool OriginAtMargins
            {
            // Returns false, unlike the test page: report PDFs already carry their own margins.
            get { return false; }
            }

        /// <summary>
        /// Gets whether or not supports rendering to bitmap.
        /// </summary>
        public bool SupportsRenderToBitmap
            {
            get { return true; }
            }

        /// <summary>
        /// Copies the specified source external file to the specified filename.
        /// </summary>
        /// <param name="source">The external file.</param>
        /// <param name="filename">The filename to which to copy the file.</param>
        /// <returns>The new <see cref="FileInfo"/>.</returns>
        public FileInfo CopyTo(FileInfo source, string filename)
            {
            // An existing file with the target name is overwritten.
            return source.CopyTo(filename, true);
            }

        /// <summary>
        /// Deletes the specified external files.
        /// </summary>
        /// <param name="filenames">The filenames of the external files to be deleted.</param>
        public void DeleteFiles(string[] filenames)
            {
            List<string> directorynames = new List<string>();
            foreach (string filename in filenames)
                {
                FileInfo report = new FileInfo(filename);

                report.Delete();

                // Each vehicle directory is checked once, however many of its files are deleted.
                if (!directorynames.Contains(report.Directory.Name))
                    {
                    directorynames.Add(report.Directory.Name);
                    }
                }

            foreach (string directoryname in directorynames)
                {
                // The directory name doubles as the vehicle id for GetFiles, which only counts
                // PDFs, so a directory holding other files makes Directory.Delete throw.
                FileInfo[] reports = this.GetFiles(directoryname);
                if (reports.Length == 0)
                    {
                    // assume there is no residual
                    string directory = Path.Combine(this.LocalPath, directoryname);
                    Directory.Delete(directory);
                    }
                }
            }

        /// <summary>
        /// Gets the external filename of the specified local filename.
        /// </summary>
        /// <param name="filename">The filename.</param>
        /// <returns>The external filename.</returns>
        public string GetExternalFilename(string filename)
            {
            FileInfo fileInfo = new FileInfo(filename);
            // Joins the vehicle directory and file name, for example "ABC123 20240303 140509.pdf".
            return string.Format("{0} {1}", fileInfo.Directory.Name, fileInfo.Name);
            }

        /// <summary>
        /// Gets the local filename for the specified vehicle identifier.
        /// </summary>
        /// <param name="vehicleId">The vehicle identifier.</param>
        /// <returns>The local filename.</returns>
        public string GetFilename(string vehicleId)
            {
            string directory = Path.Combine(this.LocalPath, vehicleId);
            // The second-resolution timestamp means two reports for one vehicle within the same
            // second get the same name.
            return Path.Combine(directory, DateTime.Now.ToString("yyyyMMdd HHmmss") + ".pdf");
            }

        /// <summary>
        /// Gets the external files for the specified vehicle identifier.
        /// </summary>
        /// <param name="vehicleId">The vehicle identifier.</param>
        /// <returns>The array of external files.</returns>
        public FileInfo[] GetFiles(string vehicleId)
            {
            // A null id returns null, while a missing or unreadable directory returns an empty
            // array.
            if (vehicleId == null)
                {
                return null;
                }

            FileInfo[] files = null;
            string directory = Path.Combine(this.LocalPath, vehicleId);
            try
                {
                DirectoryInfo directoryInfo = new DirectoryInfo(directory);
                files = directoryInfo.GetFiles("*.pdf");
                }
            catch (Exception)
                {
                // Ignore any exceptions; we will assume there were no files
                }

            if (files != null)
                {
                // Newest first, ordered by creation time rather than by name.
                var sortedFiles = files.OrderByDescending(f => f.CreationTime);
                return sortedFiles.ToArray();
                }
            else
                {
                return new FileInfo[0];
                }
            }

        /// <summary>
        /// Gets the vehicle identifier for the specified filename.
        /// </summary>
        /// <param name="filename">The filename.</param>
        /// <returns>The vehicle identifier.</returns>
        public string GetVehicleIdentifier(string filename)
            {
            // Only files under LocalPath are accepted; the parent directory name is the vehicle
            // id.
            if (!filename.StartsWith(this.LocalPath))
                {
                throw new ArgumentException();
                }

            FileInfo fileInfo = new FileInfo(filename);
            return fileInfo.Directory.Name;
            }

        /// <summary>
        /// Gets the vehicle identifiers.
        /// </summary>
        /// <returns>The array of vehicles identifiers.</returns>
        public string[] GetVehicleIdentifiers()
            {
            string[] vehicleIds = new string[0];
            try
                {
                DirectoryInfo directoryInfo = new DirectoryInfo(this.LocalPath);
                vehicleIds = directoryInfo.GetDirectories().Select(d => d.Name).ToArray();
                }
            catch (Exception)
                {
                // Ignore any exceptions; we will assume there were no vehicles
                }
            return vehicleIds;
            }

        /// <summary>
        /// Renders the specified external file to a bitmap.
        /// </summary>
        /// <param name="filename">The filename of the external file.</param>
        /// <returns>The bitmap for the rendered file.</returns>
        public Bitmap RenderToBitmap(string filename)
            {
            Bitmap bitmap;

            using (PdfReader reader = new PdfReader(filename))
                {
                // Every page is assumed to be the size of the first one.
                int width = (int)UnitsConverter.ConvertValue(reader.mainContainer.pageList[0].pageWidth, Units.Points, Units.Pixels);
                int pageHeight = (int)UnitsConverter.ConvertValue(reader.mainContainer.pageList[0].pageHeight, Units.Points, Units.Pixels);
                int pages = reader.mainContainer.pageList.Count();
                // The margin is cropped from every side, so a 612x792 point Letter page loses
                // 0.875 inch on each edge.
                int margin = (int)UnitsConverter.ConvertValue(0.875, Units.Inches, Units.Pixels); // all PKIQ external files are .875 inch margin
                int adjustedWidth = width - (2 * margin);
                int adjustedPageHeight = pageHeight - (2 * margin);
                // Pages are stacked vertically in one tall bitmap, each one adjustedPageHeight
                // tall.
                bitmap = new Bitmap(adjustedWidth, adjustedPageHeight * pages);

                // Page numbers are 1-based, matching the renderer's page range.
                for (int i = 1; i <= pages; i++)
                    {
                    this.DrawPage(i, width, adjustedWidth, pageHeight, adjustedPageHeight, margin, reader, bitmap);
                    }
                }

            return bitmap;
            }

        /// <summary>
        /// Prints the specified external file.
        /// </summary>
        /// <param name="filename">The filename of the external file.</param>
        /// <param name="controller">The print controller used to print.</param>
        public void Print(string filename, IPrintController controller)
            {
            using (PdfReader reader = new PdfReader(filename))
                {
                PdfRenderer renderer = new PdfRenderer(controller, reader);

                controller.StartDocument();
                renderer.Print();
                // EndDocument is not called if rendering throws, though the reader is still
                // disposed.
                controller.EndDocument();
                }
            }

        /// <summary>
        /// Draws the specified page.
        /// </summary>
        /// <param name="page">The page to draw.</param>
        /// <param name="width">The total width of the page.</param>
        /// <param name="adjustedWidth">The actual page width.</param>
        /// <param name="pageHeight">The total height of the page.</param>
        /// <param name="adjustedPageHeight">The actual page height.</param>
        /// <param name="margin">The page margin.</param>
        /// <param name="reader">The PDF file reader.</param>
        /// <param name="bitmap">The bitmap on which the page will be drawn.</param>
        private void DrawPage(int page, int width, int adjustedWidth, int pageHeight, int adjustedPageHeight, int margin, PdfReader reader, Bitmap bitmap)
            {
            // Each page is rendered at full size into its own bitmap, then shifted up and left by
            // the margin so that only its content area lands in its slot.
            using (BitmapPrintController controller = new BitmapPrintController(width, pageHeight))
                {
                PdfRenderer renderer = new PdfRenderer(controller, reader);
                renderer.Print(page, page);
                using (Graphics graphics = Graphics.FromImage(bitmap))
                    {
                    // The clip keeps this page's margin area from drawing over its neighbours; its
                    // height argument is larger than one slot, but the later page overwrites the
                    // overlap.
                    graphics.Clip = new Region(new Rectangle(0, ((page - 1) * adjustedPageHeight), adjustedWidth, (page * adjustedPageHeight)));
                    graphics.DrawImage(controller.Bitmap, -margin, -margin + ((page - 1) * adjustedPageHeight)); 
                    }
                }
            }
        }
    }
