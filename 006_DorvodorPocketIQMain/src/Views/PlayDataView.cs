/*
 * Replays recorded snapshot data on a line graph whose visible X window is a fixed 15,000
 * timestamp units wide. A playback bar, a play timer and fault-list jumps all move that window,
 * and the cursor at the graph's horizontal center chooses the values shown in the datapoint list.
 * Callers fill the view by calling InitializeGraph, then SetDisplayedDatapoints,
 * SetGraphedDatapoints, and then the bookmark and fault setters. The show and hide buttons only
 * raise events; the graph changes only when AddPlot or RemovePlot is called. The order of
 * listGraphedDatapoints ties together each plot's index, its color, its Y axis (index + 1) and the
 * item's position at the top of the list.
 */
using Dorvodor.IQ.AlphaControls;
using Dorvodor.IQ.Common;
using Dorvodor.IQ.Graph;
using Dorvodor.IQ.Snapshot;
using Dorvodor.PocketIQ.Common;
using Dorvodor.PocketIQ.Controls;
using Dorvodor.PocketIQ.Main.Properties;
using OpenNETCF.IoC.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Dorvodor.PocketIQ.Main.Views
{
    public class PlayDataView : PocketView, IPlayDataView
    {
        /// <summary>
        /// Datapoints currently plotted, in plot order. Entry i is drawn by Plots[i] against
        /// AxesY[i + 1], takes listGraphColors[i], and its list item sits at position i.
        /// </summary>
        private List<SnapshotParameterDetail> listGraphedDatapoints = new List<SnapshotParameterDetail>();
        private List<Color> listGraphColors = new List<Color>() { Color.Red, Color.Green, Color.Blue, Color.DarkOrange, Color.Purple, Color.Brown, Color.Gold, Color.DarkBlue };
        /// <summary>
        /// Position each datapoint had when SetDisplayedDatapoints built the list, so a hidden item
        /// can return to the same place.
        /// </summary>
        private Dictionary<SnapshotParameterDetail, int> originalDatapointIndices = new Dictionary<SnapshotParameterDetail, int>();
        private Bitmap imagePause;
        private Bitmap imagePlay;
        /// <summary>
        /// Width of the visible X window: 5 * 1000 * 3 = 15000 units, which is 15 seconds when
        /// timestamps are milliseconds. Half of it (7500) lies on each side of the playback
        /// position.
        /// </summary>
        private const int GraphTimeRange = 5 * 1000 * 3;
        /// <summary>
        /// Fixed marker in graph-percentage coordinates. Its center is at X = 0.475 + 0.05 / 2 =
        /// 0.5, which is where the playback position sits inside the window.
        /// </summary>
        private ImageObject cursor;
        private string vehicleId;
        public event EventHandler<OpenNETCF.IoC.GenericEventArgs<SnapshotParameterDetail>> AddDatapointToGraph;
        public event EventHandler<OpenNETCF.IoC.GenericEventArgs<SnapshotParameterDetail>> RemoveDatapointFromGraph;
        public event EventHandler<OpenNETCF.IoC.GenericEventArgs<SnapshotFault>> ShowFaultDetails;
        public PlayDataView()
        {
            InitializeComponent();
            pocketPlaybackBar1.Font = PocketIq2Style.DefaultFont;
            // Sized as a fraction of the graph, so the cursor keeps its place when the graph is
            // resized.
            AlphaImage image = AlphaImage.CreateFromResource("Dorvodor.PocketIQ.Main.Resources.graph cursor.png");
            this.cursor = new ImageObject(image);
            this.cursor.Location.CoordinateType = CoordinateType.GraphPercentage;
            this.cursor.Location.Height = 0.1;
            this.cursor.Location.Width = 0.05;
            this.cursor.Location.X = 0.475;
            this.cursor.Location.Y = 0.9;
            imagePause = Properties.Resources.pause;
            imagePlay = Properties.Resources.play;
            // The view opens with the datapoint list showing and the fault list hidden.
            ShowDatapointList();
        }
        public override void OnActivated()
        {
            base.OnActivated();
            // A recording the presenter rejects sends the user back before the graph is set up.
            if (this.Workspace.ActiveSmartPart == this)
            {
                UpdateView();
            }
        }
        public override void OnDeactivated()
        {
            base.OnDeactivated();
            // Stops playback so the timer does not keep scrolling the graph while the view is not
            // showing.
            timerPlay.Enabled = false;
        }
        /// <summary>
        /// Recursively search for a step index using a binary search technique.
        /// </summary>
        /// <param name="parameters">List of parameters to search through.</param>
        /// <param name="startIndex">Starting index of the list to search through.</param>
        /// <param name="endIndex">Ending index of the list to search through.</param>
        /// <param name="x">Timestamp to find.</param>
        private int FindForwardStepIndex(List<SnapshotParameter> parameters, int startIndex, int endIndex, double x)
        {
            if (endIndex < startIndex)
            {
                // Thrown when the range is empty, as happens if the caller passes Count - 1 = -1
                // for an empty list.
                throw new InvalidOperationException("Ending index must be greater than or equal to starting index.");
            }

            if (startIndex == endIndex)
            {
                return startIndex;
            }
            
            // If the max value of our range has a timestamp that is less than or equal to the x
            // value, then return the max value of the range.
            if (parameters[endIndex].Timestamp <= x)
            {
                return endIndex;
            }

            // Because endIndex > startIndex here, midPoint < endIndex, so midPoint + 1 is always a
            // valid index.
            int midPoint = startIndex + ((endIndex - startIndex) / 2);

            // Check if the next timestamp is greater than the x value and the current timestamp
            // is less than or equal to the x value. If that is the case, then the current timestamp
            // is the one that we were looking for.
            if (parameters[midPoint].Timestamp <= x && parameters[midPoint+1].Timestamp > x)
            {
                return midPoint;
            }
            else if (parameters[midPoint].Timestamp <= x)
            {
                // Keeps midPoint in the range. This branch needs endIndex - startIndex >= 2,
                // because a gap of one is settled by the checks above, so midPoint > startIndex
                // and the range still shrinks.
                return FindForwardStepIndex(parameters, midPoint, endIndex, x);
            }
            else
            {
                // midPoint's timestamp is already past x, so the answer lies before it. When
                // endIndex = startIndex + 1, this reduces to (startIndex, startIndex) and returns
                // startIndex.
                return FindForwardStepIndex(parameters, startIndex, midPoint, x);
            }
        }
        /// <summary>
        /// Builds the text shown for one sample. Enumerated datapoints show the description that
        /// matches their integer value. All others show the value in the current unit system
        /// followed by its unit, for example "12" and "mph" give "12 mph".
        /// </summary>
        private string GetDisplayValue(SnapshotParameter parameter, SnapshotParameterDetail parameterDetail)
        {
            if (parameterDetail.IsEnum)
            {
                int value = 0;
                // Enumeration codes are always read from the English value, whatever unit system
                // is selected. When no enumeration matches, the code falls through to the plain
                // value below.
                ParseHelper.TryParse(parameter.EnglishValue, out value);
                foreach (SnapshotParameterEnumeration e in parameterDetail.Enumerations)
                {
                    if (e.Value == value)
                    {
                        return e.Description;
                    }
                }
            }

            string valueString = null;
            string unitString = null;
            switch (Settings.Units)
            {
                case UnitOfMeasure.English:
                    valueString = parameter.EnglishValue;
                    unitString = parameterDetail.EnglishUnits;
                    break;
                case UnitOfMeasure.Metric:
                    valueString = parameter.MetricValue;
                    unitString = parameterDetail.MetricUnits;
                    break;
                // Any unit setting other than Metric uses English values and units.
                default:
                    valueString = parameter.EnglishValue;
                    unitString = parameterDetail.EnglishUnits;
                    break;
            }

            if (string.IsNullOrEmpty(valueString))
            {
                // A null or empty value is returned as it is, without a unit.
                return valueString;
            }

            if (string.IsNullOrEmpty(unitString))
            {
                return valueString;
            }

            return string.Format("{0} {1}", valueString, unitString);
        }
        /// <summary>
        /// Converts the cursor's center from graph-percentage coordinates to a pixel point, then
        /// back into axis values. Only the X result, a timestamp, is used.
        /// </summary>
        private double GetCursorUserScaleValue()
        {
            double valueX = 0;
            double valueY = 0;
            GraphArea graphArea = this.pocketLineGraph1.GraphAreas[0];
            Point pos = graphArea.GeneralTransform(this.cursor.Location.X + (this.cursor.Location.Width / 2), this.cursor.Location.Y, this.cursor.Location.CoordinateType);
            graphArea.ReverseTransform(pos, out valueX, out valueY);
            return valueX;
        }
        private void pocketFaultList1_ItemActivate(object sender, EventArgs e)
        {
            if (pocketFaultList1.SelectedItem != null)
            {
                pocketFaultList1.SelectedItem.Expanded = !pocketFaultList1.SelectedItem.Expanded;
            }
        }
        /// <summary>
        /// Both lists share the same bounds (see panel1_Resize), so only one may be visible at a
        /// time.
        /// </summary>
        private void ShowDatapointList()
        {
            pocketRadioButtonData.Checked = true;
            pocketDatapointList1.Visible = true;
            pocketFaultList1.Visible = false;
        }
        private void ShowFaultList()
        {
            pocketRadioButtonFaults.Checked = true;
            pocketDatapointList1.Visible = false;
            pocketFaultList1.Visible = true;
        }
        /// <summary>
        /// Centers the window on position. For example, 20000 gives an axis range of 12500..27500.
        /// UpdateView then reads the position back from Maximum.
        /// </summary>
        private void SetPlaybackPosition(int position)
        {
            GraphArea graphArea = this.pocketLineGraph1.GraphAreas[0];
            Axis axisX = graphArea.AxesX[0];
            axisX.Maximum = position + GraphTimeRange / 2;
            axisX.Minimum = position - GraphTimeRange / 2;
            UpdateView();
        }
        /// <summary>
        /// Rewinds playback to the start. The window is centered on the earliest X value of all
        /// plots, so the first sample sits under the cursor, and the playback bar's range becomes
        /// earliest..latest X. For example, low = 1000 gives axis -6500..8500.
        /// </summary>
        private void SetXAxisMinAndMax()
        {
            GraphArea graphArea = this.pocketLineGraph1.GraphAreas[0];
            // GraphTimeRange / 2 is integer division, but 15000 is even, so the result is exactly
            // 7500.
            double halfTimeRange = GraphTimeRange / 2;
            double low = graphArea.GetMinimumXValue(graphArea.AxesX[0]);
            double high = graphArea.GetMaximumXValue(graphArea.AxesX[0]);
            graphArea.AxesX[0].Minimum = low - halfTimeRange;
            graphArea.AxesX[0].Maximum = low + halfTimeRange;
            graphArea.Update();
            // SetDisplayedFaults and SynchronizePlaybackBarWithGraph both measure elapsed time
            // from this Minimum.
            pocketPlaybackBar1.Minimum = (int)low;
            pocketPlaybackBar1.Maximum = (int)high;
        }
        private void SynchronizePlaybackBarWithGraph()
        {
            GraphArea graphArea = this.pocketLineGraph1.GraphAreas[0];
            // Update our playback display time
            int position = (int)(graphArea.AxesX[0].Maximum - GraphTimeRange / 2);
            int positionDiff = position - pocketPlaybackBar1.Minimum;
            TimeSpan span = TimeSpan.FromMilliseconds(positionDiff);
            // Elapsed time as minutes:seconds. For example, position 95000 with Minimum 5000 gives
            // 90000 ms, shown as "1:30".
            pocketPlaybackBar1.Text = string.Format("{0}:{1:00}", span.Minutes, span.Seconds);
            pocketPlaybackBar1.Value = position;
        }
        /// <summary>
        /// Updates every list item with its sample under the cursor. Because plots use post-step
        /// drawing, the value shown is the latest sample at or before the cursor time.
        /// </summary>
        private void SynchronizeValuesWithCursor()
        {
            double position = GetCursorUserScaleValue();
            // Loop through the datapoint list items to find the values
            foreach (PocketDatapointListItem item in this.pocketDatapointList1.Items)
            {
                SnapshotParameterDetail parameterDetail = (SnapshotParameterDetail)item.Tag;
                if (parameterDetail.Parameters.Count == 0)
                {
                    item.Value = Strings.NotApplicable;
                    continue;
                }

                double minRange = parameterDetail.Parameters[0].Timestamp;
                double maxRange = parameterDetail.Parameters[parameterDetail.Parameters.Count - 1].Timestamp;
                // Outside the datapoint's first..last timestamp the item shows "not applicable".
                // This check also guarantees FindForwardStepIndex's precondition that position is
                // not before the first sample.
                if (position < minRange || position > maxRange)
                {
                    item.Value = Strings.NotApplicable;
                    continue;
                }

                int stepIndex = FindForwardStepIndex(parameterDetail.Parameters, 0, parameterDetail.Parameters.Count - 1, position);
                item.Value = GetDisplayValue(parameterDetail.Parameters[stepIndex], parameterDetail);
            }
        }
        /// <summary>
        /// Moves the datapoint's list item to match its graph state. A graphed item goes to its
        /// plot index at the top of the list and takes its plot color and the Hide label. An
        /// ungraphed item returns to its original position with the Show label. Nothing happens if
        /// no item carries this datapoint.
        /// </summary>
        private void UpdateListItem(SnapshotParameterDetail datapoint)
        {
            PocketDatapointListItem item = pocketDatapointList1.Items.FirstOrDefault(i => i.Tag as SnapshotParameterDetail == datapoint);
            if (item != null)
            {
                SnapshotParameterDetail parameterDetail = (SnapshotParameterDetail)item.Tag;
                int currentIndex = this.listGraphedDatapoints.IndexOf(datapoint);
                if (currentIndex != -1)
                {
                    item.ButtonColor = this.listGraphColors[currentIndex];
                    item.ButtonText = Strings.Hide;
                    // The item is moved only when it is out of place, which avoids reordering the
                    // list on every call.
                    if (item.Index != currentIndex)
                    {
                        int oldIndex = item.Index;
                        int oldSelectedIndex = this.pocketDatapointList1.SelectedIndex;
                        // BeginUpdate and EndUpdate bracket the remove and insert so the list
                        // redraws once.
                        pocketDatapointList1.BeginUpdate();
                        this.pocketDatapointList1.Items.Remove(item);
                        this.pocketDatapointList1.Items.Insert(currentIndex, item);
                        // Determine the current index of the datapoint after
                        // being moved to the top of the current list of items.
                        if (oldIndex == oldSelectedIndex)
                        {
                            this.pocketDatapointList1.SelectedIndex = oldIndex;
                        }
                        else
                        {
                            this.pocketDatapointList1.EnsureVisible(oldIndex);
                        }
                        pocketDatapointList1.EndUpdate();
                    }
                }
                else
                {
                    item.ButtonColor = PocketIq2Style.Highlight;
                    item.ButtonText = Strings.Show;
                    int oldIndex = item.Index;
                    int oldSelectedIndex = this.pocketDatapointList1.SelectedIndex;
                    pocketDatapointList1.BeginUpdate();
                    this.pocketDatapointList1.Items.Remove(item);
                    // Items are only created in SetDisplayedDatapoints, which also records their
                    // index, so any item found above has an entry here.
                    int originalIndex = this.originalDatapointIndices[datapoint];
                    this.pocketDatapointList1.Items.Insert(originalIndex, item);
                    // Determine the current index of the datapoint after
                    // being moved back to it's original index.
                    if (oldIndex == oldSelectedIndex)
                    {
                        this.pocketDatapointList1.SelectedIndex = oldIndex;
                    }
                    else
                    {
                        this.pocketDatapointList1.EnsureVisible(oldIndex);
                    }
                    pocketDatapointList1.EndUpdate();
                }
            }
        }
        /// <summary>
        /// Called after a removal so the plots that remain take their new colors and positions.
        /// </summary>
        private void UpdateListItems(IEnumerable<SnapshotParameterDetail> datapoints)
        {
            foreach (SnapshotParameterDetail datapoint in datapoints)
            {
                UpdateListItem(datapoint);
            }
        }
        private void UpdateView()
        {
            // While playing, the button shows the pause image; while stopped, it shows the play
            // image.
            if (this.timerPlay.Enabled)
            {
                this.pocketButtonPlay.Image = imagePause;
            }
            else
            {
                this.pocketButtonPlay.Image = imagePlay;
            }
            SynchronizePlaybackBarWithGraph();
            SynchronizeValuesWithCursor();
        }
        public string VehicleId
        {
            get
            {
                return vehicleId;
            }
            set
            {
                // The header is rewritten only when the id actually changes.
                if (this.vehicleId != value)
                {
                    this.vehicleId = value;
                    this.pocketHeader1.Text = Strings.TruckId + ": " + value;
                }
            }
        }
        /// <summary>
        /// Plots a datapoint as a post-step line on its own hidden, auto-scaled Y axis, so signals
        /// with very different ranges each fill the graph height. The X window is not changed here;
        /// SetGraphedDatapoints does that after adding plots.
        /// </summary>
        public void AddPlot(SnapshotParameterDetail datapoint)
        {
            listGraphedDatapoints.Add(datapoint);
            int index = listGraphedDatapoints.IndexOf(datapoint);
            GraphArea graphArea = this.pocketLineGraph1.GraphAreas[0];
            Axis axisY = new Axis();
            axisY.AutoScale = true;
            axisY.Visible = false;
            graphArea.AxesY.Add(axisY);
            Plot plot = new Plot();
            // InitializeGraph's fixed axis occupies index 0, so this index is always plot index +
            // 1, which RemovePlot relies on.
            plot.AxisYIndex = graphArea.AxesY.IndexOf(axisY);
            plot.Color = this.listGraphColors[index];
            // Post stepping holds each value until the next sample, which matches how
            // FindForwardStepIndex picks the displayed value.
            plot.StepType = StepType.Post;
            graphArea.Plots.Add(plot);
            plot.BufferSize = datapoint.Parameters.Count;
            foreach (SnapshotParameter parameter in datapoint.Parameters)
            {
                // y starts at 0 before the value is parsed in the current unit system.
                double y = 0f;
                switch (Settings.Units)
                {
                    case UnitOfMeasure.English:
                        ParseHelper.TryParse(parameter.EnglishValue, out y);
                        break;
                    case UnitOfMeasure.Metric:
                        ParseHelper.TryParse(parameter.MetricValue, out y);
                        break;
                    default:
                        ParseHelper.TryParse(parameter.EnglishValue, out y);
                        break;
                }
                plot.PlotPoints.Add(new PlotPoint(parameter.Timestamp, y));
            }
            graphArea.Update();
            // Moves the datapoint's list item to the top, in its plot color.
            UpdateListItem(datapoint);
        }
        /// <summary>
        /// Removes a plotted datapoint. Does nothing when it is not plotted.
        /// </summary>
        public void RemovePlot(SnapshotParameterDetail datapoint)
        {
            if (listGraphedDatapoints.Contains(datapoint))
            {
                int index = listGraphedDatapoints.IndexOf(datapoint);
                listGraphedDatapoints.Remove(datapoint);
                GraphArea graphArea = this.pocketLineGraph1.GraphAreas[0];
                // Plot i uses axis i + 1, so the removed plot's axis is at index + 1.
                graphArea.Plots.RemoveAt(index);
                graphArea.AxesY.RemoveAt(index + 1);
                // Later plots shift down by one, so their axis index and color are reassigned. For
                // example, removing plot 1 of 3 makes the old plot 2 into plot 1, with axis 2 and
                // Green.
                for (int i = index; i < graphArea.Plots.Count; i++)
                {
                    graphArea.Plots[i].AxisYIndex = i + 1;
                    graphArea.Plots[i].Color = listGraphColors[i];
                }
                // The removed item returns to its original place first; then the remaining graphed
                // items are re-colored and re-positioned.
                UpdateListItem(datapoint);
                UpdateListItems(listGraphedDatapoints);
            }
        }
        /// <summary>
        /// Resets the graph to a hidden X axis and a fixed 0..1 Y axis at index 0, which no plot
        /// uses. This must run before AddPlot so that the plot-to-axis offset of one holds.
        /// </summary>
        public void InitializeGraph()
        {
            listGraphedDatapoints.Clear();
            GraphArea graphArea = this.pocketLineGraph1.GraphAreas[0];
            graphArea.Plots.Clear();
            graphArea.GraphObjects.Clear();
            graphArea.AxesX.Clear();
            graphArea.AxesY.Clear();
            Axis axisX = new Axis();
            axisX.Visible = false;
            graphArea.AxesX.Add(axisX);
            Axis axisY = new Axis();
            axisY.Maximum = 1;
            axisY.Minimum = 0;
            axisY.Visible = false;
            graphArea.AxesY.Add(axisY);
            // Clearing GraphObjects also removed the cursor, so it is added back.
            graphArea.GraphObjects.Add(cursor);
        }
        /// <summary>
        /// Adds each bookmark as a tick on the playback bar, a blue vertical line at its timestamp
        /// and a flag image. These are appended; nothing is cleared first.
        /// </summary>
        public void SetDisplayedBookmarks(IEnumerable<SnapshotBookmark> bookmarks)
        {
            GraphArea graphArea = this.pocketLineGraph1.GraphAreas[0];
            // A single image is loaded and shared by every flag object.
            AlphaImage image = AlphaImage.CreateFromResource("Dorvodor.PocketIQ.Main.Resources.bookmark flag.png");
            foreach (SnapshotBookmark bookmark in bookmarks)
            {
                BookmarkItem item = new BookmarkItem(bookmark.Timestamp);
                pocketPlaybackBar1.BookmarkItems.Add(item);

                LineObject line = new LineObject(Color.Blue,
                    bookmark.Timestamp, 0f,
                    bookmark.Timestamp, 1f);
                line.LineWidth = 2f;
                line.Location.CoordinateType = CoordinateType.XAxisPercentage;
                graphArea.GraphObjects.Add(line);

                ImageObject imageObject = new ImageObject(image);
                imageObject.Location.CoordinateType = CoordinateType.XAxisPercentage;
                imageObject.Location.X = bookmark.Timestamp;
                imageObject.Location.Y = 0.1;
                // Converts 16 pixels into X-axis units, because the X coordinate is in axis units.
                // For example, with a plot width of 700 px, 15000 / 700 * 16 ≈ 343 units. The size
                // is fixed from the bounds at the time of this call.
                imageObject.Location.Width = (float)GraphTimeRange / graphArea.PlotBounds.Width * 16f;
                // Height is a fraction of the plot height: 16 px out of PlotBounds.Height.
                imageObject.Location.Height = 16f / graphArea.PlotBounds.Height;
                graphArea.GraphObjects.Add(imageObject);
            }
            graphArea.Update();
        }
        /// <summary>
        /// Rebuilds the datapoint list in the given order, with every item shown as ungraphed, and
        /// records each item's starting position. Each datapoint may appear only once, because
        /// Dictionary.Add throws on a repeated key.
        /// </summary>
        public void SetDisplayedDatapoints(IEnumerable<SnapshotParameterDetail> datapoints)
        {
            this.pocketDatapointList1.BeginUpdate();
            this.pocketDatapointList1.Items.Clear();
            originalDatapointIndices.Clear();
            int currentIndex = 0;
            foreach (SnapshotParameterDetail datapoint in datapoints)
            {
                PocketDatapointListItem item = new PocketDatapointListItem(datapoint.Description);
                item.ButtonColor = PocketIq2Style.Highlight;
                item.ButtonText = Strings.Show;
                item.ButtonFont = PocketIq2Style.DefaultListItemSubFont;
                item.ButtonWidth = 80;
                item.ShowButton = true;
                item.Tag = datapoint;
                this.pocketDatapointList1.Items.Add(item);
                originalDatapointIndices.Add(datapoint, currentIndex++);
            }
            this.pocketDatapointList1.EndUpdate();
        }
        /// <summary>
        /// Fills the fault list and marks each fault on the graph with a red line and a fault
        /// image. The time labels are measured from the playback bar's Minimum, so this should run
        /// after SetGraphedDatapoints has set that Minimum.
        /// </summary>
        public void SetDisplayedFaults(IEnumerable<SnapshotFault> faults)
        {
            GraphArea graphArea = this.pocketLineGraph1.GraphAreas[0];
            AlphaImage image = AlphaImage.CreateFromResource("Dorvodor.PocketIQ.Main.Resources.bookmark fault.png");
            this.pocketFaultList1.BeginUpdate();
            this.pocketFaultList1.Items.Clear();
            foreach (SnapshotFault fault in faults)
            {
                // Time from the start of the recording. For example, a fault at 65000 with Minimum
                // 5000 gives "1:00".
                TimeSpan span = TimeSpan.FromMilliseconds(fault.Timestamp - pocketPlaybackBar1.Minimum);
                PocketFaultListItem item = new PocketFaultListItem();
                item.ButtonText = string.Format("{0}:{1:00}", span.Minutes, span.Seconds);
                item.Description = fault.Description;
                item.Fmi = fault.Fmi;
                item.ShowButton = true;
                item.Tag = fault;
                // A fault with a flash code of type "DTC" is labeled by that code; any other fault
                // is labeled as IdType: Id-Fmi.
                if (!string.IsNullOrEmpty(fault.FlashCode) && fault.FlashCodeType == "DTC")
                {
                    item.Text = string.Format("DTC: {0}", fault.FlashCode);
                }
                else
                {
                    item.Text = string.Format("{0}: {1}-{2}", fault.IdType, fault.Id, fault.Fmi);
                }
                this.pocketFaultList1.Items.Add(item);

                LineObject line = new LineObject(Color.Red,
                    fault.Timestamp, 0f,
                    fault.Timestamp, 1f);
                line.LineWidth = 2f;
                line.Location.CoordinateType = CoordinateType.XAxisPercentage;
                graphArea.GraphObjects.Add(line);

                ImageObject imageObject = new ImageObject(image);
                imageObject.Location.CoordinateType = CoordinateType.XAxisPercentage;
                imageObject.Location.X = fault.Timestamp;
                imageObject.Location.Y = 0.1;
                imageObject.Location.Width = (float)GraphTimeRange / graphArea.PlotBounds.Width * 16f;
                imageObject.Location.Height = 16f / graphArea.PlotBounds.Height;
                graphArea.GraphObjects.Add(imageObject);
            }
            this.pocketFaultList1.EndUpdate();
            graphArea.Update();
        }
        /// <summary>
        /// Plots every datapoint, then rewinds the window to the earliest sample and sets the
        /// playback bar's range from all the plots.
        /// </summary>
        public void SetGraphedDatapoints(IEnumerable<SnapshotParameterDetail> datapoints)
        {
            foreach (SnapshotParameterDetail datapoint in datapoints)
            {
                AddPlot(datapoint);
            }
            SetXAxisMinAndMax();
        }
        /// <summary>
        /// Releases the play and pause bitmaps and the cursor, along with the designer components.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (imagePause != null)
                {
                    imagePause.Dispose();
                }

                if (imagePlay != null)
                {
                    imagePlay.Dispose();
                }

                if (this.cursor != null)
                {
                    this.cursor.Dispose();
                }
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Event Handler Functions
        #region Designer generated code        
        private IContainer components;
        private PocketHeader pocketHeader1;
        private PocketPlaybackBar pocketPlaybackBar1;
        private LineGraph pocketLineGraph1;
        private PocketButton pocketButtonPlay;
        private PocketDatapointList pocketDatapointList1;
        private System.Windows.Forms.Timer timerPlay;
        private PocketFaultList pocketFaultList1;
        private PocketRadioButton pocketRadioButtonData;
        private PocketRadioButton pocketRadioButtonFaults;
        private Panel panel1;
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PlayDataView));
            Dorvodor.IQ.Graph.GraphArea graphArea1 = new Dorvodor.IQ.Graph.GraphArea();
            this.pocketHeader1 = new Dorvodor.PocketIQ.Controls.PocketHeader();
            this.pocketPlaybackBar1 = new Dorvodor.PocketIQ.Controls.PocketPlaybackBar();
            this.pocketButtonPlay = new Dorvodor.PocketIQ.Controls.PocketButton();
            this.pocketDatapointList1 = new Dorvodor.PocketIQ.Controls.PocketDatapointList();
            this.timerPlay = new System.Windows.Forms.Timer();
            this.pocketLineGraph1 = new Dorvodor.IQ.Graph.LineGraph();
            this.pocketFaultList1 = new Dorvodor.PocketIQ.Controls.PocketFaultList();
            this.pocketRadioButtonData = new Dorvodor.PocketIQ.Controls.PocketRadioButton();
            this.pocketRadioButtonFaults = new Dorvodor.PocketIQ.Controls.PocketRadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pocketHeader1
            // 
            resources.ApplyResources(this.pocketHeader1, "pocketHeader1");
            this.pocketHeader1.Name = "pocketHeader1";
            // 
            // pocketPlaybackBar1
            // 
            resources.ApplyResources(this.pocketPlaybackBar1, "pocketPlaybackBar1");
            this.pocketPlaybackBar1.Name = "pocketPlaybackBar1";
            this.pocketPlaybackBar1.Scroll += new Dorvodor.CE.Windows.Forms.ScrollEventHandler(this.pocketPlaybackBar1_Scroll);
            // 
            // pocketButtonPlay
            // 
            resources.ApplyResources(this.pocketButtonPlay, "pocketButtonPlay");
            this.pocketButtonPlay.BackColor = System.Drawing.Color.Silver;
            this.pocketButtonPlay.Name = "pocketButtonPlay";
            this.pocketButtonPlay.Style = Dorvodor.PocketIQ.Controls.PocketButtonStyle.Image;
            this.pocketButtonPlay.Click += new System.EventHandler(this.pocketButtonPlay_Click);
            // 
            // pocketDatapointList1
            // 
            resources.ApplyResources(this.pocketDatapointList1, "pocketDatapointList1");
            this.pocketDatapointList1.Name = "pocketDatapointList1";
            this.pocketDatapointList1.ButtonClicked += new Dorvodor.PocketIQ.Controls.PocketListItemEventHandler(this.pocketDatapointList1_ButtonClicked);
            // 
            // timerPlay
            // 
            this.timerPlay.Interval = 200;
            this.timerPlay.Tick += new System.EventHandler(this.timerPlay_Tick);
            // 
            // pocketLineGraph1
            // 
            resources.ApplyResources(this.pocketLineGraph1, "pocketLineGraph1");
            this.pocketLineGraph1.BackColor = System.Drawing.Color.White;
            this.pocketLineGraph1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            graphArea1.Bounds = new System.Drawing.Rectangle(0, 0, 712, 398);
            graphArea1.Culture = new System.Globalization.CultureInfo("en-US");
            this.pocketLineGraph1.GraphAreas.Add(graphArea1);
            this.pocketLineGraph1.Name = "pocketLineGraph1";
            this.pocketLineGraph1.TabStop = false;
            // 
            // pocketFaultList1
            // 
            resources.ApplyResources(this.pocketFaultList1, "pocketFaultList1");
            this.pocketFaultList1.DrawMode = Dorvodor.CE.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.pocketFaultList1.Name = "pocketFaultList1";
            this.pocketFaultList1.ButtonClicked += new Dorvodor.PocketIQ.Controls.PocketListItemEventHandler(this.pocketFaultList1_ButtonClicked);
            this.pocketFaultList1.ItemActivate += new System.EventHandler(this.pocketFaultList1_ItemActivate);
            this.pocketFaultList1.MoreInfoClicked += new Dorvodor.PocketIQ.Controls.PocketListItemEventHandler(this.pocketFaultList1_MoreInfoClicked);
            // 
            // pocketRadioButtonData
            // 
            resources.ApplyResources(this.pocketRadioButtonData, "pocketRadioButtonData");
            this.pocketRadioButtonData.ForeColor = System.Drawing.Color.White;
            this.pocketRadioButtonData.Name = "pocketRadioButtonData";
            this.pocketRadioButtonData.CheckedChanged += new System.EventHandler(this.pocketRadioButtonData_CheckedChanged);
            // 
            // pocketRadioButtonFaults
            // 
            resources.ApplyResources(this.pocketRadioButtonFaults, "pocketRadioButtonFaults");
            this.pocketRadioButtonFaults.ForeColor = System.Drawing.Color.White;
            this.pocketRadioButtonFaults.Name = "pocketRadioButtonFaults";
            this.pocketRadioButtonFaults.CheckedChanged += new System.EventHandler(this.pocketRadioButtonFaults_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pocketRadioButtonFaults);
            this.panel1.Controls.Add(this.pocketRadioButtonData);
            this.panel1.Controls.Add(this.pocketFaultList1);
            this.panel1.Controls.Add(this.pocketDatapointList1);
            this.panel1.Controls.Add(this.pocketButtonPlay);
            this.panel1.Controls.Add(this.pocketLineGraph1);
            this.panel1.Controls.Add(this.pocketPlaybackBar1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            this.panel1.Resize += new System.EventHandler(this.panel1_Resize);
            // 
            // PlayDataView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pocketHeader1);
            this.Name = "PlayDataView";
            resources.ApplyResources(this, "$this");
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Places the two radio buttons side by side with 10 px margins. For example, a 240 px
        /// panel gives two buttons 105 px wide, at 10 and 125. Both lists fill the space below the
        /// buttons with identical bounds.
        /// </summary>
        private void panel1_Resize(object sender, EventArgs e)
        {
            int heightOffset = pocketRadioButtonData.Bottom + 10;

            int distributedWidth = (panel1.Width - 30) / 2;
            pocketRadioButtonData.Left = 10;
            pocketRadioButtonData.Width = distributedWidth;
            pocketRadioButtonFaults.Left = pocketRadioButtonData.Right + 10;
            pocketRadioButtonFaults.Width = distributedWidth;

            pocketDatapointList1.Bounds = new Rectangle(0, heightOffset, panel1.Width, panel1.Height - heightOffset);
            pocketFaultList1.Bounds = pocketDatapointList1.Bounds;
        }
        /// <summary>
        /// Toggles playback. When stopped exactly at the end, meaning the window center is on the
        /// playback bar's Maximum, the graph rewinds to the start before playing again.
        /// </summary>
        private void pocketButtonPlay_Click(object sender, EventArgs e)
        {
            double maxPosition = this.pocketPlaybackBar1.Maximum + GraphTimeRange / 2;
            double axisMax = this.pocketLineGraph1.GraphAreas[0].AxesX[0].Maximum;
            // Check if the clock is stopped and if we're at the end of the graph.
            if (!this.timerPlay.Enabled && axisMax == maxPosition)
            {
                SetXAxisMinAndMax();
            }
            this.timerPlay.Enabled = !this.timerPlay.Enabled;
            UpdateView();
        }
        /// <summary>
        /// The button's label decides whether to ask for the datapoint to be added or removed. The
        /// graph itself is not touched here, and nothing happens if no handler is attached.
        /// </summary>
        private void pocketDatapointList1_ButtonClicked(object sender, PocketListItemEventArgs e)
        {
            PocketDatapointListItem selectedItem = this.pocketDatapointList1.Items[e.Index];
            SnapshotParameterDetail selectedDatapoint = (SnapshotParameterDetail)selectedItem.Tag;
            if (selectedItem.ButtonText == Strings.Show)
            {
                if (this.AddDatapointToGraph != null)
                {
                    this.AddDatapointToGraph(this, new OpenNETCF.IoC.GenericEventArgs<SnapshotParameterDetail>(selectedDatapoint));
                }
            }
            else if (this.RemoveDatapointFromGraph != null)
            {
                this.RemoveDatapointFromGraph(this, new OpenNETCF.IoC.GenericEventArgs<SnapshotParameterDetail>(selectedDatapoint));
            }
        }
        /// <summary>
        /// Centers the graph on the fault's time.
        /// </summary>
        private void pocketFaultList1_ButtonClicked(object sender, PocketListItemEventArgs e)
        {
            PocketFaultListItem item = this.pocketFaultList1.Items[e.Index];
            SnapshotFault fault = item.Tag as SnapshotFault;
            if (fault != null)
            {
                SetPlaybackPosition(fault.Timestamp);
            }
        }
        private void pocketFaultList1_MoreInfoClicked(object sender, PocketListItemEventArgs e)
        {
            PocketFaultListItem item = this.pocketFaultList1.Items[e.Index];
            SnapshotFault fault = item.Tag as SnapshotFault;
            if (fault != null && this.ShowFaultDetails != null)
            {
                this.ShowFaultDetails(this, new OpenNETCF.IoC.GenericEventArgs<SnapshotFault>(fault));
            }
        }
        private void pocketPlaybackBar1_Scroll(object sender, Dorvodor.CE.Windows.Forms.ScrollEventArgs e)
        {
            SetPlaybackPosition(e.NewValue);
        }
        /// <summary>
        /// CheckedChanged also fires when a button becomes unchecked, so only the button that
        /// became checked acts.
        /// </summary>
        private void pocketRadioButtonData_CheckedChanged(object sender, EventArgs e)
        {
            if (this.pocketRadioButtonData.Checked)
            {
                ShowDatapointList();
            }
        }
        private void pocketRadioButtonFaults_CheckedChanged(object sender, EventArgs e)
        {
            if (this.pocketRadioButtonFaults.Checked)
            {
                ShowFaultList();
            }
        }
        /// <summary>
        /// Advances the window by one timer interval: 200 units every 200 ms, which is real time
        /// for millisecond timestamps. The last step is shortened so the center lands exactly on
        /// the playback bar's Maximum. For example, with an end of 107500 and an axis Maximum of
        /// 107400, the window scrolls 100. The next tick finds 0 left to scroll and stops the
        /// timer.
        /// </summary>
        private void timerPlay_Tick(object sender, EventArgs e)
        {
            GraphArea graphArea = this.pocketLineGraph1.GraphAreas[0];
            Axis axisX = graphArea.AxesX[0];

            double maxPosition = this.pocketPlaybackBar1.Maximum + GraphTimeRange / 2;
            if (axisX.Maximum + this.timerPlay.Interval < maxPosition)
            {
                axisX.Scroll(this.timerPlay.Interval);
            }
            else
            {
                double scrollAmount = maxPosition - axisX.Maximum;
                if (scrollAmount > 0)
                {
                    axisX.Scroll(scrollAmount);
                }
                else
                {
                    this.timerPlay.Enabled = false;
                }
            }

            UpdateView();
        }
        #endregion
    }
}
