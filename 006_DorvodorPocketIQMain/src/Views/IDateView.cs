/*
 * Date entry as separate Year, Month and Day integers, read when ApplyClicked fires. ShowMessage
 * gives feedback, and the int properties carry no range limits.
 */
using System;
using Dorvodor.PocketIQ.Infrastructure.Interfaces;
using Dorvodor.PocketIQ.Infrastructure.Views;
using OpenNETCF.IoC.UI;

namespace Dorvodor.PocketIQ.Main.Views
{
    public interface IDateView : ISmartPart, IPocketView
    {
        event EventHandler ApplyClicked;

        int Year { get; set; }
        int Month { get; set; }
        int Day { get; set; }

        void ShowMessage(string message);
    }
}
