/*
 * Detail screen for one Datapoint. SetDisplayedDatapoint picks it, UpdateDisplayedDatapoint pushes
 * later values, and no events flow back.
 */
using Dorvodor.PocketIQ.Infrastructure.Interfaces;
using Dorvodor.PocketIQ.Infrastructure.Views;
using Dorvodor.IQ.Xvds;
using OpenNETCF.IoC.UI;

namespace Dorvodor.PocketIQ.Main.Views
{
    public interface ILiveDataDetailsView : ISmartPart, IPocketView
    {
        void SetDisplayedDatapoint(Datapoint datapoint);
        void UpdateDisplayedDatapoint(Datapoint datapoint);
    }
}
