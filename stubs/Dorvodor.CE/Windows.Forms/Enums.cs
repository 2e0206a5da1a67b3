// Stand-in for the maker's Dorvodor.CE.Windows.Forms enums (CE copies of the WinForms enums; same values as WinForms).
using System;

namespace Dorvodor.CE.Windows.Forms
{
    [Flags]
    public enum TextFormatFlags
    {
        Default = 0,
        Left = 0,
        Top = 0,
        HorizontalCenter = 1,
        /// <summary>
        /// Center is absent from the WinForms enum; with value 1, the same as HorizontalCenter, it
        /// centres only horizontally.
        /// </summary>
        Center = 1,
        Right = 2,
        VerticalCenter = 4,
        Bottom = 8,
        WordBreak = 16,
        SingleLine = 32,
        ExpandTabs = 64,
        NoClipping = 256,
        ExternalLeading = 512,
        NoPrefix = 2048,
        Internal = 4096,
        TextBoxControl = 8192,
        PathEllipsis = 16384,
        EndEllipsis = 32768,
        ModifyString = 65536,
        RightToLeft = 131072,
        WordEllipsis = 262144,
        NoFullWidthCharacterBreak = 524288,
        HidePrefix = 1048576,
        PrefixOnly = 2097152,
        PreserveGraphicsClipping = 16777216,
        PreserveGraphicsTranslateTransform = 33554432,
        NoPadding = 268435456,
        LeftAndRightPadding = 536870912
    }

    public enum DrawMode
    {
        Normal = 0,
        OwnerDrawFixed = 1,
        OwnerDrawVariable = 2
    }

    [Flags]
    public enum DrawItemState
    {
        None = 0,
        Selected = 1,
        Grayed = 2,
        Disabled = 4,
        Checked = 8,
        Focus = 16,
        Default = 32,
        HotLight = 64,
        Inactive = 128,
        NoAccelerator = 256,
        NoFocusRect = 512,
        ComboBoxEdit = 4096
    }

    [Flags]
    public enum ButtonState
    {
        Normal = 0,
        Inactive = 256,
        /// <summary>
        /// Disabled and Pressed are absent from the WinForms enum; they equal Inactive and Pushed,
        /// so a flag test cannot tell them apart.
        /// </summary>
        Disabled = 256,
        Pushed = 512,
        Pressed = 512,
        Checked = 1024,
        Flat = 16384,
        All = 18176
    }

    public enum CharacterCasing
    {
        Normal = 0,
        Upper = 1,
        Lower = 2
    }

    public enum Appearance
    {
        Normal = 0,
        Button = 1
    }

    public enum FlatStyle
    {
        Flat = 0,
        Popup = 1,
        Standard = 2,
        System = 3
    }
}

namespace Dorvodor.CE.Windows.Forms.VisualStyles
{
    public enum CheckBoxState
    {
        UncheckedNormal = 1,
        UncheckedHot = 2,
        UncheckedPressed = 3,
        UncheckedDisabled = 4,
        CheckedNormal = 5,
        CheckedHot = 6,
        CheckedPressed = 7,
        CheckedDisabled = 8,
        MixedNormal = 9,
        MixedHot = 10,
        MixedPressed = 11,
        MixedDisabled = 12
    }

    public enum RadioButtonState
    {
        UncheckedNormal = 1,
        UncheckedHot = 2,
        UncheckedPressed = 3,
        UncheckedDisabled = 4,
        CheckedNormal = 5,
        CheckedHot = 6,
        CheckedPressed = 7,
        CheckedDisabled = 8
    }
}
