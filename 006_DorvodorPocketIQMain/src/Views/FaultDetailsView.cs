/*
 * Shows the details of a fault as plain text lines in a tree, with a freeze-frame link node and a
 * Clear button. SetDisplayedFaultCode and SetDisplayedSnapshotFault each empty the tree, refill it
 * from their fault and set whether the fault may be cleared; that choice reaches the button only
 * in OnActivated, so the set call must come before the view is activated. Clicking the link raises
 * ShowFreezeFrame; Clear raises ClearFault and then returns to the previous view.
 */
namespace Dorvodor.PocketIQ.Main.Views
{
    using System;
    using Dorvodor.PocketIQ.Controls;
    using Dorvodor.IQ.Snapshot;
    using Dorvodor.IQ.Xvds;

    public class FaultDetailsView : PocketView, IFaultDetailsView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private PocketHeader pocketHeader1;
        private PocketTreeView pocketTreeView1;
        private PocketButton pocketButtonClear;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Set by the two display methods and copied to the Clear button's visibility in
        /// OnActivated.
        /// </summary>
        private bool clearable;
	
		public FaultDetailsView()
		{
			this.InitializeComponent();
		}

        private void pocketTreeView1_NodeMouseClick(object sender, PocketTreeNodeMouseClickEventArgs e)
        {
            // Other nodes, and link nodes with any other text, are ignored.
            if( (e.Node is PocketTreeNodeLink) && (e.Node.Text == Strings.FreezeFrameHeading))
            {
                if( null != ShowFreezeFrame )
                {
                    ShowFreezeFrame(this, EventArgs.Empty );
                }
            }
        }

        private void pocketButtonClear_Click(object sender, EventArgs e)
        {
            // With no handler attached the click does nothing and the view stays open.
            if (null != ClearFault)
            {
                ClearFault(sender, e);
                // The view closes only after the handler has run, so the handler still sees this
                // view as current.
                Dorvodor.PocketIQ.Infrastructure.Constants.CommonWorkspaces.Body.Show(this.PreviousView);
            }
        }

        public event EventHandler ShowFreezeFrame;
        public event EventHandler ClearFault;

        public void SetDisplayedFaultCode(FaultCode fault)
        {
            // Emptied first, so a null fault leaves no lines from the previous one.
            pocketTreeView1.Nodes.Clear();
            // A null fault leaves the details empty, with nothing to clear.
            if (fault == null)
            {
                clearable = false;
                return;
            }
            pocketTreeView1.Nodes.Add(string.Format("{0}: {1}", Strings.Component, fault.Module.Name));
            pocketTreeView1.Nodes.Add(string.Format("{0}: {1}", Strings.Application, fault.Module.ApplicationName));
            pocketTreeView1.Nodes.Add(fault.Description);
            // A null id type becomes empty here, so the StartsWith tests below need no null check.
            String idType = fault.IdType.Value ?? String.Empty;
            FaultCodeAttribute fca = fault.FlashCode;
            // A "DTC" flash code shows as "DTC: value"; any other kind uses the FaultFlashCode
            // format, but is left out when the id type starts with "UDS" in any case, e.g.
            // "uds-x".
            if ( false == string.IsNullOrEmpty(fca.Value))
            {
                fca = fault.FlashCode;
                if( (fca.Description == "DTC" ))
                {
                        pocketTreeView1.Nodes.Add(string.Format("DTC: {0}", fault.FlashCode.Value));
                }
                else if(false == idType.StartsWith("UDS", StringComparison.OrdinalIgnoreCase))
                {
                    pocketTreeView1.Nodes.Add(string.Format(Strings.FaultFlashCode, fault.FlashCode.Value));
                }
            }
            pocketTreeView1.Nodes.Add(string.Format("{0}: {1}", fault.IdType.Value, fault.Id.Value));
            // UDS id types get no FMI line.
            if (false == idType.StartsWith("UDS",StringComparison.OrdinalIgnoreCase))
            {
                pocketTreeView1.Nodes.Add(string.Format(Strings.FaultFmi,fault.Fmi.Value) );
            }
            fca = fault.FmiDescription;
            if( false == string.IsNullOrEmpty(fca.Value) )
            {
                pocketTreeView1.Nodes.Add(fault.FmiDescription.Value);
            }
            fca = fault.Occurrences;
            if (false == string.IsNullOrEmpty(fca.Value) )
            {
                pocketTreeView1.Nodes.Add(string.Format(Strings.FaultOccurrences,fault.Occurrences.Value));
            }
            // Clear is offered only for a fault that can clear itself and is no longer active.
            clearable = fault.CanSelfClear && !fault.IsActive;
        }

