using System;
using System.Drawing;
using System.Windows.Forms;

namespace Lorvitor.ApplicationModel
{
    /// <summary>
    /// Base class for all application plug-in sheet classes
    /// </summary>
    public abstract class AppSheet : ISheet, IPrintableSheet
    {
        /// <summary>
        /// Cleared again in Closing, so Workspace returns null after the sheet has closed.
        /// </summary>
        private IWorkspace _workspace = null;
        private Control _control = null;
        private bool _isVisible;
        private bool _inWorkspace;
        private Color _sheetTabColor = Color.Blue;
        private ISheetTemplate _createTemplate;
        private string _name = string.Empty;
        /// <summary>
        /// Every instance gets a fresh identifier at construction; the SheetGuid setter lets a
        /// restored sheet take back its earlier identity.
        /// </summary>
        private Guid _sheetGuid;

        private int _viewIndex;   // 0 is main view

        /// <summary>
        /// Fired by derived classes when they change this sheet's name.
        /// </summary>
        public event EventHandler<SheetNameChangeArgs> NameChanged;

        /// <summary>
        /// Fired when this sheet is about to be closed.
        /// </summary>
        public event EventHandler SheetClosing;

        /// <summary>
        /// Fired when this sheet was exported.
        /// </summary>
        public event EventHandler<SheetExportArgs> SheetExported;

        /// <summary>
        /// Fired when this sheet was printed.
        /// </summary>
        public event EventHandler SheetPrinted;

        /// <summary>
        /// Fired when the tab properties changed due to user selection of different sheet color
        /// </summary>
        public event EventHandler SheetTabPropertiesChanged;

        protected AppSheet()
        {
            _sheetGuid = Guid.NewGuid();
        }
        
        /// <summary>
        /// Chains to the parameterless constructor so the identifier is still generated; only this
        /// overload turns ShowTab on, so sheets built with the other constructor start with their
        /// tab hidden.
        /// </summary>
        protected AppSheet(IWorkspace workspace, string name) : this()
        {
            _name = name;
            _workspace = workspace;
            ShowTab = true;
        }

        /// <summary>
        /// Gets whether the sheet content is loaded.
        /// </summary>
        public abstract bool IsLoaded { get; }

        /// <summary>
        /// Gets the category by which sheets are grouped.
        /// </summary>
        public abstract int GroupCategory { get; }

        /// <summary>
        /// Gets the name of the sheet to be displayed in the tab.
        /// </summary>
        public virtual string DisplayName
        {
            get { return _name; }
        }

        /// <summary>
        /// Check if the sheet is currently in the workspace
        /// </summary>
        public bool InWorkspace
        {

            get => _inWorkspace;
            set => _inWorkspace = value;
        }

        /// <summary>
        /// Gets or sets the sheet's name.
        /// </summary>
        public virtual string Name
        {
            get { return _name; }
            set
            {
                // NameChanged fires only on a real change, so assigning the same name again raises
                // no event.
                if (_name != value)
                {
                    _name = value;
                    // The event args read DisplayName, so an override of DisplayName decides the
                    // name that listeners receive.
                    NameChanged?.Invoke(this, new SheetNameChangeArgs(this));
                }
            }
        }

        /// <summary>
        /// Returns true if this sheet can be resized by dragging its outer edges.
        /// </summary>
        public virtual bool IsResizable()
        {
            return true;
        }

        /// <summary>
        /// Gets whether or not the sheet is visible in system tab control. A sheet is visible
        /// when the user selected it's tab. Note: this is not visibility of the host in the system tab.
        /// When a sheet is first opened, it isn't initially visible until the user activates it's tab.
        /// </summary>
        public virtual bool IsVisible
        {
            get
            {
                return _isVisible;
            }
            set
            {
                _isVisible = value;
            }
        }

        /// <summary>
        /// Returns or sets the sheet tab color selected for this sheet
        /// </summary>
        public Color SheetTabColor
        {
            get
            {
                return _sheetTabColor;
            }
            set
            {
                _sheetTabColor = value;
                // Raised on every assignment, even when the color is unchanged.
                RaiseSheetTabPropertiesChanged();
            }
        }

