/*
 * Declares a units-of-measure settings view with a save event.
 */
using System;
using Dorvodor.IQ.Common;

using Dorvodor.PocketIQ.Infrastructure.Views;

using OpenNETCF.IoC.UI;

namespace Dorvodor.PocketIQ.Main.Views
{
    public interface IUnitsView : IPocketView, ISmartPart, IDisposable
    {
        event EventHandler SaveClicked;

        /// <summary>
        /// Nullable, so code that reads this must handle null.
        /// </summary>
        UnitOfMeasure? Units { get; set; }
    }
}
