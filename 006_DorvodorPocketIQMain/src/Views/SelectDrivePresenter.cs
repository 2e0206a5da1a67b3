/*
 * Lets the user choose a destination drive: internal storage, a USB drive or an SD card. Three
 * fixed SelectableItem objects are the shared state; selectedItem points at one of them, and Drive
 * maps it to a root path. While the view is active, the presenter listens to the storage card
 * service. On each attach or detach it enables the external items only when their card is
 * attached, and falls back to internal storage if the chosen drive is gone. Continue hands the
 * path and the item's text to OnDestinationSelected.
 */
namespace Dorvodor.PocketIQ.Main.Views
{
    using System;
    using Infrastructure.Services;
    using Model;
    using OpenNETCF.IoC;
    using OpenNETCF.IoC.UI;
    using IQ.Common;
    using Services;

    internal class SelectDrivePresenter
	{
		/// <summary>
		/// One of the three items below, or null before the first activation or selection.
		/// </summary>
		private SelectableItem selectedItem;
		private SelectableItem pocketIQItem;
		private SelectableItem usbDriveItem;
		private SelectableItem sdCardItem;


		public SelectDrivePresenter(ISelectDriveView view)
		{
			View = view;
            
			View = view;

			View.Activated += View_Activated;
			View.CancelClicked += View_CancelClicked;
			View.ContinueClicked += View_ContinueClicked;
			View.Deactivated += View_Deactivated;
			View.DestinationSelected += View_DestinationSelected;

			pocketIQItem = new SelectableItem(Strings.InternalStorage, true, true);
			usbDriveItem = new SelectableItem(Strings.UsbDrive, false, false);
			sdCardItem = new SelectableItem("SD Card", false, false);
		}

		public ISelectDriveView View { get; private set; }

		/// <summary>
		/// Injected by the IoC container and used from the first activation on, which subscribes to
		/// its events.
		/// </summary>
		[ServiceDependency]
		private IStorageCardService StorageCardService { get; set; }

		public Action<string, string> OnDestinationSelected { get; set; }

		/// <summary>
		/// Example: selectedItem == usbDriveItem gives \USB Hard Disk; null when nothing is
		/// selected.
		/// </summary>
		public string Drive
		{
			get
			{
				if (selectedItem == pocketIQItem)
				{
					return Paths.RootDirectory;
				}
                if (selectedItem == usbDriveItem)
                {
                    return @"\USB Hard Disk";
                }
                if (selectedItem == sdCardItem)
                {
                    return @"\SDMemory";
                }
				return null;
			}
		}

		public string DriveAlias
		{
			// Text of the chosen item, e.g. Strings.InternalStorage for internal storage; null
			// with no selection.
			get { return selectedItem != null ? selectedItem.Text : null; }
		}

		private void View_DestinationSelected(object sender, GenericEventArgs<SelectableItem> e)
		{
			// Overwrites the choice as given; the next activation or card change resets it to
			// internal storage if the chosen external drive is absent.
			selectedItem = e.Value;
		}

		private void View_Activated(object sender, GenericEventArgs<ISmartPart> e)
		{
			// Recomputes the enabled and selected flags first, so a drive removed while the view
			// was hidden cannot stay selected.
			UpdateDestinationItems();

			pocketIQItem.Selected = !usbDriveItem.Selected && !sdCardItem.Selected;

			if (usbDriveItem.Selected)
			{
				selectedItem = usbDriveItem;
			}
			else if (sdCardItem.Selected)
            {
                selectedItem = sdCardItem;
            }
			else
			{
				selectedItem = pocketIQItem;
			}

			View.SetDisplayedDestinationItems(new[] { pocketIQItem, usbDriveItem, sdCardItem });

			// Added on each activation and removed in View_Deactivated, so card changes are
			// tracked only while the view is shown.
			StorageCardService.StorageCardAttached += StorageCardService_StorageCardAttached;
			StorageCardService.StorageCardDetached += StorageCardService_StorageCardDetached;
		}

		private void View_CancelClicked(object sender, EventArgs e)
		{
			NavigationService.ExitPrintSaveReportWorkflow();
		}

		private void View_ContinueClicked(object sender, EventArgs e)
		{
			if (OnDestinationSelected != null)
			{
				// Drive and DriveAlias are read at click time; nothing happens when no callback is
				// set.
				OnDestinationSelected(Drive, DriveAlias);
			}
		}

		private void View_Deactivated(object sender, GenericEventArgs<ISmartPart> e)
		{
			 StorageCardService.StorageCardAttached -= StorageCardService_StorageCardAttached;
			 StorageCardService.StorageCardDetached -= StorageCardService_StorageCardDetached;
		}

        private void StorageCardService_StorageCardAttached(object sender, GenericEventArgs<string> e)
        {
            // Goes through RootWorkItem.Invoke so the view is updated from the UI thread, whatever
            // thread raises the event.
            RootWorkItem.Invoke(new Action(UpdateDestinationItems));
        }

        private void StorageCardService_StorageCardDetached(object sender, GenericEventArgs<string> e)
        {
            RootWorkItem.Invoke(new Action(UpdateDestinationItems));
        }

        private void UpdateDestinationItems()
        {
            // Example: USB chosen, then the USB Hard Disk card detaches. Enabled and Selected both
            // become false, and the block below reselects internal storage.
            usbDriveItem.Enabled = StorageCardService.AttachedStorageCards.Contains("USB Hard Disk");
			usbDriveItem.Selected = usbDriveItem.Enabled && selectedItem == usbDriveItem;

            sdCardItem.Enabled = StorageCardService.AttachedStorageCards.Contains("SDMemory");
			sdCardItem.Selected = sdCardItem.Enabled && selectedItem == sdCardItem;

            View.UpdateDestinationItem(usbDriveItem);
			View.UpdateDestinationItem(sdCardItem);

            // With no available external drive selected, internal storage is forced back to selected.
            if (!usbDriveItem.Selected && !sdCardItem.Selected)
			{
				pocketIQItem.Selected = true;
				selectedItem = pocketIQItem;
				View.UpdateDestinationItem(pocketIQItem);
			}
		}
	}
}
