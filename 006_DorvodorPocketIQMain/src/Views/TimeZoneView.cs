/*
 * Presents a time zone picker in which DisplayItems fills the list from SelectableItem entries,
 * and SelectedTimeZone reads or sets the selection by matching item text. AutoDaylightTime mirrors
 * the check box. Activating a list item moves focus to the save button, whose click is raised as
 * SaveClicked for subscribers.
 */
#region Using Statements

using System;
using System.Collections.Generic;

using Dorvodor.PocketIQ.Main.Model;
using Dorvodor.PocketIQ.Controls;

#endregion

namespace Dorvodor.PocketIQ.Main.Views
{
  public partial class TimeZoneView : PocketView, ITimeZoneView
  {
    #region Constructors

    public TimeZoneView()
    {
      InitializeComponent();
    }
    #endregion


    #region ITimeZoneView Members

    public event EventHandler SaveClicked;

    public string SelectedTimeZone
    {
      get
      {
        // Returns the shown text, so the value matches the Text of an entry passed to
        // DisplayItems.
        return pocketList1.SelectedItem.Text;
      }
      set
      {
        // Stops at the first item whose text equals value; with no match the current selection is
        // left as it was.
        for ( int i = 0; i < pocketList1.Items.Count; ++i )
        {
          if ( pocketList1.Items[i].Text == value )
          {
            pocketList1.SelectedIndex = i;
            pocketList1.EnsureVisible( i );
            break;
          }
        }
      }
    }
    
    public bool AutoDaylightTime
    {
      get
      {
        return checkBoxAutoDaylightSavingsTime.Checked;
      }
      set
      {
        checkBoxAutoDaylightSavingsTime.Checked = value;
      }
    }

    public void DisplayItems( IEnumerable<SelectableItem> items )
    {
      pocketList1.BeginUpdate();
      pocketList1.Items.Clear();

      foreach ( SelectableItem item in items )
      {
        PocketListItem newItem = new PocketListItem( item.Text );
        newItem.Enabled = item.Enabled;
        newItem.ShowSelectionBox = false;
        newItem.ShowRightArrow = false;
        pocketList1.Items.Add( newItem );
      }

      pocketList1.EndUpdate();

    }

    #endregion
    
    #region PocketView Members

    public override void OnActivated()
    {
      base.OnActivated();
      pocketList1.Focus();
    }

    #endregion


    private void pocketList1_ItemActivate( object sender, EventArgs e )
    {
      buttonSave.Focus();
    }

    private void buttonSave_Click( object sender, EventArgs e )
    {
      // The event is raised only when a handler is attached, and it passes on the button's sender
      // and event arguments.
      if ( SaveClicked != null )
        SaveClicked( sender, e );
    }
  }
}
