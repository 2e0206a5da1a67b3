/*
 * Base shared by the calibration view interfaces: a smart part with Invoke, which the presenter
 * wraps its view updates in, plus busy notices and int-based message boxes.
 */
using System;
using OpenNETCF.IoC.UI;
using System.Diagnostics.CodeAnalysis;

namespace Dorvodor.Presenter.Generic
{
    public interface IGenericView : ISmartPart, IDisposable
    {
        object Invoke(Delegate method);
        void HideBusyMessage();
        void ShowBusyMessage(string message);
        int ShowMessage(string text, string caption, int buttons, int icon);
    }
}
