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
        Symbol = 2,

        /// <summary>
        /// The numeric view, by the name newer callers use.
        /// </summary>
        Numbers = Numeric,

        /// <summary>
        /// The alpha view, by the name newer callers use.
        /// </summary>
        NormalText = Alpha,

        /// <summary>
        /// The alpha view, used for password entry.
        /// </summary>
        Password = Alpha
    }
}
