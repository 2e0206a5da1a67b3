/*
 * Prompt offering two payload-free choices, CreateNewAccount and RemindMeLater, and taking no data
 * from the caller.
 */
using System;
using Dorvodor.PocketIQ.Infrastructure.Interfaces;
using Dorvodor.PocketIQ.Infrastructure.Views;
using OpenNETCF.IoC.UI;

namespace Dorvodor.PocketIQ.Main.Views
{
    public interface IMigrateToUrsView : ISmartPart, IPocketView
    {
        event EventHandler CreateNewAccount;
        event EventHandler RemindMeLater;
    }
}
