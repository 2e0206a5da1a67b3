using Dorvodor.CE.Drawing;
using Dorvodor.PocketIQ.Controls;

namespace Dorvodor.PocketIQ.Main.Views
{
    partial class HardwareProductKeyView
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.pocketLabelDash2 = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketLabelDash1 = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.textBoxProductKey2 = new Dorvodor.PocketIQ.Controls.PocketTextBox();
            this.textBoxProductKey1 = new Dorvodor.PocketIQ.Controls.PocketTextBox();
            this.pocketLabelError = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.textBoxProductKey0 = new Dorvodor.PocketIQ.Controls.PocketTextBox();
            this.pocketLabelInstructions = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketHeader = new Dorvodor.PocketIQ.Controls.PocketHeader();
            this.buttonApply = new Dorvodor.PocketIQ.Controls.PocketButton();
            this.pocketKeyboard1 = new Dorvodor.PocketIQ.Controls.PocketKeyboard();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pocketLabelDash2
            // 
            this.pocketLabelDash2.Location = new System.Drawing.Point(446, 130);
            this.pocketLabelDash2.Name = "pocketLabelDash2";
            this.pocketLabelDash2.Size = new System.Drawing.Size(13, 43);
            this.pocketLabelDash2.TabIndex = 11;
            this.pocketLabelDash2.Text = "-";
            this.pocketLabelDash2.TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.MiddleCenter;
            // 
            // pocketLabelDash1
            // 
            this.pocketLabelDash1.Location = new System.Drawing.Point(264, 130);
            this.pocketLabelDash1.Name = "pocketLabelDash1";
            this.pocketLabelDash1.Size = new System.Drawing.Size(13, 43);
            this.pocketLabelDash1.TabIndex = 9;
            this.pocketLabelDash1.Text = "-";
            this.pocketLabelDash1.TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.MiddleCenter;
            // 
            // textBoxProductKey2
            // 
            this.textBoxProductKey2.CharacterCasing = Dorvodor.CE.Windows.Forms.CharacterCasing.Upper;
            this.textBoxProductKey2.Location = new System.Drawing.Point(463, 128);
            this.textBoxProductKey2.MaxLength = 4;
            this.textBoxProductKey2.Name = "textBoxProductKey2";
            this.textBoxProductKey2.Size = new System.Drawing.Size(136, 45);
            this.textBoxProductKey2.TabIndex = 12;
            this.textBoxProductKey2.TextChanged += new System.EventHandler(this.textBoxProductKey_TextChanged);
            this.textBoxProductKey2.Click += new System.EventHandler(this.textBoxProductKey_Click);
            this.textBoxProductKey2.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxProductKey_KeyUp);
            this.textBoxProductKey2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxProductKey_KeyPress);
            // 
            // textBoxProductKey1
            // 
            this.textBoxProductKey1.CharacterCasing = Dorvodor.CE.Windows.Forms.CharacterCasing.Upper;
            this.textBoxProductKey1.Location = new System.Drawing.Point(281, 128);
            this.textBoxProductKey1.MaxLength = 5;
            this.textBoxProductKey1.Name = "textBoxProductKey1";
            this.textBoxProductKey1.Size = new System.Drawing.Size(159, 45);
            this.textBoxProductKey1.TabIndex = 10;
            this.textBoxProductKey1.TextChanged += new System.EventHandler(this.textBoxProductKey_TextChanged);
            this.textBoxProductKey1.Click += new System.EventHandler(this.textBoxProductKey_Click);
            this.textBoxProductKey1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxProductKey_KeyUp);
            this.textBoxProductKey1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxProductKey_KeyPress);
            // 
            // pocketLabelError
            // 
            this.pocketLabelError.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pocketLabelError.ForeColor = System.Drawing.Color.Red;
            this.pocketLabelError.Location = new System.Drawing.Point(10, 206);
            this.pocketLabelError.Name = "pocketLabelError";
            this.pocketLabelError.Size = new System.Drawing.Size(700, 100);
            this.pocketLabelError.TabIndex = 14;
            this.pocketLabelError.Text = "##";
            this.pocketLabelError.TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.TopCenter;
            // 
            // textBoxProductKey0
            // 
            this.textBoxProductKey0.CharacterCasing = Dorvodor.CE.Windows.Forms.CharacterCasing.Upper;
            this.textBoxProductKey0.Location = new System.Drawing.Point(122, 128);
            this.textBoxProductKey0.MaxLength = 4;
            this.textBoxProductKey0.Name = "textBoxProductKey0";
            this.textBoxProductKey0.Size = new System.Drawing.Size(136, 45);
            this.textBoxProductKey0.TabIndex = 8;
            this.textBoxProductKey0.TextChanged += new System.EventHandler(this.textBoxProductKey_TextChanged);
            this.textBoxProductKey0.Click += new System.EventHandler(this.textBoxProductKey_Click);
            this.textBoxProductKey0.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxProductKey_KeyUp);
            this.textBoxProductKey0.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxProductKey_KeyPress);
            // 
            // pocketLabelInstructions
            // 
            this.pocketLabelInstructions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pocketLabelInstructions.Location = new System.Drawing.Point(40, 60);
            this.pocketLabelInstructions.Name = "pocketLabelInstructions";
            this.pocketLabelInstructions.Size = new System.Drawing.Size(640, 50);
            this.pocketLabelInstructions.TabIndex = 13;
            this.pocketLabelInstructions.Text = "Enter device product key";
            this.pocketLabelInstructions.TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.MiddleCenter;
            // 
            // pocketHeader
            // 
            this.pocketHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pocketHeader.Location = new System.Drawing.Point(0, 0);
            this.pocketHeader.Name = "pocketHeader";
            this.pocketHeader.Size = new System.Drawing.Size(720, 60);
            this.pocketHeader.Text = "Registration";
            // 
            // buttonApply
            // 
            this.buttonApply.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonApply.Location = new System.Drawing.Point(10, 930);
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Size = new System.Drawing.Size(700, 100);
            this.buttonApply.TabIndex = 15;
            this.buttonApply.Text = "Next";
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pocketLabelDash2);
            this.panel1.Controls.Add(this.pocketLabelDash1);
            this.panel1.Controls.Add(this.textBoxProductKey2);
            this.panel1.Controls.Add(this.textBoxProductKey1);
            this.panel1.Controls.Add(this.pocketLabelError);
            this.panel1.Controls.Add(this.textBoxProductKey0);
            this.panel1.Controls.Add(this.pocketLabelInstructions);
            this.panel1.Controls.Add(this.buttonApply);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 60);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(720, 1040);
            // 
            // HardwareProductKeyView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pocketHeader);
            this.Name = "HardwareProductKeyView";
            this.Size = new System.Drawing.Size(720, 1100);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelDash2;
        private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelDash1;
        private Dorvodor.PocketIQ.Controls.PocketTextBox textBoxProductKey2;
        private Dorvodor.PocketIQ.Controls.PocketTextBox textBoxProductKey1;
        private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelError;
        private Dorvodor.PocketIQ.Controls.PocketTextBox textBoxProductKey0;
        private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelInstructions;
        private Dorvodor.PocketIQ.Controls.PocketHeader pocketHeader;
        private Dorvodor.PocketIQ.Controls.PocketButton buttonApply;
        private Dorvodor.PocketIQ.Controls.PocketKeyboard pocketKeyboard1;
        private System.Windows.Forms.Panel panel1;
    }
}
