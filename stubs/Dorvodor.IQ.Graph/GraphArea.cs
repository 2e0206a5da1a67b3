// Stand-in for the maker's Dorvodor.IQ.Graph.GraphArea: one plot area with X/Y axes, plots and
// overlay objects; scales data to pixels and back.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Globalization;

namespace Dorvodor.IQ.Graph
{
    public class GraphArea
    {
        private const int LabelWidth = 60;
        private const int LabelHeight = 24;

        private readonly Collection<Axis> axesX = new Collection<Axis>();
        private readonly Collection<Axis> axesY = new Collection<Axis>();
        private readonly Collection<Plot> plots = new Collection<Plot>();
        private readonly Collection<GraphObject> graphObjects = new Collection<GraphObject>();

        public GraphArea()
        {
            this.Culture = CultureInfo.CurrentCulture;
        }

        public Collection<Axis> AxesX
        {
            get { return this.axesX; }
        }

        public Collection<Axis> AxesY
        {
            get { return this.axesY; }
        }

        public Collection<Plot> Plots
        {
            get { return this.plots; }
        }

        public Collection<GraphObject> GraphObjects
        {
            get { return this.graphObjects; }
        }

        public Rectangle Bounds { get; set; }

        public CultureInfo Culture { get; set; }

        /// <summary>
        /// The inner rectangle the data is drawn in: Bounds less room for visible axis labels.
        /// </summary>
        public Rectangle PlotBounds
        {
            get
            {
                Rectangle r = this.Bounds;
                int left = HasVisible(this.axesY) ? LabelWidth : 1;
                int bottom = HasVisible(this.axesX) ? LabelHeight : 1;
                return new Rectangle(r.X + left, r.Y + 1, Math.Max(1, r.Width - left - 1), Math.Max(1, r.Height - bottom - 1));
            }
        }

        internal LineGraph Owner { get; set; }

        /// <summary>
        /// Applies AutoScale (Y axes fit their plots) and AutoScroll (X axes end at the newest
        /// point), then repaints.
        /// </summary>
        public void Update()
        {
            for (int i = 0; i < this.axesY.Count; i++)
            {
                Axis axis = this.axesY[i];
                if (!axis.AutoScale)
                {
                    continue;
                }

                double min = double.MaxValue;
                double max = double.MinValue;
                foreach (Plot plot in this.plots)
                {
                    if (plot.AxisYIndex != i)
                    {
                        continue;
                    }

                    for (int p = 0; p < plot.PlotPoints.Count; p++)
                    {
                        double y = plot.PlotPoints[p].Y;
                        min = Math.Min(min, y);
                        max = Math.Max(max, y);
                    }
                }

                if (min <= max)
                {
                    if (min == max)
                    {
                        // A flat line sits in the middle of the area.
                        min -= 1;
                        max += 1;
                    }

                    axis.Minimum = min;
                    axis.Maximum = max;
                }
            }

            foreach (Axis axis in this.axesX)
            {
                if (axis.AutoScroll && this.HasPoints())
                {
                    double range = axis.Maximum - axis.Minimum;
                    axis.Maximum = this.GetMaximumXValue(axis);
                    axis.Minimum = axis.Maximum - range;
                }
                else if (axis.AutoScale && this.HasPoints())
                {
                    axis.Minimum = this.GetMinimumXValue(axis);
                    axis.Maximum = this.GetMaximumXValue(axis);
                }
            }

            if (this.Owner != null)
            {
                this.Owner.Invalidate();
            }
        }

        /// <summary>
        /// Smallest X of all plots (every plot runs on the X axis given).
        /// </summary>
        public double GetMinimumXValue(Axis axisX)
        {
            double min = double.MaxValue;
            foreach (Plot plot in this.plots)
            {
                for (int p = 0; p < plot.PlotPoints.Count; p++)
                {
                    min = Math.Min(min, plot.PlotPoints[p].X);
                }
            }

            return min == double.MaxValue ? axisX.Minimum : min;
        }

        public double GetMaximumXValue(Axis axisX)
        {
            double max = double.MinValue;
            foreach (Plot plot in this.plots)
            {
                for (int p = 0; p < plot.PlotPoints.Count; p++)
                {
                    max = Math.Max(max, plot.PlotPoints[p].X);
                }
            }

            return max == double.MinValue ? axisX.Maximum : max;
        }

