/*
 * Main menu in which each choice is its own payload-free EventHandler event, so the caller wires
 * one handler per action. VehicleConnected and ScanMode carry state set from outside, and
 * UpdateView is a parameterless refresh call.
 */
using System;
using Dorvodor.PocketIQ.Infrastructure.Interfaces;
using Dorvodor.PocketIQ.Infrastructure.Views;
using OpenNETCF.IoC.UI;
using Dorvodor.IQ.Xvds;

namespace Dorvodor.PocketIQ.Main.Views
{
    public interface IHomeView : ISmartPart, IPocketView
    {
        event EventHandler Admin;
        event EventHandler AdvancedTools;
        event EventHandler Connect;
        event EventHandler Disconnect;
        event EventHandler Exit;
        event EventHandler VehicleSummary;
        event EventHandler ManageSavedFiles;
        event EventHandler RunTests;
        event EventHandler ViewChangeParameters;
        event EventHandler ViewFaults;
        event EventHandler ViewLiveData;
        event EventHandler ViewSpecsTrip;

        AutoIdScanMode ScanMode { get; set; }

        bool VehicleConnected { get; set; }

        void UpdateView();
    }
}
