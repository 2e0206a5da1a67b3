/*
 * Lets the user pick one enumerated value for a calibration datapoint and writes the choice back
 * through the module. A CalibrationStructure message parsed in ParseMessage fills the items and
 * datapoint state that ItemSelected later uses to send a write and show a busy notice. The
 * CalibrationWriteStructStatus reply then refreshes the view, hides the notice and ends the test,
 * as Cancel also does. View changes run through the view's Invoke.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Text;
using Dorvodor.IQ.PluginSupport;
using Dorvodor.IQ.Xvds;
using Dorvodor.Presenter.Generic.Entities;
using Dorvodor.Presenter.Generic.Views;

namespace Dorvodor.Presenter.Generic.Presenters
{
    public class CalibrationEnumPresenter : IGenericPresenter
    {
        private readonly ICalibrationEnumView ICalibrationEnumView = null;

        private Module module;
        private Datapoint datapoint;
        /// <summary>
        /// Shown beside the main datapoint, and only read while showTattleTale is set.
        /// </summary>
        private Datapoint tattleTaleDatapoint;
        private List<EnumItem> items;
        private string confirmationMessage;
        /// <summary>
        /// Set only when the structure message carries the optional trailing flag; otherwise it
        /// keeps its last value, false at first.
        /// </summary>
        private bool disableCurrentValue;
        private bool requiresConfirmation;
        private bool showTattleTale;

        public CalibrationEnumPresenter(Module module, ICalibrationEnumView view)
        {
            this.module = module;

            ICalibrationEnumView = view;
            ICalibrationEnumView.Cancel += new EventHandler(ICalibrationEnumView_Cancel);
            ICalibrationEnumView.ItemSelected += new EventHandler<OpenNETCF.IoC.GenericEventArgs<EnumItem>>(ICalibrationEnumView_ItemSelected);
        }

        private void ICalibrationEnumView_Cancel(object sender, EventArgs e)
        {
            QuitTest();
        }

        /// <summary>
        /// Needs datapoint set by an earlier CalibrationStructure message; any answer but Yes to
        /// the confirmation returns without sending.
        /// </summary>
        private void ICalibrationEnumView_ItemSelected(object sender, OpenNETCF.IoC.GenericEventArgs<EnumItem> e)
        {
            if (requiresConfirmation && ICalibrationEnumView.ShowMessage(confirmationMessage, Strings.ParameterDetails, (int)MessageButtons.YesNo, (int)MessageIcon.Question) != (int)MessageResult.Yes)
            {
                return;
            }

            // Writes command§datapointId§itemId§ with invariant digits, where {0:d} gives the
            // command as its number; datapoint 42 and item 3 give "<command>§42§3§".
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat(CultureInfo.InvariantCulture, "{0:d}§", TestCommand.ScriptCalibrationWriteStruct);
            sb.AppendFormat(CultureInfo.InvariantCulture, "{0}§", datapoint.Id);
            sb.AppendFormat(CultureInfo.InvariantCulture, "{0}§", e.Value.Id);

            // The notice stays up until the status reply hides it in ParseMessage.
            ICalibrationEnumView.ShowBusyMessage(Strings.UpdatingParameterValue);

            module.SendMessageResponse(0, sb.ToString());
        }

        private void UpdateItems()
        {
            ICalibrationEnumView.SetDisplayedItems(items);
        }

        /// <summary>
        /// Refreshes each datapoint's value and descriptions before copying them; the main one is
        /// skipped when disableCurrentValue is set, the tattle-tale one unless showTattleTale is
        /// set.
        /// </summary>
        private void UpdateView()
        {
            if (!disableCurrentValue && datapoint != null)
            {
                datapoint.UpdateAttributes(DatapointAttributes.ValueThis);
                datapoint.UpdateDescriptions();
                ICalibrationEnumView.DatapointDescription = datapoint.LongDescription;
                ICalibrationEnumView.DatapointValue = datapoint.ValueWithUnit;
            }

            if (showTattleTale && tattleTaleDatapoint != null)
            {
                tattleTaleDatapoint.UpdateAttributes(DatapointAttributes.ValueThis);
                tattleTaleDatapoint.UpdateDescriptions();
                ICalibrationEnumView.TattleTaleDescription = string.Format("{0} {1}", tattleTaleDatapoint.LongDescription, tattleTaleDatapoint.ValueWithUnit);
            }
        }

        /// <summary>
        /// Sends TestEnd as its bare number, both on Cancel and after each write status reply.
        /// </summary>
        private void QuitTest()
        {
            // notify the scanner that we're done with calibration/password programming
            string xvdsMessage = string.Format("{0:d}", TestCommand.TestEnd);
            module.SendMessageResponse(0, xvdsMessage);
        }

        /// <summary>
        /// Empty messages, empty command fields and unhandled commands are ignored; a missing field
        /// throws from the indexing, a non-numeric one from the parse.
        /// </summary>
        public void ParseMessage(string message)
        {
            if (string.IsNullOrEmpty(message))
            {
                return;
            }

            string[] fields = XvdsClient.SplitXvdsMessage(message);
            if ((fields.Length == 0) || string.IsNullOrEmpty(fields[0]))
            {
                return;
            }

            int fieldIndex = 0;
            TestCommand testCommand = (TestCommand)int.Parse(fields[fieldIndex++]);
            switch (testCommand)
            {
                case TestCommand.CalibrationStructure:
                    // The pre-increment skips fields[1], so the id comes from fields[2]; the
                    // increment below skips fields[3].
                    uint datapointId = Convert.ToUInt32(fields[++fieldIndex], CultureInfo.InvariantCulture);
                    datapoint = module.CreateDatapoint(datapointId);
                    fieldIndex++;

                    int enumPairs = 0;
                    // fields[4] holds the pair count, and an empty field means no pairs.
                    if (!string.IsNullOrEmpty(fields[++fieldIndex]))
                    {
                        enumPairs = Convert.ToInt32(fields[fieldIndex], CultureInfo.InvariantCulture);
                    }

                    items = new List<EnumItem>();

                    // Pairs follow as id then text; NA or N/A in any case is dropped but still
                    // uses its two fields.
                    for (int i = 0; i < enumPairs; i++)
                    {
                        int id = Convert.ToInt32(fields[++fieldIndex], CultureInfo.InvariantCulture);
                        string value = fields[++fieldIndex];
                        if (string.Compare(value, "NA", StringComparison.OrdinalIgnoreCase) != 0 &&
                            string.Compare(value, "N/A", StringComparison.OrdinalIgnoreCase) != 0)
                        {
                            items.Add(new EnumItem(id, value));
                        }
                    }

                    // Flags are ints, nonzero meaning true, and each optional field follows only
                    // when its flag is set; [cmd,x,42,y,2,1,Low,2,NA,0,0] yields item (1,Low), no
                    // tattle-tale and no confirmation.
                    showTattleTale = Convert.ToBoolean(Convert.ToInt32(fields[++fieldIndex], CultureInfo.InvariantCulture));
                    if (showTattleTale)
                    {
                        uint tattleTaleDatapointId = Convert.ToUInt32(fields[++fieldIndex], CultureInfo.InvariantCulture);
                        tattleTaleDatapoint = module.CreateDatapoint(tattleTaleDatapointId);
                    }

                    requiresConfirmation = Convert.ToBoolean(Convert.ToInt32(fields[++fieldIndex], CultureInfo.InvariantCulture));
                    if (requiresConfirmation)
                    {
                        confirmationMessage = fields[++fieldIndex];
                    }

                    // Read only when at least two fields remain past fieldIndex; the example above
                    // has 11 fields and index 10, so it is skipped.
                    if (fields.Length > fieldIndex + 2)
                    {
                        disableCurrentValue = Convert.ToBoolean(Convert.ToInt32(fields[++fieldIndex], CultureInfo.InvariantCulture));
                    }

                    ICalibrationEnumView.Invoke((Action)(() =>
                    {
                        UpdateItems();
                        UpdateView();
                    }));
                    break;

                case TestCommand.CalibrationWriteStructStatus:
                    // Show the written value, drop the busy notice, then end the test.
                    ICalibrationEnumView.Invoke((Action)(() =>
                    {
                        UpdateView();
                        ICalibrationEnumView.HideBusyMessage();
                        QuitTest();
                    }));
                    break;

                case TestCommand.DisplayAndProceed:
                    ICalibrationEnumView.Invoke((Action)(() =>
                    {
                        ICalibrationEnumView.HideBusyMessage();
                        // fieldIndex is still 1, so text, buttons and icon come from fields[1] to
                        // fields[3]; the answer is ignored.
                        string text = fields[fieldIndex++];
                        int buttons = Convert.ToInt32(fields[fieldIndex++]);
                        int icon = Convert.ToInt32(fields[fieldIndex++]);

                        ICalibrationEnumView.ShowMessage(text, Strings.ParameterDetails, buttons, icon);
                    }));
                    break;
            }
        }

        /// <summary>
        /// Closes the view in the workspace holding it.
        /// </summary>
        public void Dispose()
        {
            ((OpenNETCF.IoC.UI.ISmartPart)ICalibrationEnumView).Workspace.Close(ICalibrationEnumView);
        }
    }
}
