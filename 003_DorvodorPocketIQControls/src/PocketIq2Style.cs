using System;
using System.Collections.Generic;
using System.Drawing;

namespace Dorvodor.PocketIQ.Controls
{
    /// <summary>
    /// Shared look values. Each font is one static instance shared by every user, so disposing it
    /// affects all of them. PocketCheckBox decides whether to serialize its Font by comparing it
    /// with DefaultFont.
    /// </summary>
    public class PocketIq2Style
    {
        #region Style Globals

        static public Color FocusLight
        {
            get { return Color.Gainsboro; }
        }

        static public Color FocusDark
        {
            // Mid grey, with all three channels at 112.
            get { return Color.FromArgb(112, 112, 112); }
        }

        static public Color Highlight
        {
            // Opaque blue, RGB 33, 153, 203.
            get { return Color.FromArgb(33, 153, 203); }
        }

        static public Color HighlightText
        {
            get { return Color.White; }
        }

        #endregion // Style Globals

        #region Font size globals

        /// <summary>
        /// Default font used for the title on forms.
        /// </summary>
        public static readonly Font HeadingFont = new Font("Tahoma", (float)32, FontStyle.Bold);

        /// <summary>
        /// Default font used for the subtitle underneath a heading.
        /// </summary>
        public static readonly Font SubHeadingFont = new Font("Tahoma", (float)30, FontStyle.Regular);

        /// <summary>
        /// Default font used for emphasized text.
        /// </summary>
        public static readonly Font DefaultEmphasizedFont = new Font("Tahoma", (float)26, FontStyle.Bold);

        /// <summary>
        /// Default large font used on forms.
        /// </summary>
        public static readonly Font DefaultFont = new Font("Tahoma", (float)26, FontStyle.Regular);

        /// <summary>
        /// Secondary default font size that is slightly smaller, used for some Labels and Text boxes
        /// that have longer text and can afford to be small.
        /// </summary>
        public static readonly Font CaptionFont = new Font("Tahoma", (float)20, FontStyle.Regular);

        /// <summary>
        /// Standard size used for all buttons.
        /// </summary>
        public static readonly Font ButtonFont = new Font("Tahoma", (float)24, FontStyle.Regular);

        /// <summary>
        /// Factor by which control dimensions are scaled.
        /// </summary>
        [Obsolete("Screen layout should be done in the designer rather than rely on this value.")]
        public const double GeneralControlScaleFactor = 2.0;

        #endregion

        #region Busy Indicator

        /// <summary>
        /// Busy indicator image area, 64 by 64.
        /// </summary>
        public static readonly Size BusyIndicatorSize = new Size(64, 64);

        /// <summary>
        /// The busy box is 600 wide and 140 high and uses BusyBoxFont.
        /// </summary>
        public const int BusyBoxHeight = 140;
        public const int BusyBoxWidth = 600;
        public static readonly Font BusyBoxFont = new Font("Tahoma", (float)26, FontStyle.Regular);

        #endregion

        #region PocketIq2Header
        /// <summary>
        /// Property used for the PocketIq2Header
        /// </summary>
        public static readonly Color HeaderBackColor = Color.FromArgb(128, 192, 255);
        /// <summary>
        /// Header bar height, drawn over HeaderBackColor.
        /// </summary>
        public const int HeaderHeight = 60;
        #endregion

        #region Pocket List Item Defaults
        /// <summary>
        /// Default Font used for PocketListItems.
        /// </summary>
        public static readonly Font DefaultListItemFont = new Font("Tahoma", (float)28, FontStyle.Regular);

        /// <summary>
        /// Default Font used for Sub items in PocketListItems.
        /// </summary>
        public static readonly Font DefaultListItemSubFont = new Font("Tahoma", (float)22, FontStyle.Regular);

        /// <summary>
        /// The reason this looks so small relative to other fonts is because this is just the height of the
        /// text itself.  This seemed a little to small, so I've increased to default list item height as well.
        /// </summary>
        public static readonly Font DefaultListHeaderFont = new Font("Tahoma", (float)26, FontStyle.Regular);

        /// <summary>
        /// Holds one 28-point DefaultListItemFont line, which leaves 80 minus the text height as
        /// spacing.
        /// </summary>
        public const int DefaultListItemHeight = 80;

        public const int DefaultListHeaderHeight = 70;

        #endregion

        #region Menu PocketListItem Defaults

        /// <summary>
        /// Default Font used for PocketListItems.
        /// </summary>
        public static readonly Font MenuListItemFont = new Font("Tahoma", (float)36, FontStyle.Regular);

        /// <summary>
        /// Default Font used for Sub items in PocketListItems.
        /// </summary>
        public static readonly Font MenuListItemSubFont = new Font("Tahoma", (float)22, FontStyle.Regular);

        /// <summary>
        /// Menu rows with a second line of MenuListItemSubFont text use
        /// MenuListItemWithSubTextHeight, 20 more than this.
        /// </summary>
        public const int MenuListItemHeight = 100;

        public const int MenuListItemWithSubTextHeight = 120;

        #endregion

        #region ButtonMargins

        /// <summary>
        /// Space between a button's edge and its content.
        /// </summary>
        public const int ButtonPadding = 10;

        #endregion

        #region Generic Scaling Constants

        /// <summary>
        /// Doubles both dimensions, so 120 by 40 becomes 240 by 80.
        /// </summary>
        [Obsolete("Screen layout should be done in the designer rather than rely on this method.")]
        public static Size ScaledControlSize(Size unscaledControlSize)
        {
            Size scaledSize = new Size(
                ScaledControlDimension(unscaledControlSize.Width),
                ScaledControlDimension(unscaledControlSize.Height));
            return scaledSize;
        }

        [Obsolete("Screen layout should be done in the designer rather than rely on this method.")]
        public static int ScaledControlDimension(int originalDimension)
        {
            // With a factor of 2.0 the product is always whole, so no rounding happens. Inputs
            // above 1,073,741,823 or below -1,073,741,824 leave the Int32 range and
            // Convert.ToInt32 throws OverflowException.
            return Convert.ToInt32 (Convert.ToDouble(originalDimension) * PocketIq2Style.GeneralControlScaleFactor);
        }

        #endregion // Generic Scaling Constants

        #region General PocketIqControls

        /// <summary>
        /// Padding around the edges of the main form.
        /// </summary>
        public const int Padding = 10;

        /// <summary>
        /// It is a delta amount a finger has to move in the Y axis to initiate scrolling events.
        /// </summary>
        public const int TouchScrollThreshold = 10;

        /// <summary>
        /// The amount of time in ms a finger has to stay in the same position before the system will
        /// treat the movement as short press and hold, versus scrosslling.
        /// </summary>
        public const int TouchScrollGestureTimeout = 200;        

        #endregion
    }
}
