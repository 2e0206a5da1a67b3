/*
 * Shows a vehicle summary: six labels for VIN, make, model, engine serial number and two speeds,
 * plus a tree of modules with their fault counts. The display mode decides which labels are
 * visible and where the tree starts. Each data setter rewrites the text of every label for the
 * current mode. SetDisplayedModuleItems builds the tree with zero counts, and UpdateFaultCounts
 * later fills in real counts for one module at a time. Clicking a count node raises
 * ShowModuleFaults with the module and whether its active or inactive faults were chosen. The Save
 * button raises SaveVehicleReport.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Dorvodor.IQ.Urs;
using Dorvodor.IQ.Xvds;
using Dorvodor.PocketIQ.Main.Model;
using Dorvodor.PocketIQ.Controls;
using Dorvodor.PocketIQ.Main.Properties;

namespace Dorvodor.PocketIQ.Main.Views
{
    public class VehicleSummaryView
        : PocketView
        , IVehicleSummaryView
    {
        private VehicleSummaryEngineDisplayMode vehicleSummaryEngineDisplayMode;
        private string vin;
        private string make;
        private string model;
        private string engineSerialNumber;
        private string maxVehicleSpeed;
        private string maxCruiseSpeed;

        /// <summary>
        /// Setting the mode only changes label visibility and tree position; it does not rewrite
        /// label text. The text follows the new mode only once a data setter runs, so set the mode
        /// before assigning the data.
        /// </summary>
        public VehicleSummaryEngineDisplayMode VehicleSummaryEngineDisplayMode
        {
            get { return vehicleSummaryEngineDisplayMode; }
            set
            {
                vehicleSummaryEngineDisplayMode = value;
                UpdateEngineDisplay();
            }
        }

        /// <summary>
        /// This setter and the five below it each call UpdateView, which rewrites all six labels,
        /// not just this one.
        /// </summary>
        public string Vin
        {
            get { return vin; }
            set
            {
                vin = value;
                UpdateView();
            }
        }

        public string Make
        {
            get { return make; }
            set
            {
                make = value;
                UpdateView();
            }
        }

        public string Model
        {
            get { return model; }
            set
            {
                model = value;
                UpdateView();
            }
        }

        public string EngineSerialNumber
        {
            get { return engineSerialNumber; }
            set
            {
                engineSerialNumber = value;
                UpdateView();
            }
        }

        public string MaxVehicleSpeed
        {
            get { return maxVehicleSpeed; }
            set
            {
                maxVehicleSpeed = value;
                UpdateView();
            }
        }

        public string MaxCruiseSpeed
        {
            get { return maxCruiseSpeed; }
            set
            {
                maxCruiseSpeed = value;
                UpdateView();
            }
        }

        /// <summary>
        /// Clears and rebuilds the whole tree. Each module gets a top-level node tagged with its
        /// ModuleItem and two link children that start at count 0. BeginUpdate and EndUpdate batch
        /// the changes into one redraw.
        /// </summary>
        public void SetDisplayedModuleItems(IEnumerable<ModuleItem> moduleItems)
        {
            pocketTreeView1.BeginUpdate();
            pocketTreeView1.Nodes.Clear();

            foreach (ModuleItem moduleItem in moduleItems)
            {
                PocketTreeNode moduleNode = new PocketTreeNode(moduleItem.CompleteModuleText);
                PocketTreeNodeLink active = new PocketTreeNodeLink(string.Format(Strings.FaultsViewActive, 0));
                PocketTreeNodeLink inactive = new PocketTreeNodeLink(string.Format(Strings.FaultsViewInactive, 0));
                // The child order is relied on elsewhere. Index 0 is the active count and index 1
                // the inactive count, in both UpdateFaultCounts and NodeMouseClick.
                moduleNode.Nodes.AddRange(new [] {active, inactive});
                moduleNode.Tag = moduleItem;
                pocketTreeView1.Nodes.Add(moduleNode);
                moduleNode.Expand();
            }

            pocketTreeView1.EndUpdate();
        }

        /// <summary>
        /// Finds the node whose tagged ModuleItem holds this module and rewrites its two link
        /// texts. If no node matches, nothing changes. For example, a module with three fault
        /// codes, two of them active, shows counts 2 and 1.
        /// </summary>
        public void UpdateFaultCounts(Module module)
        {
            foreach (PocketTreeNode moduleNode in pocketTreeView1.Nodes)
            {
                // First find the ModuleItem node corresponding to the given module.
                ModuleItem item = moduleNode.Tag as ModuleItem;
                if (item == null || item.Module != module)
                {
                    continue;
                }
                // FaultCodes is counted twice, once per state, so every fault falls into exactly
                // one of the two counts.
                int i = module.FaultCodes.Count(f => f.IsActive);
                int j = module.FaultCodes.Count(f => !f.IsActive);
                moduleNode.Nodes[0].Text = string.Format(Strings.FaultsViewActive, i);
                moduleNode.Nodes[1].Text = string.Format(Strings.FaultsViewInactive, j);
            }
        }

        public event EventHandler SaveVehicleReport;
        public event Action<ModuleItem, bool> ShowModuleFaults;

        /// <summary>
        /// These fonts are set after InitializeComponent so they replace whatever values were
        /// applied there.
        /// </summary>
        public VehicleSummaryView()
        {
            InitializeComponent();

            pocketLabelVin.Font = PocketIq2Style.SubHeadingFont;
            pocketLabelMake.Font = PocketIq2Style.SubHeadingFont;
            pocketLabelModel.Font = PocketIq2Style.SubHeadingFont;
            pocketLabelESN.Font = PocketIq2Style.SubHeadingFont;
            pocketLabelMaxVehicleSpeed.Font = PocketIq2Style.SubHeadingFont;
            pocketLabelMaxCruiseSpeed.Font = PocketIq2Style.SubHeadingFont;
            pocketTreeView1.Font = PocketIq2Style.SubHeadingFont;
        }

        /// <summary>
        /// Shows only the labels that fit the mode and places the tree MARGIN pixels below the last
        /// visible label. For example, if the make label's bottom is at 60 in OBDII mode, the tree
        /// starts at 70. A mode value outside these three cases leaves the layout unchanged.
        /// </summary>
        private void UpdateEngineDisplay()
        {
            // 10-pixel margin between bottom of label and top edge of PocketTreeView.
            const int MARGIN = 10;
            switch (VehicleSummaryEngineDisplayMode)
            {
                // The VIN label is reused as a red "engine not found" message, with the tree
                // placed directly beneath it.
                case VehicleSummaryEngineDisplayMode.NotPresent:
                    // Show engine not found. No Make or Model. No speeds.
                    pocketLabelVin.ForeColor = Color.Red;
                    pocketLabelVin.Text = Strings.EngineNotFound;
                    pocketLabelMake.Visible = false;
                    pocketLabelModel.Visible = false;
                    pocketLabelESN.Visible = false;
                    pocketLabelMaxVehicleSpeed.Visible = false;
                    pocketLabelMaxCruiseSpeed.Visible = false;
                    LocatePocketTreeView(pocketLabelVin.Bounds.Bottom + MARGIN);
                    break;
                case VehicleSummaryEngineDisplayMode.Standard:
                    // Display all items.
                    pocketLabelVin.ForeColor = SystemColors.ControlText;
                    pocketLabelMake.Visible = true;
                    pocketLabelModel.Visible = true;
                    pocketLabelESN.Visible = true;
                    pocketLabelMaxVehicleSpeed.Visible = true;
                    pocketLabelMaxCruiseSpeed.Visible = true;
                    LocatePocketTreeView(pocketLabelMaxCruiseSpeed.Bounds.Bottom + MARGIN);
                    break;
                case VehicleSummaryEngineDisplayMode.OBDII:
                    // Display VIN and Make only.
                    pocketLabelVin.ForeColor = SystemColors.ControlText;
                    pocketLabelMake.Visible = true;
                    pocketLabelModel.Visible = false;
                    pocketLabelESN.Visible = false;
                    pocketLabelMaxVehicleSpeed.Visible = false;
                    pocketLabelMaxCruiseSpeed.Visible = false;
                    LocatePocketTreeView(pocketLabelMake.Bounds.Bottom + MARGIN);
                    break;
            }
        }

        /// <summary>
        /// Fills each label from a resource format string. Fields left unset are null and therefore
        /// format as empty. Modes that lack a value show NotApplicable instead.
        /// </summary>
        private void UpdateView()
        {
            switch (VehicleSummaryEngineDisplayMode)
            {
                case VehicleSummaryEngineDisplayMode.NotPresent:
                    // This replaces the plain message written by UpdateEngineDisplay with the
                    // formatted VIN line once any data setter runs.
                    pocketLabelVin.Text =
                        string.Format(Strings.VehicleSummaryView_Vin, Strings.EngineNotFound);
                    pocketLabelMake.Text =
                        string.Format(Strings.VehicleSummaryView_Make, Strings.NotApplicable);
                    pocketLabelModel.Text =
                        string.Format(Strings.VehicleSummaryView_Model, Strings.NotApplicable);
                    pocketLabelESN.Text =
                        string.Format(Strings.VehicleSummaryView_ESN, Strings.NotApplicable);
                    pocketLabelMaxVehicleSpeed.Text =
                        string.Format(Strings.VehicleSummaryView_MaxVehicleSpeed, Strings.NotApplicable);
                    pocketLabelMaxCruiseSpeed.Text =
                        string.Format(Strings.VehicleSummaryView_MaxCruiseSpeed, Strings.NotApplicable);
                    break;
                case VehicleSummaryEngineDisplayMode.Standard:
                    pocketLabelVin.Text = string.Format(Strings.VehicleSummaryView_Vin, vin);
                    pocketLabelMake.Text = string.Format(Strings.VehicleSummaryView_Make, make);
                    pocketLabelModel.Text = string.Format(Strings.VehicleSummaryView_Model, model);
                    pocketLabelESN.Text = string.Format(Strings.VehicleSummaryView_ESN, engineSerialNumber);
                    pocketLabelMaxVehicleSpeed.Text = string.Format(Strings.VehicleSummaryView_MaxVehicleSpeed,
                    maxVehicleSpeed);
                    pocketLabelMaxCruiseSpeed.Text = string.Format(Strings.VehicleSummaryView_MaxCruiseSpeed,
                        maxCruiseSpeed);
                    break;
                case VehicleSummaryEngineDisplayMode.OBDII:
                    pocketLabelVin.Text = string.Format(Strings.VehicleSummaryView_Vin, vin);
                    pocketLabelMake.Text = string.Format(Strings.VehicleSummaryView_Make, make);
                    pocketLabelModel.Text =
                        string.Format(Strings.VehicleSummaryView_Model, Strings.NotApplicable);
                    pocketLabelESN.Text =
                        string.Format(Strings.VehicleSummaryView_ESN, Strings.NotApplicable);
                    pocketLabelMaxVehicleSpeed.Text =
                        string.Format(Strings.VehicleSummaryView_MaxVehicleSpeed, Strings.NotApplicable);
                    pocketLabelMaxCruiseSpeed.Text =
                        string.Format(Strings.VehicleSummaryView_MaxCruiseSpeed, Strings.NotApplicable);
                    break;
            }
        }

        /// <summary>
        /// The tree starts at the left edge, spans the full width of its parent (panel1) and fills
        /// the height that remains below top.
        /// </summary>
        private void LocatePocketTreeView(int top)
        {
            pocketTreeView1.Bounds = new Rectangle(
                0,
                top,
                pocketTreeView1.Parent.Width,
                pocketTreeView1.Parent.Height - top);
        }

        private void pocketButtonSave_Click(object sender, EventArgs e)
        {
            if (SaveVehicleReport != null)
            {
                SaveVehicleReport(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Only link children under a module node raise ShowModuleFaults. Clicks on the module
        /// nodes themselves are ignored.
        /// </summary>
        private void pocketTreeView1_NodeMouseClick(object sender, PocketTreeNodeMouseClickEventArgs e)
        {
            // If this is not "child" node, we ignore it.
            if (e.Node.Parent == null)
            {
                return;
            }

            // if this is one of our link nodes, get the module item of its parent node.
            PocketTreeNodeLink link = e.Node as PocketTreeNodeLink;
            if (link != null)
            {
                // Child nodes are always links.
                ModuleItem item = e.Node.Parent.Tag as ModuleItem;
                if (item != null)
                {
                    // Active faults are always child link node 0.
                    bool showActive = e.Node.Index == 0;
                    if (ShowModuleFaults != null)
                    {
                        ShowModuleFaults(item, showActive);
                    }
                }
            }
        }

        private IContainer components;
        private PocketHeader pocketHeader1;
        private PocketButton pocketButtonSave;
        private PocketLabel pocketLabelModel;
        private PocketLabel pocketLabelESN;
        private PocketLabel pocketLabelVin;
        private PocketLabel pocketLabelMake;
        private PocketTreeView pocketTreeView1;
        private PocketLabel pocketLabelMaxVehicleSpeed;
        private PocketLabel pocketLabelMaxCruiseSpeed;
        private Panel panel1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Positions, sizes and texts come from resources. The labels and tree are placed inside
        /// panel1, which becomes the parent that LocatePocketTreeView measures against.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(VehicleSummaryView));
            pocketHeader1 = new PocketHeader();
            pocketButtonSave = new PocketButton();
            pocketLabelModel = new PocketLabel();
            pocketLabelESN = new PocketLabel();
            pocketLabelVin = new PocketLabel();
            pocketLabelMake = new PocketLabel();
            pocketTreeView1 = new PocketTreeView();
            pocketLabelMaxVehicleSpeed = new PocketLabel();
            pocketLabelMaxCruiseSpeed = new PocketLabel();
            panel1 = new Panel();
            panel1.SuspendLayout();
            SuspendLayout();
            // 
            // pocketHeader1
            // 
            resources.ApplyResources(pocketHeader1, "pocketHeader1");
            pocketHeader1.Name = "pocketHeader1";
            // 
            // pocketButtonSave
            // 
            resources.ApplyResources(pocketButtonSave, "pocketButtonSave");
            pocketButtonSave.Name = "pocketButtonSave";
            pocketButtonSave.Click += new EventHandler(pocketButtonSave_Click);
            // 
            // pocketLabelModel
            // 
            resources.ApplyResources(pocketLabelModel, "pocketLabelModel");
            pocketLabelModel.BackColor = Color.White;
            pocketLabelModel.Name = "pocketLabelModel";
            // 
            // pocketLabelESN
            // 
            resources.ApplyResources(pocketLabelESN, "pocketLabelESN");
            pocketLabelESN.BackColor = Color.White;
            pocketLabelESN.Name = "pocketLabelESN";
            // 
            // pocketLabelVin
            // 
            resources.ApplyResources(pocketLabelVin, "pocketLabelVin");
            pocketLabelVin.AutoEllipsis = true;
            pocketLabelVin.BackColor = Color.White;
            pocketLabelVin.Name = "pocketLabelVin";
            // 
            // pocketLabelMake
            // 
            resources.ApplyResources(pocketLabelMake, "pocketLabelMake");
            pocketLabelMake.BackColor = Color.White;
            pocketLabelMake.Name = "pocketLabelMake";
            // 
            // pocketTreeView1
            // 
            resources.ApplyResources(pocketTreeView1, "pocketTreeView1");
            pocketTreeView1.Name = "pocketTreeView1";
            pocketTreeView1.NodeMouseClick += new PocketTreeNodeMouseClickEventHandler(pocketTreeView1_NodeMouseClick);
            // 
            // pocketLabelMaxVehicleSpeed
            // 
            resources.ApplyResources(pocketLabelMaxVehicleSpeed, "pocketLabelMaxVehicleSpeed");
            pocketLabelMaxVehicleSpeed.BackColor = Color.White;
            pocketLabelMaxVehicleSpeed.Name = "pocketLabelMaxVehicleSpeed";
            // 
            // pocketLabelMaxCruiseSpeed
            // 
            resources.ApplyResources(pocketLabelMaxCruiseSpeed, "pocketLabelMaxCruiseSpeed");
            pocketLabelMaxCruiseSpeed.BackColor = Color.White;
            pocketLabelMaxCruiseSpeed.Name = "pocketLabelMaxCruiseSpeed";
            // 
            // panel1
            // 
            panel1.Controls.Add(pocketLabelMaxCruiseSpeed);
            panel1.Controls.Add(pocketLabelMaxVehicleSpeed);
            panel1.Controls.Add(pocketLabelModel);
            panel1.Controls.Add(pocketLabelESN);
            panel1.Controls.Add(pocketLabelVin);
            panel1.Controls.Add(pocketLabelMake);
            panel1.Controls.Add(pocketTreeView1);
            resources.ApplyResources(panel1, "panel1");
            panel1.Name = "panel1";
            // 
            // VehicleSummaryView
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            Controls.Add(panel1);
            Controls.Add(pocketButtonSave);
            Controls.Add(pocketHeader1);
            Name = "VehicleSummaryView";
            resources.ApplyResources(this, "$this");
            panel1.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
