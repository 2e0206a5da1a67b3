/*
 * Declares switches for the navigation keys. Back and Home each have a settable flag and a change
 * event carrying the bool, beside a NavigationEnabled flag.
 */
using System;
using OpenNETCF.IoC;

namespace Dorvodor.PocketIQ.Infrastructure.Services
{
    /// <summary>
    /// Enables and disables the navigation keys.
    /// </summary>
    public interface IKeypadService
    {
        event EventHandler<GenericEventArgs<bool>> BackEnabledChanged;

        event EventHandler<GenericEventArgs<bool>> HomeEnabledChanged;

        bool BackEnabled { get; set; }

        bool HomeEnabled { get; set; }

        bool NavigationEnabled { get; set; }
    }
}
