// Stand-in for the maker's Dorvodor.IQ.Graph plot types: Plot (one line series), its ring-buffered
// PlotPointCollection, PlotPoint and StepType.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Dorvodor.IQ.Graph
{
    public enum StepType
    {
        /// <summary>Straight lines between points.</summary>
        None,

        /// <summary>Hold each value until the next point, then step.</summary>
        Post
    }

    public struct PlotPoint
    {
        private readonly double x;
        private readonly double y;

        public PlotPoint(double x, double y)
        {
            this.x = x;
            this.y = y;
        }

        public double X
        {
            get { return this.x; }
        }

        public double Y
        {
            get { return this.y; }
        }
    }

    /// <summary>
    /// Ring buffer of points: once Capacity is reached, Add overwrites the oldest point. Index 0
    /// is the oldest, EndIndex the newest.
    /// </summary>
    public class PlotPointCollection
    {
        private PlotPoint[] buffer;
        private int start;
        private int count;

        public PlotPointCollection(int capacity)
        {
            this.buffer = new PlotPoint[Math.Max(1, capacity)];
        }

        public int Count
        {
            get { return this.count; }
        }

        public int Capacity
        {
            get
            {
                return this.buffer.Length;
            }
            set
            {
                // Keeps the newest points that fit.
                PlotPoint[] newBuffer = new PlotPoint[Math.Max(1, value)];
                int keep = Math.Min(this.count, newBuffer.Length);
                for (int i = 0; i < keep; i++)
                {
                    newBuffer[i] = this[this.count - keep + i];
                }

                this.buffer = newBuffer;
                this.start = 0;
                this.count = keep;
            }
        }

        /// <summary>
        /// Index of the newest point (-1 when empty).
        /// </summary>
        public int EndIndex
        {
            get { return this.count - 1; }
        }

        public PlotPoint this[int index]
        {
            get
            {
                if (index < 0 || index >= this.count)
                {
                    throw new ArgumentOutOfRangeException("index");
                }

                return this.buffer[(this.start + index) % this.buffer.Length];
            }
        }

        public void Add(PlotPoint point)
        {
            if (this.count < this.buffer.Length)
            {
                this.buffer[(this.start + this.count) % this.buffer.Length] = point;
                this.count++;
            }
            else
            {
                this.buffer[this.start] = point;
                this.start = (this.start + 1) % this.buffer.Length;
            }
        }

        public void Clear()
        {
            this.start = 0;
            this.count = 0;
        }
    }

    public class Plot
    {
        private const int DefaultBufferSize = 1000;

        private readonly PlotPointCollection plotPoints = new PlotPointCollection(DefaultBufferSize);

        public Plot()
        {
            this.Color = Color.Black;
            this.LineWidth = 1f;
        }

        public PlotPointCollection PlotPoints
        {
            get { return this.plotPoints; }
        }

        public Color Color { get; set; }

        public float LineWidth { get; set; }

        /// <summary>
        /// Index into GraphArea.AxesY of the axis that scales this plot.
        /// </summary>
        public int AxisYIndex { get; set; }

        public int BufferSize
        {
            get { return this.plotPoints.Capacity; }
            set { this.plotPoints.Capacity = value; }
        }

        public StepType StepType { get; set; }

        internal void Draw(Graphics g, GraphArea area, Axis axisY)
        {
            int n = this.plotPoints.Count;
            if (n == 0)
            {
                return;
            }

            List<PointF> points = new List<PointF>(n * 2);
            for (int i = 0; i < n; i++)
            {
                PlotPoint p = this.plotPoints[i];
                PointF pixel = new PointF((float)area.XToPixel(p.X), (float)area.YToPixel(axisY, p.Y));
                if (this.StepType == StepType.Post && points.Count > 0)
                {
                    points.Add(new PointF(pixel.X, points[points.Count - 1].Y));
                }

                points.Add(pixel);
            }

            using (Pen pen = new Pen(this.Color, this.LineWidth))
            {
                if (points.Count == 1)
                {
                    g.DrawRectangle(pen, points[0].X, points[0].Y, 1, 1);
                }
                else
                {
                    g.DrawLines(pen, points.ToArray());
                }
            }
        }
    }
}
