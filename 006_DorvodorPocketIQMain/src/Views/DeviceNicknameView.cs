/*
 * Collects a device nickname and announces it through DeviceNicknameEntered. Either the Next
 * button or the Enter key in the text box leads to OnNicknameEntered, which hides the keyboard and
 * then raises the event. The hint label under the text box names the product; it is refreshed
 * whenever ProductId is set and whenever the view is activated.
 */
using System;
using System.Windows.Forms;
using Dorvodor.IQ.Platform;
using ActivationCodeDecoder = Dorvodor.IQ.Platform.ActivationCodeDecoder;
using Dorvodor.PocketIQ.Controls;

namespace Dorvodor.PocketIQ.Main.Views
{
    /// <summary>
    /// DeviceNickname reads and writes the text box directly, so the entered value is whatever the
    /// box holds when the event fires.
    /// </summary>
    public class DeviceNicknameView : PocketView, IDeviceNicknameView
    {

        #region Member Fields

        private System.ComponentModel.IContainer components;
        private PocketHeader pocketHeader1;
        private Panel panel1;
        private PocketTextBox pocketTextBoxNickname;
        private PocketLabel pocketLabelNickname;
        private PocketLabel pocketLabelNicknameExample;
        private PocketButton pocketButtonNext;
        private PocketKeyboard pocketKeyboard1;

        #endregion


        #region Constructor

        public DeviceNicknameView()
        {
            this.InitializeComponent();
        }

        #endregion


        #region Event Handling

        /// <summary>
        /// The private delegate backs the explicit event accessors, so OnNicknameEntered can test
        /// and invoke it.
        /// </summary>
        private EventHandler deviceNicknameEntered;
        public event EventHandler DeviceNicknameEntered
        {
            add { this.deviceNicknameEntered += value; }
            remove { this.deviceNicknameEntered -= value; }
        }

        #endregion


        #region Properties

        public string DeviceNickname
        {
            get { return this.pocketTextBoxNickname.Text; }
            set { this.pocketTextBoxNickname.Text = value; }
        }

        /// <summary>
        /// The default product name is used until a caller assigns ProductId.
        /// </summary>
        private ActivationCodeDecoder.ProductId productId = ActivationCodeDecoder.ProductId.PocketIq2;
        public ActivationCodeDecoder.ProductId ProductId
        {
            set
            {
                this.productId = value;
                UpdateView();
            }

            get { return this.productId; }
        }

        #endregion


        #region Public Methods

        public override void OnActivated()
        {
            base.OnActivated();

            // Refreshing on activation keeps the hint correct even if ProductId was set before the
            // controls were shown.
            this.UpdateView();
        }

        #endregion


        #region Handlers

        private void OnNicknameEntered()
        {
            // The keyboard is hidden before subscribers run, so any view they switch to starts
            // without it.
            this.pocketKeyboard1.Hide();

            // Notify that a device nickname was entered
            if (this.deviceNicknameEntered != null)
            {
                this.deviceNicknameEntered(this, EventArgs.Empty);
            }
        }
 
        #endregion



        #region Private Methods

        private void UpdateView()
        {
            // Only the HD product id picks the first name; every other id falls back to the
            // second.
            string productName = this.ProductId == ActivationCodeDecoder.ProductId.PocketHD ? "Pocket HD" 
                                                                                            : "Pocket iQ 2";

            this.pocketLabelNicknameExample.Text = string.Format(Strings.NicknameHint, productName);
        }

        private void pocketButtonNext_Click(object sender, EventArgs e)
        {
            OnNicknameEntered();
        }

        /// <summary>
        /// Only Enter triggers submission; other keys just edit the text.
        /// </summary>
        private void pocketTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                OnNicknameEntered();
            }
        }

        #endregion


        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pocketHeader1 = new PocketHeader();
            this.panel1 = new Panel();
            this.pocketLabelNicknameExample = new PocketLabel();
            this.pocketButtonNext = new PocketButton();
            this.pocketTextBoxNickname = new PocketTextBox();
            this.pocketLabelNickname = new PocketLabel();
            this.pocketKeyboard1 = new PocketKeyboard();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pocketHeader1
            // 
            this.pocketHeader1.Dock = DockStyle.Top;
            this.pocketHeader1.Location = new System.Drawing.Point(0, 0);
            this.pocketHeader1.Name = "pocketHeader1";
            this.pocketHeader1.Size = new System.Drawing.Size(720, 60);
            this.pocketHeader1.Text = "Device Nickname";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pocketLabelNicknameExample);
            this.panel1.Controls.Add(this.pocketButtonNext);
            this.panel1.Controls.Add(this.pocketTextBoxNickname);
            this.panel1.Controls.Add(this.pocketLabelNickname);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 60);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(720, 1040);
            // 
            // pocketLabelNicknameExample
            // 
            this.pocketLabelNicknameExample.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.pocketLabelNicknameExample.Location = new System.Drawing.Point(40, 144);
            this.pocketLabelNicknameExample.Name = "pocketLabelNicknameExample";
            this.pocketLabelNicknameExample.Size = new System.Drawing.Size(652, 50);
            this.pocketLabelNicknameExample.TabIndex = 9;
            this.pocketLabelNicknameExample.Text = "##";
            // 
            // pocketButtonNext
            // 
            this.pocketButtonNext.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right));
            this.pocketButtonNext.Location = new System.Drawing.Point(10, 930);
            this.pocketButtonNext.Name = "pocketButtonNext";
            this.pocketButtonNext.Size = new System.Drawing.Size(700, 100);
            this.pocketButtonNext.TabIndex = 8;
            this.pocketButtonNext.Text = "Next";
            this.pocketButtonNext.Click += new EventHandler(this.pocketButtonNext_Click);
            // 
            // pocketTextBoxNickname
            // 
            this.pocketTextBoxNickname.Location = new System.Drawing.Point(40, 93);
            this.pocketTextBoxNickname.Name = "pocketTextBoxNickname";
            this.pocketTextBoxNickname.Size = new System.Drawing.Size(652, 45);
            this.pocketTextBoxNickname.TabIndex = 3;
            this.pocketTextBoxNickname.KeyUp += new KeyEventHandler(this.pocketTextBox_KeyUp);
            // 
            // pocketLabelNickname
            // 
            this.pocketLabelNickname.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.pocketLabelNickname.Location = new System.Drawing.Point(40, 40);
            this.pocketLabelNickname.Name = "pocketLabelNickname";
            this.pocketLabelNickname.Size = new System.Drawing.Size(652, 50);
            this.pocketLabelNickname.TabIndex = 2;
            this.pocketLabelNickname.Text = "Enter device nickname";
            // 
            // DeviceNicknameView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pocketHeader1);
            this.Name = "DeviceNicknameView";
            this.Size = new System.Drawing.Size(720, 1100);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
