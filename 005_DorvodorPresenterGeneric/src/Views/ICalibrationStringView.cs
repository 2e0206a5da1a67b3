/*
 * View contract for choosing a string value; unlike the numeric and password views, ItemSelected
 * passes the chosen string in its event argument.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using OpenNETCF;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

namespace Dorvodor.Presenter.Generic.Views
{
    public interface ICalibrationStringView : IGenericView
    {
        event EventHandler Cancel;
        event EventHandler<GenericEventArgs<string>> ItemSelected;

        string DatapointDescription { get; set; }
        string DatapointValue { get; set; }
        string TattleTaleDescription { get; set; }
    }
}
