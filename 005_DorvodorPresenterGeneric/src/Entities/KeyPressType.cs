using System.Diagnostics.CodeAnalysis;

namespace Dorvodor.Presenter.Generic.Entities
{
    /// <summary>
    /// Selects which keystrokes a password view accepts through SetAllowableKeys.
    /// </summary>
    public enum KeyPressType
    {
        AllCharacters,
        AlphaNumeric,
        Alpha,
        Numeric,
        NoSpaces,
        OnlyNumbers = Numeric,
        OnlyLetters = Alpha,
        // The password view lets every key through for LettersAndNumbers: the device's AllCharacters.
        LettersAndNumbers = AllCharacters,
    }
}
