namespace Dorvodor.PocketIQ.Main.Views
{
	using OpenNETCF.IoC.UI;
	using System;
	using System.Windows.Forms;
	using Dorvodor.PocketIQ.Controls;
	using Dorvodor.IQ.TouchControls;
	using Dorvodor.IQ.Xvds;
	using System.Collections.Generic;
	using System.ComponentModel;
	
	public class FreezeFrameView : PocketView, IFreezeFrameView
	{
		private System.ComponentModel.IContainer components;
		private PocketDatapointList pocketDatapointList1;
		private PocketLabel pocketLabelDescription;
		private PocketLabel pocketLabelId;
		private PocketHeader pocketHeader1;
		private System.Windows.Forms.Panel panel1;
		
		public FreezeFrameView()
		{
			this.InitializeComponent();
		}
		
		public void SetDisplayedFault(FaultCode faultCode)
		{
			if (faultCode == null)
			{
				this.pocketLabelDescription.Text = string.Empty;
				this.pocketLabelId.Text = string.Empty;
			}
			else
			{
				this.pocketLabelDescription.Text = faultCode.Description;
				
				if ((faultCode.IdType.Value ?? string.Empty).StartsWith("UDS", StringComparison.OrdinalIgnoreCase))
				{
					this.pocketLabelId.Text = string.Format("{0}: {1}", faultCode.IdType.Value, faultCode.Id.Value);
				}
				else
				{
					this.pocketLabelId.Text = string.Format("{0}: {1}  FMI: {2}", faultCode.IdType.Value, faultCode.Id.Value, faultCode.Fmi.Value);
				}
			}
		}
		
		public void SetDisplayedFreezeFrameData(IEnumerable<Datapoint> datapoints)
		{
			this.pocketDatapointList1.BeginUpdate();
			this.pocketDatapointList1.Items.Clear();
			
			foreach(var datapoint in datapoints)
			{
				var item = new PocketDatapointListItem(datapoint.LongDescription);
				item.Tag = datapoint;
				item.Value = datapoint.ValueWithUnit;
				pocketDatapointList1.Items.Add(item);
			}
			
			this.pocketDatapointList1.EndUpdate();
		}
		
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FreezeFrameView));
			this.pocketDatapointList1 = new PocketDatapointList();
			this.pocketLabelDescription = new PocketLabel();
			this.pocketLabelId = new PocketLabel();
			this.pocketHeader1 = new PocketHeader();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// pocketDatapointList1
			// 
			resources.ApplyResources(this.pocketDatapointList1, "pocketDatapointList1");
			this.pocketDatapointList1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pocketDatapointList1.Name = "pocketDatapointList1";
			// 
			// pocketLabelDescription
			// 
			resources.ApplyResources(this.pocketLabelDescription, "pocketLabelDescription");
			this.pocketLabelDescription.Name = "pocketLabelDescription";
			// 
			// pocketLabelId
			// 
			resources.ApplyResources(this.pocketLabelId, "pocketLabelId");
			this.pocketLabelId.Name = "pocketLabelId";
			// 
			// pocketHeader1
			// 
			resources.ApplyResources(this.pocketHeader1, "pocketHeader1");
			this.pocketHeader1.Name = "pocketHeader1";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.pocketLabelId);
			this.panel1.Controls.Add(this.pocketLabelDescription);
			this.panel1.Controls.Add(this.pocketDatapointList1);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// FreezeFrameView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.pocketHeader1);
			this.Name = "FreezeFrameView";
			resources.ApplyResources(this, "$this");
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
