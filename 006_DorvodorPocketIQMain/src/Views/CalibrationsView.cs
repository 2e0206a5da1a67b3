/*
 * A touch-screen view that lists a module's calibration parameters and turns user actions into
 * events for an outside controller. The controller pushes data in through the ICalibrationsView
 * setters: module choices for the combo box, parameter rows for the list, the session name and the
 * pending datapoints. Each list row and combo entry carries its model object in Tag. Later updates
 * and event handlers read that Tag back to find the model item, so Tag must always hold a
 * ParameterItem or ModuleItem.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Dorvodor.PocketIQ.Controls;
using Dorvodor.PocketIQ.Infrastructure.Views;
using Dorvodor.PocketIQ.Main.Model;
using Dorvodor.IQ.TouchControls;
using OpenNETCF.IoC;
using Dorvodor.IQ.Xvds;
using Dorvodor.PocketIQ.Controls;
using Dorvodor.PocketIQ.Main.Model;
using Dorvodor.IQ.TouchControls;
using Dorvodor.PocketIQ.Infrastructure.Views;
using Dorvodor.PocketIQ.Main.Properties;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Dorvodor.PocketIQ.Main.Views {
  public class CalibrationsView : PocketView, ICalibrationsView {

    private System.ComponentModel.IContainer components;
    private PocketHeader pocketHeader1;
    private PocketButton pocketButtonSave;
    private PocketButton pocketButtonChangeSession;
    private PocketDatapointList pocketDatapointList1;
    private PocketButton pocketButtonUpdate;
    private PocketSessionLabel pocketLabelSession;
    private PocketComboBox pocketComboBoxModules;
    private Panel panel1;
    
    public CalibrationsView() {
      InitializeComponent();      
    }

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalibrationsView));
      pocketHeader1 = new PocketHeader();
      pocketButtonSave = new PocketButton();
      pocketButtonChangeSession = new PocketButton();
      pocketDatapointList1 = new PocketDatapointList();
      pocketButtonUpdate = new PocketButton();
      pocketLabelSession = new PocketSessionLabel();
      pocketComboBoxModules = new PocketComboBox();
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
      // pocketButtonChangeSession
      // 
      resources.ApplyResources(pocketButtonChangeSession, "pocketButtonChangeSession");
      pocketButtonChangeSession.Name = "pocketButtonChangeSession";
      pocketButtonChangeSession.Click += new EventHandler(pocketButtonChangeSession_Click);
      // 
      // pocketDatapointList1
      // 
      resources.ApplyResources(pocketDatapointList1, "pocketDatapointList1");
      pocketDatapointList1.Name = "pocketDatapointList1";
      pocketDatapointList1.ItemActivate += new EventHandler(pocketDatapointList1_ItemActivate);
      // 
      // pocketButtonUpdate
      // 
      resources.ApplyResources(pocketButtonUpdate, "pocketButtonUpdate");
      pocketButtonUpdate.Name = "pocketButtonUpdate";
      pocketButtonUpdate.Click += new EventHandler(pocketButtonUpdate_Click);
      // 
      // pocketLabelSession
      // 
      resources.ApplyResources(pocketLabelSession, "pocketLabelSession");
      pocketLabelSession.Name = "pocketLabelSession";
      // 
      // pocketComboBoxModules
      // 
      resources.ApplyResources(pocketComboBoxModules, "pocketComboBoxModules");
      pocketComboBoxModules.DrawMode = Dorvodor.CE.Windows.Forms.DrawMode.OwnerDrawVariable;
      pocketComboBoxModules.Name = "pocketComboBoxModules";
      pocketComboBoxModules.SelectionChangeCommitted += new EventHandler(pocketComboBoxModules_SelectionChangeCommitted);
      // 
      // panel1
      // 
      panel1.Controls.Add(pocketComboBoxModules);
      panel1.Controls.Add(pocketLabelSession);
      panel1.Controls.Add(pocketButtonUpdate);
      panel1.Controls.Add(pocketDatapointList1);
      panel1.Controls.Add(pocketButtonChangeSession);
      resources.ApplyResources(panel1, "panel1");
      panel1.Name = "panel1";
      // 
      // CalibrationsView
      // 
      AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      AutoScaleMode = AutoScaleMode.Dpi;
      Controls.Add(panel1);
      Controls.Add(pocketButtonSave);
      Controls.Add(pocketHeader1);
      Name = "CalibrationsView";
      resources.ApplyResources(this, "$this");
      panel1.ResumeLayout(false);
      ResumeLayout(false);
    }

    /// <summary>
    /// Clears the list selection each time the view is shown, so it comes back with no row
    /// highlighted.
    /// </summary>
    public override void OnActivated() {
      pocketDatapointList1.SelectedItem = null;
      base.OnActivated();
    }

    /// <summary>
    /// Fills one row from a ParameterItem, and is shared by the initial fill and by single-row
    /// updates. A readable item shows its description and value, locked unless writable. An
    /// unreadable item shows placeholder text, always locked, and can be unlocked only with read
    /// permission.
    /// </summary>
    private void UpdatePocketDatapointListItem(PocketDatapointListItem item, ParameterItem parameterItem) {
      if (parameterItem.Readable) {
        item.Locked = !parameterItem.Writable;
        item.Text = parameterItem.Datapoint.LongDescription;
        item.Unlockable = parameterItem.WritableWithPermission;
        item.Value = parameterItem.Datapoint.ValueWithUnit;
      } else {
        item.Locked = true;
        item.Text = "############";
        item.Unlockable = parameterItem.ReadableWithPermission;
        item.Value = "####";
      }
      // Id, lock icon and Tag are set in both branches, so a row that switches between readable
      // and unreadable keeps its identity and its model link.
      item.Id = parameterItem.DalnemexId;
      item.ShowLock = true;
      item.Tag = parameterItem;
    }
    #region View Handling
    /// <summary>
    /// The three button handlers only raise the matching event and do nothing themselves when no
    /// one has subscribed.
    /// </summary>
    private void pocketButtonChangeSession_Click(object sender, EventArgs e) {
      if (ChangeSession != null) ChangeSession(this, EventArgs.Empty);
    }

    private void pocketButtonSave_Click(object sender, EventArgs e) {
      if (SaveReport != null) SaveReport(this, EventArgs.Empty);
    }

    private void pocketButtonUpdate_Click(object sender, EventArgs e) {
      if (UpdateAll != null) UpdateAll(this, EventArgs.Empty);
    }

    /// <summary>
    /// SelectedIndex of -1 means nothing is selected, so no event is raised and the Tag cast is
    /// skipped.
    /// </summary>
    private void pocketComboBoxModules_SelectionChangeCommitted(object sender, EventArgs e) {
      if (pocketComboBoxModules.SelectedIndex != -1) {
        ModuleItem moduleItem = (ModuleItem)pocketComboBoxModules.SelectedItem.Tag;
        if (SelectedModuleItemChanged != null)
          SelectedModuleItemChanged(this, new GenericEventArgs<ModuleItem>(moduleItem));
      }
    }

    /// <summary>
    /// Rows whose Tag is not a ParameterItem are ignored rather than raising ParameterItemSelected.
    /// </summary>
    private void pocketDatapointList1_ItemActivate(object sender, EventArgs e) {
      ParameterItem parameterItem = (pocketDatapointList1.SelectedItem.Tag as ParameterItem);
      if (parameterItem != null)
        if (ParameterItemSelected != null)
          ParameterItemSelected(this, new GenericEventArgs<ParameterItem>(parameterItem));
    }
    #endregion

    #region ICalibrationsView Members
    public event EventHandler ChangeSession;
    public event EventHandler<GenericEventArgs<ParameterItem>> ParameterItemSelected;
    public event EventHandler SaveReport;
    public event EventHandler<GenericEventArgs<ModuleItem>> SelectedModuleItemChanged;
    public event EventHandler UpdateAll;

    /// <summary>
    /// Rebuilds the list from scratch. BeginUpdate and EndUpdate bracket the rebuild so it repaints
    /// once.
    /// </summary>
    public void SetDisplayedParameterItems(IEnumerable<ParameterItem> parameterItems) {

      pocketDatapointList1.BeginUpdate();
      pocketDatapointList1.Items.Clear();
      foreach (ParameterItem parameterItem in parameterItems) {
        // Unreadable items are left out here. The unreadable branch of
        // UpdatePocketDatapointListItem is therefore reached only when
        // UpdateDisplayedParameterItem refreshes a row that was added as readable.
        if (parameterItem.Readable) {
          PocketDatapointListItem item = new PocketDatapointListItem();
          UpdatePocketDatapointListItem(item, parameterItem);
          pocketDatapointList1.Items.Add(item);
        } 
      }
      pocketDatapointList1.EndUpdate();
    }

    public void SetDisplayedModuleItems(IEnumerable<ModuleItem> displayedModuleItems) {
      pocketComboBoxModules.BeginUpdate();
      pocketComboBoxModules.Items.Clear();
      foreach (ModuleItem moduleItem in displayedModuleItems) {
        PocketListItem item = new PocketListItem(moduleItem.Description);
        item.ShowSubText = true;
        item.SubFont = PocketIq2Style.DefaultListItemSubFont;
        item.SubText = moduleItem.SubText;
        // The ModuleItem kept in Tag is what the selection handler casts back and what the lookups
        // below match on.
        item.Tag = moduleItem;
        pocketComboBoxModules.Items.Add(item);
      }
      pocketComboBoxModules.EndUpdate();
    }

    public void SetDisplayedSessionName(string session) {
      pocketLabelSession.Text = session;
    }

    /// <summary>
    /// Marks rows whose datapoint is pending in yellow and shows the pending value. All other rows
    /// get the list background back. SingleOrDefault throws if the same datapoint appears twice in
    /// pendingDatapoints.
    /// </summary>
    public void SetPendingDatapoints(IEnumerable<Datapoint> pendingDatapoints) {
    
      foreach (PocketDatapointListItem item in pocketDatapointList1.Items) {
        ParameterItem parameterItem = (ParameterItem) item.Tag;
        // Matching uses the == operator on Datapoint, the same comparison
        // UpdateDisplayedParameterItem uses.
        Datapoint dp = pendingDatapoints.SingleOrDefault<Datapoint>(d => d == parameterItem.Datapoint);
        if (dp != null) {
          item.BackColor = System.Drawing.Color.Yellow;
          item.Value = dp.ValueWithUnit;
        } else {
          item.BackColor = pocketDatapointList1.BackColor;
        }
      }

      // With three pending datapoints, the button is enabled and its label is Strings.Program
      // followed by " (3)". With none, the button is disabled and shows the bare label.
      pocketButtonUpdate.Enabled = pendingDatapoints.Count<Datapoint>() > 0;
      if (pocketButtonUpdate.Enabled)
        pocketButtonUpdate.Text = string.Format("{0} ({1})", Strings.Program, pendingDatapoints.Count<Datapoint>());
      else
        pocketButtonUpdate.Text = Strings.Program;
    }

    /// <summary>
    /// Matches combo entries by their Module field, not by ModuleItem instance, and selects the
    /// first match. If nothing matches, the current selection is left unchanged.
    /// </summary>
    public void SetSelectedModuleItem(ModuleItem moduleItem) {
      foreach (PocketListItem item in pocketComboBoxModules.Items) {
        ModuleItem mi = (ModuleItem)item.Tag;
        if (mi.Module == moduleItem.Module) {
          pocketComboBoxModules.SelectedItem = item;
          break;
        }
      }
    }

    /// <summary>
    /// Swaps in the new ModuleItem and its description for the first entry with the same Module, so
    /// later selections raise the fresh object.
    /// </summary>
    public void UpdateModuleItem(ModuleItem moduleItem)
    {
      foreach (PocketListItem item in pocketComboBoxModules.Items)
      {
        ModuleItem mi = (ModuleItem)item.Tag;
        if (mi.Module == moduleItem.Module)
        {
          item.Tag = moduleItem;
          item.Text = moduleItem.Description;
          break;
        }
      }
    }

    /// <summary>
    /// Refreshes only the first row whose datapoint matches. A parameter with no row on screen is
    /// ignored.
    /// </summary>
    public void UpdateDisplayedParameterItem(ParameterItem parameterItem) {
      foreach (PocketDatapointListItem item in pocketDatapointList1.Items) {
        ParameterItem pi = (ParameterItem)item.Tag;
        if (parameterItem.Datapoint == pi.Datapoint) {
          UpdatePocketDatapointListItem(item, parameterItem);
          break;
        }
      }      
    }

    /// <summary>
    /// Hides the program button entirely when batch update is off, independent of the enabled state
    /// set by SetPendingDatapoints.
    /// </summary>
    public void UpdateProgramButton(bool batchUpdate) {
      pocketButtonUpdate.Visible = batchUpdate;
    }

    #endregion
  }
}
