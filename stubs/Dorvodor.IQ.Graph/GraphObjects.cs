// Stand-in for the maker's Dorvodor.IQ.Graph overlay objects: GraphObject, ImageObject, LineObject,
// their GraphLocation and CoordinateType.
using System;
using System.Drawing;
using Dorvodor.IQ.AlphaControls;

namespace Dorvodor.IQ.Graph
{
    public enum CoordinateType
    {
        /// <summary>X and Y are fractions (0..1) of the plot area, Y from the top.</summary>
        GraphPercentage,

        /// <summary>X is in units of the first X axis, Y a fraction of the height.</summary>
        XAxisPercentage
    }

    public class GraphLocation
    {
        public double X { get; set; }

        public double Y { get; set; }

        public double Width { get; set; }

        public double Height { get; set; }

        public CoordinateType CoordinateType { get; set; }
    }

    public abstract class GraphObject
    {
        private readonly GraphLocation location = new GraphLocation();

        public GraphLocation Location
        {
            get { return this.location; }
        }

        /// <summary>
        /// The Location as a pixel rectangle (Width/Height may be negative for lines).
        /// </summary>
        protected RectangleF GetPixelBounds(GraphArea area)
        {
            Point p1 = area.GeneralTransform(this.location.X, this.location.Y, this.location.CoordinateType);
            Point p2 = area.GeneralTransform(this.location.X + this.location.Width, this.location.Y + this.location.Height, this.location.CoordinateType);
            return new RectangleF(p1.X, p1.Y, p2.X - p1.X, p2.Y - p1.Y);
        }

        internal abstract void Draw(Graphics g, GraphArea area);
    }

    public class ImageObject : GraphObject, IDisposable
    {
        private AlphaImage image;

        public ImageObject(AlphaImage image)
        {
            this.image = image;
        }

        public AlphaImage Image
        {
            get { return this.image; }
        }

        /// <summary>
        /// Disposes the image as well.
        /// </summary>
        public void Dispose()
        {
            if (this.image != null)
            {
                this.image.Dispose();
                this.image = null;
            }
        }

        internal override void Draw(Graphics g, GraphArea area)
        {
            if (this.image == null || this.image.Bitmap == null)
            {
                return;
            }

            RectangleF r = this.GetPixelBounds(area);
            this.image.Draw(g, Rectangle.Round(r));
        }
    }

    public class LineObject : GraphObject
    {
        public LineObject(Color color, double x1, float y1, double x2, float y2)
        {
            this.Color = color;
            this.LineWidth = 1f;
            this.Location.X = x1;
            this.Location.Y = y1;
            this.Location.Width = x2 - x1;
            this.Location.Height = y2 - y1;
        }

        public Color Color { get; set; }

        public float LineWidth { get; set; }

        internal override void Draw(Graphics g, GraphArea area)
        {
            RectangleF r = this.GetPixelBounds(area);
            using (Pen pen = new Pen(this.Color, this.LineWidth))
            {
                g.DrawLine(pen, r.X, r.Y, r.Right, r.Bottom);
            }
        }
    }
}
