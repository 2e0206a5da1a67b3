/*
 * Checks that the message-view enums match the vehicle-message codes and the Message* enums by
 * their int values. It also checks that MessageViewHelper.Show passes each overload's arguments to
 * the IMessageDialogService registered in RootWorkItem.Services and returns that service's answer.
 * The second test puts in a recording service that joins its arguments with "|" into Last and
 * returns a preset Answer. A finally block then puts the earlier service back, so later tests find
 * the registry as it was.
 */
using System;
using Dorvodor.IQ.Xvds;
using Dorvodor.PocketIQ.Infrastructure.BusinessObjects;
using Dorvodor.PocketIQ.Infrastructure.Services;
using Dorvodor.PocketIQ.Infrastructure.Views;
using Dorvodor.Presenter.Generic.Entities;
using OpenNETCF.IoC;
using Xunit;

namespace Dorvodor.PocketIQ.Tests
{
    [Collection("RootWorkItem")]
    public class MessageViewTests
    {
        // Vehicle messages (Xvds MB_* codes) and the calibration plug-ins (Message* enums) send ints
        // that are cast into the message-view enums, and read the result back as an int.
        [Fact]
        public void CastIntsMapToTheMessageViewValues()
        {
            // Every MessageButtons member needs a MessageViewButtons member of the same name and
            // the same int; if the name is missing, Enum.Parse throws and the test fails.
            foreach (MessageButtons buttons in Enum.GetValues(typeof(MessageButtons)))
            {
                Assert.Equal((int)buttons, (int)Enum.Parse(typeof(MessageViewButtons), buttons.ToString()));
            }

            foreach (MessageResult result in Enum.GetValues(typeof(MessageResult)))
            {
                Assert.Equal((int)result, (int)Enum.Parse(typeof(MessageViewResult), result.ToString()));
            }

            // MessageIcon names differ from MessageViewType names, so each pair is checked through
            // its int value: Hand maps to Error, Exclamation to Warning and Asterisk to
            // Information.
            Assert.Equal(MessageViewType.None, (MessageViewType)(int)MessageIcon.None);
            Assert.Equal(MessageViewType.Error, (MessageViewType)(int)MessageIcon.Hand);
            Assert.Equal(MessageViewType.Question, (MessageViewType)(int)MessageIcon.Question);
            Assert.Equal(MessageViewType.Warning, (MessageViewType)(int)MessageIcon.Exclamation);
            Assert.Equal(MessageViewType.Information, (MessageViewType)(int)MessageIcon.Asterisk);

            // The Xvds MB_* constants must cast straight to the view enums, and the Yes result
            // must equal USER_BUTTON_YES, so answers can go back as plain ints.
            Assert.Equal(MessageViewButtons.OK, (MessageViewButtons)XvdsHelper.MB_OK);
            Assert.Equal(MessageViewButtons.YesNo, (MessageViewButtons)XvdsHelper.MB_YESNO);
            Assert.Equal(MessageViewType.Error, (MessageViewType)XvdsHelper.MB_ICONSTOP);
            Assert.Equal(MessageViewType.Question, (MessageViewType)XvdsHelper.MB_ICONQUESTION);
            Assert.Equal(XvdsHelper.USER_BUTTON_YES, (int)MessageViewResult.Yes);
        }

        [Fact]
        public void HelperHandsTheMessageToTheRegisteredService()
        {
            // The registered service is kept so the finally block can restore it; it may be null,
            // which is why the restore checks for null.
            IMessageDialogService previous = RootWorkItem.Services.Get<IMessageDialogService>();
            var recorder = new RecordingDialogService();
            try
            {
                RootWorkItem.Services.Remove<IMessageDialogService>();
                // With no service registered, Show throws InvalidOperationException instead of
                // showing anything.
                Assert.Throws<InvalidOperationException>(() => MessageViewHelper.Show("m", "c"));

                RootWorkItem.Services.Add<IMessageDialogService>(recorder);
                recorder.Answer = MessageViewResult.Yes;
                Assert.Equal(MessageViewResult.Yes, MessageViewHelper.Show("Erase codes?", "Faults"));
                // The two-argument Show passes buttons 0, type 0 and an empty status message, so
                // Last ends with a trailing "|".
                Assert.Equal("Erase codes?|Faults|0|0|", recorder.Last);

                recorder.Answer = MessageViewResult.No;
                Assert.Equal(MessageViewResult.No, MessageViewHelper.Show("m", "c", MessageViewButtons.YesNo, MessageViewType.Question, "status"));
                // YesNo is 4 and Question is 32, which gives "m|c|4|32|status" in Last.
                Assert.Equal("m|c|4|32|status", recorder.Last);

                MessageViewHelper.Show("m", "c", MessageViewButtons.OKCancel, MessageViewType.Error, "s", "Go", "Stop");
                // The seven-argument overload adds both button captions; OKCancel is 1 and Error
                // is 16.
                Assert.Equal("m|c|1|16|s|Go|Stop", recorder.Last);
            }
            finally
            {
                // The service is removed in any case, since the test may have left the recorder
                // registered.
                RootWorkItem.Services.Remove<IMessageDialogService>();
                if (previous != null)
                {
                    RootWorkItem.Services.Add<IMessageDialogService>(previous);
                }
            }
        }

        /// <summary>
        /// Records the arguments of the latest call in Last instead of showing a dialog, and
        /// returns whatever Answer holds.
        /// </summary>
        private class RecordingDialogService : IMessageDialogService
        {
            public MessageViewResult Answer;
            public string Last;

            public MessageViewResult Show(string message, string caption, MessageViewButtons buttons, MessageViewType type)
            {
                // The four-argument form forwards with an empty status message, so Last has the
                // same shape as for the five-argument form.
                return Show(message, caption, buttons, type, string.Empty);
            }

            public MessageViewResult Show(string message, string caption, MessageViewButtons buttons, MessageViewType type, string statusMessage)
            {
                // string.Join with object arguments formats the cast enums as their numbers, for
                // example YesNo as 4.
                Last = string.Join("|", message, caption, (int)buttons, (int)type, statusMessage);
                return Answer;
            }

            public MessageViewResult Show(string message, string caption, MessageViewButtons buttons, MessageViewType type, string statusMessage, string button1Text, string button2Text)
            {
                Last = string.Join("|", message, caption, (int)buttons, (int)type, statusMessage, button1Text, button2Text);
                return Answer;
            }
        }
    }
}
