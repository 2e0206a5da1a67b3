// Stand-in for the maker's Dorvodor.IQ.Graph axis types: Axis, its grid/tick styles, AxisType.
using System;
using System.Globalization;

namespace Dorvodor.IQ.Graph
{
    public enum AxisType
    {
        Numeric,
        Time
    }

    public class AxisGridStyle
    {
        public AxisGridStyle(bool visible)
        {
            this.Visible = visible;
        }

        /// <summary>
        /// Lines between the labels instead of at them (kept; the stand-in draws them at the labels).
        /// </summary>
        public bool BetweenLabels { get; set; }

        public bool Visible { get; set; }
    }

    public class Axis
    {
        private readonly AxisGridStyle majorGrid = new AxisGridStyle(true);
        private readonly AxisGridStyle majorTick = new AxisGridStyle(true);
        private readonly AxisGridStyle minorGrid = new AxisGridStyle(false);
        private readonly AxisGridStyle minorTick = new AxisGridStyle(false);

        public Axis()
        {
            this.Minimum = 0;
            this.Maximum = 1;
            this.Visible = true;
        }

        public double Minimum { get; set; }

        public double Maximum { get; set; }

        /// <summary>
        /// Fit Minimum/Maximum to the data on GraphArea.Update.
        /// </summary>
        public bool AutoScale { get; set; }

        /// <summary>
        /// Keep the range and end it at the newest X on GraphArea.Update.
        /// </summary>
        public bool AutoScroll { get; set; }

        public bool Visible { get; set; }

        public AxisType Type { get; set; }

        /// <summary>
        /// Labels used instead of numbers (null = numbers).
        /// </summary>
        public string[] TextLabels { get; set; }

        public AxisGridStyle MajorGrid
        {
            get { return this.majorGrid; }
        }

        public AxisGridStyle MajorTick
        {
            get { return this.majorTick; }
        }

        public AxisGridStyle MinorGrid
        {
            get { return this.minorGrid; }
        }

        public AxisGridStyle MinorTick
        {
            get { return this.minorTick; }
        }

        /// <summary>
        /// Shifts Minimum and Maximum by the amount.
        /// </summary>
        public void Scroll(double amount)
        {
            this.Minimum += amount;
            this.Maximum += amount;
        }

        internal string FormatLabel(double value, int index, CultureInfo culture)
        {
            if (this.TextLabels != null && index < this.TextLabels.Length)
            {
                return this.TextLabels[index];
            }

            if (this.Type == AxisType.Time)
            {
                // Time values are milliseconds.
                return TimeSpan.FromMilliseconds(value).ToString(@"h\:mm\:ss", culture);
            }

            return value.ToString("G4", culture);
        }
    }
}
