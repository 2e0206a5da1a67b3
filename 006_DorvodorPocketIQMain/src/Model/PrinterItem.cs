/*
 * Pairs a printer type with a display description for use in lists. ToString shows the description
 * and falls back to the printer type name when the description is null or empty.
 */
using System;
using Dorvodor.IQ.Reporting;

namespace Dorvodor.PocketIQ.Main.Model
{

    public class PrinterItem
    {
        #region Constructors
        /// <summary>
        /// The description may be null, and ToString handles that case.
        /// </summary>
        public  PrinterItem(PrinterType printer, string description )
        {	
            this.printer = printer;
            this.description = description;
        }
        #endregion

        #region Public Properties
        public string		Description	        { get { return description; } }
        public PrinterType  Printer             { get { return printer; } }
        #endregion

        #region Public Methods
        public override string ToString ()
        {
            if ( String.IsNullOrEmpty (description) )
            {
                return printer.ToString();
            }
            return description;
        }
        #endregion //Public Methods

        #region Private Data Members
        
        private PrinterType     printer;
        private string			description;
        #endregion
    }
}
