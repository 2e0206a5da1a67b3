/*
 * Draws an on-screen keyboard as one top-most, borderless form. Its keys come from an XML layout
 * resource, grouped into named views, and each tap becomes keyboard messages posted through the
 * native PostKeybdMessage call. Instance creates the single form on first use; callers set
 * Control, Layout and View and then call Show, which slides the form up from the bottom edge on a
 * timer. While it slides, it shrinks the destination control's parent Panel and scrolls it so the
 * control stays in sight, and Hide gives that height back. A tap goes from OnMouseDown either to
 * SetMods, which toggles a modifier, or to SendKey, which applies the modifiers and any pending
 * dead key and then calls CancelMods to release one-shot Shift, Ctrl and Alt.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Dorvodor.CE.Windows.Win32;
using Dorvodor.IQ.Common;
using OpenNETCF.IoC;

namespace Dorvodor.PocketIQ.Controls {
    internal class PocketKeyboardForm : Form {
        /// <summary>
        /// Added to accel on every timer tick, so the slide steps are 1, 5, 9, 13 … pixels per
        /// tick.
        /// </summary>
        private const int AccelerationFactor = 4;
        /// <summary>
        /// Height of the form at rest; OnResize clamps to it, and the slide ends when the top
        /// reaches desiredBottomLocation minus this value.
        /// </summary>
        private const int MaximumHeight = 432;
        /// <summary>
        /// OnResize forces this width, so the keyboard always spans the same width whatever a
        /// caller sets.
        /// </summary>
        private const int MaximumWidth = 720;
        /// <summary>
        /// Cache behind Instance; instance_Disposed clears it so the next access builds a fresh
        /// form.
        /// </summary>
        private static PocketKeyboardForm instance = null;
        private static Color NormalKeyColor = Color.FromArgb(51, 51, 51);
        private static Color ModifierKeyColor = Color.FromArgb(76, 76, 76);
        private static Color PressedKeyColor = PocketIq2Style.Highlight;
        private static Color ReturnKeyColor = Color.Orange;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Timer timerAnimate;
        private Dorvodor.IQ.AlphaControls.AlphaImage alphaImageBackspace;
        private Dorvodor.IQ.AlphaControls.AlphaImage alphaImageEnter;
        private Dorvodor.IQ.AlphaControls.AlphaImage alphaImageShift;
        /// <summary>
        /// Set in OnLoad; until then the Layout setter only records the value and does not parse
        /// it.
        /// </summary>
        private bool loaded;
        private KeyboardLayout layout;
        /// <summary>
        /// The layout whose XML was last parsed, so OnLoad can skip parsing a layout that is
        /// already loaded.
        /// </summary>
        private KeyboardLayout loadedLayout;
        private Control destinationControl;
        /// <summary>
        /// Total pixels taken from the destination control's parent Panel during the slide; Hide
        /// adds them back and resets this to zero.
        /// </summary>
        private int heightAdjustment;
        /// <summary>
        /// Running scroll offset given to the parent Panel's AutoScrollPosition; StartAnimation
        /// resets it to zero.
        /// </summary>
        private int scrollDelta;
        private int accel;
        /// <summary>
        /// Screen y coordinate where the keyboard's bottom edge comes to rest.
        /// </summary>
        private int desiredBottomLocation;
        /// <summary>
        /// Alt, control and shift are one-shot: CancelMods clears them after each sent key.
        /// capsLock changes only when its own key is tapped.
        /// </summary>
        private bool alt;
        private bool control;
        private bool shift;
        private bool capsLock;
        /// <summary>
        /// Character produced by the pending dead key, compared by SendKey with the dead key's
        /// plain, alt and shift characters to pick a composition table.
        /// </summary>
        private char deadChar;
        private Key deadKey;
        /// <summary>
        /// Key under the stylus between mouse down and mouse up; null at any other time.
        /// </summary>
        private Key selectedKey;
        private Dictionary<string, KeyboardView> keyboardViews;
        private string defaultView;
        /// <summary>
        /// Name of the view whose keys are drawn and hit-tested; if it is null or unknown,
        /// GetSelectedKeys returns an empty collection.
        /// </summary>
        private string selectedView;
        private KeyboardViewType keyboardViewType;

        protected override void Dispose(Boolean disposing) {
            // The key images are created only off Win32NT (see the constructor), so they are
            // disposed only there; on the desktop these fields stay null.
            if (disposing && Environment.OSVersion.Platform != PlatformID.Win32NT) {
                alphaImageBackspace.Dispose();
                alphaImageEnter.Dispose();
                alphaImageShift.Dispose();
            }
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.timerAnimate = new System.Windows.Forms.Timer();
            this.SuspendLayout();
            // 
            // timerAnimate
            // 
            this.timerAnimate.Interval = 40;
            this.timerAnimate.Tick += new EventHandler(this.OnTimerAnimateTick);
            // 
            // PocketKeyboardForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new Size(MaximumWidth, MaximumHeight);
            this.ControlBox = false;
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "PocketKeyboardForm";
            this.Text = "PocketKeyboard";
            // Above every window of the program, dialogs included, as the device's input panel, and
            // where StartAnimation puts it, not where the platform would cascade a new window.
            this.StartPosition = FormStartPosition.Manual;
            this.TopMost = true;
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Private, so the only way to get the form is through Instance.
        /// </summary>
        private PocketKeyboardForm() {
            InitializeComponent();

            BackColor = Color.FromArgb(31, 31, 31);
            ForeColor = Color.White;
            Font = new Font("Tahoma", 26f, FontStyle.Regular);

            // Images load on the device, not in the Windows desktop designer, where these fields stay
            // null and no icons are drawn or disposed.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT) LoadKeyImages();

            // No keys exist until Layout is set to a real layout and the form has loaded.
            layout = KeyboardLayout.None;
            keyboardViews = new Dictionary<string, KeyboardView>();

            // selectedView stays null here, so the first layout load selects the XML's
            // defaultView. Because the type already reads Alpha, setting View to Alpha before then
            // changes nothing.
            keyboardViewType = KeyboardViewType.Alpha;
        }

        /// <summary>
        /// When any handler is attached, it replaces DrawKeyInternal entirely for every key.
        /// </summary>
        private DrawKeyEventHandler drawKey;
        public event DrawKeyEventHandler DrawKey {
            // Synchronized locks the form instance while the delegate is combined, so concurrent
            // add and remove calls do not lose handlers.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                drawKey += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                drawKey -= value;
            }
        }

        private EventHandler keyClicked;
        public event EventHandler KeyClicked {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                keyClicked += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                keyClicked -= value;
            }
        }

        /// <summary>
        /// Builds the form on first access and returns the same object until it is disposed.
        /// </summary>
        public static PocketKeyboardForm Instance {
            get {
                if (instance == null) {
                    instance = new PocketKeyboardForm();
                    // Hooks disposal so the cached reference is cleared and never points at a
                    // disposed form.
                    instance.Disposed += new EventHandler(instance_Disposed);
                }

                return instance;
            }
        }

        private static void instance_Disposed(object sender, EventArgs e) {
            instance.Disposed -= new EventHandler(instance_Disposed);
            instance = null;
        }

        /// <summary>
        /// Control whose parent Panel is resized and scrolled to stay above the keyboard; a new
        /// value is scrolled into view at once.
        /// </summary>
        public Control Control {
            get { return destinationControl; }
            set {
                if (destinationControl != value) {
                    destinationControl = value;
                    EnsureDestinationControlVisible();
                }
            }
        }

        /// <summary>
        /// Before OnLoad the value is only stored, and OnLoad parses it; afterwards each change
        /// reloads the views immediately.
        /// </summary>
        public KeyboardLayout Layout {
            get { return layout; }
            set {
                if (layout != value) {
                    layout = value;
                    if (loaded) LoadKeyboardLayout(layout);
                }
            }
        }

        /// <summary>
        /// Maps the type to a view name, so the XML must contain a view with that exact name. For
        /// example, Numeric selects "Numeric"; if no view has that name, no keys are drawn.
        /// </summary>
        public KeyboardViewType View {
            get { return keyboardViewType; }
            set {
                if (keyboardViewType != value) {
                    keyboardViewType = value;
                    selectedView = GetStringFromKeyboardViewType(keyboardViewType);
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Alt text wins over everything; shift text applies when exactly one of caps lock and
        /// shift is on. With both on, capsLock ^ shift is false and the plain text shows.
        /// </summary>
        public string GetKeyText(Key key) {
            if (key == null) throw new ArgumentNullException("key");

            if (alt && key.AltText != String.Empty) return key.AltText;
            if ((capsLock ^ shift) && key.ShiftText != String.Empty) return key.ShiftText;
            return key.Text;
        }

        public void Hide() {
            // Gives back the height the slide took from the parent Panel before hiding. Resetting
            // heightAdjustment keeps a second Hide from growing the panel again.
            if (destinationControl != null && heightAdjustment != 0) {
                Panel parentPanel = destinationControl.Parent as Panel;
                if (parentPanel != null) {
                    parentPanel.Height += heightAdjustment;
                }

                heightAdjustment = 0;
            }

            base.Hide();
        }

        public new void Show() {
            // The slide restarts only from the hidden state, so calling Show while visible does
            // not move the form.
            if (!base.Visible) {
                StartAnimation();
            }

            base.Show();
        }

        protected virtual void OnDrawKey(DrawKeyEventArgs e) {
            if (drawKey != null) drawKey(this, e);
            else DrawKeyInternal(e.Graphics, e.Key);
        }

        protected override void OnHandleCreated(EventArgs e) {
            base.OnHandleCreated(e);
            // Adds extended style bits to the native window once its handle exists.
            Win32Window.UpdateWindowStyleExtended(Handle, 0, 0x0C000000);
        }

        protected virtual void OnKeyClicked(EventArgs e) {
            if (keyClicked != null) keyClicked(this, e);
        }

        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            loaded = true;

            // Parses the layout deferred by the Layout setter, unless that layout was already
            // parsed.
            if (loadedLayout != layout) LoadKeyboardLayout(layout);
        }

        protected override void OnMouseDown(MouseEventArgs e) {
            // Hit-testing on press uses the exact key bounds; only OnMouseMove uses the inflated
            // hit area.
            selectedKey = GetKeyAtPoint(new Point(e.X, e.Y));

            if (selectedKey != null) {
                // Normal becomes Toggled for modifiers and Pressed for other keys, while tapping a
                // Pressed or Toggled key returns it to Normal. For modifiers, SetMods then
                // overwrites the state through SetKeyState.
                switch (selectedKey.State) {
                    case KeyState.Normal:
                        if (IsModifierKey(selectedKey)) selectedKey.State = KeyState.Toggled;
                        else selectedKey.State = KeyState.Pressed;
                        break;
                    case KeyState.Pressed:
                    case KeyState.Toggled:
                        selectedKey.State = KeyState.Normal;
                        break;
                }

                // Keys carrying a View attribute switch views instead of sending input. The value
                // "None" is handled on release, where it hides the keyboard.
                if (!String.IsNullOrEmpty(selectedKey.View)) {
                    if (selectedKey.View != "None") {
                        selectedView = selectedKey.View;
                        keyboardViewType = GetKeyboardViewTypeFromString(selectedView);
                        // One-shot modifiers do not carry over into the newly shown view.
                        CancelMods();
                        Invalidate();
                        OnKeyClicked(EventArgs.Empty);
                    }
                } else {
                    if (IsModifierKey(selectedKey)) SetMods();
                    else SendKey(selectedKey);
                    OnKeyClicked(EventArgs.Empty);
                }
            }

            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e) {
            // Only Pressed keys are released by dragging away; a toggled modifier stays on.
            if (selectedKey != null && selectedKey.State == KeyState.Pressed) {
                // The hit area is the key inflated by 10 pixels on each side. For a 60×60 key at
                // (0,0) that is (−10,−10) to (70,70); leaving it sends a synthesized mouse up.
                if (!GetKeyHitBounds(selectedKey).Contains(e.X, e.Y)) OnMouseUp(new MouseEventArgs(MouseButtons.Left, 0, e.X, e.Y, 0));
            }

            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e) {
            if (selectedKey != null) {
                switch (selectedKey.State) {
                    case KeyState.Pressed:
                        // Pressed keys return to Normal on release. Toggled modifiers keep their
                        // state until SetMods or CancelMods changes it.
                        selectedKey.State = KeyState.Normal;
                        break;
                    case KeyState.Normal: // Do nothing
                        break;
                    case KeyState.Toggled: // Do nothing
                        break;
                }

                // A key whose view is "None" closes the keyboard when the stylus lifts.
                if (selectedKey.View == "None") Hide();

                // Clearing the key makes later moves and a second mouse up do nothing.
                selectedKey = null;
            }

            base.OnMouseUp(e);
        }

        protected override void OnPaint(PaintEventArgs e) {
            Boolean drawSelectedKey = false;

            // Everything is drawn into an off-screen bitmap first, and only the clip rectangle is
            // copied to the screen, which avoids flicker.
            using (Bitmap buffer = new Bitmap(Width, Height, System.Drawing.Imaging.PixelFormat.Format32bppRgb)) {
                using (Graphics graphics = Graphics.FromImage(buffer)) {
                    graphics.Clear(BackColor);

                    foreach (Key key in GetSelectedKeys()) {
                        // Keys outside the invalidated area are skipped. The selected key is held
                        // back so it is drawn last, on top of its neighbours.
                        if (e.ClipRectangle.IntersectsWith(key.Bounds)) {
                            if (key == selectedKey) {
                                drawSelectedKey = true;
                                continue;
                            }

                            OnDrawKey(new DrawKeyEventArgs(graphics, key));
                        }
                    }

                    if (drawSelectedKey) OnDrawKey(new DrawKeyEventArgs(graphics, selectedKey));

                    e.Graphics.DrawImage(buffer, e.ClipRectangle, e.ClipRectangle, GraphicsUnit.Pixel);
                }
            }

            base.OnPaint(e);
        }

        /// <summary>
        /// Left empty because OnPaint already clears the whole buffer, so erasing the background
        /// here would only add flicker.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e) {}

        protected override void OnResize(EventArgs e) {
            // Keeps the height at or below MaximumHeight and pins the width, whatever size a
            // caller sets.
            if (Height > MaximumHeight) Height = MaximumHeight;

            Width = MaximumWidth;
            base.OnResize(e);
        }

        private static Rectangle GetKeyHitBounds(Key key) {
            Rectangle bounds = key.Bounds;
            bounds.Inflate(10, 10);
            return bounds;
        }

        /// <summary>
        /// For each active one-shot modifier, the flag is cleared first, so GetModFlags reports
        /// only the modifiers still held. A message for that code is posted with KeyShiftDeadFlag,
        /// and its drawn toggle is reset in every view. Caps lock is not touched.
        /// </summary>
        private void CancelMods() {
            int[] chars = new int[0];
            NativeMethods.KeyStateFlags[] states = { NativeMethods.KeyStateFlags.KeyShiftDeadFlag };

            // Codes 16, 17 and 18 are the same shift, control and alt codes that SetMods and
            // IsModifierKey use in hex.
            if (shift) {
                shift = false;
                states[0] = NativeMethods.KeyStateFlags.KeyShiftDeadFlag | GetModFlags();
                SendKey(16, states, chars);
                SetKeyState(16, KeyState.Normal);
                Invalidate();
            }

            if (control) {
                control = false;
                states[0] = NativeMethods.KeyStateFlags.KeyShiftDeadFlag | GetModFlags();
                SendKey(17, states, chars);
                SetKeyState(17, KeyState.Normal);
                Invalidate();
            }

            if (alt) {
                alt = false;
                states[0] = NativeMethods.KeyStateFlags.KeyShiftDeadFlag | GetModFlags();
                SendKey(18, states, chars);
                SetKeyState(18, KeyState.Normal);
                Invalidate();
            }
        }

        private void DrawKeyInternal(Graphics graphics, Key key) {
            // Modifiers, view-switch keys, backspace (0x08) and tab get the darker colour, return
            // is orange, and any pressed or toggled key uses the highlight colour.
            SolidBrush brush = new SolidBrush(NormalKeyColor);

            switch (key.State) {
                case KeyState.Normal:
                    if (IsModifierKey(key) || !String.IsNullOrEmpty(key.View) || key.Character == (char)0x08 || key.Character == '\t') brush.Color = ModifierKeyColor;
                    else if (key.Character == '\r') brush.Color = ReturnKeyColor;
                    break;
                default:
                    brush.Color = PressedKeyColor;
                    break;
            }
            graphics.FillRectangle(brush, key.Bounds);

            Dorvodor.IQ.AlphaControls.AlphaImage image = null;
            // Icons are chosen by key code. On the desktop the images are null, so only text is
            // drawn.
            switch (key.KeyCode) {
                case 0x08:
                    image = alphaImageBackspace;
                    break;
                case 0x0D:
                    image = alphaImageEnter;
                    break;
                case 0x10:
                    image = alphaImageShift;
                    break;
            }

            if (image != null) {
                // Centres the icon in the key. For a key 100 pixels wide and an image 40 wide, x =
                // key.X + 30.
                Rectangle bounds = new Rectangle(key.Bounds.X + (key.Bounds.Width - image.Width) / 2, key.Bounds.Y + (key.Bounds.Height - image.Height) / 2, image.Width, image.Height);
                image.Draw(graphics, bounds);
            }

            // The label follows the same modifier rules as GetKeyText and is centred the same way,
            // using the measured string size.
            String s = GetKeyText(key);
            if (!String.IsNullOrEmpty(s)) {
                SizeF size = graphics.MeasureString(s, Font);
                brush.Color = ForeColor;
                float x = key.Bounds.X + (key.Bounds.Width - size.Width) / 2f;
                float y = key.Bounds.Y + (key.Bounds.Height - size.Height) / 2f;
                graphics.DrawString(s, Font, brush, x, y);
            }
        }

        private void EnsureDestinationControlVisible() {
            if (destinationControl != null) {
                Panel parentPanel = destinationControl.Parent as Panel;
                if (parentPanel != null) {
                    // Scrolls by the amount the control overflows. For a control bottom of 500 and
                    // a client bottom of 420, scrollDelta grows by 80 and the panel scrolls to
                    // that total.
                    if (destinationControl.Bottom > parentPanel.ClientRectangle.Bottom) {
                        scrollDelta += destinationControl.Bottom - parentPanel.ClientRectangle.Bottom;

                        parentPanel.AutoScrollPosition = new Point(0, scrollDelta);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first key in the selected view whose alt, shift or plain character matches,
        /// chosen by the modifier code. Dead-key entries are resolved through this while loading,
        /// so they only find keys in the view selected at that moment.
        /// </summary>
        private Key GetKey(char character, int modifier) {
            foreach (Key key in GetSelectedKeys()) {
                switch (modifier) {
                    case 0x12:
                        if (character == key.AltCharacter) return key;
                        break;
                    case 0x10:
                        if (character == key.ShiftCharacter) return key;
                        break;
                    default:
                        if (character == key.Character) return key;
                        break;
                }
            }

            return null;
        }

        private KeyCollection GetSelectedKeys() {
            KeyboardView view;
            // If no view is selected or known, a new empty collection is returned, so callers can
            // iterate without a null check.
            if (selectedView != null && keyboardViews.TryGetValue(selectedView, out view)) return view.Keys;
            return new KeyCollection(this);
        }

        private Key GetKeyAtPoint(Point pt) {
            foreach (Key key in GetSelectedKeys()) {
                if (key.Bounds.Contains(pt)) return key;
            }

            return null;
        }

        /// <summary>
        /// Caps lock and shift both map to the same any-shift flag, so either one sets it; alt maps
        /// to the right-alt flag.
        /// </summary>
        private NativeMethods.KeyStateFlags GetModFlags() {
            NativeMethods.KeyStateFlags flags = (NativeMethods.KeyStateFlags)0;

            if (alt) flags |= NativeMethods.KeyStateFlags.KeyShiftRightAltFlag;
            if (capsLock) flags |= NativeMethods.KeyStateFlags.KeyShiftAnyShiftFlag;
            if (control) flags |= NativeMethods.KeyStateFlags.KeyShiftAnyCtrlFlag;
            if (shift) flags |= NativeMethods.KeyStateFlags.KeyShiftAnyShiftFlag;

            return flags;
        }

        private static int GetModifierKeyFromString(string modifier) {
            if (String.Compare(modifier, "Alt", StringComparison.OrdinalIgnoreCase) == 0) return 0x12;
            if (String.Compare(modifier, "Shift", StringComparison.OrdinalIgnoreCase) == 0) return 0x10;

            // Comparison ignores case; any other text, including null, gives 0, which makes GetKey
            // match the plain character.
            return 0;
        }

        private static Boolean IsModifierKey(Key key) {
            if (key == null) throw new ArgumentNullException("key");

            // These four codes are the caps lock, control, alt and shift keys that SetMods
            // toggles.
            if (key.KeyCode == 0x14 ||
                key.KeyCode == 0x11 || key.KeyCode == 0x12 || key.KeyCode == 0x10) return true;

            return false;
        }

        private void LoadKeyboardLayout(KeyboardLayout layout) {
            // Views are cleared before parsing, so a None layout leaves the keyboard with no keys.
            keyboardViews.Clear();

            StringReader stringReader = null;
            switch (layout) {
                case KeyboardLayout.English_UnitedStates:
                    stringReader = new System.IO.StringReader(Properties.Resources.Keyboard_English_UnitedStates_720x220);
                    break;
                case KeyboardLayout.None:
                    loadedLayout = KeyboardLayout.None;
                    return;

                // Every layout other than None reads the same United States resource.
                default:
                    stringReader = new System.IO.StringReader(Properties.Resources.Keyboard_English_UnitedStates_720x220);
                    break;
            }

            System.Xml.XmlReaderSettings settings = new System.Xml.XmlReaderSettings();
            settings.IgnoreComments = true;
            settings.IgnoreWhitespace = true;

            System.Xml.XmlReader xmlReader = System.Xml.XmlReader.Create(stringReader, settings);
            xmlReader.MoveToContent();

            // Parsing expects a Keyboard root with a defaultView attribute, containing
            // KeyboardView elements. Each of those holds a single Keys or DeadKeys child, and Key
            // elements are empty elements.
            if (xmlReader.Name == "Keyboard") {
                defaultView = xmlReader.GetAttribute("defaultView");
                // A view selected before a reload is kept; otherwise the layout's default view is
                // shown.
                if (String.IsNullOrEmpty(selectedView)) selectedView = defaultView;

                // Each Read moves one node forward; the loop ends at the first node not named
                // KeyboardView, such as the closing Keyboard tag.
                while (xmlReader.Read() && xmlReader.Name == "KeyboardView") {
                    KeyboardView keyboardView = new KeyboardView(this);
                    keyboardView.Name = xmlReader.GetAttribute("name");
                    keyboardViews.Add(keyboardView.Name, keyboardView);

                    xmlReader.Read();
                    if (xmlReader.Name == "Keys") {
                        while (xmlReader.Read() && xmlReader.Name == "Key") {
                            char defaultValue = (char)0;
                            char shiftValue = (char)0;
                            char altValue = (char)0;

                            string defaultText = xmlReader.GetAttribute("defaultText");
                            string shiftText = xmlReader.GetAttribute("shiftText");
                            string altText = xmlReader.GetAttribute("altText");

                            string defaultValueString = xmlReader.GetAttribute("defaultValue");
                            if (!String.IsNullOrEmpty(defaultValueString)) {
                                int i = 0;
                                // Values with a "0x" prefix are read as hex, others as decimal.
                                // For example, "0x41" and "65" both give 'A'. A missing attribute
                                // leaves '\0', meaning the key produces no character in that
                                // state.
                                if (defaultValueString.StartsWith("0x", StringComparison.OrdinalIgnoreCase)) i = Convert.ToInt32(defaultValueString, 16);
                                else i = Convert.ToInt32(defaultValueString);
                                defaultValue = Convert.ToChar(i);
                            }

                            string shiftValueString = xmlReader.GetAttribute("shiftValue");
                            if (!String.IsNullOrEmpty(shiftValueString)) {
                                int i = 0;
                                if (shiftValueString.StartsWith("0x", StringComparison.OrdinalIgnoreCase)) i = Convert.ToInt32(shiftValueString, 16);
                                else i = Convert.ToInt32(shiftValueString);
                                shiftValue = Convert.ToChar(i);
                            }

                            string altValueString = xmlReader.GetAttribute("altValue");
                            if (!String.IsNullOrEmpty(altValueString)) {
                                int i = 0;
                                if (altValueString.StartsWith("0x", StringComparison.OrdinalIgnoreCase)) i = Convert.ToInt32(altValueString, 16);
                                else i = Convert.ToInt32(altValueString);
                                altValue = Convert.ToChar(i);
                            }

                            string defaultIsDeadString = xmlReader.GetAttribute("defaultIsDead");
                            // Convert.ToBoolean returns false for a missing (null) attribute, so
                            // dead and repeat flags default to off.
                            Boolean defaultIsDead = Convert.ToBoolean(defaultIsDeadString);

                            string altIsDeadString = xmlReader.GetAttribute("altIsDead");
                            Boolean altIsDead = Convert.ToBoolean(altIsDeadString);

                            string shiftIsDeadString = xmlReader.GetAttribute("shiftIsDead");
                            Boolean shiftIsDead = Convert.ToBoolean(shiftIsDeadString);

                            // Missing numeric attributes convert to 0. The key code is read as
                            // decimal only, unlike the character values.
                            int x = Convert.ToInt32(xmlReader.GetAttribute("x"));
                            int y = Convert.ToInt32(xmlReader.GetAttribute("y"));
                            int width = Convert.ToInt32(xmlReader.GetAttribute("width"));
                            int height = Convert.ToInt32(xmlReader.GetAttribute("height"));
                            byte keyCode = Convert.ToByte(xmlReader.GetAttribute("code"));
                            Boolean repeat = Convert.ToBoolean(xmlReader.GetAttribute("repeat"));

                            string view = xmlReader.GetAttribute("view");

                            Key key = new Key(defaultText, defaultValue, new Rectangle(x, y, width, height), keyCode);
                            key.ShiftText = shiftText;
                            key.AltText = altText;
                            key.ShiftCharacter = shiftValue;
                            key.AltCharacter = altValue;
                            key.IsDead = defaultIsDead;
                            key.ShiftIsDead = shiftIsDead;
                            key.AltIsDead = altIsDead;
                            key.Repeat = repeat;
                            key.View = view;

                            keyboardView.Keys.Add(key);
                        }

                        // Steps past the closing Keys tag so the outer loop's Read lands on the
                        // next KeyboardView.
                        xmlReader.Read();
                    } else if (xmlReader.Name == "DeadKeys") {
                        while (xmlReader.Read() && xmlReader.Name == "DeadKey") {
                            string text = xmlReader.GetAttribute("text");
                            // Convert.ToChar requires the text to be exactly one character.
                            char ch = Convert.ToChar(text);

                            string modifier = xmlReader.GetAttribute("modifier");
                            int flags = GetModifierKeyFromString(modifier);

                            Key key = GetKey(ch, flags);
                            if (key != null) {
                                while (xmlReader.Read() && xmlReader.Name == "ModifiedKey") {
                                    string normal = xmlReader.GetAttribute("normal");
                                    string modified = xmlReader.GetAttribute("modified");

                                    char ch1 = Convert.ToChar(normal);
                                    char ch2 = Convert.ToChar(modified);

                                    // The dead character is checked against the key's plain, then
                                    // alt, then shift character to pick which composition table
                                    // receives the pair.
                                    if (key.Character == ch) key.ModifiedKeys.Add(ch1, ch2);
                                    else if (key.AltCharacter == ch) key.AltModifiedKeys.Add(ch1, ch2);
                                    else if (key.ShiftCharacter == ch) key.ShiftModifiedKeys.Add(ch1, ch2);
                                }
                            }
                        }

                        xmlReader.Read();
                    }
                }
            }

            // Recorded after parsing so OnLoad and later Layout changes know what is loaded.
            loadedLayout = layout;

            xmlReader.Close();
        }

        private void LoadKeyImages() {
            // Embedded resource names, so they must match the assembly's namespace and folder
            // path.
            alphaImageBackspace = Dorvodor.IQ.AlphaControls.AlphaImage.CreateFromResource("Dorvodor.PocketIQ.Controls.Resources.Backspace.png");
            alphaImageEnter = Dorvodor.IQ.AlphaControls.AlphaImage.CreateFromResource("Dorvodor.PocketIQ.Controls.Resources.Enter.png");
            alphaImageShift = Dorvodor.IQ.AlphaControls.AlphaImage.CreateFromResource("Dorvodor.PocketIQ.Controls.Resources.Shift.png");
        }

        /// <summary>
        /// Places the form flush left, with its bottom on desiredBottomLocation, where the slide
        /// animation ends.
        /// </summary>
        private void PositionForm() {
            int left = 0;
            int top = desiredBottomLocation - MaximumHeight;

            Location = new Point(left, top);
        }

        private static void SendKey(int code, NativeMethods.KeyStateFlags[] states, int[] chars) {
            // The first state doubles as the message's overall flags, while the states and chars
            // arrays run in parallel with chars.Length entries. An empty chars array posts the
            // code with no characters.
            NativeMethods.PostKeybdMessage(new IntPtr(-1), code, states[0], chars.Length, states, chars);
        }

        private void SendKey(Key key) {
            int[] chars = new int[0];
            // The states array carries the down flag and states2 does not, so the two posts below
            // form a press followed by a release.
            NativeMethods.KeyStateFlags[] states = { NativeMethods.KeyStateFlags.KeyStateDownFlag };
            NativeMethods.KeyStateFlags[] states2 = { 0 };

            // Alt alone sends the alt character; shift XOR caps without alt or ctrl sends the
            // shift character; no alt or ctrl sends the plain one. Otherwise no character is sent
            // and NoCharacter is flagged, as for Ctrl+C. With shift on and no ShiftCharacter, the
            // plain character is used.
            if (alt && !control && !shift && key.AltCharacter != '\0') chars = new int[] { (int)key.AltCharacter };
            else if (!alt && !control && (capsLock ^ shift) && key.ShiftCharacter != '\0') chars = new int[] { (int)key.ShiftCharacter };
            else if (!alt && !control && key.Character != '\0') chars = new int[] { (int)key.Character };
            else {
                states[0] |= NativeMethods.KeyStateFlags.KeyShiftNoCharacterFlag;
                states2[0] |= NativeMethods.KeyStateFlags.KeyShiftNoCharacterFlag;
            }
            states[0] |= GetModFlags();
            states2[0] |= GetModFlags();

            // A pending dead key combines with the next character through the table that matches
            // the dead character. For example, if the table maps 'e' to 'é', only 'é' is sent.
            if (deadKey != null && chars.Length > 0) {
                char newChar = (char)chars[0];

                if ((deadKey.Character == deadChar) && deadKey.ModifiedKeys.ContainsKey(newChar)) chars[0] = deadKey.ModifiedKeys[newChar];
                else if ((deadKey.AltCharacter == deadChar) && deadKey.AltModifiedKeys.ContainsKey(newChar)) chars[0] = deadKey.AltModifiedKeys[newChar];
                else if ((deadKey.ShiftCharacter == deadChar) && deadKey.ShiftModifiedKeys.ContainsKey(newChar)) chars[0] = deadKey.ShiftModifiedKeys[newChar];
                else {
                    // With no composition, both the dead character and the new one are sent, and
                    // the state arrays are doubled to keep the same length as chars.
                    chars = new int[] { deadChar, chars[0] };
                    states = new NativeMethods.KeyStateFlags[] { states[0], states[0] };
                    states2 = new NativeMethods.KeyStateFlags[] { states2[0], states2[0] };
                }

                deadKey = null;
            } else {
                Boolean deadKeyFound = false;

                // Decides whether this key is dead in the current modifier state. Caps lock alone
                // uses the shift dead character, and alt counts only with caps lock and shift both
                // off.
                if (alt && !capsLock && !shift && key.AltIsDead) {
                    deadKeyFound = true;
                    deadChar = key.AltCharacter;
                } else if (!alt && capsLock && !shift && key.ShiftIsDead) {
                    deadKeyFound = true;
                    deadChar = key.ShiftCharacter;
                } else if (!alt && !capsLock && shift && key.ShiftIsDead) {
                    deadKeyFound = true;
                    deadChar = key.ShiftCharacter;
                } else if (!alt && !capsLock && !shift && key.IsDead) {
                    deadKeyFound = true;
                    deadChar = key.Character;
                }

                if (deadKeyFound) {
                    deadKey = key;
                    states[0] |= NativeMethods.KeyStateFlags.KeyShiftDeadFlag;
                    states2[0] |= NativeMethods.KeyStateFlags.KeyShiftDeadFlag;
                } else {
                    // A key that is not dead gets KeyShiftNoCharacterFlag on its release message.
                    states2[0] |= NativeMethods.KeyStateFlags.KeyShiftNoCharacterFlag;
                }
            }

            NativeMethods.PostKeybdMessage(new IntPtr(-1), key.KeyCode, states[0], chars.Length, states, chars);
            NativeMethods.PostKeybdMessage(new IntPtr(-1), key.KeyCode, states2[0], chars.Length, states2, chars);

            // One-shot modifiers end after every key sent, including repeated keys.
            CancelMods();
        }

        private void SetKeyState(int code, KeyState state) {
            // Updates the matching key in every view, so a toggle looks the same in whichever view
            // is shown.
            foreach (KeyValuePair<string, KeyboardView> kvp in keyboardViews) {
                foreach (Key key in kvp.Value.Keys) {
                    if (key.KeyCode == code) key.State = state;
                }
            }
        }

        private void SetMods() {
            if (selectedKey != null) {
                int[] chars = new int[0];
                NativeMethods.KeyStateFlags[] down = { NativeMethods.KeyStateFlags.KeyStateDownFlag };
                NativeMethods.KeyStateFlags[] up = { NativeMethods.KeyStateFlags.KeyShiftDeadFlag };

                switch (selectedKey.KeyCode) {
                    case 0x13:
                        break;
                    case 0x14:
                        // Caps lock posts both a down and an up message on every tap, and the
                        // drawn toggle follows capsLock.
                        capsLock = !capsLock;
                        down[0] |= GetModFlags();
                        up[0] |= GetModFlags();
                        SendKey(0x14, down, chars);
                        SendKey(0x14, up, chars);
                        if (capsLock) SetKeyState(0x14, KeyState.Toggled);
                        else SetKeyState(0x14, KeyState.Normal);
                        Invalidate();
                        break;
                    case 0x11:
                        // Flags are read after the flip. Turning control on sends the down message
                        // with the ctrl flag set; turning it off sends the up message without that
                        // flag.
                        control = !control;
                        down[0] |= GetModFlags();
                        up[0] |= GetModFlags();
                        if (control) {
                            SendKey(0x11, down, chars);
                            SetKeyState(0x11, KeyState.Toggled);
                        } else {
                            SendKey(0x11, up, chars);
                            SetKeyState(0x11, KeyState.Normal);
                        }
                        Invalidate();
                        break;
                    case 0x12:
                        alt = !alt;
                        down[0] |= GetModFlags();
                        up[0] |= GetModFlags();
                        if (alt) {
                            SendKey(0x12, down, chars);
                            SetKeyState(0x12, KeyState.Toggled);
                        } else {
                            SendKey(0x12, up, chars);
                            SetKeyState(0x12, KeyState.Normal);
                        }
                        Invalidate();
                        break;
                    case 0x10:
                        shift = !shift;
                        down[0] |= GetModFlags();
                        up[0] |= GetModFlags();
                        if (shift) {
                            SendKey(0x10, down, chars);
                            SetKeyState(0x10, KeyState.Toggled);
                        } else {
                            SendKey(0x10, up, chars);
                            SetKeyState(0x10, KeyState.Normal);
                        }
                        Invalidate();
                        break;
                }
            }
        }

        private void StartAnimation() {
            // Reset our animation
            accel = 0;

            // Reset our scroll delta since we can't be sure we're showing
            // in our original position
            scrollDelta = 0;

            // Position and size our form
            Height = MaximumHeight;

            // A control inside the Body workspace docks the keyboard to that workspace's bottom;
            // any other control docks it to the bottom of the screen.
            if (ContainsControl(Dorvodor.PocketIQ.Infrastructure.Constants.CommonWorkspaces.Body, destinationControl)) {
                desiredBottomLocation = Dorvodor.PocketIQ.Infrastructure.Constants.CommonWorkspaces.Body.Bottom;
            } else {
                desiredBottomLocation = Screen.PrimaryScreen.Bounds.Bottom;
            }

            // The form starts with its top on the resting bottom line, fully below its final
            // place, and the 40 ms timer slides it up.
            Location = new Point(0, desiredBottomLocation);
            timerAnimate.Enabled = true;
        }

        private Boolean ContainsControl(Control parent, Control child) {
            // Checks direct children first, then searches each child's subtree depth-first.
            if (parent.Controls.Contains(child)) return true;

            foreach (Control c in parent.Controls) {
                if (ContainsControl(c, child)) return true;
            }

            return false;
        }

        private void OnTimerAnimateTick(object sender, EventArgs e) {
            int finalY = desiredBottomLocation - MaximumHeight;
            // The step is 1 + accel, capped at the remaining distance so the form never
            // overshoots. The distance after n ticks is 2n² − n, so a 432-pixel slide takes 15
            // ticks, about 600 ms.
            Top -= Math.Min(1 + accel, Top - finalY);

            if (destinationControl != null) {
                Panel parentPanel = destinationControl.Parent as Panel;

                if (parentPanel != null) {
                    // Compares the panel's client area in screen coordinates with the keyboard's
                    // current top. Any overlap is taken off the panel's height, added to
                    // heightAdjustment for Hide, and followed by a scroll to keep the control
                    // visible.
                    Rectangle rectangle = parentPanel.RectangleToScreen(parentPanel.ClientRectangle);
                    if (rectangle.Bottom > Bounds.Top) {
                        int delta = rectangle.Bottom - Bounds.Top;
                        parentPanel.Height -= delta;

                        heightAdjustment += delta;

                        EnsureDestinationControlVisible();
                    }
                }
            }

            accel += AccelerationFactor;

            if (Top == finalY) timerAnimate.Enabled = false;
        }

        private void OnTimerRepeatTick(object sender, EventArgs e) {
            // While a repeating key is held, each tick sends it again and raises KeyClicked.
            if (selectedKey != null && selectedKey.Repeat) {
                SendKey(selectedKey);
                OnKeyClicked(EventArgs.Empty);
            }
        }

        private string GetStringFromKeyboardViewType(KeyboardViewType keyboardViewType) {
            // These names must match the name attributes of the XML views; an unknown type gives
            // null, which leaves no keys shown.
            switch (keyboardViewType) {
                case KeyboardViewType.Alpha:
                    return "Alpha";
                case KeyboardViewType.Numeric:
                    return "Numeric";
                case KeyboardViewType.Symbol:
                    return "Symbol";
                default:
                    return null;
            }
        }

        private KeyboardViewType GetKeyboardViewTypeFromString(string keyboardViewType) {
            // Comparison ignores case; any other name, including null or empty, reports Alpha.
            if (!String.IsNullOrEmpty(keyboardViewType)) {
                if (String.Compare(keyboardViewType, "Alpha", StringComparison.OrdinalIgnoreCase) == 0) {
                    return KeyboardViewType.Alpha;
                }

                if (String.Compare(keyboardViewType, "Numeric", StringComparison.OrdinalIgnoreCase) == 0) {
                    return KeyboardViewType.Numeric;
                }

                if (String.Compare(keyboardViewType, "Symbol", StringComparison.OrdinalIgnoreCase) == 0) {
                    return KeyboardViewType.Symbol;
                }
            }

            return KeyboardViewType.Alpha;
        }

        /// <summary>
        /// One named page of keys from the layout XML, such as the page selected by View.
        /// </summary>
        private class KeyboardView {
            private PocketKeyboardForm owner;
            private KeyCollection keys;
            private String name;

            public KeyboardView(PocketKeyboardForm owner) {
                this.owner = owner;
                this.keys = new KeyCollection(this.owner);
            }

            public KeyCollection Keys {
                get { return this.keys; }
            }

            public String Name {
                get { return this.name; }
                set { this.name = value; }
            }

            public PocketKeyboardForm Owner {
                get { return this.owner; }
            }
        }

        /// <summary>
        /// Typed list of keys that assigns this form as each key's Keyboard and repaints the form
        /// whenever the list changes.
        /// </summary>
        private class KeyCollection : System.Collections.CollectionBase {
            private PocketKeyboardForm owner;

            public KeyCollection(PocketKeyboardForm owner) {
                this.owner = owner;
            }

            public virtual Key this[int index] {
                get { return (Key)InnerList[index]; }
                set {
                    InnerList[index] = value;
                    value.Keyboard = this.owner;
                    this.owner.Invalidate();
                }
            }

            public void Add(Key value) {
                InnerList.Add(value);
                value.Keyboard = this.owner;
                this.owner.Invalidate();
            }

            public void Clear() {
                // Removes from the end one at a time through Remove, so each key's Keyboard is
                // reset to null.
                for (int i = InnerList.Count - 1; i >= 0; i--) this.RemoveAt(i);
            }

            public bool Contains(Key value) {
                return InnerList.Contains(value);
            }

            public int IndexOf(Key value) {
                return InnerList.IndexOf(value);
            }

            public void Insert(int index, Key value) {
                InnerList.Insert(index, value);
                value.Keyboard = this.owner;
                this.owner.Invalidate();
            }

            public void Remove(Key value) {
                InnerList.Remove(value);
                value.Keyboard = null;
                this.owner.Invalidate();
            }

            public void RemoveAt(int index) {
                Key key = (Key)InnerList[index];
                this.Remove(key);
            }

            /// <summary>
            /// Base-class hook for inserts made through the IList interface, so those keys also get
            /// the owner and cause a repaint.
            /// </summary>
            protected override void OnInsert(int index, object value) {
                Key key = (Key)value;
                key.Keyboard = this.owner;
                this.owner.Invalidate();
                base.OnInsert(index, value);
            }
        }
    }
}
