/*
 * Holds the display settings for one kind of event: default duration, shortcut key, icon, labels,
 * colors, display type, a set of Show flags selecting which values and decorations are drawn, and
 * custom property templates. ShortcutKey is the only settable member.
 */
#region Namespaces

using System;
using System.Drawing;
using System.Xml.Serialization;
using BraneRix.ComponentModel;


#endregion

namespace BraneRix.ComponentModel
{
    public interface IEventTemplate
    {
        TimeSpan DefaultDuration { get; }
        /// <summary>
        /// Typed as long rather than Keys, so a caller comparing it with a Keys value has to
        /// convert one side.
        /// </summary>
        long ShortcutKey { get; set; }
        int IconIndex { get; }
        string Label { get; }
        string ShortLabel { get; }
        bool CanMove { get; }
        bool ShowBackground { get; }
        bool ShowCaption { get; }
        bool ShowDuration { get; }
        bool ShowPeakToPeak { get; }
        bool ShowAverage { get; }
        bool ShowMedian { get; }
        bool ShowMinimum { get; }
        bool ShowMaximum { get; }

        bool ShowLabel { get; }
        bool ShowOnAllSignals { get; }

        bool ShowInOverviewList { get; }
        bool ShowIcon { get; }
        bool DrawAsMark { get; }
        bool DrawAccented { get; }
        bool SubMarker { get;  }
        bool Visible { get; }

        EventDisplayType DisplayType { get; }
        Color CaptionColor { get; }
        Color BackgroundColor { get; }
        Color BorderColor { get; }
        Color AccentedColor { get; }

        IEventPropertyTemplate[] CustomProperties { get; }
    }
}
