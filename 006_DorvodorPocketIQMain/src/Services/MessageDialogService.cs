/*
 * Shows messages for presenters. Every Show overload forwards to the nine-argument one, filling in
 * Color.Empty or null for whatever it does not take. A request with no buttons goes to
 * NavigationService as a full message view and returns MessageViewResult.None. Any other request
 * reuses the one MessageDialog built in the constructor: it sets the dialog up, shows it modally
 * and returns the button the user chose. Dispose releases that shared dialog.
 */
#region NameSpaces

using System;
using System.Drawing;
using Dorvodor.PocketIQ.Infrastructure.BusinessObjects;
using Dorvodor.PocketIQ.Infrastructure.Services;
using Dorvodor.PocketIQ.Main.Dialogs;

#endregion

namespace Dorvodor.PocketIQ.Main.Services
{
    /// <summary>
    /// Workflow service provided to allow presenters to show message dialog.
    /// </summary>
    class MessageDialogService : IMessageDialogService, IDisposable
    {
        #region Member Variables

        /// <summary>
        /// Created once and reused by every Show call that has buttons, so whatever is set on it
        /// carries over from one call to the next.
        /// </summary>
        private MessageDialog messageDialog;

        #endregion

        #region Constructors

        public MessageDialogService()
        {
            messageDialog = new MessageDialog();
        }

        #endregion

        #region IMessageDialog Implementation

        public MessageViewResult Show(string message, string caption, 
            MessageViewButtons buttons, MessageViewType type)
        {
            return Show(message, caption, buttons, type, null, Color.Empty, null, null, null);
        }

        public MessageViewResult Show(string message, string caption, 
            MessageViewButtons buttons, MessageViewType type, string statusMessage)
        {
            return Show(message, caption, buttons, type, statusMessage, Color.Empty, null, null, null);
        }

        public MessageViewResult Show(string message, string caption, 
            MessageViewButtons buttons, MessageViewType type, string statusMessage, 
            Color statusMessageColor, Font statusMessageFont)
        {
            return Show(message, caption, buttons, type, statusMessage, statusMessageColor, statusMessageFont, null, null);
        }

        public MessageViewResult Show(string message, string caption, 
            MessageViewButtons buttons, MessageViewType type, string statusMessage, 
            string button1Text, string button2Text)
        {
            return Show(message, caption, buttons, type, statusMessage, Color.Empty, null, button1Text, button2Text);
        }

        public MessageViewResult Show(string message, string caption, 
            MessageViewButtons buttons, MessageViewType type, string statusMessage, 
            Color statusMessageColor, Font statusMessageFont, string button1Text, string button2Text)
        {
            // A message without buttons is the body's message screen: the user leaves it with Back
            // or Home, so there is no choice to return.
            if (buttons == MessageViewButtons.None)
            {
                NavigationService.ShowMessageView(message, caption, buttons, type, statusMessage);
                return MessageViewResult.None;
            }

            // These five are assigned on every call, so none of them keeps text from an earlier
            // message.
            messageDialog.Caption = caption;
            messageDialog.Message = message;
            messageDialog.MessageButtons = buttons;
            messageDialog.MessageType = type;
            messageDialog.StatusMessage = statusMessage;

            // Colour, font and button texts are only assigned when given; otherwise the dialog
            // keeps what an earlier call set, or its own defaults. For example, after one call
            // passes "Retry" as button1Text, a later call that passes null still shows "Retry".
            if (statusMessageColor != Color.Empty)
            {
                messageDialog.StatusMessageColor = statusMessageColor;
            }

            if (statusMessageFont != null)
            {
                messageDialog.StatusMessageFont = statusMessageFont;
            }

            if (!String.IsNullOrEmpty(button1Text))
            {
                messageDialog.Button1Text = button1Text;
            }

            if (!String.IsNullOrEmpty(button2Text))
            {
                messageDialog.Button2Text = button2Text;
            }

            // ShowDialog blocks until the dialog closes, after which MessageResult holds the
            // user's choice.
            messageDialog.ShowDialog();
            return messageDialog.MessageResult;
        }
        /// <summary>
        /// Releases the shared dialog, which is the only resource the service holds.
        /// </summary>
        public void Dispose()
        {
            messageDialog.Dispose();
        }
        #endregion
    }
}
