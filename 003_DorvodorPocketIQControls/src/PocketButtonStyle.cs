using Dorvodor.CE.Windows.Forms;
using Dorvodor.IQ.Common;
using Dorvodor.CE.Windows.Forms.VisualStyles;

namespace Dorvodor.PocketIQ.Controls
{
    [System.Reflection.Obfuscation(Exclude = true)]
    public enum PocketButtonStyle
    {
        /// <summary>
        /// The explicit values keep stored or compared numbers stable if members are reordered.
        /// </summary>
        Default = 0,
        Accept = 1,
        Cancel = 2,
        Custom = 3,
        Secondary = 4,
        Small = 5,
        Alert = 6,
        Warning = 7,
        Negative = 8,
        Ok = 9,
        Orange = 10,
        Image = 11,
        Transparent = 12
    }
}
