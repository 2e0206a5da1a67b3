/*
 * Declares the device registration status: owner and organization details, a Registered flag, the
 * refresh state and last server response, and RegisterDevice, which returns its own response code.
 * Refresh, Start and Stop go with the DeviceStatusRefreshed event.
 */
using System;
using Dorvodor.IQ.Urs;
using Dorvodor.PocketIQ.Common;
using Dorvodor.PocketIQ.Infrastructure.Entities;

namespace Dorvodor.PocketIQ.Infrastructure.Services
{
    /// <summary>
    /// The registration status of the device, refreshed from the server.
    /// </summary>
    public interface IDeviceStatusService
    {
        event EventHandler DeviceStatusRefreshed;

        string DeviceNickname { get; }

        string OrgName { get; }

        string OrgReference { get; }

        string OwnerId { get; }

        Owner Owner { get; }

        bool Registered { get; }

        /// <summary>
        /// Uses the four-value RefreshState, so any of its synonyms compares equal here.
        /// </summary>
        RefreshState RefreshState { get; }

        DeviceResponseCode LastResponse { get; }

        RegistrationResponseCode RegisterDevice(string orgReference, string username, string franchiseId, string deviceNickname);

        void Refresh();

        void Start();

        void Stop();
    }
}
