/*
 * A Windows Forms view where the user enters an activation code, typing or using the on-screen
 * keyboard, and submits it. KeyPress drops disallowed characters and shows an error, while each
 * text change re-checks whether Apply is enabled. Both the Apply click and an Enter key-up raise
 * CodeApplied, and the handler reads ActivationCode and may call ShowErrorMessage or
 * ClearActivationCode. Activating the view clears the field first.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using Dorvodor.PocketIQ.Controls;
using Dorvodor.PocketIQ.Infrastructure.Views;

namespace Dorvodor.PocketIQ.Main.Views
{
  public class ActivationCodeView : PocketView, IActivationCodeView
  {
    private IContainer components;
    private PocketButton buttonApply;
    private PocketHeader pocketHeader;
    private PocketLabel pocketLabelInstructions;
    private PocketKeyboard pocketKeyboard1;
    private PocketLabel pocketLabelError;
    private PocketTextBox textBoxExActivationCode;
    private Panel panel1;

    public ActivationCodeView()
    {
      InitializeComponent();
    }

    public override void OnActivated()
    {
      base.OnActivated();

      ClearActivationCode();
      // Called directly so Apply's state matches the cleared field.
      UpdateView();
    }

    public override void OnDeactivated()
    {
      base.OnDeactivated();

      // Keeps the keyboard from staying on screen after the view is left.
      pocketKeyboard1.Hide();
    }


    public event EventHandler CodeApplied;

    public string ActivationCode
    {
      get { return textBoxExActivationCode.Text; }
    }

    public void ClearActivationCode()
    {
      textBoxExActivationCode.Text = string.Empty;
    }

    public void ShowErrorMessage(string errorMessage)
    {
      pocketLabelError.Text = errorMessage;
    }


    private void buttonApply_Click(object sender, EventArgs e)
    {
      if (CodeApplied != null)
        CodeApplied(this, e);
    }

    private void textBoxExActivationCode_Click(object sender, EventArgs e)
    {
      pocketKeyboard1.Show((Control)sender);
    }

    private void textBoxExActivationCode_KeyPress(object sender, KeyPressEventArgs e)
    {
      if (IsValidChar(e.KeyChar))
      {
        pocketLabelError.Text = string.Empty;
      }
      else
      {
        // Handled stops the character reaching the text box; accepted keys clear any earlier
        // error.
        e.Handled = true;
        pocketLabelError.Text = Strings.InvalidCharacter;
      }
    }

    private void textBoxExActivationCode_KeyUp(object sender, KeyEventArgs e)
    {
      // Enter submits without the full-length check that enables Apply.
      if (e.KeyCode == Keys.Enter)
      {
        pocketKeyboard1.Hide();

        if (CodeApplied != null)
          CodeApplied(this, EventArgs.Empty);
      }
    }

    private void textBoxExActivationCode_TextChanged(object sender, EventArgs e)
    {
      UpdateView();
    }

    private bool IsValidChar(char character)
    {
      // Besides what ProductKeyView accepts, backspace (8), Enter, hyphen and space pass, so
      // editing and submit keys are not blocked.
      return 
        ProductKeyView.IsValidChar(character) ||
        character == (char)8 ||
        character == '\r' || // Enter
        character == '-' || 
        character == ' ';
    }

    private void UpdateView()
    {
      // Enabled only when the text fills MaxLength exactly; with MaxLength 20, 19 characters leave
      // Apply disabled.
      buttonApply.Enabled = (textBoxExActivationCode.TextLength == textBoxExActivationCode.MaxLength);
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
      ComponentResourceManager resources = new ComponentResourceManager(typeof(ActivationCodeView));
      this.buttonApply = new PocketButton();
      this.pocketHeader = new PocketHeader();
      this.pocketLabelInstructions = new PocketLabel();
      this.pocketKeyboard1 = new PocketKeyboard();
      this.pocketLabelError = new PocketLabel();
      this.textBoxExActivationCode = new PocketTextBox();
      this.panel1 = new Panel();
      this.panel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // buttonApply
      // 
      resources.ApplyResources(this.buttonApply, "buttonApply");
      this.buttonApply.Name = "buttonApply";
      this.buttonApply.Click += new EventHandler(this.buttonApply_Click);
      // 
      // pocketHeader
      // 
      resources.ApplyResources(this.pocketHeader, "pocketHeader");
      this.pocketHeader.Name = "pocketHeader";
      // 
      // pocketLabelInstructions
      // 
      resources.ApplyResources(this.pocketLabelInstructions, "pocketLabelInstructions");
      this.pocketLabelInstructions.Name = "pocketLabelInstructions";
      // 
      // pocketLabelError
      // 
      resources.ApplyResources(this.pocketLabelError, "pocketLabelError");
      this.pocketLabelError.ForeColor = Color.Red;
      this.pocketLabelError.Name = "pocketLabelError";
      // 
      // textBoxExActivationCode
      // 
      resources.ApplyResources(this.textBoxExActivationCode, "textBoxExActivationCode");
      this.textBoxExActivationCode.CharacterCasing = Dorvodor.CE.Windows.Forms.CharacterCasing.Upper;
      this.textBoxExActivationCode.Name = "textBoxExActivationCode";
      this.textBoxExActivationCode.TextChanged += new EventHandler(this.textBoxExActivationCode_TextChanged);
      this.textBoxExActivationCode.Click += new EventHandler(this.textBoxExActivationCode_Click);
      this.textBoxExActivationCode.KeyUp += new KeyEventHandler(this.textBoxExActivationCode_KeyUp);
      this.textBoxExActivationCode.KeyPress += new KeyPressEventHandler(this.textBoxExActivationCode_KeyPress);
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.textBoxExActivationCode);
      this.panel1.Controls.Add(this.pocketLabelError);
      this.panel1.Controls.Add(this.pocketLabelInstructions);
      this.panel1.Controls.Add(this.buttonApply);
      resources.ApplyResources(this.panel1, "panel1");
      this.panel1.Name = "panel1";
      // 
      // ActivationCodeView
      // 
      this.AutoScaleDimensions = new SizeF(96F, 96F);
      this.AutoScaleMode = AutoScaleMode.Dpi;
      this.Controls.Add(this.panel1);
      this.Controls.Add(this.pocketHeader);
      this.Name = "ActivationCodeView";
      resources.ApplyResources(this, "$this");
      this.panel1.ResumeLayout(false);
      this.ResumeLayout(false);
    }
  }
} 
