/*
 * View contract for entering a numeric calibration value, with IsHex and Range for its format and
 * limits; UpdateValue carries no data, leaving the entry in NewDatapointValue.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using OpenNETCF.IoC.UI;

namespace Dorvodor.Presenter.Generic.Views
{
    public interface ICalibrationNumericView : IGenericView
    {
        event EventHandler Cancel;
        event EventHandler UpdateValue;

        bool IsHex { get; set; }
        string Range { get; set; }
        string NewDatapointValue { get; set; }

        string DatapointDescription { get; set; }
        string DatapointValue { get; set; }
        string TattleTaleDescription { get; set; }
        string TattleTaleValue { get; set; }
    }
}
