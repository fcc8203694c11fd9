using System.Windows.Forms;
using System.Drawing;
using System;
using System.ComponentModel;

namespace BraneRix.ComponentModel { 
    /// <summary>
    /// Use this base class to create plugins for the task window.
    /// </summary>
    public abstract class TaskWindowPlugin : ITaskWindowPlugin
    {
        /// <summary>
        /// The host sets this status when it loads the plugin, for example to WrongVersion, so
        /// derived classes keep the default and do not assign it.
        /// </summary>
        private PluginStatus _status = PluginStatus.OK;

        /// <summary>
        /// Creates the user interface for the plugin.
        /// </summary>
        public abstract Control CreateControl(IWorkspace workspace);
        
        /// <summary>
        /// The ID of the plugin, used to locate it later.
        /// Use a unique ID, for example the name of the plugin assembly.
        /// </summary>
        public abstract string ID { get;}
        
        /// <summary>
        /// Override to give your plugin an image
        /// </summary>
        public virtual Image Image
        {
            get
            {
                return null;
            }
        }
        /// <summary>
        /// The name of the plugin, which is shown in the menus.
        /// </summary>
        public abstract string Name { get;}
        /// <summary>
        /// Override to change the location of the task window plugin to left or top. 
        /// Right is the default.
        /// </summary>
        public virtual TaskWindowPosition Position
        {
            get
            {
                return TaskWindowPosition.Right;
            }
        }
        /// <summary>
        /// If this plugin should be enabled by default.
        /// </summary>
        public virtual bool Default
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Override if the plugin should be allowed to float
        /// </summary>
        public virtual bool AllowFloat
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// Shows in the help text
        /// </summary>
        public virtual string Description
        {
            get
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// The supplier of this plugin.
        /// </summary>
        public virtual string Supplier
        {
            get
            {
                return "Brightfield Diagnostics";
            }
        }
        /// <summary>
        /// The web address of the supplier of this plugin.
        /// </summary>
        public virtual string SupplierURL
        {
            get
            {
                return "http://www.brightfield.example";
            }
        }
        /// <summary>
        /// Shows in the help text. This is for supplier only
        /// </summary>
        public virtual LicensingStatus Licensing
        {
            get
            {
                return LicensingStatus.HasValidLicense;
            }
        }
        /// <summary>
        /// Always returns TaskWindowPlugin.
        /// </summary>
        public PluginType Type
        {
            get
            {
                return PluginType.TaskWindow;
            }
        }
        /// <summary>
        /// A plugin normally shouldn't use this, it is for internal use by the application.
        /// </summary>
        public PluginStatus Status
        {
            get
            {
                return _status;
            }
            set
            {
                _status = value;
            }
        }


        /// <summary>
        /// Not virtual, so every task window plugin reports version 1.0.0. The host's version check
        /// uses the assembly version, not this value.
        /// </summary>
        public System.Version Version
        {
            get
            {
                return new Version(1, 0, 0);
            }
        }
    }




    /// <summary>
    /// The base class for a tool plugin.
    /// </summary>
    public abstract class ToolPlugin : IToolPlugin
    {
        private PluginStatus _status = PluginStatus.OK;


        /// <summary>
        /// Should evaliuate to true if the plugin requires a workspace
        /// </summary>
        public abstract bool IsWorkspacePlugin {
            get;
        }
        /// <summary>
        /// Runs the tool.
        /// </summary>
        public abstract void RunTool(IWorkspace workspace);
        /// <summary>
        /// The ID of the tool plugin
        /// </summary>
        public abstract string ID { get;}
        /// <summary>
        /// The name of the tool plugin
        /// </summary>
        public abstract string Name { get;}
        /// <summary>
        /// The description of the object
        /// </summary>
        public virtual string Description
        {
            get
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// The supplier of this plugin.
        /// </summary>
        public string Supplier
        {
            get
            {
                return "Brightfield Diagnostics";
            }
        }
        /// <summary>
        /// The web address of the supplier of this plugin.
        /// </summary>
        public string SupplierURL
        {
            get
            {
                return "http://www.brightfield.example";
            }
        }
        /// <summary>
        /// Shows in the help text. This is for supplier only
        /// </summary>
        public virtual LicensingStatus Licensing
        {
            get
            {
                return LicensingStatus.HasValidLicense;
            }
        }
        /// <summary>
        /// Always returns ToolPlugin.
        /// </summary>
        public PluginType Type
        {
            get
            {
                return PluginType.Tool;
            }
        }
        /// <summary>
        /// A plugin normally shouldn't use this, it is for internal use by the application.
        /// </summary>
        public PluginStatus Status
        {
            get
            {
                return _status;
            }
            set
            {
                _status = value;
            }
        }

        /// <summary>
        /// Not virtual, so every tool plugin reports version 1.0.0, whatever its assembly version
        /// is.
        /// </summary>
        public System.Version Version
        {
            get
            {
                return new Version(1, 0, 0);
            }
        }
    }

