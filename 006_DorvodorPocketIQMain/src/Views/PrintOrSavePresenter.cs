/*
 * Connects a print-or-save view to a caller-supplied callback: Cancel shows the view's previous
 * view in the body workspace, and Continue hands the view's Print flag to OnContinue.
 */
using System;
using Dorvodor.PocketIQ.Controls;
using Dorvodor.PocketIQ.Infrastructure.Constants;
using Dorvodor.PocketIQ.Infrastructure.Services;
using Dorvodor.PocketIQ.Infrastructure.Views;
using OpenNETCF;
using OpenNETCF.IoC.UI;

namespace Dorvodor.PocketIQ.Main.Views
{
    class PrintOrSavePresenter
    {
        public PrintOrSavePresenter(IPrintOrSaveView view)
        {
            View = view;
            View.Cancel += View_Cancel;
            View.Continue += View_Continue;
        }

       

        public IPrintOrSaveView View { get; private set; }
        public Action<bool> OnContinue { get; set; }

        private void View_Cancel(object sender, EventArgs e)
        {
            CommonWorkspaces.Body.Show(View.PreviousView);
        }

        private void View_Continue(object sender, EventArgs e)
        {
            // Continue is ignored until a caller assigns OnContinue, since this handler does not
            // navigate on its own.
            if (OnContinue != null)
            {
                OnContinue(View.Print);
            }

        }
    }
}
