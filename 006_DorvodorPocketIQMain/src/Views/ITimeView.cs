/*
 * Twelve-hour time entry: Hour, Minute and an AM/PM flag, read when ApplyClicked fires, with
 * ShowMessage for feedback.
 */
using System;
using Dorvodor.PocketIQ.Infrastructure.Interfaces;
using Dorvodor.PocketIQ.Infrastructure.Views;
using OpenNETCF.IoC.UI;

namespace Dorvodor.PocketIQ.Main.Views
{
    public interface ITimeView : ISmartPart, IPocketView
    {
        event EventHandler ApplyClicked;

        int Hour { get; set; }
        int Minute { get; set; }
        /// <summary>
        /// IsAM is get-only while IsPM is settable, so the half of the day is set through IsPM.
        /// </summary>
        bool IsAM { get; }
        bool IsPM { get; set; }

        void ShowMessage(string message);
    }
}
