// Stand-in for the maker's Dorvodor.IQ.SimpleHtml.SimpleBrowser: a control that draws the HTML it
// is given as plain text blocks (headings, paragraphs, line breaks, list items, table rows with
// tab-separated cells; inline tags such as <b> are dropped), word-wrapped, and scrolls by
// dragging or with the mouse wheel.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Dorvodor.IQ.SimpleHtml
{
    public class SimpleBrowser : Control
    {
        private const int TextMargin = 8;

        private static readonly Regex TagRegex = new Regex(@"<(/?)([a-zA-Z0-9]+)[^>]*?(/?)>|<!--.*?-->", RegexOptions.Singleline);
        private static readonly Regex SpaceRegex = new Regex(@"\s+");

        private string html = string.Empty;
        private List<Block> blocks = new List<Block>();
        private int scrollY;
        private int contentHeight;
        private int lastMouseY = -1;

        public SimpleBrowser()
        {
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            this.BackColor = Color.White;
            this.ForeColor = Color.Black;
        }

        /// <summary>
        /// The HTML to show. Setting it re-parses the text and scrolls to the top.
        /// </summary>
        public string Html
        {
            get
            {
                return this.html;
            }
            set
            {
                this.html = value ?? string.Empty;
                this.blocks = Parse(this.html);
                this.scrollY = 0;
                this.Invalidate();
            }
        }

        /// <summary>
        /// The text of the blocks as drawn, one block per line.
        /// </summary>
        public string PlainText
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                foreach (Block block in this.blocks)
                {
                    sb.AppendLine(block.Text);
                }

                return sb.ToString();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(this.BackColor);
            int width = Math.Max(1, this.ClientSize.Width - (2 * TextMargin));
            int y = TextMargin - this.scrollY;

            using (SolidBrush brush = new SolidBrush(this.ForeColor))
            using (StringFormat format = new StringFormat())
            {
                // Table cells are tab-separated; a tab stop every quarter of the width.
                format.SetTabStops(0, new float[] { width / 4f });
                foreach (Block block in this.blocks)
                {
                    using (Font font = this.GetBlockFont(block))
                    {
                        string text = block.Text.Length == 0 ? " " : block.Text;
                        SizeF size = g.MeasureString(text, font, width, format);
                        if (block.Text.Length > 0)
                        {
                            g.DrawString(block.Text, font, brush, new RectangleF(TextMargin, y, width, size.Height + 1), format);
                        }

                        y += (int)Math.Ceiling(size.Height) + block.SpaceAfter;
                    }
                }
            }

            this.contentHeight = y + this.scrollY + TextMargin;
            base.OnPaint(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            this.lastMouseY = e.Y;
            this.Focus();
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && this.lastMouseY >= 0)
            {
                this.ScrollBy(this.lastMouseY - e.Y);
                this.lastMouseY = e.Y;
            }

            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            this.lastMouseY = -1;
            base.OnMouseUp(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            this.ScrollBy(-e.Delta / 2);
            base.OnMouseWheel(e);
        }

        private void ScrollBy(int delta)
        {
            int max = Math.Max(0, this.contentHeight - this.ClientSize.Height);
            int value = Math.Max(0, Math.Min(max, this.scrollY + delta));
            if (value != this.scrollY)
            {
                this.scrollY = value;
                this.Invalidate();
            }
        }

        private Font GetBlockFont(Block block)
        {
            float size = this.Font.Size;
            FontStyle style = FontStyle.Regular;
            if (block.Heading > 0)
            {
                // h1 is 1.6 times the base size, h6 about the base size.
                size = size * (1.7f - (block.Heading * 0.1f));
                style = FontStyle.Bold;
            }

            return new Font(this.Font.FontFamily, size, style);
        }

        /// <summary>
        /// Splits the HTML into blocks at block tags; inline tags are dropped and entities decoded.
        /// </summary>
        private static List<Block> Parse(string html)
        {
            List<Block> result = new List<Block>();
            StringBuilder text = new StringBuilder();
            Block current = new Block();
            int position = 0;
            bool inTable = false;
            bool skip = false;

            foreach (Match match in TagRegex.Matches(html))
            {
                if (!skip)
                {
                    text.Append(html, position, match.Index - position);
                }

                position = match.Index + match.Length;
                if (!match.Groups[2].Success || match.Groups[2].Value.Length == 0)
                {
                    continue;
                }

                bool closing = match.Groups[1].Value == "/";
                string tag = match.Groups[2].Value.ToLowerInvariant();
                switch (tag)
                {
                    case "head":
                    case "script":
                    case "style":
                    case "title":
                        skip = !closing;
                        break;
                    case "br":
                        text.Append('\n');
                        break;
                    case "td":
                    case "th":
                        if (!closing && inTable && text.Length > 0)
                        {
                            text.Append('\t');
                        }

                        break;
                    case "table":
                        inTable = !closing;
                        Flush(result, text, ref current);
                        break;
                    case "h1":
                    case "h2":
                    case "h3":
                    case "h4":
                    case "h5":
                    case "h6":
                        Flush(result, text, ref current);
                        current.Heading = closing ? 0 : tag[1] - '0';
                        break;
                    case "p":
                    case "div":
                    case "tr":
                    case "ul":
                    case "ol":
                    case "hr":
                        Flush(result, text, ref current);
                        break;
                    case "li":
                        Flush(result, text, ref current);
                        if (!closing)
                        {
                            text.Append("\u2022 ");
                        }

                        break;
                }
            }

            if (!skip)
            {
                text.Append(html, position, html.Length - position);
            }

            Flush(result, text, ref current);
            return result;
        }

        private static void Flush(List<Block> result, StringBuilder text, ref Block current)
        {
            // Whitespace collapses as in HTML; <br> gives hard line breaks.
            string[] lines = text.ToString().Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                lines[i] = WebUtility.HtmlDecode(SpaceRegex.Replace(lines[i].Replace('\t', '\u0001'), " ").Trim()).Replace('\u0001', '\t').Replace("\t ", "\t");
            }

            string value = string.Join("\n", lines).Trim('\n', ' ');
            text.Length = 0;
            if (value.Length > 0)
            {
                current.Text = value;
                current.SpaceAfter = current.Heading > 0 ? 10 : 8;
                result.Add(current);
            }

            Block next = new Block();
            next.Heading = current.Heading;
            current = next;
        }

        private class Block
        {
            public string Text = string.Empty;
            public int Heading;
            public int SpaceAfter;
        }
    }
}