    /// <summary>
    /// The base class for tool view plugins. 
    /// Tool view plugins are for example EventView and ProfusionView.
    /// </summary>
    public abstract class ToolViewPlugin : IToolViewPlugin
    {
        private bool _initialized = false;
        private bool _isVisible = false;
        private PluginStatus _status = PluginStatus.OK;
        private DockStyle _dockLocation = DockStyle.Top;
        private System.Drawing.Rectangle _parentBounds = new System.Drawing.Rectangle();
        private bool _isPinned;
        private ISignalSheet _ownerSheet;
        private bool _isMaximized;

        /// <summary>
        /// The control that makes up the user interface
        /// for the tool view plugin.
        /// </summary>
        public abstract Control Control { 
            get; 
        }
        /// <summary>
        /// This method is called when the user wants to see a new instance of the tool view.
        /// </summary>
        public abstract Control CreateUI(ISignalSheet sheet);
        /// <summary>
        /// This is called when the component should 
        /// set all properties that are serialized.
        /// </summary>
        public abstract PropertyBag Properties
        {
            get;
            set;
        }
        /// <summary>
        /// Raised when the visibility of the view changes.
        /// </summary>
        public event System.EventHandler VisibleChanged;
        /// <summary>
        /// Dock location for the plugin view.
        /// Only applicable to plugins if the PluginType is ToolViewPlugIn
        /// </summary>
        public DockStyle DockLocation
        {
            get
            {
                return this._dockLocation;
            }
            set
            {
                this._dockLocation = value;                 
            }
        }
        /// <summary>
        /// This is called by the application to describe which sheet the view was initially in.
        /// </summary>
        public ISignalSheet OwnerSheet
        {
            get
            {
                return this._ownerSheet;
            }
            // Assigning the same sheet again does nothing, so OwnerSheetChanged runs only when the
            // sheet actually changes.
            set
            {
                if (_ownerSheet != value)
                {
                    _ownerSheet = value;

                    // For a single-instance view, attaching it to a sheet removes another view
                    // with the same ID from that sheet. The loop stops after the first match, so
                    // at most one other view is removed.
                    if (SingleInstance && _ownerSheet != null)
                    {
                        IToolViewPlugin[] pluginInstances = _ownerSheet.Workspace.ToolViews.GetViews(_ownerSheet);
                        foreach (IToolViewPlugin pluginInstance in pluginInstances)
                        {
                            //Make sure there is not already an instance
                            if (pluginInstance != this && pluginInstance.ID == ID)
                            {
                                _ownerSheet.Workspace.ToolViews.RemoveView(pluginInstance, true);
                                break;
                            }
                        }
                    }
                    OwnerSheetChanged();
                }
            }
        }
        /// <summary>
        /// Normally, the view is closed when switching the sheet. If this
        /// is overriden, this property defines if the control should stay open
        /// after a new sheet has been shown.
        /// </summary>
        public virtual bool IsPinned
        {
            get { return _isPinned; }
            set { _isPinned = value; }
        }
        /// <summary>
        /// When this object is serialized in a single instance scenario,
        /// there will possibly be lots of instances where each will have 
        /// a sheet association. But only one instance will be serialized, since
        /// it is a single instance. However, if the instance to be serialized 
        /// should be saved for another sheet, the GlobalProperties will return a 
        /// clone that will be used for each samety instance, regardless of association.
        /// When loaded, these global settings will be set for the instance.
        /// Other instances will have their saved instances.
        /// </summary>
        public virtual PropertyBag GlobalProperties
        {
            // A new empty bag is returned on every call, so a view that does not override this has
            // no shared settings and each instance keeps its own saved properties.
            get
            {
                //Return empty to make sure clones are used
                return new PropertyBag();
            }
        }
        /// <summary>
        /// This is handled by the base and used internally. You don't need to use it.
        /// </summary>
        public bool Initialized
        {
            get
            {
                return _initialized;
            }
            set
            {
                _initialized = value;
            }
        }
        /// <summary>
        /// this is shown in the help tooltip
        /// </summary>
        public virtual string Description
        {
            get
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// The supplier of this plugin.
        /// </summary>
        public virtual string Supplier
        {
            get
            {
                return "Brightfield Diagnostics";
            }
        }
        /// <summary>
        /// The web address of the supplier of this plugin.
        /// </summary>
        public virtual string SupplierURL
        {
            get
            {
                return "http://www.brightfield.example";
            }
        }
        /// <summary>
        /// Shows in the help text. This is for supplier only
        /// </summary>
        public virtual LicensingStatus Licensing
        {
            get
            {
                return LicensingStatus.HasValidLicense;
            }
        }

        /// <summary>
        /// Always returns the type ToolViewPlugIn
        /// </summary>
        public PluginType Type
        {
            get
            {
                return PluginType.ToolView;
            }
        }
        /// <summary>
        /// A plugin normally shouldn't use this, it is for internal use by the application.
        /// </summary>
        public PluginStatus Status
        {
            get
            {
                return _status;
            }
            set
            {
                _status = value;
            }
        }
        /// <summary>
        /// Every must override this to tell the application to return a new instance.
        /// You may not return the same instance shown.
        /// </summary>
        /// <returns></returns>
        public abstract object Clone();
        /// <summary>
        /// The ID of the ToolViewPlugIn
        /// </summary>
        public abstract string ID { get;}
        /// <summary>
        /// The name of the ToolViewPlugIn
        /// </summary>
        public abstract string Name { get;}
        /// <summary>
        /// Returns true if this plugin should only be shown in the
        /// dashboard and not in signal sheets. This does not work
        /// if the dashboard is disabled for the application.
        /// </summary>
        public virtual bool DashboardOnly
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// Returns true if this plugin may not be shown in the dashboard.
        /// </summary>
        public virtual bool ToolViewOnly
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// Called when the window is about to close. If overriding, make sure to call the base method.
        /// </summary>
        public virtual void OnClosing()
        {
            //raise the event
            if (Closing != null)
            {
                Closing(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// The control will start floating
        /// </summary>
        public virtual bool StartFloating
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// The control is maximized
        /// </summary>
        public virtual bool IsMaximized
        {
            get
            {
                return _isMaximized;
            }
            set
            {
                _isMaximized = value;
            }
        }
        /// <summary>
        /// The user is allowed to maximize the window?
        /// </summary>
        public virtual bool CanMaximize
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// The control will start maximized on a floating window
        /// </summary>
        public virtual bool StartMaximized
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// The control is a single instance ToolViewPlugIn
        /// </summary>
        public virtual bool SingleInstance
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// if overriden, make sure to call the base
        /// </summary>
        public virtual void SheetActivated()
        {
            return;
        }
        /// <summary>
        /// Raised when the view is about to close.
        /// </summary>
        public event System.EventHandler Closing;
        public bool IsVisible
        {
            get
            {
                return _isVisible;
            }
            // The event is raised on every assignment, even when the value does not change.
            set
            {
                _isVisible = value;
                if (VisibleChanged != null)
                {
                    VisibleChanged(this, EventArgs.Empty);
                }
            }
        }

        public bool IsFloating
        {
            get
            {
                // A view counts as floating when its control sits directly in a Form; while the
                // control is docked in a panel this is false.
                return Control != null && Control.Parent is Form;
            }
        }
        public virtual Size DefaultSize
        {
            get
            {
                return Size.Empty;
            }
        }
        public Rectangle ParentBounds
        {
            get
            {
                return _parentBounds;
            }
            set
            {
                _parentBounds = value;
            }
        }



        /// <summary>
        /// Called for single instance views
        /// </summary>
        public virtual void SingleInstanceShown()
        {
            return;
        }
        /// <summary>
        /// Called when the owner sheet has changed.
        /// </summary>
        protected abstract void OwnerSheetChanged();

        public abstract System.Version Version
        {
            get;
        }
    }
}
