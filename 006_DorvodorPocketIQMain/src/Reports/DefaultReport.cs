/*
 * Report that prints a header and then the sections chosen by the Fields flags, through an
 * IPrintController. Fields starts as None, so a new report prints only the header until the caller
 * sets flags. Sections always print in this order: specifications, fault codes, event codes, live
 * data, parameters, trip data. A failed start or end of the document throws PrintException.
 */
#region Using Directives

using Dorvodor.IQ.Reporting;
using Dorvodor.IQ.Xvds;
using Dorvodor.PocketIQ.Common;
using System.Collections.Generic;

#endregion

namespace Dorvodor.PocketIQ.Main.Reports
{
    class DefaultReport : IReport
    {
        #region Members

        /// <summary>
        /// Can be swapped after construction through the PrintController property.
        /// </summary>
        private IPrintController printController;

        #endregion

        #region Constructors

        public DefaultReport(IPrintController printController)
        {
            this.printController = printController;
            this.Fields = ReportFields.None;
        }

        #endregion

        #region Properties

        public string Filename { get; set; }
        public string ReportName { get; set; }
        public Owner Owner { get; set; }
        public ReportFields Fields { get; set; }
        public IList<FaultCode> Events { get; set; }
        public IList<FaultCode> Faults { get; set; }
        public IList<Datapoint> LiveData { get; set; }
        public IList<Datapoint> Parameters { get; set; }
        public IList<Datapoint> Specifications { get; set; }
        public IList<Datapoint> TripData { get; set; }
        public string VehicleId { get; set; }
        public string Vin { get; set; }

        #endregion

        #region IReport Members

        public IPrintController PrintController
        {
            get { return printController; }
            set { printController = value; }
        }

        /// <summary>
        /// Filename is passed to the controller before StartDocument. If a section drawing call
        /// throws, EndDocument is never reached.
        /// </summary>
        public void Print()
        {
            PrintController.Filename = Filename;

            if (!PrintController.StartDocument())
            {
                throw new PrintException("Could not start the document");
            }

            PrintCommon.DrawHeaderText(PrintController, ReportName, Vin, VehicleId, Owner);

            // Each flag is tested on its own. Example: Fields = Faults | LiveData prints the fault
            // codes and live data sections, and skips the other four.
            if ((Fields & ReportFields.Specifications) == ReportFields.Specifications)
            {
                PrintCommon.DrawDatapointsText(PrintController, Strings.DefaultReportVehicleSpecifications, Specifications);
            }

            if ((Fields & ReportFields.Faults) == ReportFields.Faults)
            {
                PrintCommon.DrawFaultCodesText(PrintController, Strings.DefaultReportFaultCodes, Faults);
            }

            if ((Fields & ReportFields.Events) == ReportFields.Events)
            {
                // Events use the same fault-code drawing as Faults, with a different section
                // title.
                PrintCommon.DrawFaultCodesText(PrintController, Strings.DefaultReportEventCodes, Events);
            }

            if ((Fields & ReportFields.LiveData) == ReportFields.LiveData)
            {
                PrintCommon.DrawDatapointsText(PrintController, Strings.DefaultReportLiveData, LiveData);
            }

            if ((Fields & ReportFields.Parameters) == ReportFields.Parameters)
            {
                PrintCommon.DrawDatapointsText(PrintController, Strings.DefaultReportParameters, Parameters);
            }

            if ((Fields & ReportFields.TripData) == ReportFields.TripData)
            {
                PrintCommon.DrawDatapointsText(PrintController, Strings.DefaultReportTripData, TripData);
            }

            // A false result throws even though every section has already been drawn.
            if (!PrintController.EndDocument())
            {
                throw new PrintException("Could not end the document");
            }
        }

        #endregion
    }
}
