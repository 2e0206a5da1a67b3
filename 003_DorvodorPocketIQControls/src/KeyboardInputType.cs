namespace Dorvodor.PocketIQ.Controls
{
    /// <summary>
    /// Defines the specification of the type of input the keyboard control should model.
    /// </summary>
    public enum KeyboardInputType
    {
        /// <summary>
        /// Model the input control on the text input panel computer.
        /// </summary>
        None = 0,

        /// <summary>
        /// Model the input control of the text input panel on the alpha keyboard.
        /// </summary>
        Alpha = 1,

        /// <summary>
        /// Model the input control of the text input panel on the numeric keypad.
        /// </summary>
        Numeric = 2,

        /// <summary>
        /// Model the input control of the text input panel on the keyboard symbol panel.
        /// </summary>
        Symbol = 3,

        /// <summary>
        /// Letters and digits: the alpha keyboard, which has a row of digits.
        /// </summary>
        AlphaNumeric = Alpha
    }

    /// <summary>
    /// Defines the available keyboard layout types.
    /// </summary>
    public enum KeyboardLayout
    {
        /// <summary>
        /// Language neutral
        /// </summary>
        None = 0,

        /// <summary>
        /// English - United States keyboard layout type
        /// </summary>
        English_UnitedStates = 1
    }
}
