/*
 * Declares the display settings shared by markers of one type, such as default length, shortcut
 * key, visibility flags, colors and display style, and adds XML conversion for saving them. Also
 * declares the event handler delegate for marker property changes and the display styles
 * themselves.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BraneRix.ComponentModel {
    /// <summary>
    /// Summary description for IMarkerProperties.
    /// </summary>
    public interface IMarkerProperties {

        /// <summary>
        /// Takes the settings of another properties object into this one, so one marker type can
        /// copy another's display.
        /// </summary>
        void ApplyProperties(IMarkerProperties properties);

        /// <summary> 
        /// Represents the default duration for instances of this marker.
        /// </summary>
        TimeSpan DefaultDuration {
            get;
            set;
            }

        /// <summary> 
        /// Represents the shortcut key that can be used to create instances of this marker in the workspace.
        /// </summary>
        Keys ShortcutKey {
            get;
            set;
            }

        string Label {
            get;
            set;
            }

        bool CanMove {
            get;
            set;
            }

        bool ShowBackground {
            get;
            set;
            }

        bool ShowCaption {
            get;
            set;
            }

        bool ShowDuration {
            get;
            set;
            }

        bool ShowPeakToPeak {
            get;
            set;
            }

        bool ShowLabel {
            get;
            set;
            }

        bool ShowOnAllSignals {
            get;
            set;
            }

        MarkerDisplayType DisplayType {
            get;
            set;
            }

        bool DrawAsMark {
            get;
            set;
            }

        bool DrawAccented {
            get;
            set;
            }

        bool ShowInOverviewList {
            get;
            set;
            }

        bool SubMarker {
            get;
            set;
            }

        bool Visible {
            get;
            set;
            }

        Color CaptionColor {
            get;
            set;
            }

        Color BackgroundColor {
            get;
            set;
            }

        Color AccentedColor {
            get;
            set;
            }

        /// <summary>
        /// ToXml and FromXml are a pair: a string written by ToXml is the input FromXml reads back.
        /// </summary>
        String ToXml();

        void FromXml( String xml );
        }

    public delegate void MarkerPropertyEventHandler( object sender, MarkerPropertyEventArg e );

    /// <summary>
    /// Options for marker display style.
    /// </summary>
    public enum MarkerDisplayType {

        /// <summary>
        /// The four styles DisplayType can select.
        /// </summary>
        Bar,
        Box,
        Note,
        Label
        }
    }