        /// <summary>
        /// Graph coordinates to a pixel. GraphPercentage: x and y are fractions of PlotBounds
        /// (y from the top). XAxisPercentage: x is in units of the first X axis, y a fraction.
        /// </summary>
        public Point GeneralTransform(double x, double y, CoordinateType type)
        {
            Rectangle pb = this.PlotBounds;
            double px = type == CoordinateType.XAxisPercentage ? this.XToPixel(x) : pb.Left + (x * pb.Width);
            double py = pb.Top + (y * pb.Height);
            return new Point((int)Math.Round(px), (int)Math.Round(py));
        }

        /// <summary>
        /// A pixel to data units of the first X and Y axes.
        /// </summary>
        public void ReverseTransform(Point p, out double x, out double y)
        {
            Rectangle pb = this.PlotBounds;
            x = 0;
            y = 0;
            if (this.axesX.Count > 0)
            {
                Axis ax = this.axesX[0];
                x = ax.Minimum + ((p.X - pb.Left) * (ax.Maximum - ax.Minimum) / pb.Width);
            }

            if (this.axesY.Count > 0)
            {
                Axis ay = this.axesY[0];
                y = ay.Minimum + ((pb.Bottom - p.Y) * (ay.Maximum - ay.Minimum) / pb.Height);
            }
        }

        internal double XToPixel(double x)
        {
            Rectangle pb = this.PlotBounds;
            if (this.axesX.Count == 0)
            {
                return pb.Left;
            }

            Axis ax = this.axesX[0];
            double range = ax.Maximum - ax.Minimum;
            return range == 0 ? pb.Left : pb.Left + ((x - ax.Minimum) * pb.Width / range);
        }

        internal double YToPixel(Axis axis, double y)
        {
            Rectangle pb = this.PlotBounds;
            double range = axis.Maximum - axis.Minimum;
            return range == 0 ? pb.Bottom : pb.Bottom - ((y - axis.Minimum) * pb.Height / range);
        }

        internal void Draw(Graphics g)
        {
            Rectangle pb = this.PlotBounds;
            this.DrawAxes(g, pb);

            System.Drawing.Region oldClip = g.Clip;
            g.SetClip(pb);
            if (this.axesX.Count > 0)
            {
                foreach (Plot plot in this.plots)
                {
                    if (plot.AxisYIndex >= 0 && plot.AxisYIndex < this.axesY.Count)
                    {
                        plot.Draw(g, this, this.axesY[plot.AxisYIndex]);
                    }
                }
            }

            foreach (GraphObject graphObject in this.graphObjects)
            {
                graphObject.Draw(g, this);
            }

            g.Clip = oldClip;
        }

        private void DrawAxes(Graphics g, Rectangle pb)
        {
            using (Font font = new Font(FontFamily.GenericSansSerif, 9f))
            using (Pen gridPen = new Pen(Color.LightGray))
            {
                if (this.axesX.Count > 0 && this.axesX[0].Visible)
                {
                    Axis ax = this.axesX[0];
                    for (int i = 0; i <= 4; i++)
                    {
                        int x = pb.Left + (i * pb.Width / 4);
                        if (ax.MajorGrid.Visible)
                        {
                            g.DrawLine(gridPen, x, pb.Top, x, pb.Bottom);
                        }

                        string label = ax.FormatLabel(ax.Minimum + (i * (ax.Maximum - ax.Minimum) / 4), i, this.Culture);
                        g.DrawString(label, font, Brushes.Black, x - 20, pb.Bottom + 2);
                    }
                }

                if (this.axesY.Count > 0 && this.axesY[0].Visible)
                {
                    Axis ay = this.axesY[0];
                    for (int i = 0; i <= 4; i++)
                    {
                        int y = pb.Bottom - (i * pb.Height / 4);
                        if (ay.MajorGrid.Visible)
                        {
                            g.DrawLine(gridPen, pb.Left, y, pb.Right, y);
                        }

                        string label = ay.FormatLabel(ay.Minimum + (i * (ay.Maximum - ay.Minimum) / 4), i, this.Culture);
                        g.DrawString(label, font, Brushes.Black, this.Bounds.Left + 2, y - 8);
                    }
                }
            }
        }

        private bool HasPoints()
        {
            foreach (Plot plot in this.plots)
            {
                if (plot.PlotPoints.Count > 0)
                {
                    return true;
                }
            }

            return false;
        }

        private static bool HasVisible(Collection<Axis> axes)
        {
            return axes.Count > 0 && axes[0].Visible;
        }
    }
}
