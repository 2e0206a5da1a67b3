/*
 * Shows one datapoint in detail: a heading with its long description above a value label that gets
 * the datapoint's minimum, maximum and value with unit.
 */
namespace Dorvodor.PocketIQ.Main.Views
{
    using System.Drawing;
    using System.Windows.Forms;
    using Dorvodor.IQ.Xvds;
    using Dorvodor.PocketIQ.Controls;

    public partial class LiveDataDetailsView : PocketView, ILiveDataDetailsView
    {
        public LiveDataDetailsView()
        {
            this.InitializeComponent();
            this.pocketLabelName.Font = PocketIq2Style.HeadingFont;
        }

        public void SetDisplayedDatapoint(Datapoint datapoint)
        {
            this.pocketLabelName.Text = datapoint.LongDescription;
            this.UpdateDisplayedDatapoint(datapoint);
        }

        /// <summary>
        /// Leaves the heading untouched, so repeated live updates rewrite only the value label's
        /// bounds and reading.
        /// </summary>
        public void UpdateDisplayedDatapoint(Datapoint datapoint)
        {
            this.pocketValueLabel1.MaximumValue = datapoint.MaximumValue;
            this.pocketValueLabel1.MinimumValue = datapoint.MinimumValue;
            this.pocketValueLabel1.Value = datapoint.ValueWithUnit;
        }
    }
}
