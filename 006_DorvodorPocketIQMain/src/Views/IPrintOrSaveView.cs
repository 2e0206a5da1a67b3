/*
 * Print and Save are independent flags, so both may be true at once. They are read when Continue
 * fires, and Cancel carries no payload.
 */
using System;
using Dorvodor.PocketIQ.Infrastructure.Interfaces;
using Dorvodor.PocketIQ.Infrastructure.Views;
using OpenNETCF.IoC.UI;

namespace Dorvodor.PocketIQ.Main.Views
{
    public interface IPrintOrSaveView : ISmartPart, IPocketView
    {
        event EventHandler Cancel;
        event EventHandler Continue;

        bool Print { get; set; }
        bool Save { get; set; }
    }
}
