#region Namespaces

using System;


#endregion

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Sheet View interface
    /// </summary>
    public interface ISheetView
    {
        /// <summary>
        /// One signal row in a signal sheet.
        /// </summary>
        event EventHandler SignalGroupChanged;

        /// <summary>
        /// Height in pixels
        /// </summary>
        int Height { get; }

        /// <summary>
        /// Y position in pixels
        /// </summary>
        int YPosition { get; }

        /// <summary>
        /// Minimum size in pixels
        /// </summary>
        int MinSize { get; }

        /// <summary>
        /// Label
        /// </summary>
        string Label { get; }

        /// <summary>
        /// Content padding
        /// </summary>
        System.Windows.Forms.Padding ContentPadding { get; set; }


        /// <summary>
        /// Set new Position and height
        /// </summary>
        void SetPositionHeight(int yPos, int height);

        /// <summary>
        /// The signal which the sheet view is showing
        /// </summary>
        ISignal Signal { get; }

        /// <summary>
        /// One of the marker groups showed in this view (e.g. Scoring Group)
        /// </summary>
        IEventGroup MarkerGroup { get; }

        /// <summary>
        /// Unique identifier telling what data it shows
        /// </summary>
        MarkerKey MarkerKey { get; }

        /// <summary>
        /// true if this view can be grouped
        /// </summary>
        bool IsGroupable { get; }

        /// <summary>
        /// draw the horizontal timeaxis for the signal
        /// </summary>
        bool DrawTimeAxis { get; set; }
        /// <summary>
        /// The grid and border settings control how the axis is drawn.
        /// </summary>
        bool DrawAxisGrid { get; set; }
        bool DrawAxisGridBordered { get; set; }
        bool DrawBorder { get; set; }

        /// <summary>
        /// If view moved to new group, and later put back to main group all settings are restored to new
        /// </summary>
        void PrepareToBeGrouped();

        /// <summary>
        /// If in a group, this property returns the group
        /// </summary>
        ISheetViewGroup SignalGroup { get; set; }

        /// <summary>
        /// Bounds in pixels
        /// </summary>
        System.Drawing.Rectangle Bounds { get; }

        /// <summary>
        /// Reference to the offserver sheet
        /// </summary>
        ISignalSheet SignalSheet { get; }

        /// <summary>
        /// The model stored to restore this view.
        /// </summary>
        ISheetViewModel GetModel();

        /// <summary>
        /// Get unique id
        /// </summary>
        System.Guid ID { get; set; }

        /// <summary>
        /// Draws again after the settings change.
        /// </summary>
        void Redraw();
    }
}
