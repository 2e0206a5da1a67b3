/*
 * Presenter that ties a fault-details view to either a FaultCode or a SnapshotFault, keeping one
 * field null whenever the other is set. Assigning a new fault code shows it and asks the code's
 * module for freeze-frame datapoints, which are cached and passed to the view when any exist. The
 * view's clear event clears the current code and passes it to OnRemoveFaultCode. The view's
 * show-freeze-frame event navigates using the cached datapoints.
 */
using System;
using System.Collections.Generic;
using Dorvodor.IQ.Snapshot;
using Dorvodor.IQ.Xvds;
using Dorvodor.PocketIQ.Infrastructure;
using Dorvodor.PocketIQ.Main.Services;

namespace Dorvodor.PocketIQ.Main.Views
{
    internal class FaultDetailsPresenter
    {
        public FaultDetailsPresenter(IFaultDetailsView view)
        {
            View = view;
            View.ClearFault += View_ClearFault;
            View.ShowFreezeFrame += View_ShowFreezeFrame;
        }

        public IFaultDetailsView View { get; private set; }

        public Action<FaultCode> OnRemoveFaultCode { get; set; }

        private FaultCode faultCode;
        public FaultCode FaultCode
        {
            get { return faultCode; }
            set
            {
                // Reassigning the same code does nothing, so freeze-frame data is not fetched
                // again.
                if (faultCode != value)
                {
                    faultCode = value;
                    snapshotFault = null;
                    View.SetDisplayedFaultCode(faultCode);

                    if (faultCode != null)
                    {
                        freezeFrameDatapoints = GetFreezeFrameData(faultCode);
                        if (freezeFrameDatapoints.Count > 0)
                        {
                            View.SetDisplayedFreezeFrameData(freezeFrameDatapoints);
                        }
                    }
                }
            }
        }

        private SnapshotFault snapshotFault;
        public SnapshotFault SnapshotFault
        {
            get { return snapshotFault; }
            set
            {
                // Casting to object forces a reference comparison that ignores any overloaded
                // equality operator.
                if ((object)snapshotFault != (object)value)
                {
                    snapshotFault = value;
                    faultCode = null;
                    View.SetDisplayedSnapshotFault(snapshotFault);
                }
            }
        }

        private List<Datapoint> freezeFrameDatapoints;

        private void View_ShowFreezeFrame(object sender, EventArgs e)
        {
            NavigationService.ShowFreezeFrameView(faultCode, freezeFrameDatapoints);
        }

        private void View_ClearFault(object sender, EventArgs e)
        {
            if (FaultCode != null)
            {
                // Clear runs before the callback, so the handler receives the code already
                // cleared.
                FaultCode.Clear();
                if (OnRemoveFaultCode != null)
                {
                    OnRemoveFaultCode(FaultCode);
                }
            }
        }

        public static List<Datapoint> GetFreezeFrameData(FaultCode faultCode)
        {
            // Throws for a null code; the property setter only calls this for a non-null one.
            if (faultCode == null) throw new ArgumentNullException("faultCode");

            bool ffDpExists = false;
            byte[] buffer = new byte[16];
            // Passed by ref so the command can change it; a positive value afterwards, together
            // with ffDpExists, means data came back.
            short lBufferSize = (short)buffer.Length;
            List<Datapoint> freezeFrameDatapoints = new List<Datapoint>();

            System.Text.StringBuilder sbInput = new System.Text.StringBuilder();
            // Fields are joined with '§', e.g. group 3, fault 17 and key "k" give "3§17§k".
            sbInput.AppendFormat("{0}§{1}§{2}", faultCode.GroupId, faultCode.FaultId, faultCode.Key);
            faultCode.Module.RunVehicleAppCommand(VehicleAppCommand.GetDataForDTC_FreezeFrame, sbInput, buffer, ref lBufferSize, ref ffDpExists);

            if (ffDpExists && lBufferSize > 0)
            {
                // The first four bytes hold the id of the category that carries the freeze-frame
                // values.
                int hashId = BitConverter.ToInt32(buffer, 0);
                Category ffCatagory = faultCode.Module.GetCategoryById(hashId);
                if (ffCatagory != null)
                {
                    var datapoints = ffCatagory.GetDatapoints(DatapointAttributes.ValueHasBeenSet | DatapointAttributes.IsAscii);
                    freezeFrameDatapoints.AddRange(datapoints);
                }
            }

            // Returns an empty list rather than null when no data or category is found.
            return freezeFrameDatapoints;
        }
    }
}
