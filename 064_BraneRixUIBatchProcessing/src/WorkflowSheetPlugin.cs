/*
 * Plugs the workflow sheet type into the host application and adds a "Batch Processing" menu for
 * each registered workspace. The SheetsPlugin members name the plugin and create WorkflowSheet
 * instances. Register builds one Entry per workspace unless licensing is invalid, and Unregister
 * removes that workspace's Entry. Each Entry owns its menu tree and opens workflow editor sheets,
 * workflow dialogs and the batch runner sheet. When a dropdown item tagged with an
 * IAnalysisProtocol is clicked, the Entry remembers it and starts that analysis once the menu
 * closes.
 */
namespace BraneRix.UI.BatchProcessing {
  using System;
  using System.Collections.Generic;
  using System.Drawing;
  using System.Windows.Forms;
  using BraneRix.ComponentModel;
  using BraneRix.UI.Forms;
  using BraneRix.UI.BatchProcessing.Resources;
  using IWorkspace = Lorvitor.ApplicationModel.IWorkspace;
  using ISheet = Lorvitor.ApplicationModel.ISheet;
  using SheetCategory = Lorvitor.ApplicationModel.SheetCategory;
  using SheetsPlugin = Lorvitor.ApplicationModel.SheetsPlugin;
  using IWorkspaceAddin = Lorvitor.ApplicationModel.IWorkspaceAddin;
  using IMenuService = Lorvitor.ApplicationModel.IMenuService;
  using LicensingStatus = Lorvitor.ComponentModel.LicensingStatus;
  using IAnalysisProtocol = Lorvitor.ComponentModel.IAnalysisProtocol;

  public sealed class WorkflowSheetPlugin : SheetsPlugin, IWorkspaceAddin
  {
    /// <summary>
    /// Holds the suffix added to menu captions whose commands go on to a dialog or a new sheet.
    /// </summary>
    private static class Schema
    {
      internal const string ThreeDots = "...";
    }

    /// <summary>
    /// One Entry per registered workspace. The list is searched by workspace in Unregister.
    /// </summary>
    private readonly List<Entry> _entries = new List<Entry>();
    
    #region SheetsPlugin implementation
    
    public override string ID
    {
      // Fixed identifier string for this plugin.
      get { return "BraneRix.WorkflowWizard"; }
    }

    public override string Name
    {
      get { return Strings.WorkflowName; }
    }
    public override Version Version
    {
      get { return new Version(1, 0, 0); }
    }

    public override ISheet CreateSheet(IWorkspace workspace)
    {
      // The empty name here is later replaced in WorkflowSheet.CreateUI by the workflow's name, or
      // by the default name when that is empty.
      return new WorkflowSheet(workspace, string.Empty);
    }

    public override ISheet CreateSheet(IWorkspace workspace, string name)
    {
      return new WorkflowSheet(workspace, name);
    }

    public override Type SheetType
    {
      get { return typeof(WorkflowSheet); }
    }

    public override SheetCategory Category
    {
      get { return SheetCategory.Application; }
    }

    public override Image Thumbnail
    {
      get { return null; }
    }
    
    #endregion

    #region IWorkspaceAddin implementation


    /// <summary>
    /// With an invalid license nothing is added, so the workspace gets no Batch Processing menu.
    /// </summary>
    public void Register(IWorkspace workspace, IMenuService menuService) {
      if (Licensing == LicensingStatus.LicenseIsInvalid) {
        return;
      }
      Entry entry = new Entry(workspace, menuService);
      _entries.Add(entry);
    }

    /// <summary>
    /// Only the first Entry for the workspace is removed. The break is needed because the list
    /// changes during the foreach, and continuing the enumeration would throw.
    /// </summary>
    public void Unregister(IWorkspace workspace) {
      foreach (Entry entry in _entries) {
        if (entry.Workspace == workspace) {
          entry.Unregister();
          _entries.Remove(entry);
          break;
        }
      }
    }
    #endregion

    #region Entry
    
    /// <summary>
    /// Builds and owns the menu tree for one workspace. The top menu holds "Open Batch Processing",
    /// a separator and a "Workflows" submenu with three commands.
    /// </summary>
    private class Entry {
      private IWorkspace _workspace;
      private IMenuService _menuService;

      private readonly ToolStripMenuItem _batchprocessingMenu;
      private readonly ToolStripMenuItem _newWorkflowMenu;
      private readonly ToolStripMenuItem _newWorkflowBasedOnMenu;
      private readonly ToolStripMenuItem _batchprocessingWorkflowMenu;
      private readonly ToolStripMenuItem _manageWorkflowsMenu;
      private readonly ToolStripMenuItem _openBatchProcessingMenu;

      /// <summary>
      /// The item clicked in the top dropdown. It is kept until the dropdown closes, then cleared.
      /// </summary>
      private ToolStripItem _clickItem;
      private readonly ToolStripSeparator _seperator;