        /// <summary>
        /// Use to raise the event indicating that the tab properties has changed
        /// </summary>
        protected void RaiseSheetTabPropertiesChanged()
        {
            SheetTabPropertiesChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Derived classes might load themselves here.
        /// </summary>
        /// <returns>Returns non-true if the sheet couldn't be opened, and it should never be added to the system.</returns>
        public virtual bool Open()
        {
            // Returns false by default, so a derived sheet must override this to be added to the
            // system at all.
            return false;
        }

        /// <summary>
        /// Derived classes might perform any required cleanup here.
        /// </summary>
        public virtual void Closing()
        {
            // Listeners are notified before the workspace and control references are released, so
            // handlers can still reach Workspace and Control.
            SheetClosing?.Invoke(this, EventArgs.Empty);
            _workspace = null;
            _control = null;
        }

        /// <summary>
        /// Returns this sheet's parent workspace.
        /// </summary>
        public IWorkspace Workspace
        {
            get { return _workspace; }
        }

        /// <summary>
        /// Asks the sheet for a sheet model. Derived classes can add more information as needed.
        /// </summary>
        /// <returns>The sheet model or null if this sheet does not require persistency of any sort.</returns>
        public virtual SheetModel GetModel()
        {
            // Returns a model by default; overrides may return null when the sheet needs no
            // persistence.
            return new SheetModel(this);
        }

        /// <summary>
        /// Called when this sheet becomes active
        /// </summary>
        public virtual void Activated()
        {
        }

        /// <summary>
        /// Called when this sheet becomes inactive
        /// </summary>
        public virtual void Deactivated()
        {
        }

        /// <summary>
        /// Gets the control for the sheet, usually derived from the plugin CreateUI function
        /// </summary>
        public virtual Control Control
        {
            get { return _control; }
            protected set { _control = value; }
        }

        /// <summary>
        /// Gets the plugin owning this sheet.
        /// </summary>
        public abstract ISheetPlugin Plugin { get; }

        public virtual int HelpID { get { return 0; } }

        /// <summary>
        /// Derived classes should create their user interface here.
        /// </summary>
        /// <returns>A new control or null to notify the application that this sheet shouldn't be created.</returns>
        public abstract Control CreateUI();

        /// <summary>
        /// Called by the workspace when the user right-clicks the sheet's tab.
        /// </summary>
        /// <param name="menu">A collection of menu commands to add to the context menu.</param>
        public virtual void AddContextMenuItems(ToolStripItemCollection menu)
        {
        }

        /// <summary>
        /// Fires NameChanged with the details of this sheet. Call this when the name property
        /// changes from a method other than the Name property.
        /// </summary>
        protected void RaiseNameChanged()
        {
            // Same notification as the Name setter, for derived classes that change the displayed
            // name by other means.
            if (NameChanged != null)
                NameChanged(this, new SheetNameChangeArgs(this));
        }

        /// <summary>
        /// Fires SheetPrinted. Used by derived classes to indicate that this sheet was printed.
        /// </summary>
        protected void RaiseSheetPrinted()
        {
            SheetPrinted?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Fires SheetExported. Used by derived classes to indicate that this sheet was exported.
        /// </summary>
        protected void RaiseSheetExported(SheetExportArgs args)
        {
            SheetExported?.Invoke(this, args);
        }

        /// <summary>
        /// Prints this sheet's contents
        /// </summary>
        public virtual void Print()
        {
        }

        /// <summary>
        /// Prints this sheet's contents using a pre-determined report bytes (usually generated at server)
        /// </summary>
        public virtual void Print(byte[] reportContent)
        {
        }

        /// <summary>
        /// Show print page setup dialog, if implemented.
        /// </summary>
        public virtual void PageSetup()
        {
        }

        /// <summary>
        /// If this sheet supports export, show the export dialog
        /// </summary>
        public virtual void ShowExportDialog()
        {
        }

        /// <summary>
        /// Export the data to the specified path
        /// </summary>
        /// <param name="path">Full export file path</param>
        public virtual void Export( string path )
        {
        }

        /// <summary>
        /// Export the data using the settings from the last time the user exported this report.
        /// </summary>
        /// <param name="path">Full export file path</param>
        public virtual void GenerateAndExportSilent(string path)
        {
        }

        /// <summary>
        /// A special query that can be sent to all sheets regarding whether exporting is possible at this time
        /// </summary>
        public virtual bool CanExport
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// A special query that can be sent to all sheets regarding whether printing is possible at this time
        /// </summary>
        public virtual bool CanPrint
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Template that produced this sheet; ViewIndex counts views within the sheet type this
        /// template creates.
        /// </summary>
        public ISheetTemplate CreateTemplate
        {
            get => _createTemplate;
            set => _createTemplate = value;
        }

        /// <summary>
        /// Used in order to indicate whether sheet allows subject selection
        /// </summary>
        public virtual bool CanEditSubject { get { return false; } }

        /// <summary>
        /// Get and set the unique guid
        /// </summary>
        public Guid SheetGuid
        {
            get { return _sheetGuid; }
            set { _sheetGuid = value; }
        }

        /// <summary>
        /// Override for dynamic tab images
        /// </summary>
        public virtual Image TabImage
        {
            // Throws if Plugin returns null, because the default reads the plugin's image.
            get { return Plugin.TabImage; }
        }

        /// <summary>
        /// The index of this view within a collection of views of type CreateTemplate.SheetTypeToCreate
        /// </summary>
        public int ViewIndex
        {
            // Zero marks the main view.
            get { return _viewIndex; }
            set { _viewIndex = value; }
        }

        /// <summary>
        /// Used in order to differentiate special report/overview sheets that can be the only ones in the tab strip (overrode only by blank sheets)
        /// </summary>
        public virtual bool MainSheet { get { return false; } }

        /// <summary>
        /// Set whether the sheet tab should be shown in the tab control. Note that this doesn't
        /// remove it from the sheets collection, so the Sheets property will still count it, but it
        /// will no longer appear in the tabs control.
        /// </summary>
        public virtual bool ShowTab { get; set; }

        /// <summary>
        /// Returns the value of a special flag that determines whether the sheet can be renamed
        /// </summary>
        public virtual bool CanRename { get { return true; } }
    }
}
