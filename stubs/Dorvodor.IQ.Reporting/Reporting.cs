// Stand-in for the maker's Dorvodor.IQ.Reporting contracts and enums: IReport, IPrintController,
// PrintException, PrinterType, Port and the unit converter.
using System;
using System.Drawing;
using System.Runtime.CompilerServices;

// The tests read the laid-out lines of a saved PDF (PdfPageData.Page.GetLines()).
[assembly: InternalsVisibleTo("Dorvodor.PocketIQ.Tests")]

namespace Dorvodor.IQ.Reporting
{
    public interface IReport
    {
        IPrintController PrintController { get; set; }
        void Print();
    }

    /// <summary>
    /// A document target: text is laid out line by line from the top margin down, with new pages
    /// started as a page fills.
    /// </summary>
    public interface IPrintController
    {
        string Filename { get; set; }
        bool OriginAtMargins { get; set; }
        bool StartDocument();
        bool EndDocument();
        void StartPage();
        void DrawText(string text, Font font);
    }

    public class PrintException : Exception
    {
        public PrintException(string message)
            : base(message)
        {
        }
    }

    public enum PrinterType
    {
        None = 0,
        HPPCL3,
        HPPCL5e,
        EpsonESCP24,
        EpsonStylusColor,
        Epson9pin,
        PocketJet,
        PocketJet200,
        Canon300,
        Canon360,
        IP90,
        IP100,
        Amtech,
        AdobePdf,
        MTEW40,
        MiniPos,
        Standard8,
        Zebra,
        MP300,
        ONeil4Inch,
        ONeil3Inch
    }

    /// <summary>Printer port; the stored printer settings hold 10 for network and 18 for USB.</summary>
    public enum Port
    {
        None = 0,
        Network = 10,
        USB = 18
    }

    public enum Units
    {
        Points,
        Pixels,
        Inches
    }

    public static class UnitsConverter
    {
        /// <summary>Screen and bitmap pixels per inch.</summary>
        public const double PixelsPerInch = 96.0;
        public const double PointsPerInch = 72.0;

        public static double ConvertValue(double value, Units from, Units to)
        {
            return value / PerInch(from) * PerInch(to);
        }

        private static double PerInch(Units units)
        {
            switch (units)
            {
                case Units.Points:
                    return PointsPerInch;
                case Units.Pixels:
                    return PixelsPerInch;
                default:
                    return 1.0;
            }
        }
    }
}
