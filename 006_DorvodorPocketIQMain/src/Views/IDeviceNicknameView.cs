/*
 * Collects a device nickname together with a ProductId, and DeviceNicknameEntered signals that the
 * nickname can be read.
 */
using System;
using Dorvodor.PocketIQ.Infrastructure.Interfaces;
using Dorvodor.PocketIQ.Infrastructure.Views;
using OpenNETCF.IoC.UI;
using Dorvodor.IQ.Platform;
using ActivationCodeDecoder = Dorvodor.IQ.Platform.ActivationCodeDecoder;

namespace Dorvodor.PocketIQ.Main.Views
{
    interface IDeviceNicknameView : ISmartPart, IPocketView
    {
        event EventHandler DeviceNicknameEntered;

        string DeviceNickname { get; set; }
        ActivationCodeDecoder.ProductId ProductId { get; set; }

    }
}
