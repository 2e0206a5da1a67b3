// Stand-in for the maker's report layout of Dorvodor.IQ.Reporting print controllers: text is laid
// out on Letter pages with 0.875 inch margins, wrapped to the page width, one page after another.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text;

namespace Dorvodor.IQ.Reporting
{
    /// <summary>One line of text placed on a page; positions are in points from the page's top left.</summary>
    internal class ReportText
    {
        public string Text;
        public string FontName;
        public float Size;
        public bool Bold;
        public bool Italic;
        public double X;
        public double Y;

        public string Serialize()
        {
            return string.Join("\t", new[]
            {
                X.ToString("R", CultureInfo.InvariantCulture), Y.ToString("R", CultureInfo.InvariantCulture),
                Size.ToString("R", CultureInfo.InvariantCulture), (Bold ? "B" : "") + (Italic ? "I" : ""), FontName, Text
            });
        }

        public static ReportText Deserialize(string line)
        {
            string[] parts = line.Split(new[] { '\t' }, 6);
            if (parts.Length != 6)
            {
                throw new FormatException("Bad report layout line.");
            }
            return new ReportText
            {
                X = double.Parse(parts[0], CultureInfo.InvariantCulture),
                Y = double.Parse(parts[1], CultureInfo.InvariantCulture),
                Size = float.Parse(parts[2], CultureInfo.InvariantCulture),
                Bold = parts[3].Contains("B"),
                Italic = parts[3].Contains("I"),
                FontName = parts[4],
                Text = parts[5]
            };
        }
    }

    internal class ReportPage
    {
        public double Width;
        public double Height;
        public List<ReportText> Items = new List<ReportText>();

        /// <summary>The page's text, one line per row of items, top to bottom.</summary>
        public IEnumerable<string> GetLines()
        {
            var items = new List<ReportText>(Items);
            items.Sort((a, b) => a.Y != b.Y ? a.Y.CompareTo(b.Y) : a.X.CompareTo(b.X));
            var line = new StringBuilder();
            for (int i = 0; i < items.Count; i++)
            {
                if (i > 0 && items[i].Y != items[i - 1].Y)
                {
                    yield return line.ToString();
                    line.Length = 0;
                }
                if (line.Length > 0)
                {
                    line.Append(' ');
                }
                line.Append(items[i].Text);
            }
            if (items.Count > 0)
            {
                yield return line.ToString();
            }
        }
    }

    /// <summary>The layout shared by the print controllers.</summary>
    public abstract class PrintControllerBase : IPrintController, IDisposable
    {
        /// <summary>Letter, in points.</summary>
        internal const double PageWidth = 612;
        internal const double PageHeight = 792;

        /// <summary>0.875 inch, in points.</summary>
        internal const double Margin = 63;

        private double y;

        protected PrintControllerBase()
        {
            Pages = new List<ReportPage>();
        }

        public string Filename { get; set; }
        public bool OriginAtMargins { get; set; }

        internal List<ReportPage> Pages { get; private set; }

        internal ReportPage CurrentPage
        {
            get { return Pages.Count == 0 ? null : Pages[Pages.Count - 1]; }
        }

        public virtual bool StartDocument()
        {
            Pages.Clear();
            return true;
        }

        public abstract bool EndDocument();

        public void StartPage()
        {
            StartPage(PageWidth, PageHeight);
        }

        internal virtual void StartPage(double width, double height)
        {
            Pages.Add(new ReportPage { Width = width, Height = height });
            y = Margin;
        }

        /// <summary>
        /// Draws the text as the next line(s) below the last, wrapped to the page width; a line that
        /// does not fit starts a new page. An empty text leaves a blank line.
        /// </summary>
        public void DrawText(string text, Font font)
        {
            if (CurrentPage == null)
            {
                StartPage();
            }
            float size = font.SizeInPoints;
            double lineHeight = size * 1.2;
            double width = CurrentPage.Width - (2 * Margin);
            foreach (string line in Wrap(text ?? string.Empty, font, width))
            {
                if (y + lineHeight > CurrentPage.Height - Margin && y > Margin)
                {
                    StartPage(CurrentPage.Width, CurrentPage.Height);
                }
                if (line.Length > 0)
                {
                    DrawTextAt(line, font.Name, size, font.Bold, font.Italic, Margin, y);
                }
                y += lineHeight;
            }
        }

        /// <summary>Places one line of text at a position in points.</summary>
        internal virtual void DrawTextAt(string text, string fontName, float size, bool bold, bool italic, double x, double top)
        {
            if (CurrentPage == null)
            {
                StartPage();
            }
            CurrentPage.Items.Add(new ReportText { Text = text, FontName = fontName, Size = size, Bold = bold, Italic = italic, X = x, Y = top });
        }

        public virtual void Dispose()
        {
        }

        private static IEnumerable<string> Wrap(string text, Font font, double width)
        {
            var lines = new List<string>();
            foreach (string paragraph in text.Replace("\r\n", "\n").Replace('\t', ' ').Split('\n'))
            {
                string line = null;
                foreach (string word in paragraph.Split(' '))
                {
                    string candidate = line == null ? word : line + " " + word;
                    if (line != null && Measure(candidate, font) > width)
                    {
                        Cut(line, font, width, lines);
                        candidate = word;
                    }
                    line = candidate;
                }
                Cut(line, font, width, lines);
            }
            return lines;
        }

        /// <summary>Adds the line, cutting a word wider than the page where it reaches the edge.</summary>
        private static void Cut(string line, Font font, double width, List<string> lines)
        {
            while (line.Length > 1 && Measure(line, font) > width)
            {
                int cut = line.Length - 1;
                while (cut > 1 && Measure(line.Substring(0, cut), font) > width)
                {
                    cut--;
                }
                lines.Add(line.Substring(0, cut));
                line = line.Substring(cut);
            }
            lines.Add(line);
        }

        private static double Measure(string text, Font font)
        {
            return PdfFile.MeasureWidth(text, font.Name, font.SizeInPoints, font.Bold, font.Italic);
        }
    }
}
