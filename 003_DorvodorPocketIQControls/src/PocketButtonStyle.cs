/*
 * Button style values. Several names are aliases sharing the value of Default or Cancel, so a
 * switch or ToString cannot tell them apart. Orange, Image and Transparent have their own values.
 */
using Dorvodor.CE.Windows.Forms;
using Dorvodor.IQ.Common;
using Dorvodor.CE.Windows.Forms.VisualStyles;

namespace Dorvodor.PocketIQ.Controls
{
    [System.Reflection.Obfuscation(Exclude = true)]
    public enum PocketButtonStyle
    {
        Default = 0,
        Accept = 1,
        Cancel = 2,
        Custom = 3,
        // Other files' names for the styles above.
        Secondary = Cancel,
        Small = Default,
        Alert = Cancel,
        Warning = Cancel,
        Negative = Cancel,
        Ok = Default,
        Orange = 10,
        Image = 11,
        Transparent = 12
    }
}
