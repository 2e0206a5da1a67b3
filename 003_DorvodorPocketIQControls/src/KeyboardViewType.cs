namespace Dorvodor.PocketIQ.Controls
{
    /// <summary>
    /// Defines the available keyboard view types for a <see cref="PocketIqSoftwareKeyboard"/>.
    /// </summary>
    public enum KeyboardViewType
    {
        /// <summary>
        /// An Alpha keyboard view.
        /// </summary>
        Alpha = 0,

        /// <summary>
        /// A Numeric keyboard view.
        /// </summary>
        Numeric = 1,
        
        /// <summary>
        /// A Symbol keyboard view.
        /// </summary>
        Symbol = 2
    }
}
