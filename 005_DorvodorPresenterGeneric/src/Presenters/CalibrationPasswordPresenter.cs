/*
 * Presents a password-style calibration value that the user types twice. The presenter sends it
 * with the datapoint id only once both entries match and fit the length limit. The init message
 * creates the datapoint and the optional tattle-tale datapoint, sets the view's maximum length and
 * allowed keys, and stores the confirmation setting, all inside the view's Invoke. UpdateValue
 * leads to UpdatePassword, which checks the entries, asks for confirmation, refreshes the
 * tattle-tale text and sends a set-value command. Cancel and a disconnect message both send a
 * reset.
 */
using System;
using System.Globalization;
using System.Text;
using Dorvodor.IQ.Common;
using Dorvodor.IQ.PluginSupport;
using Dorvodor.IQ.Xvds;
using Dorvodor.Presenter.Generic.Entities;
using Dorvodor.Presenter.Generic.Views;
using OpenNETCF.IoC.UI;

namespace Dorvodor.Presenter.Generic.Presenters {

    public class CalibrationPasswordPresenter : IGenericPresenter {
        /// <summary>
        /// Response code sent with every outgoing message. The message types below are matched
        /// against the first field in ParseMessage.
        /// </summary>
        private const short ResponseOk = 0;
        private const int MessageInit = 201;
        private const int MessageDisconnected = 206;
        private const int MessageShowMessage = 217;

        private readonly ICalibrationPasswordView ICalibrationPasswordView;
        private Module module;
        private Datapoint datapoint;
        private Datapoint tattleTaleDatapoint;
        private string confirmationMessage;
        private bool requiresConfirmation;
        private bool showTattleTale;
        /// <summary>
        /// Zero until an init message sets it, so before then every non-empty password fails the
        /// length check in UpdatePassword.
        /// </summary>
        private int maximumLength;

        public CalibrationPasswordPresenter(Module module, ICalibrationPasswordView view) {
            this.module = module;
            this.ICalibrationPasswordView = view;

            this.ICalibrationPasswordView.Cancel += this.ICalibrationPasswordView_Cancel;
            this.ICalibrationPasswordView.UpdateValue += this.ICalibrationPasswordView_UpdateValue;
        }

        private void ICalibrationPasswordView_Cancel(object sender, EventArgs e) {
            this.QuitTest();
        }

        private void ICalibrationPasswordView_UpdateValue(object sender, EventArgs e) {
            this.UpdatePassword();
        }

        private bool CheckConfirmation() {
            return !this.requiresConfirmation || this.ICalibrationPasswordView.ShowMessage(this.confirmationMessage, Strings.ParameterDetails, XvdsHelper.MB_YESNO, XvdsHelper.MB_ICONQUESTION) == XvdsHelper.USER_BUTTON_YES;
        }

        /// <summary>
        /// A blank password, a mismatch between the two entries, or a length above the
        /// maximum returns silently, with no message shown. With a maximum of
        /// 8, up to 8 characters are accepted. No busy message is shown before sending.
        /// </summary>
        private void UpdatePassword() {
            if (String.IsNullOrEmpty(this.ICalibrationPasswordView.Password1) || this.ICalibrationPasswordView.Password1 != this.ICalibrationPasswordView.Password2 || this.ICalibrationPasswordView.Password1.Length > this.maximumLength) {
                return;
            }
            if (!this.CheckConfirmation()) {
                return;
            }
            
            // Refreshes the tattle-tale text before sending. UpdateView reuses the description
            // loaded at init and does not reload it.
            this.UpdateView();
            // Sent as the set-value code, the datapoint id and the first password entry, each
            // followed by '§'. For example, id 42 and password "abc" give "<code>§42§abc§".
            var sb = new StringBuilder();
            sb.AppendFormat(CultureInfo.InvariantCulture, "{0:d}§", TestCommand.TEST_MESSAGE_SET_VALUE);
            sb.AppendFormat(CultureInfo.InvariantCulture, "{0}§", this.datapoint.Id);
            sb.AppendFormat(CultureInfo.InvariantCulture, "{0}§", this.ICalibrationPasswordView.Password1);
            this.module.SendMessageResponse(ResponseOk, sb.ToString());
        }

        /// <summary>
        /// Reads the tattle-tale id from the next field and moves the caller's index forward
        /// through ref, so the confirmation flag read afterwards lands on the right field. The
        /// description is loaded once here.
        /// </summary>
        private void SetupTattleTale(bool showTattleTale, ref int fieldIndex, string[] fields) {
            if (showTattleTale) {
                var tattleTaleDatapointId = Convert.ToUInt32(fields[++fieldIndex], CultureInfo.InvariantCulture);
                this.tattleTaleDatapoint = this.module.CreateDatapoint(tattleTaleDatapointId);
                this.tattleTaleDatapoint.UpdateAttributes(DatapointAttributes.Descriptions);
                this.tattleTaleDatapoint.UpdateDescriptions();
                this.ICalibrationPasswordView.TattleTaleDescription = this.tattleTaleDatapoint.LongDescription;
            }
        }

