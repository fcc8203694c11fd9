using System;
using System.Windows.Forms;
using System.Drawing;
using BraneRix.ComponentModel;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Base class for sheet UI implementations.
    /// </summary>
    public abstract class AppSheet : ISheet, IPrintableSheet
    {
        private IWorkspace _workspace;
        private Control _control;
        private bool _isVisible;
        private bool _inWorkspace;
        private Color _sheetTabColor;
        private ISheetTemplate _createTemplate;
        private string _name = string.Empty;
        private Guid _sheetGuid;
        private int _viewIndex;


        /// <summary>
        /// Constructor.
        /// </summary>
        protected AppSheet()
        {
            // Blue is the tab colour until a subclass or caller sets another through
            // SheetTabColor.
            _sheetTabColor = Color.Blue;
            // Every sheet gets a fresh identity here; loading code can replace it through
            // SheetGuid to restore a saved sheet's identity.
            _sheetGuid = Guid.NewGuid();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="workspace"></param>
        /// <param name="name"></param>
        protected AppSheet(IWorkspace workspace, string name) : this()
        {
            // The parameterless constructor runs first, so the tab colour and Guid are already set
            // when name and workspace are stored.
            _name = name;
            _workspace = workspace;
        }

        /// <summary>
        /// Returns the plugin that instantiated this sheet.
        /// </summary>
        public abstract ISheetPlugin Plugin
        {
            get;
        }

        /// <summary>
        /// Returns true if the sheet content is loaded.
        /// </summary>
        public abstract bool IsLoaded
        {
            get;
        }

        /// <summary>
        /// Gets the group category of the sheet.
        /// </summary>
        public abstract int GroupCategory
        {
            get;
        }


        public virtual string DisplayName
        {
            get
            {
                // DisplayName reads the field directly, so an overridden Name does not change it
                // unless DisplayName is overridden too.
                return _name;
            }
        }

        /// <summary>
        /// Gets and sets if the component is in the workspace.
        /// During loading, this property is false until the sheet is completely initialized.
        /// </summary>
        public bool InWorkspace
        {
            get
            {
                return _inWorkspace;
            }
            set
            {
                _inWorkspace = value;
            }
        }

        /// <summary>
        /// Class responsible for creating the user interface. Only called once.
        /// </summary>
        /// <returns></returns>
        public abstract Control CreateUI();

        /// <summary>
        /// The name of the view. This is used to display the name in the sheet
        /// tabs and view menu. Unless overriden, this is the name assigned
        /// when the view was created.
        /// </summary>
        /// <remarks>
        /// For the following classes, this property has known implementations:
        /// <list type="table">
        ///     <item>PlotPlugin: The signals names that are plotted.</item>
        /// </list>
        /// </remarks>
        public virtual string Name
        {
            get
            {
                return _name;
            }
            set
            {
                // Assigning the same name again raises no event; ordinal string equality decides
                // what counts as a change.
                if (_name != value)
                {
                    _name = value;

                    if (NameChanged != null)
                    {
                        // The event carries the sheet, and its Name reads DisplayName, which may
                        // differ from the value just set if a subclass overrides either.
                        NameChanged(this, new SheetNameChangeArgs(this));
                    }
                }
            }
        }

        /// <summary>
        /// This main view is created when a signal is added to the workspace for the 
        /// first time. The name and content type is determined by the input.
        /// <remarks>
        /// The main sheet is visited when a new signal is loaded.
        /// </remarks>
        /// <value>True if this is the main view.</value>        
        /// </summary>
        public virtual bool MainShet
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Is the view currently visible.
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
        /// The color of the tab. This defaults to Blue.
        /// </summary>
        public Color SheetTabColor
        {
            get
            {
                return _sheetTabColor;
            }
            set
            {
                // The change event fires on every set, even when the colour is unchanged.
                _sheetTabColor = value;

                RaiseSheetTabPropertiesChanged();
            }
        }

        /// <summary>
        /// Raises the SheetTabPropertiesChanged event.
        /// </summary>
        protected void RaiseSheetTabPropertiesChanged()
        {
            if (SheetTabPropertiesChanged != null)
            {
                SheetTabPropertiesChanged(this, EventArgs.Empty);
            }
        }
        
        /// <summary>
        /// Opens the sheet.
        /// </summary>
        /// <returns></returns>
        public virtual bool Open()
        {
            return false;
        }

        /// <summary>
        /// Closes the plot. Holds a reference to the Workspace and if
        /// the form is loaded, it closes it.
        /// </summary>
        public virtual void Closing()
        {
            // Handlers run while Workspace and Control are still set, so they can still reach both
            // during closing.
            if (SheetClosing != null)
            {
                SheetClosing(this, EventArgs.Empty);
            }
            // After closing, Workspace and Control return null; later code must not expect them.
            _workspace = null;
            _control = null;
        }

        /// <summary>
        /// Workspace associated with plot.
        /// </summary>
        public IWorkspace Workspace
        {
            get
            {
                return _workspace;
            }
        }

        /// <summary>
        /// Returns model for sheet. This provides a method of serializing sheet content.
        /// Override to create a richer model.
        /// </summary>
        /// <returns></returns>
        public virtual SheetModel GetModel()
        {
            // The default model wraps only this sheet; subclasses with content to save must
            // override.
            return new SheetModel(this);
        }

        /// <summary>
        /// Called when the sheet is activated.
        /// </summary>
        public virtual void Activated(
        )
        {
        }

        /// <summary>
        /// Called when the sheet is deactivated.
        /// </summary>
        public virtual void Deactivated()
        {
        }

        /// <summary>
        /// Handle to the UI that represents the view.
        /// </summary>
        public Control Control
        {
            get
            {
                return _control;
            }
            set
            {
                _control = value;
            }
        }

        /// <summary>
        /// Occurs when the name of the sheet changes.
        /// </summary>
        public event EventHandler<SheetNameChangeArgs> NameChanged;

        /// <summary>
        /// Occurs when the sheet is about to close.
        /// </summary>
        public event EventHandler SheetClosing;

        /// <summary>
        /// Occurs when the sheet is exported.
        /// </summary>
        public event EventHandler<SheetExportArgs> SheetExported;

        /// <summary>
        /// Occurs when the sheet is printed.
        /// </summary>
        public event EventHandler SheetPrinted;

        /// <summary>
        /// Occurs when a sheet tab property has changed.
        /// </summary>
        public event EventHandler SheetTabPropertiesChanged;

        /// <summary>
        /// Adds items to the context menu currently being displayed.
        /// </summary>
        /// <param name="menu"></param>
        public virtual void AddContextMenuItems(ToolStripItemCollection menu)
        {
        }

        /// <summary>
        /// Subclass must call this whenever the name is changed.
        /// </summary>
        protected void RaiseNameChanged()
        {
            // The Name setter raises this itself; subclasses that change their displayed name
            // another way must call it.
            if (NameChanged != null)
            {
                NameChanged(this, new SheetNameChangeArgs(this));
            }
        }

        /// <summary>
        /// Subclass must call this whenever the sheet has been printed.
        /// </summary>
        protected void RaiseSheetPrinted()
        {
            if (SheetPrinted != null)
            {
                SheetPrinted(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Subclass must call this whenever the sheet has been exported.
        /// </summary>
        protected void RaiseSheetExported(SheetExportArgs args)
        {
            if (SheetExported != null)
            {
                SheetExported(this, args);
            }
        }

        /// <summary>
        /// Override to when the sheet is to be printed. Show any dialog you need to show in this method.
        /// Raise SheetPrinted if you have printed the sheet.
        /// </summary>
        public virtual void Print()
        {
        }

        /// <summary>
        /// Override to when this sheet manages its own reporting.
        /// </summary>
        /// <param name="reportContent"></param>
        public virtual void Print(string reportContent)
        {
        }

        /// <summary>
        /// Override to implement the creation of a print page setup dialog.
        /// </summary>
        public virtual void PageSetup()
        {
        }

        /// <summary>
        /// Override to when the sheet is to be exported. Show any dialog you need to show in this method.
        /// Raise SheetExported if you have exported the sheet.
        /// </summary>
        public virtual void ShowExportDialog()
        {
        }

        /// <summary>
        /// Export sheet to the filename.
        /// </summary>
        /// <param name="path"></param>
        public virtual void Export(string path)
        {
        }

        /// <summary>
        /// True if the sheet can export its content, and if the ExportMenu item is to be enabled.
        /// </summary>
        public virtual bool CanExport
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// True if the sheet can print its content, and if the PrintMenu item is to be enabled.
        /// </summary>
        public virtual bool CanPrint
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the ID in the Branerix cnf file where the help page for this sheet is to be found.
        /// <remarks>Zero, or any ID not found, will send the user the help Home page.</remarks>
        /// </summary>
        public virtual int HelpID
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Handle to the sheet template.
        /// </summary>
        public ISheetTemplate CreateTemplate
        {
            get
            {
                return _createTemplate;
            }
            set
            {
                _createTemplate = value;
            }
        }

        /// <summary>
        /// True if the sheet allows editing of the subject.
        /// </summary>
        public virtual bool CanEditSubject
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets or sets a unique identification for the sheet instance.
        /// </summary>
        public Guid SheetGuid
        {
            get
            {
                return _sheetGuid;
            }
            set
            {
                _sheetGuid = value;
            }
        }

        /// <summary>
        /// Get the image to be shown in the notebook tab.
        /// </summary>
        public virtual Image TabImage
        {
            get
            {
                // Plugin is abstract and read here without a null check, so a sheet whose Plugin
                // returns null throws on this property.
                return Plugin.TabImage;
            }
        }

        /// <summary>
        /// Gets or sets the view index in the workspace.
        /// </summary>
        public int ViewIndex
        {
            get
            {
                return _viewIndex;
            }
            set
            {
                _viewIndex = value;
            }
        }


        /// <summary>
        /// Returns true if this sheet is the main sheet. The default is false. 
        /// </summary>
        public virtual bool MainSheet
        {
            get
            {
                return false;
            }
        }
    }
}
