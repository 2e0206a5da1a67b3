/*
 * A calibration view that lets the user pick one value for a datapoint from a list of enumeration
 * items. A presenter fills the labels through the public properties and fills the list through
 * SetDisplayedItems. It then listens for the ItemSelected and Cancel events. The OK button raises
 * ItemSelected with the chosen item, and the back key raises Cancel. Setting DatapointValue
 * re-evaluates whether OK is enabled, because that state depends on comparing the selection with
 * the current value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using OpenNETCF;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;
using Dorvodor.PocketIQ.Controls;
using Dorvodor.PocketIQ.Infrastructure.Views;
using Dorvodor.PocketIQ.Infrastructure.BusinessObjects;
using Dorvodor.Presenter.Generic;
using Dorvodor.Presenter.Generic.Views;
using Dorvodor.Presenter.Generic.Entities;

namespace Dorvodor.PocketIQ.Generic {
  public class CalibrationEnumView : GuiExtensionView, ICalibrationEnumView {
    #region Designer

    private System.ComponentModel.IContainer components;

    private Dorvodor.PocketIQ.Controls.PocketButton pocketButtonOk;
    private Dorvodor.PocketIQ.Controls.PocketLabel labelCurrentValue;
    private Dorvodor.PocketIQ.Controls.PocketLabel labelCurrentValueHeader;
    private Dorvodor.PocketIQ.Controls.PocketLabel labelTattleTale;
    private Dorvodor.PocketIQ.Controls.PocketLabel labelNewValueHeader;
    private Dorvodor.PocketIQ.Controls.PocketComboBox pocketComboBoxValues;
    private Dorvodor.PocketIQ.Controls.PocketLabel labelDescription;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalibrationEnumView));
      this.pocketButtonOk = new PocketButton();
      this.labelCurrentValue = new PocketLabel();
      this.labelCurrentValueHeader = new PocketLabel();
      this.labelTattleTale = new PocketLabel();
      this.labelNewValueHeader = new PocketLabel();
      this.pocketComboBoxValues = new PocketComboBox();
      this.labelDescription = new PocketLabel();
      this.pocketPanel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // pocketHeader1
      // 
      resources.ApplyResources(this.pocketHeader1, "pocketHeader1");
      // 
      // pocketPanel1
      // 
      resources.ApplyResources(this.pocketPanel1, "pocketPanel1");
      this.pocketPanel1.Controls.Add(this.labelDescription);
      this.pocketPanel1.Controls.Add(this.pocketComboBoxValues);
      this.pocketPanel1.Controls.Add(this.labelNewValueHeader);
      this.pocketPanel1.Controls.Add(this.labelTattleTale);
      this.pocketPanel1.Controls.Add(this.labelCurrentValue);
      this.pocketPanel1.Controls.Add(this.labelCurrentValueHeader);
      this.pocketPanel1.Size = new System.Drawing.Size(720, 924);
      // 
      // pocketButtonOk
      // 
      resources.ApplyResources(this.pocketButtonOk, "pocketButtonOk");
      this.pocketButtonOk.Name = "pocketButtonOk";
      this.pocketButtonOk.Click += new System.EventHandler(this.pocketButtonOk_Click);
      // 
      // labelCurrentValue
      // 
      resources.ApplyResources(this.labelCurrentValue, "labelCurrentValue");
      this.labelCurrentValue.Name = "labelCurrentValue";
      // 
      // labelCurrentValueHeader
      // 
      resources.ApplyResources(this.labelCurrentValueHeader, "labelCurrentValueHeader");
      this.labelCurrentValueHeader.Name = "labelCurrentValueHeader";
      // 
      // labelTattleTale
      // 
      resources.ApplyResources(this.labelTattleTale, "labelTattleTale");
      this.labelTattleTale.Name = "labelTattleTale";
      // 
      // labelNewValueHeader
      // 
      resources.ApplyResources(this.labelNewValueHeader, "labelNewValueHeader");
      this.labelNewValueHeader.Name = "labelNewValueHeader";
      // 
      // pocketComboBoxValues
      // 
      resources.ApplyResources(this.pocketComboBoxValues, "pocketComboBoxValues");
      this.pocketComboBoxValues.DrawMode = Dorvodor.CE.Windows.Forms.DrawMode.OwnerDrawVariable;
      this.pocketComboBoxValues.Name = "pocketComboBoxValues";
      this.pocketComboBoxValues.SelectionChangeCommitted += new System.EventHandler(this.comboBoxValues_SelectionChangeCommitted);
      // 
      // labelDescription
      // 
      resources.ApplyResources(this.labelDescription, "labelDescription");
      this.labelDescription.Name = "labelDescription";
      // 
      // CalibrationEnumView
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.Controls.Add(this.pocketButtonOk);
      this.HeaderText = "Parameter Details";
      this.Name = "CalibrationEnumView";
      this.Controls.SetChildIndex(this.pocketButtonOk, 0);
      this.Controls.SetChildIndex(this.pocketHeader1, 0);
      this.Controls.SetChildIndex(this.pocketPanel1, 0);
      this.pocketPanel1.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #endregion

    public CalibrationEnumView() {
      InitializeComponent();
      labelDescription.Font = PocketIq2Style.SubHeadingFont;
      labelCurrentValue.Font = PocketIq2Style.DefaultEmphasizedFont;
    }

    #region Events

    public event EventHandler Cancel;

    /// <summary>
    /// Raised by the OK button with the EnumItem stored in the selected list entry's Tag; it is not
    /// raised when nothing is selected.
    /// </summary>
    public event EventHandler<GenericEventArgs<EnumItem>> ItemSelected;

    #endregion

    #region Public Properties

    public string DatapointDescription {
      get { return labelDescription.Text; }
      set { labelDescription.Text = value; }
    }

    /// <summary>
    /// Setting this also recomputes the OK button state, since UpdateView compares the selection
    /// against this label's text.
    /// </summary>
    public string DatapointValue {
      get { return labelCurrentValue.Text; }
      set {
        labelCurrentValue.Text = value;
        UpdateView();
      }
    }

    public string TattleTaleDescription {
      get { return labelTattleTale.Text; }
      set { labelTattleTale.Text = value; }
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Replaces the list contents; a null sequence leaves the list empty. Each entry shows the
    /// item's Value and keeps the EnumItem itself in Tag so pocketButtonOk_Click can hand it back.
    /// BeginUpdate and EndUpdate bracket the changes.
    /// </summary>
    public void SetDisplayedItems(IEnumerable<EnumItem> items) {
      pocketComboBoxValues.BeginUpdate();
      pocketComboBoxValues.Items.Clear();
      if (items != null) {
        foreach (EnumItem item in items) {
          pocketComboBoxValues.Items.Add(new PocketListItem(item.Value) { Tag = item });
        }
      }
      pocketComboBoxValues.EndUpdate();
    }

    /// <summary>
    /// Takes and returns plain ints, casting them to and from the message helper's button, icon and
    /// result enums, so callers pass the numeric values of those enums.
    /// </summary>
    public int ShowMessage(string text, string caption, int buttons, int icon) {
      return (int)MessageViewHelper.Show(text, caption, (MessageViewButtons)buttons, (MessageViewType)icon);
    }

    #endregion

    #region Protected Methods

    protected override void OnBackKeyPressed(CancelEventArgs e) {
      if (Cancel != null) {
        Cancel(this, EventArgs.Empty);
      }
      // Marks the back key as handled before calling the base, so the base handler receives it
      // already cancelled.
      e.Cancel = true;
      base.OnBackKeyPressed(e);
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// For example, with current value "Low", a selected item whose string form is "Low" disables
    /// OK and one whose string form is "High" enables it.
    /// </summary>
    private void UpdateView() {
      if (pocketComboBoxValues.SelectedItem != null) {
        // Enable ok button, based on new value is different than current value.
        pocketButtonOk.Enabled = pocketComboBoxValues.SelectedItem.ToString() != labelCurrentValue.Text;
      } else {
        // Disable ok button.
        pocketButtonOk.Enabled = false;
      }
    }

    // Enable ok button when an item is selected.
    private void comboBoxValues_SelectionChangeCommitted(object sender, EventArgs e) {
      pocketButtonOk.Enabled = pocketComboBoxValues.SelectedItem == null ? false : true;
    }

    private void pocketButtonOk_Click(object sender, EventArgs e) {
      if (pocketComboBoxValues.SelectedItem != null) {
        // Tag was set to the EnumItem in SetDisplayedItems; the as-cast yields null if some other
        // object is stored there.
        EnumItem item = pocketComboBoxValues.SelectedItem.Tag as EnumItem;
        if (ItemSelected != null) {
          ItemSelected(this, new GenericEventArgs<EnumItem>(item));
        }
      }
    }

    #endregion

    #region IGenericView Implementation

    /// <summary>
    /// Explicit interface implementation forwarding to Control.Invoke, which runs the delegate on
    /// the control's UI thread and returns its result.
    /// </summary>
    object IGenericView.Invoke(Delegate method) {
      return base.Invoke(method);
    }

    #endregion
  }
}
