/*
 * Shows parameter rows, a module combo box and a session name, and turns user actions into events
 * for listeners through ITestsView. Callers push data in through the Set methods, which rebuild
 * the controls and store each model object in its row's Tag. The event handlers later read that
 * Tag back, so the Tag is the only link from a row to its model item. The change-session button, a
 * committed module selection and list item activation each raise one of the three public events.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Dorvodor.PocketIQ.Main.Model;
using Dorvodor.PocketIQ.Controls;
using OpenNETCF.IoC;

namespace Dorvodor.PocketIQ.Main.Views
{
	public class TestsView : PocketView, ITestsView
	{
        private System.ComponentModel.IContainer components = null;
        private PocketHeader pocketHeader1;
        private PocketButton pocketButtonChangeSession;
        private PocketSessionLabel pocketLabelSession;
        private PocketDatapointList pocketDatapointList1;
        private PocketComboBox pocketComboBoxModules;
        private Panel panel1;

        public event EventHandler ChangeSession;
        public event EventHandler<GenericEventArgs<ParameterItem>> ParameterItemSelected;
        public event EventHandler<GenericEventArgs<ModuleItem>> SelectedModuleItemChanged;

        /// <summary>
        /// The designer container is disposed only on an explicit Dispose call, not when disposing
        /// is false, and the base class then does its own cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout stays suspended while resources are applied to every control, and both
        /// ResumeLayout calls pass false so no immediate layout pass is forced.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TestsView));
            this.pocketHeader1 = new PocketHeader();
            this.pocketButtonChangeSession = new PocketButton();
            this.pocketLabelSession = new PocketSessionLabel();
            this.pocketDatapointList1 = new PocketDatapointList();
            this.pocketComboBoxModules = new PocketComboBox();
            this.panel1 = new Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pocketHeader1
            // 
            resources.ApplyResources(this.pocketHeader1, "pocketHeader1");
            this.pocketHeader1.Name = "pocketHeader1";
            // 
            // pocketButtonChangeSession
            // 
            resources.ApplyResources(this.pocketButtonChangeSession, "pocketButtonChangeSession");
            this.pocketButtonChangeSession.Name = "pocketButtonChangeSession";
            this.pocketButtonChangeSession.Click += new EventHandler(this.pocketButtonChangeSession_Click);
            // 
            // pocketLabelSession
            // 
            resources.ApplyResources(this.pocketLabelSession, "pocketLabelSession");
            this.pocketLabelSession.Name = "pocketLabelSession";
            // 
            // pocketDatapointList1
            // 
            resources.ApplyResources(this.pocketDatapointList1, "pocketDatapointList1");
            this.pocketDatapointList1.Name = "pocketDatapointList1";
            this.pocketDatapointList1.ItemActivate += new EventHandler(this.pocketList1_ItemActivate);
            // 
            // pocketComboBoxModules
            // 
            resources.ApplyResources(this.pocketComboBoxModules, "pocketComboBoxModules");
            this.pocketComboBoxModules.DrawMode = Dorvodor.CE.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.pocketComboBoxModules.Name = "pocketComboBoxModules";
            this.pocketComboBoxModules.SelectionChangeCommitted += new EventHandler(this.pocketComboBoxModules_SelectionChangeCommitted);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pocketComboBoxModules);
            this.panel1.Controls.Add(this.pocketDatapointList1);
            this.panel1.Controls.Add(this.pocketLabelSession);
            this.panel1.Controls.Add(this.pocketButtonChangeSession);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // TestsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pocketHeader1);
            this.Name = "TestsView";
            resources.ApplyResources(this, "$this");
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        public void SetDisplayedParameterItems(IEnumerable<ParameterItem> parameterItems)
        {
            // BeginUpdate and EndUpdate wrap the clear and the refill, so the list redraws once
            // instead of once per added row.
            pocketDatapointList1.BeginUpdate();
            pocketDatapointList1.Items.Clear();
            PocketDatapointListItem item;
            foreach (var p in parameterItems)
            {
                // Only readable parameters, or those readable with permission, get a row; the rest
                // are left out of the list.
                if (p.Readable || p.ReadableWithPermission)
                {
					item = null;
					// A row readable only with permission shows a fixed masked text instead of the
					// description, stays locked, and is marked unlockable.
					if (!p.Readable)
					{
		                item = new PocketDatapointListItem("############");
						item.Locked = true;
						item.Unlockable = p.ReadableWithPermission;
					}
					else
					{
						item = new PocketDatapointListItem(p.Datapoint.LongDescription);
						// For readable rows the lock follows write access: for example, Writable
						// false and WritableWithPermission true gives a locked row that can be
						// unlocked.
						item.Locked = !p.Writable;
						item.Unlockable = p.WritableWithPermission;
					}

	                item.Id = p.DalnemexId;
	                item.ShowLock = true;
	                // The ParameterItem kept in Tag is what pocketList1_ItemActivate later sends
	                // in ParameterItemSelected.
	                item.Tag = p;

	                pocketDatapointList1.Items.Add(item);
				}
            }

            pocketDatapointList1.EndUpdate();
        }

        public void SetDisplayedModuleItems(IEnumerable<ModuleItem> displayedModuleItems)
        {
            pocketComboBoxModules.BeginUpdate();
            pocketComboBoxModules.Items.Clear();

			PocketListItem item;
            foreach (var moduleItem in displayedModuleItems)
            {
				item = new PocketListItem(moduleItem.Description);
				item.ShowSubText = true;
				item.SubText = moduleItem.Module.ApplicationName;
				// SetSelectedModuleItem and the selection handler both cast this Tag back to
				// ModuleItem.
				item.Tag = moduleItem;

                pocketComboBoxModules.Items.Add(item);
			}

            pocketComboBoxModules.EndUpdate();
        }

        public void SetDisplayedSessionName(string session)
        {
            pocketLabelSession.Text = session;
        }

        /// <summary>
        /// Rows are matched by comparing Module with ==, not by the ModuleItem itself. If no row
        /// matches, the current selection is left as it was.
        /// </summary>
        public void SetSelectedModuleItem(ModuleItem moduleItem)
        {
            foreach (PocketListItem item in pocketComboBoxModules.Items)
            {
				var itemModuleItem = (ModuleItem)item.Tag;
				if (itemModuleItem.Module == moduleItem.Module)
                {
                    pocketComboBoxModules.SelectedItem = item;
                    break;
                }
            }
        }

        public void ShowSafetyMessage(string html, string caption)
        {
            // ShowDialog blocks until the user closes the dialog, and the using block disposes it
            // afterwards.
            using (var dlg = new PocketHtmlMessageBox())
            {
                dlg.BackColor = System.Drawing.Color.Black;
                dlg.Buttons = PocketMessageBoxButtons.OK;
                dlg.Caption = caption;
                dlg.ForeColor = System.Drawing.Color.Yellow;
                dlg.Html = html;
                dlg.MessageType = PocketMessageBoxIcon.Warning;
                dlg.ShowDialog();
            }
        }

		public TestsView()
		{
			InitializeComponent();
		}

        private void OnChangeSession(EventArgs e)
        {
            // The null check skips raising when there are no subscribers, because invoking a null
            // delegate would throw.
            if (this.ChangeSession != null)
                this.ChangeSession(this, e);
        }

        private void OnParameterItemSelected(GenericEventArgs<ParameterItem> e)
        {
            if (this.ParameterItemSelected != null)
                this.ParameterItemSelected(this, e);
        }

        private void OnSelectedModuleItemChanged(GenericEventArgs<ModuleItem> e)
        {
            if (this.SelectedModuleItemChanged != null)
                this.SelectedModuleItemChanged(this, e);
        }

        private void pocketButtonChangeSession_Click(object sender, EventArgs e)
        {
            this.OnChangeSession(EventArgs.Empty);
        }

        private void pocketComboBoxModules_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // An index of -1 means nothing is selected, so no Tag is read and no event is raised.
            if (pocketComboBoxModules.SelectedIndex != -1)
            {
                var moduleItem = (ModuleItem)pocketComboBoxModules.SelectedItem.Tag;
                this.OnSelectedModuleItemChanged(new GenericEventArgs<ModuleItem>(moduleItem));
            }
        }

        private void pocketList1_ItemActivate(object sender, EventArgs e)
        {
            // If the Tag is not a ParameterItem, the as cast returns null and no event is raised.
            var parameterItem = pocketDatapointList1.SelectedItem.Tag as ParameterItem;
            if (parameterItem != null)
                this.OnParameterItemSelected(new GenericEventArgs<ParameterItem>(parameterItem));
        }
    }
}
