/*
 * Presents one numeric calibration datapoint for editing in decimal or hex, and sends the chosen
 * value back through the module. ParseMessage is the entry point. An init message stores the
 * datapoint, unit, range, tattle-tale and confirmation settings in fields and then refreshes the
 * view through Invoke. A disconnect message refreshes the view and sends a reset, and a
 * show-message request displays a message box. The view's UpdateValue event runs confirmation,
 * parsing and the range check before a set-value command is sent, and Cancel sends a reset.
 * UpdateView reads the fields that the init message fills, so its output depends on an init
 * message having arrived first.
 */
using System;
using System.Globalization;
using System.Text;
using Dorvodor.IQ.Common;
using Dorvodor.IQ.PluginSupport;
using Dorvodor.IQ.Xvds;
using Dorvodor.Presenter.Generic.Views;
using OpenNETCF.IoC.UI;

namespace Dorvodor.Presenter.Generic.Presenters {
    public class CalibrationNumericPresenter : IGenericPresenter {
        /// <summary>
        /// Response code sent with every outgoing message. The three message types below are
        /// compared with the first field in ParseMessage, and any other type is ignored.
        /// </summary>
        private const short ResponseOk = 0;
        private const int MessageInit = 201;
        private const int MessageDisconnected = 206;
        private const int MessageShowMessage = 217;

        private readonly ICalibrationNumericView ICalibrationNumericView;
        private Module module;
        private Datapoint datapoint;
        private Datapoint tattleTaleDatapoint;
        private string confirmationMessage;
        /// <summary>
        /// Range bounds are kept as the raw strings from the init message, because they may be
        /// empty or "N/A". They are parsed only when checked in CheckBounds or shown in UpdateView.
        /// </summary>
        private string minimumValue;
        private string maximumValue;
        private string unitOfMeasure;
        /// <summary>
        /// Assigned only when the init message's max field parses above zero. Otherwise it keeps
        /// its earlier value, which is false for a new presenter.
        /// </summary>
        private bool isHex;
        private bool requiresConfirmation;
        private bool showTattleTale;

        /// <summary>
        /// Only subscribes to the view's events. Nothing is sent to the module until the user acts
        /// or ParseMessage runs.
        /// </summary>
        public CalibrationNumericPresenter(Module module, ICalibrationNumericView view) {
            this.module = module;
            this.ICalibrationNumericView = view;

            this.ICalibrationNumericView.Cancel += this.ICalibrationNumericView_Cancel;
            this.ICalibrationNumericView.UpdateValue += this.ICalibrationNumericView_UpdateValue;
        }

        private void ICalibrationNumericView_Cancel(object sender, EventArgs e) {
            this.QuitTest();
        }

        /// <summary>
        /// Confirmation is asked before the input is parsed, so a user who answers No never sees a
        /// range error for that input.
        /// </summary>
        private void ICalibrationNumericView_UpdateValue(object sender, EventArgs e) {
            if (!this.CheckConfirmation()) {
                return;
            }

            double testValue;
            bool parsed;
            // Input that does not parse, in hex or decimal mode, is rejected with the same message
            // as a value out of range.
            if (this.ICalibrationNumericView.IsHex) {
                ulong hexValue;
                parsed = UInt64.TryParse(this.ICalibrationNumericView.NewDatapointValue, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out hexValue);
                // The hex value is widened to double so both modes share CheckBounds and the same
                // outgoing format.
                testValue = hexValue;
            }
            else {
                parsed = ParseHelper.TryParse(this.ICalibrationNumericView.NewDatapointValue, out testValue);
            }
            if (!parsed || !this.CheckBounds(testValue)) {
                this.ICalibrationNumericView.ShowMessage(Strings.ValueOutOfRange, Strings.ParameterDetails, XvdsHelper.MB_OK, XvdsHelper.MB_ICONSTOP);
                return;
            }
            // The command is the set-value code and then the value, each followed by '§'. The
            // number is written in decimal whatever the input mode, so hex input "FF" is sent as
            // "<code>§255§".
            var sb = new StringBuilder();
            sb.AppendFormat(CultureInfo.InvariantCulture, "{0:d}§", TestCommand.TEST_MESSAGE_SET_VALUE);
            sb.AppendFormat(CultureInfo.InvariantCulture, "{0}§", testValue);
            // The busy message stays up until a later show-message or disconnect message hides it.
            this.ICalibrationNumericView.ShowBusyMessage(Strings.UpdatingParameterValue);
            this.module.SendMessageResponse(ResponseOk, sb.ToString());
        }