      public Entry( IWorkspace workspace, IMenuService menuService) {
        _menuService = menuService;
        _workspace = workspace;
        _batchprocessingMenu = new ToolStripMenuItem("Batch Processing");
        _batchprocessingWorkflowMenu = new ToolStripMenuItem("Workflows");
        _newWorkflowMenu = new ToolStripMenuItem("New Workflow" + Schema.ThreeDots);
        _newWorkflowBasedOnMenu = new ToolStripMenuItem("New Workflow based on" + Schema.ThreeDots);
        _manageWorkflowsMenu = new ToolStripMenuItem("Manage Workflows" + Schema.ThreeDots);
        _seperator = new ToolStripSeparator();
        
        _batchprocessingWorkflowMenu.DropDownItems.Add(_newWorkflowMenu);
        _batchprocessingWorkflowMenu.DropDownItems.Add(_newWorkflowBasedOnMenu);
        _batchprocessingWorkflowMenu.DropDownItems.Add(_manageWorkflowsMenu);

        _openBatchProcessingMenu = new ToolStripMenuItem("Open Batch Processing");

        _batchprocessingMenu.DropDownItems.Add(_openBatchProcessingMenu);
        _batchprocessingMenu.DropDownItems.Add(_seperator);
        _batchprocessingMenu.DropDownItems.Add(_batchprocessingWorkflowMenu);
        
        _batchprocessingMenu.DropDownOpening += new EventHandler(OnDropDownOpening);
        _batchprocessingMenu.DropDownClosed += new EventHandler(OnDropDownClosed);
        _batchprocessingMenu.DropDownItemClicked += new ToolStripItemClickedEventHandler(OnDropDownItemClicked);
        
        _newWorkflowMenu.Click += new EventHandler(OnNewAnalysisProtocolClick);
        _newWorkflowBasedOnMenu.Click += new EventHandler(OnNewProtocolBasedOnMenuClick);
        _manageWorkflowsMenu.Click += new EventHandler(OnManageProtocolsClick);
        _openBatchProcessingMenu.Click += new EventHandler(OnOpenBatchProcessingClick);

        // Inserts at index 6, or at the end when the main menu is shorter. With 4 items it goes to
        // index 4; with 10 items it goes to index 6.
        menuService.MainMenu.Items.Insert(Math.Min(menuService.MainMenu.Items.Count, 6), _batchprocessingMenu);
      }
      
      /// <summary>
      /// Clean up the menu items.
      /// </summary>
      public void Unregister() {
        // Removes the menu and detaches every handler attached in the constructor. Delegates built
        // from the same method and target are equal, so each `-=` removes the matching `+=`.
        _menuService.MainMenu.Items.Remove(_batchprocessingMenu);
        _batchprocessingMenu.DropDownOpening -= new EventHandler(OnDropDownOpening);
        _batchprocessingMenu.DropDownClosed -= new EventHandler(OnDropDownClosed);
        _batchprocessingMenu.DropDownItemClicked -= new ToolStripItemClickedEventHandler(OnDropDownItemClicked);

        _newWorkflowMenu.Click -= new EventHandler(OnNewAnalysisProtocolClick);
        _newWorkflowBasedOnMenu.Click -= new EventHandler(OnNewProtocolBasedOnMenuClick);
        _manageWorkflowsMenu.Click -= new EventHandler(OnManageProtocolsClick);
        _openBatchProcessingMenu.Click -= new EventHandler(OnOpenBatchProcessingClick);

        // The fields are cleared after this, so handlers that use the workspace must not run after
        // Unregister.
        _batchprocessingMenu.Dispose();
        _workspace = null;
        _menuService = null;
      }

      public IWorkspace Workspace {
        get { return _workspace; }
      }

      /// <summary>
      /// Runs after the click has been recorded. Only items whose Tag is an IAnalysisProtocol start
      /// an analysis, using the workspace's epoch size and active periods. The item is then cleared
      /// so a later close does not start it again.
      /// </summary>
      private void OnDropDownClosed(object sender, EventArgs e) {
        if( _clickItem != null ) {
          IAnalysisProtocol protocol = _clickItem.Tag as IAnalysisProtocol;
          if( protocol != null) {
            _workspace.Analysis.Start(protocol, _workspace.EpochSize, _workspace.Periods.Active, false);
          }
          _clickItem = null;
        }
      }
      
      

      private void OnNewAnalysisProtocolClick(object sender, EventArgs e) {
        WorkflowEditorSheet sheet = new WorkflowEditorSheet(Workspace, string.Empty);
        // The new editor sheet is added with the second argument true, the same call used for the
        // other new sheets here.
        Workspace.Sheets.Add(sheet, true);

      }

