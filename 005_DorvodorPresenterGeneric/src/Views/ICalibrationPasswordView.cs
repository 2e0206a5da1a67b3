/*
 * View contract for entering a password twice, in Password1 and Password2, bounded by
 * MaximumPasswordLength and SetAllowableKeys; UpdateValue carries no data, so both entries come
 * from the properties.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Dorvodor.Presenter.Generic.Entities;
using OpenNETCF.IoC.UI;

namespace Dorvodor.Presenter.Generic.Views
{
    public interface ICalibrationPasswordView : IGenericView
    {
        event EventHandler Cancel;
        event EventHandler UpdateValue;

        string Password1 { get; set; }
        string Password2 { get; set; }
        int MaximumPasswordLength { get; set; }

        string DatapointDescription { get; set; }
        string TattleTaleDescription { get; set; }

        void SetAllowableKeys(KeyPressType allowableKeys);
    }
}
