/*
 * Shows diagnostic fault codes in a tree under two fixed group nodes, active and inactive, and
 * lists module items in a combo box. Callers push data in through the public Set, Update, Clear
 * and Remove methods, and user actions leave as events for clearing faults, saving a report,
 * choosing a module and opening fault details. Each fault node carries its FaultCode in Tag, which
 * lookup, removal and the details link all rely on. Children are placed in sorted position as they
 * are inserted, and UpdateView rewrites the group captions with their child counts after each
 * change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dorvodor.IQ.Xvds;
using Dorvodor.IQ.Common;
using Dorvodor.PocketIQ.Controls;
using Dorvodor.PocketIQ.Main.Model;

namespace Dorvodor.PocketIQ.Main.Views
{
  public class FaultsView : PocketView, IFaultsView
  {
    private IContainer components;
    private PocketHeader pocketHeader1;
    private PocketButton pocketButtonClearFaults;
    private PocketTreeView pocketTreeView1;
    private PocketButton pocketButtonSave;
    private PocketComboBox pocketComboBoxModules;
    private Panel panel1;

    protected override void Dispose( bool disposing )
    {
      if( disposing && ( components != null ) )
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    /// <summary>
    /// Builds the controls, applies their localized resources and wires the click, node-click and
    /// selection handlers. Layout stays suspended until every control is added. The panel holds the
    /// module combo box, the tree and the clear button, while the header and save button sit
    /// directly on the view.
    /// </summary>
    private void InitializeComponent()
    {
      ComponentResourceManager resources = new ComponentResourceManager( typeof( FaultsView ) );
      pocketHeader1 = new PocketHeader();
      pocketButtonClearFaults = new PocketButton();
      pocketTreeView1 = new PocketTreeView();
      pocketButtonSave = new PocketButton();
      pocketComboBoxModules = new PocketComboBox();
      panel1 = new Panel();
      panel1.SuspendLayout();
      SuspendLayout();
      // 
      // pocketHeader1
      // 
      resources.ApplyResources( pocketHeader1, "pocketHeader1" );
      pocketHeader1.Name = "pocketHeader1";
      // 
      // pocketButtonClearFaults
      // 
      resources.ApplyResources( pocketButtonClearFaults, "pocketButtonClearFaults" );
      pocketButtonClearFaults.Name = "pocketButtonClearFaults";
      pocketButtonClearFaults.Click += new EventHandler( pocketButtonClearFaults_Click );
      // 
      // pocketTreeView1
      // 
      resources.ApplyResources( pocketTreeView1, "pocketTreeView1" );
      pocketTreeView1.Name = "pocketTreeView1";
      pocketTreeView1.NodeMouseClick += new PocketTreeNodeMouseClickEventHandler( pocketTreeView1_NodeMouseClick );
      // 
      // pocketButtonSave
      // 
      resources.ApplyResources( pocketButtonSave, "pocketButtonSave" );
      pocketButtonSave.Name = "pocketButtonSave";
      pocketButtonSave.Click += new EventHandler( pocketButtonSave_Click );
      // 
      // pocketComboBoxModules
      // 
      resources.ApplyResources( pocketComboBoxModules, "pocketComboBoxModules" );
      pocketComboBoxModules.DrawMode = Dorvodor.CE.Windows.Forms.DrawMode.OwnerDrawVariable;
      pocketComboBoxModules.Name = "pocketComboBoxModules";
      pocketComboBoxModules.SelectionChangeCommitted += new EventHandler( pocketComboBoxModules_SelectionChangeCommitted );
      // 
      // panel1
      // 
      panel1.Controls.Add( pocketComboBoxModules );
      panel1.Controls.Add( pocketTreeView1 );
      panel1.Controls.Add( pocketButtonClearFaults );
      resources.ApplyResources( panel1, "panel1" );
      panel1.Name = "panel1";
      // 
      // FaultsView
      // 
      AutoScaleDimensions = new SizeF( 96F, 96F );
      AutoScaleMode = AutoScaleMode.Dpi;
      Controls.Add( panel1 );
      Controls.Add( pocketButtonSave );
      Controls.Add( pocketHeader1 );
      Name = "FaultsView";
      resources.ApplyResources( this, "$this" );
      panel1.ResumeLayout( false );
      ResumeLayout( false );
    }

    public FaultsView()
    {
      InitializeComponent();

      // The two group nodes are created once, with a count of 0, and are reused for the life of
      // the view; clearing only empties or re-adds them.
      nodeActiveFaults = new PocketTreeNode( string.Format( Strings.FaultsViewActive, 0 ) );
      nodeInactiveFaults = new PocketTreeNode( string.Format( Strings.FaultsViewInactive, 0 ) );

      pocketTreeView1.Nodes.AddRange( new PocketTreeNode[]
        {
          nodeActiveFaults,
          nodeInactiveFaults,
        } );

      pocketTreeView1.Font = PocketIq2Style.SubHeadingFont;
    }

    /// <summary>
    /// The caption has three forms. A flash code described as "DTC" with value 12 gives "DTC: 12".
    /// An IdType starting with "UDS" gives "IdType: Id". Any other type gives "IdType: Id-Fmi", so
    /// IdType "X", Id 100 and Fmi 3 give "X: 100-3". The children are the description, an FMI line
    /// (left out for UDS types), and a link node that the click handler resolves back to this
    /// fault.
    /// </summary>
    public static PocketTreeNode BuildFaultNode( FaultCode fault )
    {
      string text = null;

      // A null IdType becomes empty here so StartsWith cannot fail, though the captions still
      // format the raw value.
      string idType = fault.IdType.Value ?? string.Empty;
      if( fault.FlashCode.Description == "DTC" )
      {
        text = string.Format( "DTC: {0}", fault.FlashCode.Value );
      }
      else if( idType.StartsWith( "UDS", StringComparison.OrdinalIgnoreCase ) )
      {
        text = string.Format( "{0}: {1}", fault.IdType.Value, fault.Id.Value );
      }
      else
      {
        text = string.Format( "{0}: {1}-{2}", fault.IdType.Value, fault.Id.Value, fault.Fmi.Value );
      }

      PocketTreeNode node = new PocketTreeNode( text );

      node.Nodes.Add( fault.Description );

      if( !idType.StartsWith( "UDS", StringComparison.OrdinalIgnoreCase ) )
      {
        node.Nodes.Add( string.Format( Strings.FaultFmi, fault.Fmi.Value ) );
      }

      node.Nodes.Add( new PocketTreeNodeLink( Strings.FaultsViewMore ) );
      node.Tag = fault;

      return node;
    }

    /// <summary>
    /// Returns the index of the first tagged child that sorts after the new fault, or the child
    /// count to append at the end. Faults compare first by type name, where a DTC flash code counts
    /// as type "DTC", ignoring case. DTCs then compare by flash code value, and other types compare
    /// by Id and then by Fmi. Children with no FaultCode tag are skipped.
    /// </summary>
    public static int GetSortedIndex( PocketTreeNode parentNode, FaultCode fault )
    {
      string firstType = ( fault.FlashCode.Description == "DTC" ) ? "DTC" : fault.IdType.Value;

      foreach( PocketTreeNode node in parentNode.Nodes )
      {
        FaultCode f = node.Tag as FaultCode;
        if( f != null )
        {
          int res = 0;
          string secondType = ( f.FlashCode.Description == "DTC" ) ? "DTC" : f.IdType.Value;
          res = string.Compare( firstType, secondType, StringComparison.CurrentCultureIgnoreCase );

          if( res == 0 )
          {
            if( firstType == "DTC" )
            {
              int firstVal = 0;
              int secondVal = 0;

              // Values compare as numbers only when both sides parse, so "9" sorts before "10". If
              // either side fails to parse, a string comparison is used, which would put "10"
              // before "9".
              if( ParseHelper.TryParse( fault.FlashCode.Value, out firstVal ) &&
                ParseHelper.TryParse( f.FlashCode.Value, out secondVal ) )
              {
                res = firstVal.CompareTo( secondVal );

              }
              else
              {
                res = string.Compare( fault.FlashCode.Value, f.FlashCode.Value, StringComparison.CurrentCultureIgnoreCase );
              }
            }
            else
            {
              int firstVal = 0;
              int secondVal = 0;

              if( ParseHelper.TryParse( fault.Id.Value, out firstVal ) &&
                  ParseHelper.TryParse( f.Id.Value, out secondVal ) )
              {
                res = firstVal.CompareTo( secondVal );

              }
              else
              {
                res = string.Compare( fault.Id.Value, f.Id.Value, StringComparison.CurrentCultureIgnoreCase );
              }

              if( res == 0 )
              {
                if( ParseHelper.TryParse( fault.Fmi.Value, out firstVal ) &&
                    ParseHelper.TryParse( f.Fmi.Value, out secondVal ) )
                {
                  res = firstVal.CompareTo( secondVal );

                }
                else
                {
                  res = string.Compare( fault.Fmi.Value, f.Fmi.Value, StringComparison.CurrentCultureIgnoreCase );
                }
              }
            }
          }

          // Only a strictly smaller result stops the scan, so a fault equal to existing ones goes
          // after them. With existing Ids 9 and 10 and a new Id 10, the scan compares 1 and then
          // 0, so the result is 2, the end.
          if( res < 0 )
          {
            return node.Index;
          }
        }
      }

      return parentNode.Nodes.Count;
    }

    PocketTreeNode nodeActiveFaults;
    PocketTreeNode nodeInactiveFaults;

    private void AddFaultInternal( FaultCode fault )
    {
      PocketTreeNode node = BuildFaultNode( fault );

      // The group is chosen from IsActive at the moment of insertion; a later change is only
      // picked up by UpdateFault.
      if( fault.IsActive )
      {
        int index = GetSortedIndex( nodeActiveFaults, fault );
        nodeActiveFaults.Nodes.Insert( index, node );
      }
      else
      {
        int index = GetSortedIndex( nodeInactiveFaults, fault );
        nodeInactiveFaults.Nodes.Insert( index, node );
      }
    }

    /// <summary>
    /// Searches the active group and then the inactive group, comparing each node's Tag to the
    /// given fault with ==, and returns null when neither group holds it.
    /// </summary>
    private PocketTreeNode FindFaultNode( FaultCode faultCode )
    {
      foreach( PocketTreeNode node in nodeActiveFaults.Nodes )
        if( (FaultCode)node.Tag == faultCode ) return node;
      foreach( PocketTreeNode node in nodeInactiveFaults.Nodes )
        if( (FaultCode)node.Tag == faultCode ) return node;

      return null;
    }

    private void UpdateView()
    {
      nodeActiveFaults.Text = string.Format( Strings.FaultsViewActive, nodeActiveFaults.Nodes.Count );
      nodeInactiveFaults.Text = string.Format( Strings.FaultsViewInactive, nodeInactiveFaults.Nodes.Count );

      // Captions are recomputed from the current child counts rather than tracked separately, so
      // they cannot drift from the tree.
      pocketTreeView1.Refresh();
    }

    private void pocketButtonClearFaults_Click( object sender, EventArgs e )
    {
      OnClearFaults( EventArgs.Empty );
    }

    private void pocketButtonSave_Click( object sender, EventArgs e )
    {
      if( SaveReport != null )
      {
        SaveReport( this, EventArgs.Empty );
      }
    }

    private void pocketComboBoxModules_SelectionChangeCommitted( object sender, EventArgs e )
    {
      // With no selection, SelectedItem would be unusable, so nothing is raised.
      if( pocketComboBoxModules.SelectedIndex != -1 )
      {
        ModuleItem moduleItem = (ModuleItem)pocketComboBoxModules.SelectedItem.Tag;
        OnSelectedModuleItemChanged( new OpenNETCF.IoC.GenericEventArgs<ModuleItem>( moduleItem ) );
      }
    }

    private void pocketTreeView1_NodeMouseClick( object sender, PocketTreeNodeMouseClickEventArgs e )
    {
      // Only the link node added by BuildFaultNode opens details, and the fault comes from its
      // parent's Tag.
      if( ( e.Node is PocketTreeNodeLink ) && ( e.Node.Parent != null ) )
      {
        FaultCode fault = e.Node.Parent.Tag as FaultCode;
        if( ( fault != null ) && ( ShowFaultDetails != null ) )
        {
          ShowFaultDetails( this, new OpenNETCF.IoC.GenericEventArgs<FaultCode>( fault ) );
        }
      }
    }

    public event EventHandler ClearFaults;
    private void OnClearFaults( EventArgs e )
    {
      if( ClearFaults != null )
      {
        ClearFaults( this, e );
      }
    }

    public event EventHandler SaveReport;

    public event EventHandler<OpenNETCF.IoC.GenericEventArgs<ModuleItem>> SelectedModuleItemChanged;
    private void OnSelectedModuleItemChanged( OpenNETCF.IoC.GenericEventArgs<ModuleItem> e )
    {
      if( SelectedModuleItemChanged != null )
      {
        SelectedModuleItemChanged( this, e );
      }
    }

    public event EventHandler<OpenNETCF.IoC.GenericEventArgs<FaultCode>> ShowFaultDetails;

    public void SetClearFaultsText( string text )
    {
      pocketButtonClearFaults.Text = text;
    }

    public void SetDisplayedFaults( IEnumerable<FaultCode> displayedFaults )
    {
      // The tree stays in an update block while both groups are emptied and refilled, so the
      // insertions are not redrawn one by one.
      pocketTreeView1.BeginUpdate();

      nodeActiveFaults.Nodes.Clear();
      nodeInactiveFaults.Nodes.Clear();

      foreach( FaultCode fault in displayedFaults )
      {
        AddFaultInternal( fault );
      }

      pocketTreeView1.EndUpdate();

      UpdateView();
    }

    public void SetDisplayedModuleItems( IEnumerable<ModuleItem> displayedModuleItems )
    {
      pocketComboBoxModules.BeginUpdate();
      pocketComboBoxModules.Items.Clear();
      foreach( ModuleItem moduleItem in displayedModuleItems )
      {
        PocketListItem listItem = new PocketListItem( moduleItem.Description );
        listItem.ShowSubText = true;
        listItem.SubFont = PocketIq2Style.DefaultListItemSubFont;
        listItem.SubText = moduleItem.SubText;
        listItem.Tag = moduleItem;
        pocketComboBoxModules.Items.Add( listItem );
      }
      pocketComboBoxModules.EndUpdate();
    }

    /// <summary>
    /// A null item clears the selection. Otherwise entries match by Module rather than by item
    /// reference, so a new ModuleItem for the same module selects the existing entry. When nothing
    /// matches, the selection is left as it was.
    /// </summary>
    public void SetSelectedModuleItem( ModuleItem moduleItem )
    {
      if( moduleItem == null )
      {
        pocketComboBoxModules.SelectedIndex = -1;
        return;
      }
      foreach( PocketListItem item in pocketComboBoxModules.Items )
      {
        ModuleItem value = (ModuleItem)item.Tag;
        if( value.Module == moduleItem.Module )
        {
          pocketComboBoxModules.SelectedItem = item;
          break;
        }
      }
    }

    public void ClearDisplayedFaults()
    {
      nodeActiveFaults.Nodes.Clear();
      nodeInactiveFaults.Nodes.Clear();
      // Emptying the root list and re-adding the two groups restores the tree to exactly its
      // two-root structure.
      pocketTreeView1.Nodes.Clear();
      pocketTreeView1.Nodes.AddRange( new PocketTreeNode[] { nodeActiveFaults, nodeInactiveFaults } );

      UpdateView();
    }

    public void ClearDisplayedFaults( Module module )
    {
      // Iterating backwards keeps the indexes that have not been visited yet valid while nodes are
      // removed.
      for(int i = nodeActiveFaults.Nodes.Count - 1; i >= 0; i-- )
      {
        PocketTreeNode node = nodeActiveFaults.Nodes[ i ];
        FaultCode fault = node.Tag as FaultCode;
        if( fault.Module == module )
        {
          node.Remove();
        }
      }

      for( int i = nodeInactiveFaults.Nodes.Count - 1; i >= 0; i-- )
      {
        PocketTreeNode node = nodeInactiveFaults.Nodes[ i ];
        FaultCode fault = node.Tag as FaultCode;
        if( fault.Module == module )
        {
          node.Remove();
        }
      }

      UpdateView();
    }

    /// <summary>
    /// An unknown fault is inserted. A known fault whose node sits in the group that no longer
    /// matches its IsActive is removed and reinserted in sorted place under the other group. A node
    /// already in the right group keeps its existing caption and children.
    /// </summary>
    public void UpdateFault( FaultCode fault )
    {
      PocketTreeNode node = FindFaultNode( fault );

      if( node == null )
      {
        AddFaultInternal( fault );
      }
      else
      {
        FaultCode f = node.Tag as FaultCode;
        if( f != null )
        {
          if( ( ( node.Parent == nodeActiveFaults ) && !f.IsActive ) ||
              ( ( node.Parent == nodeInactiveFaults ) && f.IsActive ) )
          {
            node.Remove();
            AddFaultInternal( fault );
          }
        }
      }

      UpdateView();
    }

    public void UpdateModuleItem( ModuleItem moduleItem )
    {
      // Only the first entry for the same Module is updated, and only its Tag and main text are
      // replaced.
      foreach( PocketListItem item in pocketComboBoxModules.Items )
      {
        ModuleItem value = (ModuleItem)item.Tag;
        if( value.Module == moduleItem.Module )
        {
          item.Tag = moduleItem;
          item.Text = moduleItem.Description;
          break;
        }
      }
    }

    /// <summary>
    /// Removing a fault that is not in the tree changes nothing, but the captions are still
    /// refreshed.
    /// </summary>
    public void RemoveFault( FaultCode fault )
    {
      PocketTreeNode node = FindFaultNode( fault );
      if( node != null )
      {
        FaultCode f = node.Tag as FaultCode;
        if( f != null )
        {
          node.Remove();
        }
      }

      UpdateView();
    }

    public void ShowFaults( bool active )
    {
      // Expands the chosen group and scrolls the tree so that its node is visible.
      if( active )
      {
        nodeActiveFaults.Expand();
        nodeActiveFaults.EnsureVisible();
      }
      else
      {
        nodeInactiveFaults.Expand();
        nodeInactiveFaults.EnsureVisible();
      }
    }
  }
}
