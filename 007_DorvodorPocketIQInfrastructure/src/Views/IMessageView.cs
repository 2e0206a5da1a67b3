/*
 * Declares a message screen built on IPocketView. Its texts, status styling, button set and icon
 * are settable, two click events report the buttons, and the chosen MessageViewResult is
 * read-only.
 */
using System;
using System.Drawing;
using Dorvodor.PocketIQ.Infrastructure.BusinessObjects;

namespace Dorvodor.PocketIQ.Infrastructure.Views
{
    /// <summary>
    /// A view that shows a message with up to two buttons.
    /// </summary>
    public interface IMessageView : IPocketView
    {
        event EventHandler Button1Clicked;

        event EventHandler Button2Clicked;

        string Button1Text { get; set; }

        string Button2Text { get; set; }

        string Caption { get; set; }

        string Message { get; set; }

        string StatusMessage { get; set; }

        Color StatusMessageColor { get; set; }

        Font StatusMessageFont { get; set; }

        /// <summary>
        /// Takes the Win32 MB_* numbers, so OK and Ok (0) and OKCancel and OkCancel (1) are the
        /// same value, and None is -1.
        /// </summary>
        MessageViewButtons MessageButtons { get; set; }

        MessageViewResult MessageResult { get; }

        MessageViewType MessageType { get; set; }
    }
}
