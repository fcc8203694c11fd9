/*
 * Serializable snapshot of a tool view's id, dock position, properties, bounds, floating location,
 * and maximized and pinned state, ordered left to right by its bounds. The private fields in the
 * LEGACY region are set by no code here except formatter-based deserialization, and are then
 * copied into the properties.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Lorvitor.ComponentModel;

namespace Lorvitor.ApplicationModel.SheetModels.SignalViews
{
    [Serializable]
    public class ToolViewModel : IComparable<ToolViewModel>
    {
        //LEGACY
        public ToolViewModel()
        {
            
        }

        /// <summary>
        /// FormLocation is not copied and keeps its default.
        /// </summary>
        public ToolViewModel(IToolViewPlugin toolview)
        {
            ID = toolview.ID;
            DockLocation = toolview.DockLocation;
            Properties = toolview.Properties;
            IsMaximized = toolview.IsMaximized;
            IsPinned = toolview.IsPinned;
            Bounds = toolview.Control.Bounds;
        }

        public string ID { get; set; }
        public DockStyle DockLocation { get; set; }
        public PropertyBag Properties { get; set; }
        public Rectangle Bounds { get; set; }
        public Point FormLocation { get; set; }
        public bool IsMaximized { get; set; }
        public bool IsPinned { get; set; }

        /// <summary>
        /// Compares only Bounds.X, so tool views at the same left edge compare as equal.
        /// </summary>
        public int CompareTo(ToolViewModel other)
        {
            return Bounds.X.CompareTo(other.Bounds.X);
        }

        #region LEGACY

        private string _toolViewID;
        private DockStyle _dockLocation;
        private Rectangle _bounds;
        private PropertyBag _properties;
        private bool _isMaximized;
        private bool _isPinned;
        private Point _formLocation;

        /// <summary>
        /// Runs after deserialization. When ID is empty but the legacy id field was read, all the
        /// legacy fields replace the properties.
        /// </summary>
        [OnDeserialized]
        internal void OnDeserializedMethod(StreamingContext context)
        {
            if (ID == null && _toolViewID != null)
            {
                ID = _toolViewID;
                DockLocation = _dockLocation;
                Properties = _properties;
                Bounds = _bounds;
                FormLocation = _formLocation;
                IsMaximized = _isMaximized;
                IsPinned = _isPinned;
            }
        }

        #endregion
    }
}
