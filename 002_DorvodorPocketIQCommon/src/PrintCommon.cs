/*
 * Writes the shared report sections through an IPrintController as a series of text lines, one
 * line per DrawText call, in one of three fonts. DrawHeaderText is the only method that calls
 * StartPage, so it opens the page and the datapoint and fault-code sections add their lines after
 * it. Each section ends with a blank line as a separator. Values that are null or empty print as
 * the "no information" text through FormatLine.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using Dorvodor.IQ.Reporting;
using Dorvodor.IQ.Xvds;

namespace Dorvodor.PocketIQ.Common
{
    /// <summary>
    /// Draws the common report sections, one text line per DrawText call.
    /// </summary>
    public static class PrintCommon
    {
        /// <summary>
        /// The fonts are created once and reused by every report.
        /// </summary>
        private static readonly Font TitleFont = new Font("Arial", 12, FontStyle.Bold);
        private static readonly Font HeadingFont = new Font("Arial", 10, FontStyle.Bold);
        private static readonly Font TextFont = new Font("Arial", 10, FontStyle.Regular);

        /// <summary>
        /// Starts the page and draws the report name, the owner, the date and the vehicle.
        /// </summary>
        public static void DrawHeaderText(IPrintController printController, string reportName, string vin, string vehicleId, Owner owner)
        {
            printController.StartPage();
            printController.DrawText(reportName ?? string.Empty, TitleFont);

            if (owner != null)
            {
                DrawLineIfSet(printController, owner.OrganizationName);
                DrawLineIfSet(printController, owner.FullName);
                DrawLineIfSet(printController, owner.Address1);
                DrawLineIfSet(printController, owner.Address2);
                // City, Region and PostalCode share one line. For example, City "Springfield" and
                // PostalCode "12345" with no Region give "Springfield, 12345". If all three are
                // empty, the line is skipped.
                DrawLineIfSet(printController, JoinSet(owner.City, owner.Region, owner.PostalCode));
                DrawLineIfSet(printController, owner.Country);
                DrawLineIfSet(printController, owner.CompanyPhone);
                DrawLineIfSet(printController, owner.Email);
            }

            // The date uses local time and the current culture, so its printed format follows the
            // device's culture settings.
            printController.DrawText(DateTime.Now.ToString(CultureInfo.CurrentCulture), TextFont);
            printController.DrawText(FormatLine(Strings.Vin, vin), TextFont);
            printController.DrawText(FormatLine(Strings.VehicleId, vehicleId), TextFont);
            // This blank line separates the header from the next section.
            printController.DrawText(string.Empty, TextFont);
        }

        /// <summary>
        /// Draws the title and one "description: value unit" line per datapoint.
        /// </summary>
        public static void DrawDatapointsText(IPrintController printController, string title, IList<Datapoint> datapoints)
        {
            printController.DrawText(title ?? string.Empty, HeadingFont);

            // A null or empty list prints a single "no information" line in place of an empty
            // section.
            if (datapoints == null || datapoints.Count == 0)
            {
                printController.DrawText(Strings.NoInformationAvailable, TextFont);
            }
            else
            {
                foreach (Datapoint datapoint in datapoints)
                {
                    printController.DrawText(FormatLine(datapoint.LongDescription, datapoint.ValueWithUnit), TextFont);
                }
            }

            printController.DrawText(string.Empty, TextFont);
        }

        /// <summary>
        /// Draws the title, then the active and the inactive fault codes, each with its id,
        /// description, FMI and flash code.
        /// </summary>
        public static void DrawFaultCodesText(IPrintController printController, string title, IList<FaultCode> faultCodes)
        {
            printController.DrawText(title ?? string.Empty, HeadingFont);

            if (faultCodes == null || faultCodes.Count == 0)
            {
                printController.DrawText(Strings.NoInformationAvailable, TextFont);
            }
            else
            {
                // Each group scans the whole list, so active codes print before inactive ones and
                // list order is kept within each group.
                DrawFaultCodeGroup(printController, Strings.ActiveFaultCodes, faultCodes, true);
                DrawFaultCodeGroup(printController, Strings.InactiveFaultCodes, faultCodes, false);
            }

            printController.DrawText(string.Empty, TextFont);
        }

        private static void DrawFaultCodeGroup(IPrintController printController, string heading, IList<FaultCode> faultCodes, bool active)
        {
            // The heading is drawn on the first matching code, so a group with no codes prints
            // nothing, not even its heading.
            bool headingDrawn = false;
            foreach (FaultCode faultCode in faultCodes)
            {
                if (faultCode.IsActive != active)
                {
                    continue;
                }

                if (!headingDrawn)
                {
                    printController.DrawText(heading, HeadingFont);
                    headingDrawn = true;
                }

                // The id line uses the id type as its label and is drawn in the heading font. For
                // example, IdType value "A" and Id value "12" print "A: 12".
                printController.DrawText(FormatLine(AttributeValue(faultCode.IdType), AttributeValue(faultCode.Id)), HeadingFont);
                printController.DrawText(FormatLine(Strings.FaultDescription, faultCode.Description), TextFont);
                printController.DrawText(FormatLine(Strings.Fmi, AttributeValue(faultCode.Fmi)), TextFont);
                printController.DrawText(FormatLine(Strings.FmiDescription, AttributeValue(faultCode.FmiDescription)), TextFont);
                printController.DrawText(FormatLine(Strings.FlashCode, AttributeValue(faultCode.FlashCode)), TextFont);
            }
        }

        private static void DrawLineIfSet(IPrintController printController, string text)
        {
            if (!string.IsNullOrEmpty(text))
            {
                printController.DrawText(text, TextFont);
            }
        }

        /// <summary>
        /// Joins only the non-empty parts with ", ". If every part is empty, the result is an empty
        /// string, which DrawLineIfSet then skips.
        /// </summary>
        private static string JoinSet(params string[] parts)
        {
            List<string> set = new List<string>();
            foreach (string part in parts)
            {
                if (!string.IsNullOrEmpty(part))
                {
                    set.Add(part);
                }
            }

            return string.Join(", ", set.ToArray());
        }

        /// <summary>
        /// A missing attribute becomes null, which FormatLine turns into the "no information" text.
        /// </summary>
        private static string AttributeValue(FaultCodeAttribute attribute)
        {
            return attribute != null ? attribute.Value : null;
        }

        /// <summary>
        /// Builds "label: value" and replaces a null or empty value, so every labelled line shows
        /// text after the colon.
        /// </summary>
        private static string FormatLine(string label, string value)
        {
            return string.Format(CultureInfo.CurrentCulture, "{0}: {1}", label,
                string.IsNullOrEmpty(value) ? Strings.NoInformationAvailable : value);
        }
    }
}
