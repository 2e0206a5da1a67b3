/*
 * Two backlight levels, one for AC and one for battery. Each is an int with its own change event,
 * and the interface sets no range on them.
 */
using System;
using Dorvodor.PocketIQ.Infrastructure.Interfaces;
using Dorvodor.PocketIQ.Infrastructure.Views;
using OpenNETCF.IoC.UI;

namespace Dorvodor.PocketIQ.Main.Views
{
    public interface IScreenBrightnessView : ISmartPart, IPocketView
    {
        event EventHandler ACBacklightLevelChanged;
        event EventHandler BatteryBacklightLevelChanged;

        int ACBacklightLevel { get; set; }
        int BatteryBacklightLevel { get; set; }
    }
}
