/*
 * View for picking one enum value: the presenter fills it through SetDisplayedItems and the three
 * text properties, and handles Cancel and ItemSelected, whose argument carries the chosen
 * EnumItem.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Dorvodor.Presenter.Generic.Entities;
using OpenNETCF;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

namespace Dorvodor.Presenter.Generic.Views
{
    public interface ICalibrationEnumView : IGenericView
    {
        event EventHandler Cancel;
        event EventHandler<GenericEventArgs<EnumItem>> ItemSelected;

        void SetDisplayedItems(IEnumerable<EnumItem> items);

        string DatapointDescription { get; set; }
        string DatapointValue { get; set; }
        string TattleTaleDescription { get; set; }
    }
}
