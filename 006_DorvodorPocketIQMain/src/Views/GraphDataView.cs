/*
 * Shows a scrolling list of datapoints beside a line graph of the ones chosen for graphing, giving
 * each graphed datapoint its own plot, hidden Y axis and colour. Row buttons only raise
 * AddDatapointToGraph or RemoveDatapointFromGraph. The graph itself changes through AddPlot,
 * RemovePlot and SetGraphedDatapoints, and UpdateDatapoint appends fresh readings. Position i in
 * listGraphedDatapoints, in Plots and in AxesY all refer to the same datapoint, and that
 * datapoint's row is moved to list slot i; other rows return to the slot recorded by
 * SetDisplayedDatapoints. While the view is active, a timer repeats each plot's last value so the
 * lines keep extending across a fixed time window.
 */
namespace Dorvodor.PocketIQ.Main.Views
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Forms;
    using Dorvodor.PocketIQ.Common;
    using Dorvodor.PocketIQ.Controls;
    using Dorvodor.IQ.Xvds;
    using Dorvodor.PocketIQ.Infrastructure.Views;
    using Dorvodor.IQ.Graph;
    using OpenNETCF.IoC;
    using Dorvodor.IQ.Common;
    using Dorvodor.IQ.TouchControls;

    public class GraphDataView : PocketView, IGraphDataView
    {

        #region Constants...

        /// <summary>
        /// Width of the visible X window in milliseconds, because X values are
        /// Environment.TickCount readings; the axis shows the last 15 seconds.
        /// </summary>
        private const int GraphTimeRange = 15000;
        private const int PlotLineWidth = 2;

        #endregion


        #region Fields...

        /// <summary>
        /// Graphed datapoints in plot order; index i here is also the index of the datapoint's Plot
        /// and Y axis, and the list slot its row is moved to.
        /// </summary>
        private List<Datapoint> listGraphedDatapoints;
        /// <summary>
        /// Palette tried in order by GetNextPlotColor; once all eight are in use, further plots are
        /// drawn black.
        /// </summary>
        private List<Color> listGraphColors;

        /// <summary>
        /// Row position of each datapoint as passed to SetDisplayedDatapoints, used to put a row
        /// back when its datapoint stops being graphed.
        /// </summary>
        private Dictionary<Datapoint, int> originalDatapointIndices;

        #endregion


        #region Controls...

        private global::System.ComponentModel.IContainer components;

        private PocketHeader pocketHeader1;
        private PocketButton pocketButtonSave;
        private LineGraph pocketLineGraph1;
        private PocketDatapointList pocketDatapointList1;
        private System.Windows.Forms.Timer timerUpdateGraph;
        private Panel panel1;
        private PocketToolTip pocketToolTip;

        #endregion


        #region Dispose Method...

        /// <summary>
        /// The tooltip is created in the constructor rather than added to components, so it is
        /// disposed here separately.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.pocketToolTip.Dispose();
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        } 

        #endregion


        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GraphDataView));
            this.pocketHeader1 = new Dorvodor.PocketIQ.Controls.PocketHeader();
            this.pocketButtonSave = new Dorvodor.PocketIQ.Controls.PocketButton();
            this.pocketLineGraph1 = new Dorvodor.IQ.Graph.LineGraph();
            this.pocketDatapointList1 = new Dorvodor.PocketIQ.Controls.PocketDatapointList();
            this.timerUpdateGraph = new System.Windows.Forms.Timer();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pocketHeader1
            // 
            resources.ApplyResources(this.pocketHeader1, "pocketHeader1");
            this.pocketHeader1.Name = "pocketHeader1";
            // 
            // pocketButtonSave
            // 
            resources.ApplyResources(this.pocketButtonSave, "pocketButtonSave");
            this.pocketButtonSave.Name = "pocketButtonSave";
            this.pocketButtonSave.Click += new System.EventHandler(this.pocketButtonSave_Click);
            // 
            // pocketLineGraph1
            // 
            resources.ApplyResources(this.pocketLineGraph1, "pocketLineGraph1");
            this.pocketLineGraph1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            Axis axis1 = new Axis();
            axis1.MajorGrid.BetweenLabels = false;
            axis1.MajorTick.BetweenLabels = false;
            axis1.MinorGrid.BetweenLabels = false;
            axis1.MinorTick.BetweenLabels = false;
            axis1.TextLabels = null;
            axis1.Type = Dorvodor.IQ.Graph.AxisType.Time;
            Axis axis2 = new Axis();
            axis2.MajorGrid.BetweenLabels = false;
            axis2.MajorTick.BetweenLabels = false;
            axis2.MinorGrid.BetweenLabels = false;
            axis2.MinorTick.BetweenLabels = false;
            axis2.TextLabels = null;
            axis2.Type = Dorvodor.IQ.Graph.AxisType.Time;
            GraphArea graphArea1 = new GraphArea();
            graphArea1.AxesX.Add(axis1);
            graphArea1.AxesY.Add(axis2);
            graphArea1.Bounds = new System.Drawing.Rectangle(0, 0, 712, 398);
            graphArea1.Culture = new System.Globalization.CultureInfo("en-US");
            this.pocketLineGraph1.GraphAreas.Add(graphArea1);
            this.pocketLineGraph1.Name = "pocketLineGraph1";
            this.pocketLineGraph1.TabStop = false;
            // 
            // pocketDatapointList1
            // 
            resources.ApplyResources(this.pocketDatapointList1, "pocketDatapointList1");
            this.pocketDatapointList1.Name = "pocketDatapointList1";
            this.pocketDatapointList1.ButtonClicked += new Dorvodor.PocketIQ.Controls.PocketListItemEventHandler(this.pocketDatapointList1_ButtonClicked);
            this.pocketDatapointList1.VerticalScrollEnded += new System.EventHandler(this.pocketDatapointList1_VerticalScrollEnded);
            this.pocketDatapointList1.VerticalScrollStarted += new System.EventHandler(this.pocketDatapointList1_VerticalScrollStarted);
            // 
            // timerUpdateGraph
            // 
            this.timerUpdateGraph.Interval = 200;
            this.timerUpdateGraph.Tick += new System.EventHandler(this.timerUpdateGraph_Tick);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pocketDatapointList1);
            this.panel1.Controls.Add(this.pocketLineGraph1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // GraphDataView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.pocketButtonSave);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pocketHeader1);
            this.Name = "GraphDataView";
            resources.ApplyResources(this, "$this");
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        } 
        #endregion


        #region Constructors...

        public GraphDataView()
        {
            // Controls must exist before the fields below use them; the update timer stays off
            // until OnActivated.
            this.InitializeComponent();
            this.listGraphedDatapoints = new List<Datapoint>();
            this.listGraphColors = new List<Color>() { Color.Red,
                                                       Color.Green,
                                                       Color.Blue,
                                                       Color.DarkOrange,
                                                       Color.Purple,
                                                       Color.Brown,
                                                       Color.Gold,
                                                       Color.DarkBlue };

            this.originalDatapointIndices = new Dictionary<Datapoint, int>();
            this.pocketToolTip = new PocketToolTip();
        } 

        #endregion


        #region Events...

        /// <summary>
        /// Raised by a row's Show button; neither the graph nor the row changes here, since AddPlot
        /// is what adds the plot and updates the row.
        /// </summary>
        public event EventHandler<GenericEventArgs<Datapoint>> AddDatapointToGraph;

        public event EventHandler<GenericEventArgs<Datapoint>> RemoveDatapointFromGraph;

        public event EventHandler DisplayedDatapointsChanged;

        /// <summary>
        /// Raised when scrolling starts and before the rows are rebuilt; DisplayedDatapointsChanged
        /// follows once the visible rows settle.
        /// </summary>
        public event EventHandler DisplayedDatapointsChanging;

        public event EventHandler SaveGraph; 

        #endregion


        #region Overriden Methods...

        public override void OnActivated()
        {
            base.OnActivated();
            // Starts the 200 ms ticks that extend every plot; no points are added while the view
            // is inactive, so the first tick afterwards bridges the gap with a flat line at the
            // last value.
            this.timerUpdateGraph.Enabled = true;
        }

        public override void OnDeactivated()
        {
            base.OnDeactivated();
            this.timerUpdateGraph.Enabled = false;
        } 

        #endregion


        #region Private Methods...

        /// <summary>
        /// A datapoint with both a min and a max set for its module's unit system gets a fixed axis
        /// fed with 0–1 normalized values; if either is empty, the axis auto-scales raw values.
        /// Unit types other than Metric and English leave the axis setting unchanged.
        /// </summary>
        private void ConfigurePlotAxes(int plotIndex, Datapoint datapoint)
        {
            switch (datapoint.Module.UnitType)
            {
                case UnitType.Metric:
                    if (String.IsNullOrEmpty(datapoint.MetricValueMinimum) || String.IsNullOrEmpty(datapoint.MetricValueMaximum))
                    {
                        this.pocketLineGraph1.GraphAreas[0].AxesY[plotIndex].AutoScale = true;
                    }
                    else
                    {
                        this.pocketLineGraph1.GraphAreas[0].AxesY[plotIndex].AutoScale = false;
                    }
                    break;
                case UnitType.English:
                    if (String.IsNullOrEmpty(datapoint.EnglishValueMinimum) || String.IsNullOrEmpty(datapoint.EnglishValueMaximum))
                    {
                        this.pocketLineGraph1.GraphAreas[0].AxesY[plotIndex].AutoScale = true;
                    }
                    else
                    {
                        this.pocketLineGraph1.GraphAreas[0].AxesY[plotIndex].AutoScale = false;
                    }
                    break;
            }
        }

        private void InitializeGraph()
        {
            // Clear graphed Datapoints.
            var previouslyGraphedDatapoints = new List<Datapoint>(this.listGraphedDatapoints);
            // Cleared before the rows are updated, so UpdateListItem treats none of them as
            // graphed instead of looking up plots that no longer exist.
            this.listGraphedDatapoints.Clear();

            GraphArea ga = this.pocketLineGraph1.GraphAreas[0];

            // Remove all plots.
            ga.Plots.Clear();

            // Remove all axes.
            ga.AxesY.Clear();

            // Reset X-Axis.
            Axis ax = ga.AxesX[0];
            // AutoScroll with a window ending at the current tick keeps the range at [now − 15000,
            // now]; for example, tick 100000 gives 85000 to 100000.
            ax.AutoScroll = true;
            ax.Maximum = Environment.TickCount;
            ax.Minimum = ax.Maximum - GraphTimeRange;
            ax.Visible = false;

            // Return rows of readings no longer graphed to their Show state and original slot.
            this.UpdateListItems(previouslyGraphedDatapoints);
        }

        /// <summary>
        /// Returns the first palette colour that no plot uses yet, comparing ARGB values; after the
        /// Green plot is removed from Red, Green, Blue, the next plot gets Green again. If all
        /// eight are taken, it returns Black.
        /// </summary>
        private Color GetNextPlotColor()
        {
            Boolean isPlotColor = false;
            foreach (Color color in this.listGraphColors)
            {
                isPlotColor = false;
                foreach (Plot plot in this.pocketLineGraph1.GraphAreas[0].Plots)
                {
                    if (plot.Color.ToArgb() == color.ToArgb())
                    {
                        isPlotColor = true;
                        break;
                    }
                }

                if (!isPlotColor)
                {
                    return color;
                }
            }
            return Color.Black;
        }

        /// <summary>
        /// Maps the current reading onto 0–1 using the min and max for the module's unit system:
        /// with min 0 and max 200, a reading of 50 gives 50/200 = 0.25. An unparsable reading
        /// counts as min and gives 0, and a max not greater than min or any other unit type also
        /// gives 0. Values outside the range are not clamped, so 250 gives 1.25.
        /// </summary>
        private static double GetNormalizedValue(Datapoint datapoint)
        {
            double min = 0;
            double max = 0;
            double value = 0;
            double normalized = 0;

            switch (datapoint.Module.UnitType)
            {
                case UnitType.Metric:
                    ParseHelper.TryParse(datapoint.MetricValueMinimum, out min);
                    ParseHelper.TryParse(datapoint.MetricValueMaximum, out max);

                    if (!ParseHelper.TryParse(datapoint.MetricValue, out value))
                    {
                        value = min;
                    }

                    break;
                case UnitType.English:
                    ParseHelper.TryParse(datapoint.EnglishValueMinimum, out min);
                    ParseHelper.TryParse(datapoint.EnglishValueMaximum, out max);

                    if (!ParseHelper.TryParse(datapoint.EnglishValue, out value))
                    {
                        value = min;
                    }

                    break;
            }

            if (max > min)
            {
                double range = max - min;
                if (range != 0)
                {
                    double diff = value - min;
                    normalized = diff / range;
                }
            }

            return normalized;
        }

        private void OnAddDatapointToGraph(GenericEventArgs<Datapoint> e)
        {
            if (this.AddDatapointToGraph != null)
            {
                this.AddDatapointToGraph(this, e);
            }
        }

        private void OnDisplayedDatapointsChanged(EventArgs e)
        {
            if (this.DisplayedDatapointsChanged != null)
            {
                this.DisplayedDatapointsChanged(this, e);
            }
        }

        private void OnDisplayedDatapointsChanging(EventArgs e)
        {
            if (this.DisplayedDatapointsChanging != null)
            {
                this.DisplayedDatapointsChanging(this, e);
            }
        }

        private void OnRemoveDatapointFromGraph(GenericEventArgs<Datapoint> e)
        {
            if (this.RemoveDatapointFromGraph != null)
            {
                this.RemoveDatapointFromGraph(this, e);
            }
        }

        /// <summary>
        /// Brings one row in line with listGraphedDatapoints. A graphed row takes its plot colour,
        /// reads Hide and moves to its plot index; an ungraphed row reads Show and goes back to its
        /// recorded slot. A datapoint with no row is ignored.
        /// </summary>
        private void UpdateListItem(Datapoint datapoint)
        {
            var item = this.pocketDatapointList1.Items.FirstOrDefault((i) => i.Tag as Datapoint == datapoint);
            if (item != null)
            {
                int graphedDatapointIndex = this.listGraphedDatapoints.IndexOf(datapoint);
                if (graphedDatapointIndex != -1)
                {
                    item.ButtonColor = this.pocketLineGraph1.GraphAreas[0].Plots[graphedDatapointIndex].Color;
                    item.ButtonText = Strings.Hide;

                    // For example, a row at slot 5 that becomes the second plot is removed and
                    // reinserted at 1, which pushes rows 1–4 down by one.
                    if (item.Index != graphedDatapointIndex)
                    {
                        int originalItemIndex = item.Index;
                        int originalSelectedIndex = this.pocketDatapointList1.SelectedIndex;

                        this.pocketDatapointList1.BeginUpdate();
                        this.pocketDatapointList1.Items.Remove(item);
                        this.pocketDatapointList1.Items.Insert(graphedDatapointIndex, item);

                        // Selection and scroll are restored by slot rather than by row: if the
                        // moved row was selected, the selection stays on its former slot;
                        // otherwise that slot is scrolled into view.
                        if (originalItemIndex == originalSelectedIndex)
                        {
                            this.pocketDatapointList1.SelectedIndex = originalItemIndex;
                        }
                        else
                        {
                            this.pocketDatapointList1.EnsureVisible(originalItemIndex);
                        }
                        this.pocketDatapointList1.EndUpdate();
                    }
                }
                else
                {
                    item.ButtonColor = PocketIq2Style.Highlight;
                    item.ButtonText = Strings.Show;

                    int originalItemIndex = item.Index;
                    int originalSelectedIndex = this.pocketDatapointList1.SelectedIndex;

                    this.pocketDatapointList1.BeginUpdate();
                    this.pocketDatapointList1.Items.Remove(item);
                    // Rows are added only by SetDisplayedDatapoints, which records this index for
                    // each of them.
                    int listIndex = this.originalDatapointIndices[datapoint];
                    this.pocketDatapointList1.Items.Insert(listIndex, item);

                    if (originalItemIndex == originalSelectedIndex)
                    {
                        this.pocketDatapointList1.SelectedIndex = originalItemIndex;
                    }
                    else
                    {
                        this.pocketDatapointList1.EnsureVisible(originalItemIndex);
                    }
                    this.pocketDatapointList1.EndUpdate();
                }
            }
        }

        private void UpdateListItems(IEnumerable<Datapoint> datapoints)
        {
            foreach (Datapoint datapoint in datapoints)
            {
                this.UpdateListItem(datapoint);
            }
        }

        /// <summary>
        /// Gives a new plot its first point at the current tick, using the raw value when the axis
        /// auto-scales and the normalized value otherwise. The timer only extends plots that
        /// already have a point, so without this the plot would stay empty until UpdateDatapoint.
        /// </summary>
        private void PrimePlotValues(Plot plot, Datapoint datapoint)
        {
            double now = Environment.TickCount;
            double value = 0;
            if (this.pocketLineGraph1.GraphAreas[0].AxesY[plot.AxisYIndex].AutoScale)
            {
                ParseHelper.TryParse(datapoint.Value, out value);
            }
            else
            {
                value = GetNormalizedValue(datapoint);
            }

            var point = new PlotPoint(now, value);
            plot.PlotPoints.Add(point);
        }

        #endregion


        #region Event Handlers...

        private void pocketButtonSave_Click(object sender, EventArgs e)
        {
            if (this.SaveGraph != null)
            {
                this.SaveGraph(this, EventArgs.Empty);
            }
        }

        private void pocketDatapointList1_ButtonClicked(object sender, PocketListItemEventArgs e)
        {
            var item = this.pocketDatapointList1.Items[e.Index];
            var datapoint = item.Tag as Datapoint;
            // The button text carries the row's state: Show means not graphed, and any other text
            // means graphed.
            if (item.ButtonText == Strings.Show)
            {
                this.OnAddDatapointToGraph(new GenericEventArgs<Datapoint>(datapoint));
            }
            else
            {
                this.OnRemoveDatapointFromGraph(new GenericEventArgs<Datapoint>(datapoint));
            }
        }

        private void pocketDatapointList1_VerticalScrollEnded(object sender, EventArgs e)
        {
            this.OnDisplayedDatapointsChanged(EventArgs.Empty);
        }

        private void pocketDatapointList1_VerticalScrollStarted(object sender, EventArgs e)
        {
            this.OnDisplayedDatapointsChanging(EventArgs.Empty);
        }

        private void timerUpdateGraph_Tick(object sender, EventArgs e)
        {
            // Each tick copies every plot's last Y value to the current time, so a line stays flat
            // and keeps moving with the window between readings; for example, a last point of 0.4
            // at tick 5000 and a tick at 5200 adds (5200, 0.4). Nothing is redrawn when there are
            // no plots.
            double now = Environment.TickCount;
            var ga = this.pocketLineGraph1.GraphAreas[0];
            if (ga.Plots.Count > 0)
            {
                foreach (Plot plot in ga.Plots)
                {
                    if (plot.PlotPoints.Count > 0)
                    {
                        double previousValue = plot.PlotPoints[plot.PlotPoints.EndIndex].Y;
                        plot.PlotPoints.Add(new PlotPoint(now, previousValue));
                    }
                }
                ga.Update();
            }
        }

        #endregion
        

        #region IGraphDataView Interface...

        /// <summary>
        /// Gets an enumerable collection of <see cref="Datapoint"/> objects currently displayed in the list view.
        /// </summary>
        /// <value>>An enumerable collection of <see cref="Datapoint"/> objects.</value>
        public IEnumerable<Datapoint> DisplayedDatapoints
        {
            get
            {
                // Walks from the top visible row to the bottom one inclusive and stops at the
                // first row that IsVisible rejects. Because this is an iterator, the list is read
                // when the result is enumerated, not when the property is read.
                int startIndex = this.pocketDatapointList1.TopIndex;
                int endIndex = this.pocketDatapointList1.BottomIndex + 1;
                for (int index = startIndex; index < endIndex; index++)
                {
                    if (!this.pocketDatapointList1.IsVisible(index))
                    {
                        break;
                    }
                    var item = this.pocketDatapointList1.Items[index];
                    yield return item.Tag as Datapoint;
                }
            }
        }
        
        /// <summary>
        /// Gets an enumerable collection of <see cref="Datapoint"/> objects that are graphed.
        /// </summary>
        /// <value>An enumerable collection of <see cref="Datapoint"/> objects.</value>
        public IEnumerable<Datapoint> GraphedDatapoints
        {
            get
            {
                // Returns the live list rather than a copy, so the result reflects later AddPlot
                // and RemovePlot calls.
                return this.listGraphedDatapoints;
            }
        }

        /// <summary>
        /// Adds a plot to the graph.
        /// </summary>
        /// <param name="datapoint">The XVDS Datapoint being graphed.</param>
        public void AddPlot(Datapoint datapoint)
        {
            this.listGraphedDatapoints.Add(datapoint);
            // For a datapoint not already graphed, this is the last index, Count − 1, which the
            // new axis and plot below also receive.
            int plotIndex = this.listGraphedDatapoints.IndexOf(datapoint);

            // Configure and add plot.
            GraphArea ga = this.pocketLineGraph1.GraphAreas[0];
            // Only the first plot resets the X window to end at the current tick; later plots join
            // the running window.
            if (this.listGraphedDatapoints.Count == 1)
            {
                // Add first plot.
                ga.AxesX[0].Maximum = Environment.TickCount;
                ga.AxesX[0].Minimum = ga.AxesX[0].Maximum - GraphTimeRange;
            }

            // Create axis on y-axis for plot.
            var ay = new Axis();
            // Each plot gets its own hidden Y axis, so datapoints with unrelated ranges can share
            // the graph.
            ay.Visible = false;
            ga.AxesY.Add(ay);

            var plot = new Plot();
            plot.AxisYIndex = plotIndex;
            plot.Color = this.GetNextPlotColor();
            plot.LineWidth = PlotLineWidth;

            ga.Plots.Add(plot);

            // Order matters: ConfigurePlotAxes indexes AxesY[plotIndex], PrimePlotValues reads the
            // AutoScale flag it sets, and UpdateListItem reads this plot's colour, so the axis and
            // plot must be added first.
            this.ConfigurePlotAxes(plotIndex, datapoint);
            this.PrimePlotValues(plot, datapoint);

            this.UpdateListItem(datapoint);
        }

        /// <summary>
        /// Removes a plot from the graph.
        /// </summary>
        /// <param name="datapoint">The XVDS Datapoint being removed from graphing.</param>
        public void RemovePlot(Datapoint datapoint)
        {
            // A datapoint that is not graphed is ignored.
            if (this.listGraphedDatapoints.Contains(datapoint))
            {
                int plotIndex = this.listGraphedDatapoints.IndexOf(datapoint);
                this.listGraphedDatapoints.Remove(datapoint);

                GraphArea ga = this.pocketLineGraph1.GraphAreas[0];
                // Plot and axis share the index, so both are removed at the same position.
                ga.Plots.RemoveAt(plotIndex);

                ga.AxesY.RemoveAt(plotIndex);

                // Renumbers the later plots to match their shifted axes; removing index 1 of three
                // moves the former plot 2 to index 1 with AxisYIndex 1.
                for (int i = plotIndex; i < ga.Plots.Count; i++)
                {
                    ga.Plots[i].AxisYIndex = i;
                }

                // The removed row goes back to its recorded slot, then each remaining graphed row
                // moves to its new plot index.
                this.UpdateListItem(datapoint);
                this.UpdateListItems(this.listGraphedDatapoints);
            }
        }

        /// <summary>
        /// Sets the collection of <see cref="Datapoint"/> objects that are currently displayed.
        /// </summary>
        /// <param name="datapoints">The new collection of <see cref="Datapoint"/> objects.</param>
        public void SetDisplayedDatapoints(IEnumerable<Datapoint> datapoints)
        {
            // Changing and Changed bracket the rebuild, just as they bracket a scroll.
            this.OnDisplayedDatapointsChanging(EventArgs.Empty);
            this.pocketDatapointList1.BeginUpdate();
            this.pocketDatapointList1.Items.Clear();

            this.originalDatapointIndices.Clear();
            int currentIndex = 0;

            foreach (Datapoint datapoint in datapoints)
            {
                // Every row starts as Show with the highlight colour, whether or not its datapoint
                // is in listGraphedDatapoints.
                var item = new PocketDatapointListItem(datapoint.LongDescription);
                item.ButtonColor = Dorvodor.PocketIQ.Controls.PocketIq2Style.Highlight;
                item.ButtonText = Strings.Show;

                if(Dorvodor.PocketIQ.Common.DevicePlatform.Instance.IsPocketIq2)
                {
                    item.ButtonFont = PocketIq2Style.DefaultListItemSubFont;
                    item.ButtonWidth = 80;
                }
                
                item.ShowButton = true;
                item.Tag = datapoint;
                item.Value = datapoint.ValueWithUnit;
                this.pocketDatapointList1.Items.Add(item);
                // The recorded index is the datapoint's position in the input; passing the same
                // datapoint twice makes Dictionary.Add throw ArgumentException.
                this.originalDatapointIndices.Add(datapoint, currentIndex++);
            }

            this.pocketDatapointList1.EndUpdate();

            this.OnDisplayedDatapointsChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Sets the collection of <see cref="Datapoint"/> objects that are currently being graphed.
        /// </summary>
        /// <param name="datapoints">The new collection of <see cref="Datapoint"/> objects.</param>
        public void SetGraphedDatapoints(IEnumerable<Datapoint> datapoints)
        {
            // Clears the plots, axes and graphed rows first, then re-adds the datapoints in the
            // given order, so plot indexes and palette colours follow that order.
            this.InitializeGraph();

            foreach (Datapoint datapoint in datapoints)
            {
                this.AddPlot(datapoint);
            }
        }

        /// <summary>
        /// Hides the tool tip.
        /// </summary>
        public void HideToolTip()
        {
            this.pocketToolTip.Hide();
        }

        /// <summary>
        /// Shows the tool tip with the specified message and duration in milliseconds.
        /// </summary>
        public void ShowToolTip(String message, int duration)
        {
            // Styling is reapplied on every call before the tooltip is shown.
            this.pocketToolTip.BackColor = Color.DimGray;
            this.pocketToolTip.BorderColor = Color.DimGray;
            this.pocketToolTip.ForeColor = Color.White;
            this.pocketToolTip.Font = PocketIq2Style.SubHeadingFont;
            this.pocketToolTip.Show(message, duration);
        }

        /// <summary>
        /// Update the graph of this <see cref="Datapoint"/>.
        /// </summary>
        /// <param name="datapoint">The <see cref="Datapoint"/> to update.</param>
        public void UpdateDatapoint(Datapoint datapoint)
        {
            int plotIndex = this.listGraphedDatapoints.IndexOf(datapoint);
            if (plotIndex != -1)
            {
                double normalized = 0;
                GraphArea ga = this.pocketLineGraph1.GraphAreas[0];
                var plot = ga.Plots[plotIndex];
                // Uses the same scaling rule as PrimePlotValues: the raw value on an auto-scaled
                // axis and the 0–1 normalized value on a fixed one, stamped with the current tick.
                if (ga.AxesY[plot.AxisYIndex].AutoScale)
                {
                    ParseHelper.TryParse(datapoint.Value, out normalized);
                }
                else
                {
                    normalized = GetNormalizedValue(datapoint);
                }
                var point = new PlotPoint(Environment.TickCount, normalized);
                plot.PlotPoints.Add(point);
            }

            // The row's value text is refreshed even when the datapoint is not graphed.
            var item = this.pocketDatapointList1.Items.SingleOrDefault((i) => (i.Tag as Datapoint) == datapoint);
            if (item != null)
            {
                item.Value = datapoint.ValueWithUnit;
            }
        } 

        #endregion
    }
}
