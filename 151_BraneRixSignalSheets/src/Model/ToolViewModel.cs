using System;
using System.Drawing;
using System.Windows.Forms;
using BraneRix.ComponentModel;

namespace BraneRix.SignalSheets.Model
{
    /// <summary>
    /// Serializable record of a tool window's docking, size and state, so layouts can be restored.
    /// </summary>
    [Serializable]
    public class ToolViewModel:IComparable<ToolViewModel>
    {
        public ToolViewModel()
        {

        }
        /// <summary>
        /// Takes a reference to the tool view's property bag, and reads its control bounds, so the
        /// control must exist.
        /// </summary>
        public ToolViewModel(IToolViewPlugin toolview)
        {
            _toolViewID = toolview.ID;
            _dockLocation = toolview.DockLocation;
            _properties = toolview.Properties;
            _isMaximized = toolview.IsMaximized;
            _isPinned = toolview.IsPinned;
            _bounds = toolview.Control.Bounds;
           
        }
        /// <summary>
        /// Used as the key to match the saved layout back to its tool view plugin.
        /// </summary>
        private string _toolViewID;

        /// <summary>
        /// Returns the unique ID of the tool view
        /// </summary>
        public string ID
        {
            get { return _toolViewID; }
            set { _toolViewID = value; }
        }

        private DockStyle _dockLocation;

        /// <summary>
        /// Returns the inital dock location of the ToolView
        /// </summary>
        public DockStyle DockLocation
        {
            get { return _dockLocation; }
            set { _dockLocation = value; }
        }

        private PropertyBag _properties;
        /// <summary>
        /// Returns a PropertyBag of recorded initial properties to
        /// apply when the view is shown by the user the first time.
        /// </summary>

        public PropertyBag Properties
        {
            get { return _properties; }
            set { _properties = value; }
        }

        private Rectangle _bounds;
        /// <summary>
        /// Returns a Rectangle indicating the preferred size of the view
        /// </summary>
        public Rectangle Bounds
        {
            get { return _bounds; }
            set { _bounds = value; }
        }

        /// <summary>
        /// Not filled by the constructor; stays at its default unless set separately.
        /// </summary>
        private Point _formLocation;
        /// <summary>
        /// Location on the screen when in  floating windowed mode
        /// </summary>
        public Point FormLocation
        {
            get { return _formLocation; }
            set { _formLocation = value; }
        }


        private bool _isMaximized;
        /// <summary>
        /// Returns if the window should start up in a maximized state
        /// if true, the view will be maximized when it is first shown.
        /// </summary>
        public bool IsMaximized
        {
            get { return _isMaximized; }
            set { _isMaximized = value; }
        }

        private bool _isPinned;
        /// <summary>
        /// Returns whether or not the view should shown pinned
        /// or floating when it is first shown by the user
        /// </summary>
        public bool IsPinned
        {
            get { return _isPinned; }
            set { _isPinned = value; }
        }

        /// <summary>
        /// Sorts tool views left to right by bounds X; other must not be null.
        /// </summary>
        public int CompareTo(ToolViewModel other)
        {
            return _bounds.X.CompareTo(other.Bounds.X);
        }
    }
}
