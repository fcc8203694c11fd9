using System;
using System.Drawing;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Describes how markers of an event type are created and displayed
    /// </summary>
    public interface IEventTemplate
    {
        /// <summary>
        /// Duration given to a new marker of this type.
        /// </summary>
        TimeSpan DefaultDuration { get; }
        /// <summary>
        /// Key code that creates a marker of this type.
        /// </summary>
        long ShortcutKey { get; set; }
        string Label { get; }
        string ShortLabel { get; }
        bool CanMove { get; }
        bool ShowBackground { get; }
        bool ShowCaption { get; }
        bool ShowDuration { get; }
        bool ShowPeakToPeak { get; }
        bool ShowLabel { get; }
        bool ShowOnAllSignals { get; }
        bool ShowInOverviewList { get; }
        bool DrawAsMark { get; }
        bool DrawAccented { get; set; }
        /// <summary>
        /// Whether markers of this type are drawn as sub-markers.
        /// </summary>
        bool SubMarker { get; }
        bool Visible { get; }
        /// <summary>
        /// How markers of this type are drawn.
        /// </summary>
        EventDisplayType DisplayType { get; }
        Color CaptionColor { get; }
        Color BackgroundColor { get; }
        Color BorderColor { get; }
        /// <summary>
        /// Color used when DrawAccented is set.
        /// </summary>
        Color AccentedColor { get; set; }

        /// <summary>
        /// Custom properties of the event type
        /// </summary>
        IEventPropertyTemplate[] CustomProperties { get; }
    }
}
