/*
 * Declares storage-card watching: Start and Stop, the attached cards as strings, and attach and
 * detach events that each carry one string in GenericEventArgs.
 */
using System;
using System.Collections.Generic;
using OpenNETCF.IoC;

namespace Dorvodor.PocketIQ.Infrastructure.Services
{
    /// <summary>
    /// Watches storage cards being attached and detached.
    /// </summary>
    public interface IStorageCardService
    {
        event EventHandler<GenericEventArgs<string>> StorageCardAttached;

        event EventHandler<GenericEventArgs<string>> StorageCardDetached;

        List<string> AttachedStorageCards { get; }

        void Start();

        void Stop();
    }
}
