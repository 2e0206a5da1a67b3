/*
 * Checks a product key typed into the view when the user applies it. A key that fails the pattern
 * gets an error message; otherwise the key is passed to the OnProductKeyApplied callback, if one
 * is set.
 */
#region NameSpaces

using System;
using System.Text.RegularExpressions;
using Dorvodor.PocketIQ.Main.Services;

#endregion

namespace Dorvodor.PocketIQ.Main.Views
{
    /// <summary>
    /// The presenter for the hardware product key view.
    /// </summary>
    class HardwareProductKeyPresenter
    {
        #region Constructors
        
        public HardwareProductKeyPresenter(IHardwareProductKeyView view)
        {
            View = view;
            View.ProductKeyApplied += View_ProductKeyApplied;
        }

        #endregion
        
        #region Properties
        
        public IHardwareProductKeyView View
        {
            get;
            private set;
        }

        public Action<string> OnProductKeyApplied
        {
            get;
            set;
        }

        #endregion
        
        #region Event Handlers
        
        private void View_ProductKeyApplied(object sender, EventArgs e)
        {
            Regex regex = new Regex("[ABCDEFGHJKLMNPQRSTUVWXYZ23456789]{13}");
            if (!regex.IsMatch(View.ProductKey))
            {
                View.ShowErrorMessage(Strings.ProductKeyContainsInvalidCharacters);
            }
            else if (OnProductKeyApplied != null)
            {
                OnProductKeyApplied(View.ProductKey);
            }
        }

        #endregion
    }
}
