using System.ComponentModel;
using OpenNETCF.IoC.UI;

namespace Dorvodor.PocketIQ.Infrastructure.Views
{
    /// <summary>
    /// A screen of the program. The activation events come from <see cref="ISmartPart"/>.
    /// </summary>
    public interface IPocketView : ISmartPart
    {
        event CancelEventHandler BackKeyPressed;

        /// <summary>
        /// The view to return to.
        /// </summary>
        ISmartPart PreviousView { get; set; }

        void ShowBusyMessage(string message);

        void ShowBusyMessage(string message, int minimumDuration);

        void HideBusyMessage();

        void PerformBackKeyPressed(CancelEventArgs e);

        void PerformHomeKeyPressed(CancelEventArgs e);

        void PerformPrintKeyPressed(CancelEventArgs e);
    }
}
