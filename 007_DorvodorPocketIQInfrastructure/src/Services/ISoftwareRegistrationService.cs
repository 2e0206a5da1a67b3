using System;
using System.Collections.Generic;
using Dorvodor.IQ.Platform.ActivationCodeDecoder;

namespace Dorvodor.PocketIQ.Infrastructure.Services
{
    /// <summary>
    /// Keeps the applications registered on the server for this device.
    /// </summary>
    public interface ISoftwareRegistrationService
    {
        event EventHandler Refreshed;

        List<VehicleApplication> RegisteredSoftware { get; }

        void Refresh();

        void Start();

        void Stop();
    }
}
