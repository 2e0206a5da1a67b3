/*
 * Collects a vehicle ID in a text box and reports the result through the CancelClicked and
 * ContinueClicked events. Tapping the box opens the on-screen keyboard. Key presses are filtered
 * so that characters PathEx reports as invalid in file names never reach the text. Continue is
 * raised either by the button or by Enter, and each path passes the ID as a
 * GenericEventArgs<string>.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Dorvodor.PocketIQ.Controls;
using Dorvodor.PocketIQ.IO;
using OpenNETCF.IoC;

namespace Dorvodor.PocketIQ.Main.Views
{
    public class VehicleIdView
        : PocketView
        , IVehicleIdView
    {
        public string ContinueText
        {
            get { return pocketButtonContinue.Text; }
            set { pocketButtonContinue.Text = value; }
        }

        /// <summary>
        /// The getter trims surrounding whitespace, but the setter stores the value exactly as
        /// given.
        /// </summary>
        public string VehicleId
        {
            get { return textBoxExVehicleId.Text.Trim(); }
            set { textBoxExVehicleId.Text = value; }
        }

        public event EventHandler CancelClicked;
        public event EventHandler ContinueClicked;


        public VehicleIdView()
        {
            InitializeComponent();
        }


        /// <summary>
        /// When an ID is already present on activation, Continue is enabled and focused so the user
        /// can confirm it at once.
        /// </summary>
        public override void OnActivated()
        {
            base.OnActivated();

            if (textBoxExVehicleId.Text.Length > 0)
            {
                pocketButtonContinue.Enabled = true;
                pocketButtonContinue.Focus();
            }
        }

        /// <summary>
        /// The keyboard is hidden before the base deactivation runs, so it does not stay open over
        /// the next view.
        /// </summary>
        public override void OnDeactivated()
        {
            pocketKeyboard1.Hide();

            base.OnDeactivated();
        }


        private void OnCancelClicked(EventArgs e)
        {
            if (CancelClicked != null)
            {
                CancelClicked(this, e);
            }
        }

        private void OnContinueClicked(GenericEventArgs<string> e)
        {
            if (ContinueClicked != null)
            {
                ContinueClicked(this, e);
            }
        }


        private void pocketButtonCancel_Click(object sender, EventArgs e)
        {
            OnCancelClicked(EventArgs.Empty);
        }

        /// <summary>
        /// This passes the text box contents as they are, without the trimming that the Enter path
        /// applies.
        /// </summary>
        private void pocketButtonContinue_Click(object sender, EventArgs e)
        {
            OnContinueClicked(new GenericEventArgs<string>(textBoxExVehicleId.Text));
        }

        /// <summary>
        /// The keyboard is bound to this text box, so its keys type into the vehicle ID.
        /// </summary>
        private void textBoxExVehicleId_Click(object sender, EventArgs e)
        {
            pocketKeyboard1.Show(textBoxExVehicleId);
        }

        private void textBoxExVehicleId_KeyPress(object sender, KeyPressEventArgs e)
        {
            switch (e.KeyChar)
            {
                case '\r':
                    // Require a non-empty vehicle ID before continuing.
                    string input = textBoxExVehicleId.Text.Trim();

                    // An empty or all-whitespace entry ignores Enter and leaves the keyboard open.
                    if (!string.IsNullOrEmpty(input))
                    {
                        // Hide the on screen keyboard before continuing.
                        pocketKeyboard1.Hide();

                        // The payload is the trimmed text, the same value the VehicleId getter
                        // returns.
                        OnContinueClicked(new GenericEventArgs<string>(input));
                    }

                    break;
                case '\b':
                    // Backspace is always allowed.
                    break;
                default:
                    // Setting Handled to true drops the character. Only characters absent from
                    // this array are typed into the box.
                    char[] invalidPathChar = PathEx.GetInvalidFileNameChars();

                    e.Handled = invalidPathChar.Contains(e.KeyChar);
                    break;
            }
        }

        private void textBoxExVehicleId_TextChanged(object sender, EventArgs e)
        {
            // The length is not trimmed, so text made only of spaces still enables Continue.
            pocketButtonContinue.Enabled = textBoxExVehicleId.Text.Length > 0;
        }

        private IContainer components;
        private PocketHeader pocketHeader1;
        private PocketLabel pocketLabelVehicleId;
        private PocketTextBox textBoxExVehicleId;
        private PocketKeyboard pocketKeyboard1;
        private PocketButton pocketButtonCancel;
        private PocketButton pocketButtonContinue;
        private Panel panel1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(VehicleIdView));
            pocketHeader1 = new PocketHeader();
            pocketLabelVehicleId = new PocketLabel();
            textBoxExVehicleId = new PocketTextBox();
            pocketKeyboard1 = new PocketKeyboard();
            pocketButtonCancel = new PocketButton();
            pocketButtonContinue = new PocketButton();
            panel1 = new Panel();
            panel1.SuspendLayout();
            SuspendLayout();
            // 
            // pocketHeader1
            // 
            resources.ApplyResources(pocketHeader1, "pocketHeader1");
            pocketHeader1.Name = "pocketHeader1";
            // 
            // pocketLabelVehicleId
            // 
            resources.ApplyResources(pocketLabelVehicleId, "pocketLabelVehicleId");
            pocketLabelVehicleId.Name = "pocketLabelVehicleId";
            // 
            // textBoxExVehicleId
            // 
            resources.ApplyResources(textBoxExVehicleId, "textBoxExVehicleId");
            textBoxExVehicleId.Name = "textBoxExVehicleId";
            textBoxExVehicleId.TextChanged += new EventHandler(textBoxExVehicleId_TextChanged);
            textBoxExVehicleId.Click += new EventHandler(textBoxExVehicleId_Click);
            textBoxExVehicleId.KeyPress += new KeyPressEventHandler(textBoxExVehicleId_KeyPress);
            // 
            // pocketButtonCancel
            // 
            resources.ApplyResources(pocketButtonCancel, "pocketButtonCancel");
            pocketButtonCancel.Name = "pocketButtonCancel";
            pocketButtonCancel.Style = PocketButtonStyle.Secondary;
            pocketButtonCancel.Click += new EventHandler(pocketButtonCancel_Click);
            // 
            // pocketButtonContinue
            // 
            resources.ApplyResources(pocketButtonContinue, "pocketButtonContinue");
            pocketButtonContinue.Name = "pocketButtonContinue";
            pocketButtonContinue.Click += new EventHandler(pocketButtonContinue_Click);
            // 
            // panel1
            // 
            panel1.Controls.Add(pocketButtonCancel);
            panel1.Controls.Add(pocketButtonContinue);
            panel1.Controls.Add(textBoxExVehicleId);
            panel1.Controls.Add(pocketLabelVehicleId);
            resources.ApplyResources(panel1, "panel1");
            panel1.Name = "panel1";
            // 
            // VehicleIdView
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            Controls.Add(panel1);
            Controls.Add(pocketHeader1);
            Name = "VehicleIdView";
            resources.ApplyResources(this, "$this");
            panel1.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
