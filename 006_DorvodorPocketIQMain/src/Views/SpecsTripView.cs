/*
 * Shows one module's specification and trip datapoints as a tree, and raises SaveReport when the
 * save button is clicked. Each display call appends a module node with two child groups, so
 * ClearSpecsAndTrip empties the tree between modules.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Dorvodor.PocketIQ.Main.Model;
using Dorvodor.PocketIQ.Controls;
using Dorvodor.IQ.Xvds;

namespace Dorvodor.PocketIQ.Main.Views
{
	public partial class SpecsTripView : PocketView, ISpecsTripView
	{
		public SpecsTripView()
		{
			InitializeComponent();
		}

		public event EventHandler SaveReport;

		private void pocketButtonSave_Click(object sender, EventArgs e)
		{
			// The event field is null when nothing has subscribed, so the check keeps the click
			// from throwing.
			if (SaveReport != null)
				SaveReport(this, EventArgs.Empty);
		}

		public void ClearSpecsAndTrip()
		{
			pocketTreeView1.Nodes.Clear();
		}

		public void DisplaySpecsAndTripByModule(
			ModuleItem moduleItem,
			IEnumerable<Datapoint> specs,
			IEnumerable<Datapoint> trip)
		{
			pocketTreeView1.BeginUpdate();

			// Nodes are appended, not replaced, so two calls without ClearSpecsAndTrip leave two
			// module nodes.
			var lastSelectedNode = pocketTreeView1.Nodes.Add(moduleItem.CompleteModuleText);
			lastSelectedNode.Font = PocketIq2Style.SubHeadingFont;
			lastSelectedNode.Tag = moduleItem.Module;

			var specsNode = lastSelectedNode.Nodes.Add(Strings.SpecsTripViewSpecifications);
			var tripNode = lastSelectedNode.Nodes.Add(Strings.SpecsTripViewTripData);

			// An empty sequence gets one placeholder child whose Tag stays null.
			if (specs.Count() > 0)
			{
				foreach (var spec in specs)
				{
					var specNode = specsNode.Nodes.Add(string.Format("{0}: {1}", spec.LongDescription, spec.ValueWithUnit));
					// Tag keeps the Datapoint itself, so code reading a node gets the data, not
					// just its text.
					specNode.Tag = spec;
				}
			}
			else
			{
				specsNode.Nodes.Add(Strings.NoInformationAvailable);
			}

			if (trip.Count() > 0)
			{
				foreach (var tripItem in trip)
				{
					var tripItemNode = tripNode.Nodes.Add(string.Format("{0}: {1}", tripItem.LongDescription, tripItem.ValueWithUnit));
					tripItemNode.Tag = tripItem;
				}
			}
			else
			{
				tripNode.Nodes.Add(Strings.NoInformationAvailable);
			}

			pocketTreeView1.EndUpdate();
		}
	}
}