        /// <summary>
        /// Returns true without checking when either bound is empty or "N/A". With bounds "0" and
        /// "100", the value 100 passes and 150 fails, because both ends are inclusive. A bound that
        /// is not a number makes every value fail.
        /// </summary>
        private bool CheckBounds(double value) {
            if (String.IsNullOrEmpty(this.minimumValue) || String.IsNullOrEmpty(this.maximumValue)) {
                return true;
            }
            else if (String.Compare(this.minimumValue, "N/A", StringComparison.OrdinalIgnoreCase) == 0 || (String.Compare(this.maximumValue, "N/A", StringComparison.OrdinalIgnoreCase) == 0)) {
                // can't check so allow it through and let SPS handle it
                return true;
            }
            try {
                var min = Double.Parse(this.minimumValue, NumberStyles.Float, CultureInfo.InvariantCulture);
                var max = Double.Parse(this.maximumValue, NumberStyles.Float, CultureInfo.InvariantCulture);
                return min <= value && value <= max;
            }
            catch (FormatException) {
                return false;
            }
        }

        /// <summary>
        /// True when no confirmation is configured. Otherwise it is true only when the Yes/No box
        /// returns the Yes button code.
        /// </summary>
        private bool CheckConfirmation() {
            return !this.requiresConfirmation || this.ICalibrationNumericView.ShowMessage(this.confirmationMessage, Strings.ParameterDetails, XvdsHelper.MB_YESNO, XvdsHelper.MB_ICONQUESTION) == XvdsHelper.USER_BUTTON_YES;
        }

        /// <summary>
        /// Normalises hex text by parsing it and reformatting it in upper case, so "0ff" becomes
        /// "FF". Text that is not valid hex throws instead of returning.
        /// </summary>
        private string ConvertToHexString(string s) {
            return String.Format("{0:X}", UInt64.Parse(s, NumberStyles.HexNumber));
        }

        /// <summary>
        /// Copies the stored settings and fresh datapoint values into the view. ParseMessage calls
        /// it only through the view's Invoke.
        /// </summary>
        private void UpdateView() {
            this.ICalibrationNumericView.IsHex = this.isHex;
            if (this.datapoint != null) {
                // Reloads descriptions and the value from the module before reading them, so the
                // view shows current data rather than the state at init.
                this.datapoint.UpdateAttributes(DatapointAttributes.Descriptions | DatapointAttributes.Value);
                this.datapoint.UpdateDescriptions();

                this.ICalibrationNumericView.DatapointDescription = this.datapoint.LongDescription;
                if (this.ICalibrationNumericView.IsHex) {
                    // In hex mode the datapoint value is read as hex text, so "1a" with units "mm"
                    // shows as "1A mm". With no units, Trim drops the trailing space.
                    var result = this.ConvertToHexString(this.datapoint.Value);

                    if (!String.IsNullOrEmpty(result)) {
                        result = String.Format("{0} {1}", result, this.datapoint.Units).Trim();
                    }

                    this.ICalibrationNumericView.DatapointValue = result;
                }
                else {
                    this.ICalibrationNumericView.DatapointValue = this.datapoint.Value;
                }
            }
            else {
                this.ICalibrationNumericView.DatapointDescription = null;
                this.ICalibrationNumericView.DatapointValue = null;
            }

            // do we have a range to display?
            if (String.IsNullOrEmpty(this.minimumValue) && String.IsNullOrEmpty(this.maximumValue)) {
                this.ICalibrationNumericView.Range = null;
            }
            else {
                // Hex ranges go through a double and are cast to ulong, so "255" shows as "FF" and
                // a fractional bound is truncated. When a bound cannot be parsed, the range is shown as sent.
                double hexMin, hexMax;
                if (this.ICalibrationNumericView.IsHex && Double.TryParse(this.minimumValue, NumberStyles.Float, CultureInfo.InvariantCulture, out hexMin) && Double.TryParse(this.maximumValue, NumberStyles.Float, CultureInfo.InvariantCulture, out hexMax)) {
                    this.ICalibrationNumericView.Range = String.Format("{0:X} - {1:X} {2}", (ulong) hexMin, (ulong) hexMax, this.unitOfMeasure).Trim();
                }
                else {
                    this.ICalibrationNumericView.Range = String.Format("{0} - {1} {2}", this.minimumValue, this.maximumValue, this.unitOfMeasure).Trim();
                }
            }

            // The tattle-tale is shown only when init turned it on and created its datapoint. In
            // every other case both tattle-tale fields are cleared.
            if (this.showTattleTale && this.tattleTaleDatapoint != null) {
                this.tattleTaleDatapoint.UpdateAttributes(DatapointAttributes.Descriptions);
                this.tattleTaleDatapoint.UpdateDescriptions();

                this.ICalibrationNumericView.TattleTaleDescription = this.tattleTaleDatapoint.LongDescription;
                this.ICalibrationNumericView.TattleTaleValue = this.tattleTaleDatapoint.ValueWithUnit;
            }
            else {
                this.ICalibrationNumericView.TattleTaleDescription = null;
                this.ICalibrationNumericView.TattleTaleValue = null;
            }
        }

