using System;
using Dorvodor.CE.Windows.Forms;
using Dorvodor.IQ.Common;

namespace Dorvodor.PocketIQ.Controls
{
    /// <summary>
    /// Contains PocketPC color definitions
    /// </summary>
    public class PocketColors
    {
        /// <summary>
        /// Background color for selected menu items
        /// </summary>
        [Obsolete("Use PocketIq2Style.Hightlight instead")]
        static public System.Drawing.Color Highlight
        {
            // Both obsolete properties forward to PocketIq2Style, so the old and new names always
            // return the same colour.
            get { return PocketIq2Style.Highlight; }
        }

        /// <summary>
        /// Foreground color for text in selected menu items
        /// </summary>
        [Obsolete("Use PocketIq2Style.HightlightText instead")]
        static public System.Drawing.Color HighlightText
        {
            get { return PocketIq2Style.HighlightText; }
        }
    }
}
