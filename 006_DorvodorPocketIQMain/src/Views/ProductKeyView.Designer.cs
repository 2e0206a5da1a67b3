namespace Dorvodor.PocketIQ.Main.Views
{
    partial class ProductKeyView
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProductKeyView));
            this.buttonApply = new Dorvodor.PocketIQ.Controls.PocketButton();
            this.pocketHeader = new Dorvodor.PocketIQ.Controls.PocketHeader();
            this.pocketLabelInstructions = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.textBoxProductKey0 = new Dorvodor.PocketIQ.Controls.PocketTextBox();
            this.pocketKeyboard1 = new Dorvodor.PocketIQ.Controls.PocketKeyboard();
            this.pocketLabelError = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.textBoxProductKey1 = new Dorvodor.PocketIQ.Controls.PocketTextBox();
            this.textBoxProductKey2 = new Dorvodor.PocketIQ.Controls.PocketTextBox();
            this.pocketLabelDash1 = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketLabelDash2 = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonApply
            // 
            resources.ApplyResources(this.buttonApply, "buttonApply");
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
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
            // textBoxProductKey0
            // 
            this.textBoxProductKey0.CharacterCasing = Dorvodor.CE.Windows.Forms.CharacterCasing.Upper;
            resources.ApplyResources(this.textBoxProductKey0, "textBoxProductKey0");
            this.textBoxProductKey0.Name = "textBoxProductKey0";
            this.textBoxProductKey0.TextChanged += new System.EventHandler(this.textBoxProductKey_TextChanged);
            this.textBoxProductKey0.Click += new System.EventHandler(this.textBoxProductKey_Click);
            this.textBoxProductKey0.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxProductKey_KeyUp);
            this.textBoxProductKey0.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxProductKey_KeyPress);
            // 
            // pocketLabelError
            // 
            resources.ApplyResources(this.pocketLabelError, "pocketLabelError");
            this.pocketLabelError.ForeColor = System.Drawing.Color.Red;
            this.pocketLabelError.Name = "pocketLabelError";
            // 
            // textBoxProductKey1
            // 
            this.textBoxProductKey1.CharacterCasing = Dorvodor.CE.Windows.Forms.CharacterCasing.Upper;
            resources.ApplyResources(this.textBoxProductKey1, "textBoxProductKey1");
            this.textBoxProductKey1.Name = "textBoxProductKey1";
            this.textBoxProductKey1.TextChanged += new System.EventHandler(this.textBoxProductKey_TextChanged);
            this.textBoxProductKey1.Click += new System.EventHandler(this.textBoxProductKey_Click);
            this.textBoxProductKey1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxProductKey_KeyUp);
            this.textBoxProductKey1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxProductKey_KeyPress);
            // 
            // textBoxProductKey2
            // 
            this.textBoxProductKey2.CharacterCasing = Dorvodor.CE.Windows.Forms.CharacterCasing.Upper;
            resources.ApplyResources(this.textBoxProductKey2, "textBoxProductKey2");
            this.textBoxProductKey2.Name = "textBoxProductKey2";
            this.textBoxProductKey2.TextChanged += new System.EventHandler(this.textBoxProductKey_TextChanged);
            this.textBoxProductKey2.Click += new System.EventHandler(this.textBoxProductKey_Click);
            this.textBoxProductKey2.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxProductKey_KeyUp);
            this.textBoxProductKey2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxProductKey_KeyPress);
            // 
            // pocketLabelDash1
            // 
            resources.ApplyResources(this.pocketLabelDash1, "pocketLabelDash1");
            this.pocketLabelDash1.Name = "pocketLabelDash1";
            // 
            // pocketLabelDash2
            // 
            resources.ApplyResources(this.pocketLabelDash2, "pocketLabelDash2");
            this.pocketLabelDash2.Name = "pocketLabelDash2";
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
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // ProductKeyView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pocketHeader);
            this.Name = "ProductKeyView";
            resources.ApplyResources(this, "$this");
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private Dorvodor.PocketIQ.Controls.PocketButton buttonApply;
        private Dorvodor.PocketIQ.Controls.PocketHeader pocketHeader;
        private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelInstructions;
        private Dorvodor.PocketIQ.Controls.PocketTextBox textBoxProductKey0;
        private Dorvodor.PocketIQ.Controls.PocketKeyboard pocketKeyboard1;
        private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelError;
        private Dorvodor.PocketIQ.Controls.PocketTextBox textBoxProductKey1;
        private Dorvodor.PocketIQ.Controls.PocketTextBox textBoxProductKey2;
        private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelDash1;
        private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelDash2;
        private System.Windows.Forms.Panel panel1;
    }
}
