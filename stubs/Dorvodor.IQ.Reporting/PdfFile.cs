// Stand-in for the maker's PDF writer and reader of Dorvodor.IQ.Reporting: hands the PDF work on to
// PDFsharp (MIT). Each page also keeps its laid-out lines under the page key /DorvodorLayout, which
// the PdfReader uses to show and reprint the pages.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
#if PDFSHARP
using PdfSharp.Drawing;
using PdfSharp.Fonts;
#endif

namespace Dorvodor.IQ.Reporting
{
    internal static class PdfFile
    {
        private const string LayoutKey = "/DorvodorLayout";

#if PDFSHARP
        private static readonly object sync = new object();
        private static XGraphics measure;

        public static double MeasureWidth(string text, string fontName, float size, bool bold, bool italic)
        {
            lock (sync)
            {
                FontResolver.Install();
                if (measure == null)
                {
                    measure = XGraphics.CreateMeasureContext(new XSize(PrintControllerBase.PageWidth, PrintControllerBase.PageHeight), XGraphicsUnit.Point, XPageDirection.Downwards);
                }
                return measure.MeasureString(text, CreateFont(fontName, size, bold, italic)).Width;
            }
        }

        public static void Write(string path, IList<ReportPage> pages)
        {
            lock (sync)
            {
                FontResolver.Install();
                using (var document = new PdfSharp.Pdf.PdfDocument())
                {
                    document.Info.Creator = "Dorvodor PocketIQ";
                    foreach (ReportPage page in pages)
                    {
                        var pdfPage = document.AddPage();
                        pdfPage.Width = XUnit.FromPoint(page.Width);
                        pdfPage.Height = XUnit.FromPoint(page.Height);
                        using (XGraphics graphics = XGraphics.FromPdfPage(pdfPage))
                        {
                            foreach (ReportText item in page.Items)
                            {
                                graphics.DrawString(item.Text, CreateFont(item.FontName, item.Size, item.Bold, item.Italic),
                                    XBrushes.Black, item.X, item.Y, XStringFormats.TopLeft);
                            }
                        }
                        pdfPage.Elements[LayoutKey] = new PdfSharp.Pdf.PdfString(EncodeLayout(page));
                    }
                    // A PDF needs at least one page.
                    if (pages.Count == 0)
                    {
                        document.AddPage();
                    }
                    document.Save(path);
                }
            }
        }

        public static List<ReportPage> Read(string path)
        {
            var pages = new List<ReportPage>();
            lock (sync)
            {
                using (var document = global::PdfSharp.Pdf.IO.PdfReader.Open(path, global::PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import))
                {
                    foreach (var pdfPage in document.Pages)
                    {
                        var page = new ReportPage { Width = pdfPage.Width.Point, Height = pdfPage.Height.Point };
                        // A PDF not written here shows as blank pages of its size.
                        string layout = pdfPage.Elements.GetString(LayoutKey);
                        if (!string.IsNullOrEmpty(layout))
                        {
                            DecodeLayout(layout, page);
                        }
                        pages.Add(page);
                    }
                }
            }
            return pages;
        }

        private static XFont CreateFont(string fontName, float size, bool bold, bool italic)
        {
            var style = (bold ? XFontStyleEx.Bold : XFontStyleEx.Regular) | (italic ? XFontStyleEx.Italic : XFontStyleEx.Regular);
            return new XFont(string.IsNullOrEmpty(fontName) ? "Arial" : fontName, size, style);
        }

        /// <summary>
        /// Gives PDFsharp font files: DejaVu Sans (fonts-dejavu-core) for every family, or Arial
        /// where DejaVu is missing (Windows).
        /// </summary>
        private class FontResolver : IFontResolver
        {
            private static readonly string[] Faces = { "DejaVuSans", "DejaVuSans-Bold", "DejaVuSans-Oblique", "DejaVuSans-BoldOblique" };
            private static readonly string[] WindowsFaces = { "arial", "arialbd", "ariali", "arialbi" };
            private static bool installed;

            public static void Install()
            {
                if (!installed)
                {
                    if (GlobalFontSettings.FontResolver == null)
                    {
                        GlobalFontSettings.FontResolver = new FontResolver();
                    }
                    installed = true;
                }
            }

            public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
            {
                return new FontResolverInfo(Faces[(isBold ? 1 : 0) + (isItalic ? 2 : 0)]);
            }

            public byte[] GetFont(string faceName)
            {
                int index = Array.IndexOf(Faces, faceName);
                string file = FindFont(Faces[index] + ".ttf") ?? FindFont(WindowsFaces[index] + ".ttf");
                if (file == null)
                {
                    throw new FileNotFoundException("No font file found for " + faceName + " (install fonts-dejavu-core).");
                }
                return File.ReadAllBytes(file);
            }

            private static string FindFont(string fileName)
            {
                foreach (string root in new[] { "/usr/share/fonts", "/usr/local/share/fonts", Environment.GetFolderPath(Environment.SpecialFolder.Fonts) })
                {
                    if (!string.IsNullOrEmpty(root) && Directory.Exists(root))
                    {
                        string[] found = Directory.GetFiles(root, fileName, SearchOption.AllDirectories);
                        if (found.Length > 0)
                        {
                            return found[0];
                        }
                    }
                }
                return null;
            }
        }
#else
        // Built without PDFsharp (the scratch compile of the whole tree): text is measured roughly
        // and no PDF can be written or read.
        public static double MeasureWidth(string text, string fontName, float size, bool bold, bool italic)
        {
            return text.Length * size * 0.55;
        }

        public static void Write(string path, IList<ReportPage> pages)
        {
            throw new NotSupportedException("Built without PDFsharp.");
        }

        public static List<ReportPage> Read(string path)
        {
            throw new NotSupportedException("Built without PDFsharp.");
        }
#endif

        private static string EncodeLayout(ReportPage page)
        {
            var text = new StringBuilder();
            foreach (ReportText item in page.Items)
            {
                text.Append(item.Serialize()).Append('\n');
            }
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text.ToString()));
        }

        private static void DecodeLayout(string layout, ReportPage page)
        {
            string text = Encoding.UTF8.GetString(Convert.FromBase64String(layout));
            foreach (string line in text.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                page.Items.Add(ReportText.Deserialize(line));
            }
        }
    }
}
