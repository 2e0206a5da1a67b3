using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using System.Drawing;
using OpenNETCF.IoC.UI;
using OpenNETCF.IoC;
using Dorvodor.IQ.TouchControls;
using Dorvodor.IQ.AlphaControls.BusyIndicator;
using Dorvodor.IQ.Common;
using Dorvodor.PocketIQ.Infrastructure.Views;
using Dorvodor.PocketIQ.Infrastructure.Services;
using System.Diagnostics;

namespace Dorvodor.PocketIQ.Controls
{
    /// <summary>
    /// Base class for all Pocket IQ "Views"  that implements commonly used
    /// functionality. Contains internal controls not meant to be accessed by outside
    /// classes. Instead, provides an interface to internal controls through protected methods
    /// that should be used by derived classes
    /// </summary>
    /// <remarks>
    /// This class inherits from SmartPart so that any classes using PocketView can contain
    /// DI CatCAB annoations.
    /// </remarks>
    public class PocketView : SmartPart, IPocketView
    {
        #region Member Variables

        /// <summary>
        /// Starts as CurrentUICulture and is refreshed only in OnActivated, when the resource
        /// manager's LCID differs. The comparison is by LCID, so two cultures with equal LCIDs
        /// count as the same.
        /// </summary>
        private CultureInfo culture;

        /// <summary>
        /// Owned by this view: created in the constructor and disposed in Dispose. It is the only
        /// painter of the surface, since OnPaintBackground does nothing.
        /// </summary>
        private PocketContainer pocketContainer = null;

        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Events

        /// <summary>
        /// Occurs when a key on the device designated as the "Back" key is pressed
        /// </summary>
        public event CancelEventHandler BackKeyPressed;

        /// <summary>
        /// Occurs when a key on the device designated as the "Home" key is pressed
        /// </summary>
        public event CancelEventHandler HomeKeyPressed;

        /// <summary>
        /// Occurs when a key on the device designated as the "Print" key is pressed
        /// </summary>
        public event CancelEventHandler PrintKeyPressed;

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public PocketView()
        {
            // Initialize containers
            pocketContainer = new PocketContainer(this);
            // The container is created and hooked up before InitializeComponent, because setting
            // Size there raises OnResize, which forwards to pocketContainer; a null container
            // would throw.
            pocketContainer.Draw += new PaintEventHandler(pocketContainer_Draw);

            // Required for Windows Form Designer support
            InitializeComponent();

            // Initialize member variables
            culture = CultureInfo.CurrentUICulture;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the current UI culture
        /// </summary>
        public CultureInfo Culture
        {
            get { return culture; }
        }

        /// <summary>
        /// Gets or sets the view shown before this one.
        /// </summary>
        public ISmartPart PreviousView { get; set; }

        #endregion

        #region Methods

        #region Public Methods

        /// <summary>
        /// Hides the busy message.
        /// </summary>
        public void HideBusyMessage()
        {
            Debug.WriteLine("[Dorvodor.PocketIQ.Controls.PocketView:HideBusyMessage] IN");

            // If this method was not called on main UI thread, then invoke message blocking
            if (this.InvokeRequired)
            {
                // Invoke is synchronous, so the calling thread waits until the dialog is hidden.
                // The UI thread must not be waiting on that caller at the time.
                Invoke(new Action(() => this.HideBusyMessageInternal()));
            }
            else
            {
                HideBusyMessageInternal();
            }

            Debug.WriteLine("[Dorvodor.PocketIQ.Controls.PocketView:HideBusyMessage] OUT");
        }

        /// <summary>
        /// Shows the busy message.
        /// </summary>
        [Obsolete("Use ITaskDialogService.Show instead")]
        public void ShowBusyMessage(string message)
        {
            Debug.WriteLine("[Dorvodor.PocketIQ.Controls.PocketView:ShowBusyMessage] IN");

            // If this method was not called on main UI thread, then invoke message blocking
            if (this.InvokeRequired)
            {
                // The one-argument overload is the same as passing 0 as minimumDuration.
                Invoke(new Action(() => this.ShowBusyMessageInternal(message, 0)));
            }
            else
            {
                ShowBusyMessageInternal(message, 0);
            }

            Debug.WriteLine("[Dorvodor.PocketIQ.Controls.PocketView:ShowBusyMessage] OUT");
        }

        /// <summary>
        /// Shows the busy message for at least the given duration.
        /// </summary>
        [Obsolete("Use ITaskDialogService.Show instead")]
        public void ShowBusyMessage(string message, int minimumDuration)
        {
            Debug.WriteLine("[Dorvodor.PocketIQ.Controls.PocketView:ShowBusyMessage] IN");

            // If this method was not called on main UI thread, then invoke message blocking
            if (this.InvokeRequired)
            {
                // minimumDuration is passed unchanged to ITaskDialogService.Show, with no range
                // check here.
                Invoke(new Action(() => this.ShowBusyMessageInternal(message, minimumDuration)));
            }
            else
            {
                ShowBusyMessageInternal(message, minimumDuration);
            }

            Debug.WriteLine("[Dorvodor.PocketIQ.Controls.PocketView:ShowBusyMessage] OUT");
        }

        /// <summary>
        /// Performs the <see cref="E:PocketView.BackKeyPress"/>
        /// <para>See <see cref="T:PocketView.BackKeyPress"/> for information about this method.</para>
        /// </summary>
        public void PerformBackKeyPressed(CancelEventArgs e)
        {
            // This goes through the virtual method so a derived override runs. Handlers may set
            // e.Cancel, which the caller reads from the same e afterwards.
            this.OnBackKeyPressed(e);
        }

        /// <summary>
        /// Performs the <see cref="E:PocketView.HomeKeyPress"/>
        /// <para>See <see cref="T:PocketView.HomeKeyPress"/> for information about this method.</para>
        /// </summary>
        public void PerformHomeKeyPressed(CancelEventArgs e)
        {
            this.OnHomeKeyPressed(e);
        }

        /// <summary>
        /// Performs the <see cref="E:PocketView.PrintKeyPress"/>
        /// <para>See <see cref="T:PocketView.PrintKeyPress"/> for information about this method.</para>
        /// </summary>
        public void PerformPrintKeyPressed(CancelEventArgs e)
        {
            this.OnPrintKeyPressed(e);
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Raises the <see cref="E:PocketView.Activated" />
        /// event.
        /// </summary>
        public override void OnActivated()
        {
            // Determine if the current culture is different
            if (culture.LCID != CustomResourceManager.Instance.Culture.LCID)
            {
                // Update controls with new culture
                CustomResourceManager.Instance.UpdateControls(this);

                // Update local member variable
                culture = CustomResourceManager.Instance.Culture;
            }

            // Track when the culture is changed
            CustomResourceManager.Instance.CultureChanged += new EventHandler(CustomResourceManager_CultureChanged);

            // Raise base class event
            base.OnActivated();
        }

        /// <summary>
        /// Raises the <see cref="E:PocketView.BackKeyPress" />
        /// event.
        /// </summary>
        protected virtual void OnBackKeyPressed(CancelEventArgs e)
        {
            // With no subscribers the event field is null, and e is left as the caller supplied
            // it.
            if (this.BackKeyPressed != null)
            {
                this.BackKeyPressed(this, e);
            }
        }

        /// <summary>
        /// Raises the <see cref="E:PocketView.CultureChanged" />
        /// event.
        /// </summary>
        protected virtual void OnCultureChanged(GenericEventArgs<CultureInfo> e)
        {
            // Implemented by derive class
        }

        /// <summary>
        /// Raises the <see cref="E:PocketView.Deactivated" />
        /// event.
        /// </summary>
        public override void OnDeactivated()
        {
            // Stop tracking when the culture is changed
            CustomResourceManager.Instance.CultureChanged -= new EventHandler(CustomResourceManager_CultureChanged);

            // Hide the keyboard
            PocketKeyboard.HideKeyboard();

            // Raise base class event
            base.OnDeactivated();
        }

        /// <summary>
        /// Raises the <see cref="PocketView.Draw"/> event.
        /// </summary>
        protected virtual void OnDraw(PaintEventArgs e)
        {
            // Implemented by derived class
        }

        /// <summary>
        /// Raises the <see cref="E:PocketView.HomeKeyPress" />
        /// event.
        /// </summary>
        protected virtual void OnHomeKeyPressed(CancelEventArgs e)
        {
            if (this.HomeKeyPressed != null)
            {
                this.HomeKeyPressed(this, e);
            }
        }

        /// <summary>
        /// Raises the <see cref="E:PocketView.Paint" /> event.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Perform client paint
            pocketContainer.OnPaint(e);
        }

        /// <summary>
        /// Raises the <see cref="E:PocketView.PaintBackground" />
        /// event.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Handled by OnPaint method for appropriate child container controls
        }

