// Stand-in for the maker's Dorvodor.IQ.Reporting print controllers: PdfPrintController writes a PDF
// file, BitmapPrintController draws a page into a bitmap, and PrintCEPrintController (the printer
// driver) is a printer stand-in that writes each printed document as a text file into the folder
// named by the DORVODOR_PRINTER_DIR environment variable (default: <temp>/dorvodor-printer).
using System;
using System.Drawing;
using System.IO;
using System.Text;

namespace Dorvodor.IQ.Reporting
{
    public class PdfPrintController : PrintControllerBase
    {
        /// <summary>Fails when no file name is set or its folder does not exist.</summary>
        public override bool StartDocument()
        {
            base.StartDocument();
            if (string.IsNullOrEmpty(Filename))
            {
                return false;
            }
            string directory = Path.GetDirectoryName(Path.GetFullPath(Filename));
            return Directory.Exists(directory);
        }

        public override bool EndDocument()
        {
            try
            {
                PdfFile.Write(Filename, Pages);
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }
    }

    public class BitmapPrintController : PrintControllerBase
    {
        private readonly int width;
        private readonly int height;
        private Bitmap bitmap;
        private ReportPage drawnPage;
        private int drawnCount = -1;

        /// <param name="width">Bitmap width in pixels; the page width is scaled to it.</param>
        /// <param name="height">Bitmap height in pixels.</param>
        public BitmapPrintController(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>The last page drawn, rendered into a bitmap of the given size.</summary>
        public Bitmap Bitmap
        {
            get
            {
                ReportPage page = CurrentPage;
                int count = page == null ? 0 : page.Items.Count;
                if (bitmap == null || page != drawnPage || count != drawnCount)
                {
                    Render(page);
                    drawnPage = page;
                    drawnCount = count;
                }
                return bitmap;
            }
        }

        public override bool EndDocument()
        {
            return true;
        }

        public override void Dispose()
        {
            if (bitmap != null)
            {
                bitmap.Dispose();
                bitmap = null;
            }
        }

        private void Render(ReportPage page)
        {
            if (bitmap != null)
            {
                bitmap.Dispose();
            }
            bitmap = new Bitmap(width, height);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(Color.White);
                if (page == null)
                {
                    return;
                }
                float scale = (float)(width / page.Width);
                foreach (ReportText item in page.Items)
                {
                    var style = (item.Bold ? FontStyle.Bold : FontStyle.Regular) | (item.Italic ? FontStyle.Italic : FontStyle.Regular);
                    using (var font = new Font(string.IsNullOrEmpty(item.FontName) ? "Arial" : item.FontName, item.Size * scale, style, GraphicsUnit.Pixel))
                    {
                        graphics.DrawString(item.Text, font, Brushes.Black, (float)item.X * scale, (float)item.Y * scale);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Printer stand-in: EndDocument writes the document's pages as text, with the printer settings
    /// at the top, to a new file in PrinterDirectory.
    /// </summary>
    public class PrintCEPrintController : PrintControllerBase
    {
        public const string PrinterDirectoryVariable = "DORVODOR_PRINTER_DIR";
        private static int documentNumber;

        public Port Port { get; set; }
        public PrinterType Printer { get; set; }
        public string Location { get; set; }
        public bool RequiresAuthentication { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string Domain { get; set; }

        /// <summary>The folder printed documents are written to.</summary>
        public static string PrinterDirectory
        {
            get
            {
                string directory = Environment.GetEnvironmentVariable(PrinterDirectoryVariable);
                return string.IsNullOrEmpty(directory) ? Path.Combine(Path.GetTempPath(), "dorvodor-printer") : directory;
            }
        }

        public override bool EndDocument()
        {
            var text = new StringBuilder();
            text.AppendLine("Printer: " + Printer);
            text.AppendLine("Port: " + Port);
            text.AppendLine("Location: " + Location);
            if (RequiresAuthentication)
            {
                text.AppendLine("User: " + (string.IsNullOrEmpty(Domain) ? Username : Domain + "\\" + Username));
            }
            for (int i = 0; i < Pages.Count; i++)
            {
                text.AppendLine(string.Format("=== Page {0} ===", i + 1));
                foreach (string line in Pages[i].GetLines())
                {
                    text.AppendLine(line);
                }
            }

            try
            {
                Directory.CreateDirectory(PrinterDirectory);
                int number = System.Threading.Interlocked.Increment(ref documentNumber);
                string name = string.Format("{0:yyyyMMdd-HHmmss-fff}-{1}.txt", DateTime.Now, number);
                File.WriteAllText(Path.Combine(PrinterDirectory, name), text.ToString(), new UTF8Encoding(false));
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }
    }
}
