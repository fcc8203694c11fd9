/*
 * Abstract base for tool views bound to a signal sheet. It keeps view state (dock location,
 * pinned, visible, maximized, initialized, parent bounds, status) in plain fields that hosts and
 * subclasses read and write, and it raises VisibleChanged and Closing. Setting OwnerSheet is the
 * main path: for single-instance views it asks the new sheet's workspace to remove another view
 * with the same ID, then calls the derived OwnerSheetChanged hook. CreateUI(workspace) forwards to
 * the abstract sheet overload using the workspace's active sheet.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.ComponentModel;

namespace Lorvitor.ApplicationModel
{
    // Defines a default implementation for a Tool View Plugin
    public abstract class ToolViewPlugin : IToolViewPlugin
    {
        #region IToolViewPlugin Members

        public abstract System.Windows.Forms.Control Control { get; }
        public abstract System.Windows.Forms.Control CreateUI(ISignalSheet sheet);
        bool _initialized = false;
        public abstract PropertyBag Properties { get; set; }
        /// <summary>
        /// Views dock at the top until DockLocation is set.
        /// </summary>
        DockStyle _dockLocation = DockStyle.Top;
        public DockStyle DockLocation
        {
            get
            {
                return _dockLocation;
            }
            set
            {
                _dockLocation = value;
            }
        }

        bool _isVisible;
        PluginStatus _status;
        Rectangle _parentBounds;
        bool _isPinned;
        ISignalSheet _ownerSheet;
        public event EventHandler VisibleChanged;

        /// <summary>
        /// Notes that the OwnerSheet has changed, and isn't necessarily the actual
        /// value that was set.  If the plugin can only have one instance, this will
        /// switch the current instance to the new owner.  Once finished, it calls
        /// OwnerSheetChanged to notify the derived class that has changed.
        /// </summary>
        public ISignalSheet OwnerSheet
        {
            get { return _ownerSheet; }
            set
            {
                // Assigning the current sheet again does nothing, so the sweep and
                // OwnerSheetChanged run only on a real change.
                if( _ownerSheet != value )
                {
                    // The field is set before the sweep, so the search uses the new sheet's
                    // workspace and views.
                    _ownerSheet = value;
                    // Setting the owner to null skips the sweep but still calls OwnerSheetChanged.
                    if( SingleInstance && _ownerSheet != null )
                    {
                        foreach( IToolViewPlugin tv in _ownerSheet.Workspace.ToolViews.GetViews( _ownerSheet ) )
                        {
                            // This object is skipped by reference, so only a different instance
                            // with the same ID is removed. Because of the break, the first match
                            // is the only one removed: with two older copies on the sheet, one
                            // would remain.
                            if( tv != this && tv.ID == this.ID )
                            {
                                _ownerSheet.Workspace.ToolViews.RemoveView( tv, true );
                                break;  // only one instance is possible
                            }
                        }
                    }
                    // This runs after any removal, so the derived class sees the sheet as it
                    // stands after the sweep.
                    OwnerSheetChanged();
                }
            }
        }

        public virtual System.Windows.Forms.Control CreateUI( IWorkspace workspace )
        {
            // Returns null both when workspace is null and when it has no active sheet.
            if( workspace?.ActiveSignalSheet != null )
            {
                return CreateUI( workspace.ActiveSignalSheet );
            }
            return null;
        }

        public virtual bool IsPinned
        {
            get
            {
                return _isPinned;
            }
            set
            {
                _isPinned = value;
            }
        }
        /// <summary>
        /// A new empty bag is built on each read, so changes made to the returned object are not
        /// kept unless a subclass overrides this.
        /// </summary>
        public virtual PropertyBag GlobalProperties { get { return new PropertyBag(); } }

        public bool Initialized
        {
            get
            {
                return _initialized;
            }
            set { _initialized = value; }
        }

        protected abstract void OwnerSheetChanged();
        #endregion

        #region IPlugin Members

        public abstract string ID { get; }
        public abstract string Name { get; }
        public virtual string Description
        {
            get { return String.Empty; }
        }
        public virtual LicensingStatus Licensing { get { return LicensingStatus.HasValidLicense; } }
        public PluginType Type { get { return PluginType.ToolView; } }
        public PluginStatus Status { get { return _status; } set { _status = value; } }
        public abstract System.Version Version { get; }
        public abstract object Clone();

        public virtual bool DashboardOnly
        {
            get { return false; }
        }

        public virtual bool ToolViewOnly { get { return false; } }

        #endregion

        #region IToolViewCore Members

        public event EventHandler Closing;

        #endregion

        public virtual void OnClosing()
        {
            // With no subscribers, closing raises nothing.
            if( Closing != null )
            {
                Closing( this, EventArgs.Empty );
            }
        }

        public virtual bool StartFloating { get { return false; } }
        bool _isMaximized = false;
        public virtual bool IsMaximized
        {
            get { return _isMaximized; }
            set { _isMaximized = value; }
        }

        public virtual bool CanMaximize { get { return false; } }

        public virtual bool StartMaximized { get { return false; } }

        public virtual bool SingleInstance { get { return false; } }

        public virtual void SheetActivated() { }

        public bool IsVisible
        {
            get
            {
                return _isVisible;
            }
            set
            {
                // VisibleChanged fires on every assignment, even when the value does not change.
                _isVisible = value;
                if( VisibleChanged != null )
                {
                    VisibleChanged( this, EventArgs.Empty );
                }
            }
        }

        public bool IsFloating
        {
            // True only when Control exists and its direct parent is a Form, and false when
            // Control is null.
            get { return !( Control == null || !( Control.Parent is Form ) ); }
        }

        public virtual Size DefaultSize
        {
            // Size.Empty is zero width and height.
            get { return Size.Empty; }
        }

        public Rectangle ParentBounds
        {
            get { return _parentBounds; }
            set { _parentBounds = value; }
        }

        public virtual void SingleInstanceShown() { }

        public virtual void EnableStartFloating() { }

        public virtual void DisableStartFloating() { }

        protected ToolViewPlugin()
        {
        }
    }
}