        /// <summary>
        /// Raises the <see cref="E:PocketView.PrintKeyPress" />
        /// event.
        /// </summary>
        protected virtual void OnPrintKeyPressed(CancelEventArgs e)
        {
            if (this.PrintKeyPressed != null)
            {
                this.PrintKeyPressed(this, e);
            }
        }

        /// <summary>
        /// Raises the <see cref="E:PocketView.Resize" /> event.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            // The container is updated before base.OnResize raises Resize, so Resize handlers run
            // after it has adjusted to the new size.
            pocketContainer.OnResize(e);
            base.OnResize(e);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Raised from pocketContainer.OnPaint. OnPaintBackground is empty, so this Clear is the
        /// only background fill; without it, old pixels stay visible under the derived drawing.
        /// </summary>
        private void pocketContainer_Draw(object sender, PaintEventArgs e)
        {
            // Raise OnDraw event to perform paint operation for derived class
            e.Graphics.Clear(this.BackColor);
            // Derived drawing comes after the clear so it lands on top of the BackColor fill.
            OnDraw(e);
        }

        private void HideBusyMessageInternal()
        {
            // The service is looked up on each call rather than cached. This runs on the UI thread
            // because the public callers marshal with Invoke first.
            RootWorkItem.Services.Get<ITaskDialogService>().Hide();
        }

        private void ShowBusyMessageInternal(string message, int minimumDuration)
        {
            RootWorkItem.Services.Get<ITaskDialogService>().Show(message, minimumDuration);
        }

        #endregion

        /// <summary>
        /// Handles the CultureChanged event of the CustomResourceManager instance.
        /// </summary>
        private void CustomResourceManager_CultureChanged(object sender, EventArgs e)
        {
            // This passes the manager's new culture, but the culture field is not updated here, so
            // Culture keeps the old value until the next OnActivated sees the LCID differ.
            // OnActivated adds this handler on every call and OnDeactivated removes one equal
            // delegate, so the two calls must pair or the handler runs more than once.
            OnCultureChanged(new GenericEventArgs<CultureInfo>(CustomResourceManager.Instance.Culture));
        }

        #endregion

        #region Windows Form Designer

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed before the designer components and the base control, since
            // it is created outside InitializeComponent.
            if (disposing && pocketContainer != null) pocketContainer.Dispose();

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
            this.SuspendLayout();
            // 
            // PocketView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Name = "PocketView";
            this.Size = new System.Drawing.Size(240, 295);
            this.ResumeLayout(false);

        }

        #endregion

        #endregion
    }
}