        // Clear is shown or hidden once the view is up: under Mono a button shown while its view is hidden stays hidden.
        public override void OnActivated()
        {
            pocketButtonClear.Visible = clearable;
            base.OnActivated();
        }

        public void SetDisplayedFreezeFrameData(System.Collections.Generic.IEnumerable<Datapoint> data)
        {
            // Appended below the lines already shown, so call it after the fault is set; the next
            // display call removes it again.
            PocketTreeNodeLink node = new PocketTreeNodeLink(Strings.FreezeFrameHeading);
            pocketTreeView1.Nodes.Add(node);
        }

        public void SetDisplayedSnapshotFault(SnapshotFault fault)
        {
            // Unlike SetDisplayedFaultCode there is no null check, and the FMI line is shown
            // whatever the id type.
            pocketTreeView1.Nodes.Clear();
            pocketTreeView1.Nodes.Add(string.Format("{0}: {1}", Strings.Component, fault.Module.Name));
            pocketTreeView1.Nodes.Add(string.Format("{0}: {1}", Strings.Application, fault.Module.ApplicationName));
            pocketTreeView1.Nodes.Add(fault.Description);
            if (false == string.IsNullOrEmpty(fault.FlashCode))
            {
                if((fault.FlashCodeType == "DTC"))
                {
                    pocketTreeView1.Nodes.Add(string.Format("DTC: {0}", fault.FlashCode));
                }
                else
                {
                    pocketTreeView1.Nodes.Add(string.Format(Strings.FaultFlashCode, fault.FlashCode));
                }
            }
            pocketTreeView1.Nodes.Add(string.Format("{0}: {1}", fault.IdType, fault.Id));
            pocketTreeView1.Nodes.Add(string.Format(Strings.FaultFmi, fault.Fmi));
            if (false == string.IsNullOrEmpty(fault.FmiDescription))
            {
                pocketTreeView1.Nodes.Add(fault.FmiDescription);
            }
            if (false == string.IsNullOrEmpty(fault.Occurrences))
            {
                pocketTreeView1.Nodes.Add(string.Format(Strings.FaultOccurrences, fault.Occurrences));
            }
            // Snapshot faults are recorded data, so Clear is never offered for them.
            clearable = false;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FaultDetailsView));
            this.pocketHeader1 = new Dorvodor.PocketIQ.Controls.PocketHeader();
            this.pocketTreeView1 = new Dorvodor.PocketIQ.Controls.PocketTreeView();
            this.pocketButtonClear = new Dorvodor.PocketIQ.Controls.PocketButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pocketHeader1
            // 
            resources.ApplyResources(this.pocketHeader1, "pocketHeader1");
            this.pocketHeader1.Name = "pocketHeader1";
            // 
            // pocketTreeView1
            // 
            resources.ApplyResources(this.pocketTreeView1, "pocketTreeView1");
            this.pocketTreeView1.Name = "pocketTreeView1";
            this.pocketTreeView1.NodeMouseClick += new Dorvodor.PocketIQ.Controls.PocketTreeNodeMouseClickEventHandler(this.pocketTreeView1_NodeMouseClick);
            // 
            // pocketButtonClear
            // 
            resources.ApplyResources(this.pocketButtonClear, "pocketButtonClear");
            this.pocketButtonClear.Name = "pocketButtonClear";
            this.pocketButtonClear.Click += new System.EventHandler(this.pocketButtonClear_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pocketButtonClear);
            this.panel1.Controls.Add(this.pocketTreeView1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // FaultDetailsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pocketHeader1);
            this.Name = "FaultDetailsView";
            resources.ApplyResources(this, "$this");
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }



        #endregion
    }
}
