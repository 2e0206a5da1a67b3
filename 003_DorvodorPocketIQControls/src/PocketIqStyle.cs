/*
 * Holds shared layout constants, colours and fonts for the pocket controls. The Font objects are
 * static readonly instances, created once when the class is first used and shared by every caller,
 * so disposing one would break each control that draws with it.
 */
using System.Drawing;
using Dorvodor.CE.Windows.Forms;
using Dorvodor.IQ.Common;

namespace Dorvodor.PocketIQ.Controls
{
    public class PocketIqStyle
    {
        /// <summary>
        /// The busy indicator is 30x30, half the height of the 60px busy box.
        /// </summary>
        public static readonly Size BusyIndicatorSize = new Size(30, 30);
        public const int BusyBoxHeight = 60;
        public const int BusyBoxWidth = 200;
        public static readonly Font BusyBoxFont = new Font("Arial", 10, FontStyle.Regular);

        public const int ButtonPadding = 7;

        public const int HeaderHeight = 25;
        /// <summary>
        /// Header colour given as explicit red, green and blue components with full alpha.
        /// </summary>
        public static readonly Color HeaderBackColor = Color.FromArgb(0xCC, 0xFF, 0xFF);
        public static readonly Font HeaderFont = new Font("Arial", 12, FontStyle.Bold);

        public static readonly Font DefaultFont = new Font("Arial", 10, FontStyle.Regular);

        /// <summary>
        /// Default and menu list items share the same 32px row height, but their main fonts differ.
        /// </summary>
        public const int DefaultListItemHeight = 32;
        public static readonly Font DefaultListItemSubFont = new Font("Arial", 8, FontStyle.Regular);

        public static readonly Font MenuListItemFont = new Font("Arial", 12, FontStyle.Regular);

        public const int MenuListItemHeight = 32;
        public static readonly Font MenuListItemSubFont = new Font("Arial", 8, FontStyle.Regular);

        public const int Padding = 6;

        public static readonly Font SimpleTextFont = new Font("Arial", 10, FontStyle.Regular);
        public static readonly Font ImportantTextFont = new Font("Arial", 10, FontStyle.Bold);
    }
}
