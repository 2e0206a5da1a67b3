/*
 * Forwards each Show overload to the IMessageDialogService found in RootWorkItem.Services at call
 * time, so callers need no service reference of their own. The two-argument form fills in an OK
 * button and MessageViewType.None, while the other overloads pass every argument on unchanged.
 * When no service is registered, each call throws InvalidOperationException instead of returning a
 * result.
 */
using System;
using Dorvodor.PocketIQ.Infrastructure.BusinessObjects;
using Dorvodor.PocketIQ.Infrastructure.Services;
using OpenNETCF.IoC;

namespace Dorvodor.PocketIQ.Infrastructure.Views
{
    /// <summary>
    /// Shows a message through the registered <see cref="IMessageDialogService"/>, for code that
    /// has no service dependency of its own.
    /// </summary>
    public static class MessageViewHelper
    {
        public static MessageViewResult Show(string message, string caption)
        {
            // Unlike the one-argument Show extension on IMessageDialogService, which uses
            // Information and an empty caption, this keeps the given caption and uses
            // MessageViewType.None, which is 0.
            return Show(message, caption, MessageViewButtons.OK, MessageViewType.None);
        }

        public static MessageViewResult Show(string message, string caption,
            MessageViewButtons buttons, MessageViewType type)
        {
            return GetService().Show(message, caption, buttons, type);
        }

        public static MessageViewResult Show(string message, string caption,
            MessageViewButtons buttons, MessageViewType type, string statusMessage)
        {
            return GetService().Show(message, caption, buttons, type, statusMessage);
        }

        public static MessageViewResult Show(string message, string caption,
            MessageViewButtons buttons, MessageViewType type, string statusMessage,
            string button1Text, string button2Text)
        {
            return GetService().Show(message, caption, buttons, type, statusMessage, button1Text, button2Text);
        }

        /// <summary>
        /// The service is looked up on every call and not cached, so a service registered after
        /// this class is first used is still found. The null check turns a missing registration
        /// into an exception with a clear message.
        /// </summary>
        private static IMessageDialogService GetService()
        {
            IMessageDialogService service = RootWorkItem.Services.Get<IMessageDialogService>();
            if (service == null)
            {
                throw new InvalidOperationException("No IMessageDialogService is registered.");
            }

            return service;
        }
    }
}