      private void OnNewProtocolBasedOnMenuClick(object sender, EventArgs e) {
        using( SelectWorkflowDialog dlg = new SelectWorkflowDialog(_workspace, _workspace.Application.WorkflowEngine.Workflows.ToArray() ) ) {
          // Show the dialog to obtain an existing analysis protocol to base
          // the new one off.
          IWin32Window owner = _workspace.GetService(typeof(IWin32Window)) as IWin32Window;
          // Both checks must pass: OK with no selected protocol does nothing.
          if( dlg.ShowDialog(owner) == DialogResult.OK && dlg.SelectedProtocol != null) {
            // Create a new sheet.
            WorkflowEditorSheet proto = new WorkflowEditorSheet(_workspace, string.Empty);
            // Clone an existing one.
            IWorkflowProtocol clone = _workspace.Application.WorkflowEngine.Clone(dlg.SelectedProtocol);
            // Clear the name because we don't want new one to have the same name as the cloned one.
            clone.Info.SetName(string.Empty);
            // Assign to the sheet
            proto.Protocol = clone;
            // Add the new sheet.
            _workspace.Sheets.Add(proto, true);
          }
        }
      }

      private void OnOpenBatchProcessingClick(object sender, EventArgs e) {
        // A loaded workspace blocks batch processing. The user sees a message, and no sheet is
        // opened or created.
        if (Workspace.IsLoaded) {
          IWin32Window parent = Workspace.GetService(typeof(IWin32Window)) as IWin32Window;
          MessageBox.Show(
            parent, "You have a recording open. Please close the current recording before continuing.",
            "Batch Processing");
          return;
        }
        
        // An existing BatchRunnerSheet is reused. Only the first one found is activated.
        foreach(ISheet sheet in Workspace.Sheets){
          BatchRunnerSheet runnerSheet = sheet as BatchRunnerSheet;
          if (runnerSheet != null) {
            Workspace.ActiveSheet = runnerSheet;
            return;
          }
        }
        // Create a new batch runner sheet.
        BatchRunnerSheet newSheet = new BatchRunnerSheet(Workspace, string.Empty);
        // Reached only when the workspace has no BatchRunnerSheet.
        _workspace.Sheets.Add(newSheet, true);
      }

      private void OnManageProtocolsClick(object sender, EventArgs e) {
        using (ManageWorkflowsDialog dlg = new ManageWorkflowsDialog()) {
          dlg.Workspace = Workspace;
          IWin32Window owner = Workspace.GetService(typeof(IWin32Window)) as IWin32Window;
          // The dialog is shown modally and is disposed by the using block when it closes.
          dlg.ShowDialog(owner);
        }
      }

      private void OnDropDownOpening(object sender, EventArgs e) {
        // Protocol items are removed each time the menu opens, so the dropdown starts again from
        // its fixed items.
        CleanUpMenu();
      }

      private void CleanUpMenu() {
        // `i` advances only when an item is kept, because RemoveAt moves the next item into slot
        // `i`. For example, with [A, P, B] where P holds a protocol, `i` stays 1 after the removal
        // and B is checked next.
        for( int i = 0; i < _batchprocessingMenu.DropDownItems.Count; ) {
          ToolStripMenuItem item = _batchprocessingMenu.DropDownItems[i] as ToolStripMenuItem;
          // Items that are not ToolStripMenuItem, such as the separator, are kept.
          if( item == null ) {
            i++;
            continue;
          }


          // Remove items that are analysis protocols.
          if( item.Tag is IAnalysisProtocol ) {
            _batchprocessingMenu.DropDownItems.RemoveAt(i);
            continue;
          }

          // A submenu is dropped as a whole if any of its direct children carries a protocol Tag.
          if(item.DropDownItems.Count > 0) {
            bool hasAP = false;
            foreach(ToolStripItem ddItem in item.DropDownItems) {
              if(ddItem.Tag is IAnalysisProtocol) {
                hasAP = true;
                break;
              }
            }
            
            if(hasAP) {
              ToolStripMenuItem ddParent = _batchprocessingMenu.DropDownItems[i] as ToolStripMenuItem;
              if(ddParent != null) {
                // Detaches the click handler before the submenu is removed.
                ddParent.DropDownItemClicked -= new ToolStripItemClickedEventHandler(OnDropDownItemClicked);
              }
              _batchprocessingMenu.DropDownItems.RemoveAt(i);
              continue;
            }
          }
          i++;
        }
      }

      private void AddItem( ToolStripMenuItem protocolMenuItem ) {
        // Puts the item directly above the separator, so items added one after another appear in
        // the order they were added.
        int pos = _batchprocessingMenu.DropDownItems.IndexOf(_seperator);
        _batchprocessingMenu.DropDownItems.Insert(pos, protocolMenuItem);

      }

      private void OnDropDownItemClicked( object sender, ToolStripItemClickedEventArgs e ) {
        // Only records the item. The action waits for OnDropDownClosed.
        _clickItem = e.ClickedItem;
      }

    }
    #endregion
  }
}