        /// <summary>
        /// Uses the description loaded in SetupTattleTale without refreshing it. It needs the
        /// tattle-tale datapoint to exist whenever showTattleTale is true.
        /// </summary>
        private void UpdateView() {
            if (this.showTattleTale) {
                this.ICalibrationPasswordView.TattleTaleDescription = this.tattleTaleDatapoint.LongDescription;
            }
            else {
                this.ICalibrationPasswordView.TattleTaleDescription = null;
            }
        }

        private void QuitTest() {
            var sb = String.Format("{0:d}", TestCommand.TEST_MESSAGE_RESET);
            this.module.SendMessageResponse(ResponseOk, sb);
        }

        #region IGenericPresenter Members

        /// <summary>
        /// Messages arrive off the UI thread, so all view work is marshalled through Invoke.
        /// </summary>
        public void ParseMessage(string message) {
            if (String.IsNullOrEmpty(message)) {
                return;
            }
            string[] fields = XvdsClient.SplitXvdsMessage(message);
            if (fields.Length == 0 || String.IsNullOrEmpty(fields[0])) {
                return;
            }
            int fieldIndex = 0;
            int messageType = int.Parse(fields[fieldIndex++]);
            switch (messageType) {
                // Init layout: fields[2] is the id, fields[3] the maximum length, fields[4] the
                // allowed key type and fields[5] the tattle-tale flag. Then come the tattle-tale
                // id if that flag is 1, the confirmation flag, and the confirmation text if that
                // flag is 1. fields[1] is not read.
                case MessageInit:
                    this.ICalibrationPasswordView.Invoke(() => {
                        // get the datapoint
                        uint datapointId = Convert.ToUInt32(fields[++fieldIndex], CultureInfo.InvariantCulture);
                        this.datapoint = this.module.CreateDatapoint(datapointId);
                        this.datapoint.UpdateAttributes(DatapointAttributes.Descriptions);
                        this.datapoint.UpdateDescriptions();
                        this.ICalibrationPasswordView.DatapointDescription = this.datapoint.LongDescription;
                        var maxLengthString = fields[++fieldIndex];
                        // The parsed length is kept for UpdatePassword's check and is also given
                        // to the view as its input limit.
                        ParseHelper.TryParse(maxLengthString, ref this.maximumLength);
                        var keyTypeString = fields[++fieldIndex];
                        uint keyTypeValue;
                        ParseHelper.TryParse(keyTypeString, out keyTypeValue);

                        this.ICalibrationPasswordView.MaximumPasswordLength = this.maximumLength;
                        // The key type is parsed as uint and cast through int to select which keys
                        // the view accepts.
                        this.ICalibrationPasswordView.SetAllowableKeys((KeyPressType) (int) keyTypeValue);

                        this.showTattleTale = Convert.ToBoolean(Convert.ToInt32(fields[++fieldIndex], CultureInfo.InvariantCulture));
                        this.SetupTattleTale(this.showTattleTale, ref fieldIndex, fields);

                        this.requiresConfirmation = Convert.ToBoolean(Convert.ToInt32(fields[++fieldIndex], CultureInfo.InvariantCulture));
                        if (this.requiresConfirmation) {
                            this.confirmationMessage = fields[++fieldIndex];
                        }

                        this.UpdateView();
                    });
                    break;
                // No busy message is hidden here, because UpdatePassword never shows one.
                case MessageDisconnected:
                    this.ICalibrationPasswordView.Invoke(() => {
                        this.UpdateView();
                        this.QuitTest();
                    });
                    break;
                case MessageShowMessage: {
                    this.ICalibrationPasswordView.Invoke(() => {
                        // show the tattletale to give feedback on whether the message was received and processed   
                        this.UpdateView();
                        // The text is fields[1], the button flags fields[2] and the icon type
                        // fields[3], read from the index left after the type.
                        var message1 = fields[fieldIndex++];
                        var flags = Convert.ToInt32(fields[fieldIndex++]);
                        var type = Convert.ToInt32(fields[fieldIndex++]);
                        this.ICalibrationPasswordView.ShowMessage(message1, Strings.ParameterDetails, flags, type);
                    });
                    break;
                }
            }
        }

        /// <summary>
        /// Closes this presenter's view in the workspace that holds it.
        /// </summary>
        public void Dispose() {
            this.ICalibrationPasswordView.Workspace.Close(this.ICalibrationPasswordView);
        }

        #endregion
    }
}