        /// <summary>
        /// Sends only the reset code, formatted as a decimal number, with no datapoint id or value.
        /// </summary>
        private void QuitTest() {
            var sb = String.Format("{0:d}", TestCommand.TEST_MESSAGE_RESET);
            this.module.SendMessageResponse(ResponseOk, sb);
        }

        #region IGenericPresenter Members

        /// <summary>
        /// Fields are read with a running index: fields[0] is the message type, and after it is
        /// read the index sits at 1.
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
                // Init never reads fields[1]. The id is fields[2] and the max field is fields[3];
                // fields[4] and fields[5] are skipped; then come unit [6], min [7] and max [8].
                // Each optional field shifts the ones after it: with tattle-tale and confirmation
                // both off the hex flag is fields[11], and with both on it is fields[13].
                case MessageInit:
                    // get the datapoint
                    uint datapointId = Convert.ToUInt32(fields[++fieldIndex], CultureInfo.InvariantCulture);
                    this.datapoint = this.module.CreateDatapoint(datapointId);
                    var maxString = fields[++fieldIndex];
                    int maxValue = 0;
                    // maxValue starts at 0 and is not stored. It only decides whether a hex flag
                    // follows at the end of the message.
                    ParseHelper.TryParse(maxString, ref maxValue);

                    fieldIndex++;

                    fieldIndex++;
                    this.unitOfMeasure = fields[++fieldIndex];
                    this.minimumValue = fields[++fieldIndex];
                    this.maximumValue = fields[++fieldIndex];

                    this.showTattleTale = Convert.ToBoolean(Convert.ToInt32(fields[++fieldIndex], CultureInfo.InvariantCulture));
                    if (this.showTattleTale) {
                        var tattleTaleDatapointId = Convert.ToUInt32(fields[++fieldIndex], CultureInfo.InvariantCulture);
                        this.tattleTaleDatapoint = this.module.CreateDatapoint(tattleTaleDatapointId);
                    }

                    this.requiresConfirmation = Convert.ToBoolean(Convert.ToInt32(fields[++fieldIndex], CultureInfo.InvariantCulture));
                    if (this.requiresConfirmation) {
                        this.confirmationMessage = fields[++fieldIndex];
                    }

                    if (maxValue > 0) {
                        this.isHex = Convert.ToBoolean(Convert.ToInt32(fields[++fieldIndex], CultureInfo.InvariantCulture));
                    }

                    // The fields are assigned on the calling thread, and only the view refresh is
                    // passed to Invoke.
                    this.ICalibrationNumericView.Invoke(() => {
                        this.UpdateView();
                    });
                    break;
                // Refreshes the view, clears any busy message left by UpdateValue, then tells the
                // module to reset.
                case MessageDisconnected: {
                    this.ICalibrationNumericView.Invoke(() => {
                        this.UpdateView();
                        this.ICalibrationNumericView.HideBusyMessage();
                        this.QuitTest();
                    });
                    break;
                }
                // The lambda reads on from the index left after the type, so the text is
                // fields[1], the button flags fields[2] and the icon type fields[3].
                case MessageShowMessage: {
                    this.ICalibrationNumericView.Invoke(() => {
                        this.ICalibrationNumericView.HideBusyMessage();
                        var message1 = fields[fieldIndex++];
                        var flags = Convert.ToInt32(fields[fieldIndex++]);
                        var type = Convert.ToInt32(fields[fieldIndex++]);
                        this.ICalibrationNumericView.ShowMessage(message1, Strings.ParameterDetails, flags, type);
                    });
                    break;
                }
            }
        }

        /// <summary>
        /// Closes this presenter's view in the workspace that holds it.
        /// </summary>
        public void Dispose() {
            this.ICalibrationNumericView.Workspace.Close(this.ICalibrationNumericView);
        }

        #endregion
    }
}
