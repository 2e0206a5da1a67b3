// Stand-in for the maker's PdfReader and PdfRenderer of Dorvodor.IQ.Reporting: reads the pages of a
// saved report PDF (their size and laid-out lines) and draws them again on a print controller.
using System;
using System.Collections.Generic;

namespace Dorvodor.IQ.Reporting
{
    public class PdfPageData
    {
        internal PdfPageData(ReportPage page)
        {
            Page = page;
        }

        internal ReportPage Page { get; private set; }

        /// <summary>Page width in points.</summary>
        public double pageWidth
        {
            get { return Page.Width; }
        }

        /// <summary>Page height in points.</summary>
        public double pageHeight
        {
            get { return Page.Height; }
        }
    }

    public class PdfContainer
    {
        internal PdfContainer()
        {
            pageList = new List<PdfPageData>();
        }

        public List<PdfPageData> pageList { get; private set; }
    }

    public class PdfReader : IDisposable
    {
        public PdfReader(string path)
        {
            mainContainer = new PdfContainer();
            foreach (ReportPage page in PdfFile.Read(path))
            {
                mainContainer.pageList.Add(new PdfPageData(page));
            }
        }

        public PdfContainer mainContainer { get; private set; }

        public void Dispose()
        {
        }
    }

    public class PdfRenderer
    {
        private readonly IPrintController controller;
        private readonly PdfReader reader;

        public PdfRenderer(IPrintController controller, PdfReader reader)
        {
            this.controller = controller;
            this.reader = reader;
        }

        public void Print()
        {
            Print(1, reader.mainContainer.pageList.Count);
        }

        /// <summary>Draws the pages fromPage to toPage (1-based), each on a new page of the controller.</summary>
        public void Print(int fromPage, int toPage)
        {
            var target = controller as PrintControllerBase;
            for (int number = Math.Max(1, fromPage); number <= Math.Min(toPage, reader.mainContainer.pageList.Count); number++)
            {
                ReportPage page = reader.mainContainer.pageList[number - 1].Page;
                if (target != null)
                {
                    target.StartPage(page.Width, page.Height);
                    foreach (ReportText item in page.Items)
                    {
                        target.DrawTextAt(item.Text, item.FontName, item.Size, item.Bold, item.Italic, item.X, item.Y);
                    }
                }
                else
                {
                    controller.StartPage();
                    foreach (string line in page.GetLines())
                    {
                        controller.DrawText(line, new System.Drawing.Font("Arial", 10));
                    }
                }
            }
        }
    }
}
