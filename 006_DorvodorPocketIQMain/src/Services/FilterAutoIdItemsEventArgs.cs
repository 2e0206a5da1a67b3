/*
 * Event data carrying a settable list of auto-id items, so a handler can replace or change the
 * list it receives.
 */
using System;
using System.Collections.Generic;
using Dorvodor.IQ.Xvds;

namespace Dorvodor.PocketIQ.Main.Services
{
    public class FilterAutoIdItemsEventArgs : EventArgs
    {
        public FilterAutoIdItemsEventArgs(List<AutoIdItem> autoIdItems)
        {
            AutoIdItems = autoIdItems;
        }

        public List<AutoIdItem> AutoIdItems { get; set; }
    }
}
