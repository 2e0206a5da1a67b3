/*
 * Presents a calibration value chosen from a list. Selecting an item sends that item's text with
 * the datapoint id as a set-value command. The init message creates the datapoint and the optional
 * tattle-tale datapoint and stores the confirmation setting, then refreshes the view through
 * Invoke. A disconnect message refreshes the view, hides the busy message and sends a reset; a
 * show-message request refreshes the view and shows a message box. UpdateView reloads both
 * datapoints from the module each time it runs.
 */
using System;
using System.Globalization;
using System.Text;
using Dorvodor.IQ.PluginSupport;
using Dorvodor.IQ.Xvds;
using Dorvodor.Presenter.Generic.Views;
using OpenNETCF.IoC.UI;

namespace Dorvodor.Presenter.Generic.Presenters {
    public class CalibrationStringPresenter : IGenericPresenter {
        /// <summary>
        /// Response code sent with every outgoing message. The message types below are matched
        /// against the first field in ParseMessage.
        /// </summary>
        private const short ResponseOk = 0;
        private const int MessageInit = 201;
        private const int MessageDisconnected = 206;
        private const int MessageShowMessage = 217;

        private readonly ICalibrationStringView ICalibrationStringView;
        private Module module;
        private Datapoint datapoint;
        private Datapoint tattleTaleDatapoint;
        private string confirmationMessage;
        private bool requiresConfirmation;
        private bool showTattleTale;

        public CalibrationStringPresenter(Module module, ICalibrationStringView view) {
            this.module = module;
            this.ICalibrationStringView = view;

            this.ICalibrationStringView.Cancel += this.ICalibrationStringView_Cancel;
            this.ICalibrationStringView.ItemSelected += this.ICalibrationStringView_ItemSelected;
        }

        private void ICalibrationStringView_Cancel(object sender, EventArgs e) {
            this.QuitTest();
        }

        /// <summary>
        /// Confirmation comes first, and then the view is refreshed. The command is built from the
        /// selected text, so id 7 and item "High" give "&lt;code&gt;§7§High§". The busy message
        /// stays up until a later show-message or disconnect message hides it.
        /// </summary>
        private void ICalibrationStringView_ItemSelected(object sender, OpenNETCF.IoC.GenericEventArgs<String> e) {
            if (!this.CheckConfirmation()) {
                return;
            }
            this.UpdateView();
            var sb = new StringBuilder();
            sb.AppendFormat(CultureInfo.InvariantCulture, "{0:d}§", TestCommand.TEST_MESSAGE_SET_VALUE);
            sb.AppendFormat(CultureInfo.InvariantCulture, "{0}§", this.datapoint.Id);
            sb.AppendFormat(CultureInfo.InvariantCulture, "{0}§", e.Value);
            this.ICalibrationStringView.ShowBusyMessage(Strings.UpdatingParameterValue);
            this.module.SendMessageResponse(ResponseOk, sb.ToString());
        }

        private bool CheckConfirmation() {
            return !this.requiresConfirmation || this.ICalibrationStringView.ShowMessage(this.confirmationMessage, Strings.ParameterDetails, XvdsHelper.MB_YESNO, XvdsHelper.MB_ICONQUESTION) == XvdsHelper.USER_BUTTON_YES;
        }

        /// <summary>
        /// Reloads descriptions and values on every call. A missing datapoint clears the matching
        /// view fields instead of failing.
        /// </summary>
        private void UpdateView() {
            if (this.datapoint != null) {
                this.datapoint.UpdateAttributes(DatapointAttributes.Descriptions | DatapointAttributes.Value);
                this.datapoint.UpdateDescriptions();

                this.ICalibrationStringView.DatapointDescription = this.datapoint.LongDescription;
                this.ICalibrationStringView.DatapointValue = this.datapoint.ValueWithUnit;
            }
            else {
                this.ICalibrationStringView.DatapointDescription = null;
                this.ICalibrationStringView.DatapointValue = null;
            }

            if (this.showTattleTale && this.tattleTaleDatapoint != null) {
                this.tattleTaleDatapoint.UpdateAttributes(DatapointAttributes.Descriptions | DatapointAttributes.Value);
                this.tattleTaleDatapoint.UpdateDescriptions();

                // The tattle-tale description and its value with unit are joined by a space into
                // the single tattle-tale text.
                this.ICalibrationStringView.TattleTaleDescription = String.Format("{0} {1}", this.tattleTaleDatapoint.LongDescription, this.tattleTaleDatapoint.ValueWithUnit);
            }
            else {
                this.ICalibrationStringView.TattleTaleDescription = null;
            }
        }

        private void QuitTest() {
            var sb = String.Format("{0:d}", TestCommand.TEST_MESSAGE_RESET);
            this.module.SendMessageResponse(ResponseOk, sb);
        }

        #region IGenericPresenter Members

        /// <summary>
        /// fields[0] is the message type, and after it is read the running index sits at 1.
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
                // Init layout: the id is fields[2], fields[3] is skipped and the tattle-tale flag
                // is fields[4]. Then come the optional tattle-tale id, the confirmation flag and
                // the optional confirmation text.
                case MessageInit:
                    // get the datapoint
                    uint datapointId = Convert.ToUInt32(fields[++fieldIndex], CultureInfo.InvariantCulture);
                    this.datapoint = this.module.CreateDatapoint(datapointId);

                    fieldIndex++;

                    this.showTattleTale = Convert.ToBoolean(Convert.ToInt32(fields[++fieldIndex], CultureInfo.InvariantCulture));
                    if (this.showTattleTale) {
                        var tattleTaleDatapointId = Convert.ToUInt32(fields[++fieldIndex], CultureInfo.InvariantCulture);
                        this.tattleTaleDatapoint = this.module.CreateDatapoint(tattleTaleDatapointId);
                    }

                    this.requiresConfirmation = Convert.ToBoolean(Convert.ToInt32(fields[++fieldIndex], CultureInfo.InvariantCulture));
                    if (this.requiresConfirmation) {
                        this.confirmationMessage = fields[++fieldIndex];
                    }

                    // The fields are assigned on the calling thread, and only the view refresh
                    // goes through Invoke.
                    this.ICalibrationStringView.Invoke(() => {
                        this.UpdateView();
                    });
                    break;
                case MessageDisconnected:
                    this.ICalibrationStringView.Invoke(() => {
                        this.UpdateView();
                        this.ICalibrationStringView.HideBusyMessage();
                        this.QuitTest();
                    });
                    break;
                case MessageShowMessage: {
                    // show the tattletale to give feedback on whether the message was received and processed      
                    this.ICalibrationStringView.Invoke(() => {
                        this.UpdateView();
                        this.ICalibrationStringView.HideBusyMessage();
                        // The text is fields[1], the button flags fields[2] and the icon type
                        // fields[3], read from the index left after the type.
                        var message1 = fields[fieldIndex++];
                        var flags = Convert.ToInt32(fields[fieldIndex++]);
                        var type = Convert.ToInt32(fields[fieldIndex++]);
                        this.ICalibrationStringView.ShowMessage(message1, Strings.ParameterDetails, flags, type);
                    });                    
                    break;
                }
            }
        }

        /// <summary>
        /// Closes this presenter's view in the workspace that holds it.
        /// </summary>
        public void Dispose() {
            this.ICalibrationStringView.Workspace.Close(this.ICalibrationStringView);
        }

        #endregion
    }
}
