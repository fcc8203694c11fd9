/*
 * Builds the tooltip for one marker and returns it as a pair: a label, then an HTML-like body
 * whose lines are joined with "<br/>". GetContentForMarker looks up the marker's event type and
 * picks one of three paths. Extended-log types show creation and edit info. Other known types get
 * the shared basic block from CreateBasicHtmlInformationString, then lock, property and
 * analysis-period notes. Unknown types get only the basic block. The builder is passed by ref so
 * the helper appends to the caller's text in place.
 */
using System;
using System.Linq;
using System.Text;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.ScoringEngine.Core;
using Lorvitor.SystemUtilities;

namespace BraneRix.SignalSheets.Core
{
    internal static class MarkerToolTipContentBuilder
    {
        /// <summary>
        /// The returned label starts as the marker type's classification text and is replaced by
        /// the event type's own label only on the normal (non-extended-log) path.
        /// </summary>
        public static Tuple<string, string> GetContentForMarker(IWorkspace workspace, Marker marker, bool hasFlag)
        {
            var content = new StringBuilder();

            IEventType eventType = workspace.Application.Events.Types[marker.Key.Type];
            string label = marker.Key.Type.Classification.ToString();

            if (eventType != null)
            {
                // Extended logging of events that support log comments.
                // We need to do this because we need to look up the properties in the log dictionary.
                if (eventType.Properties.DisplayType == EventDisplayType.ExtendedLog)
                {
                    // A stored value is expected as "name;ticks". The text before the first ';' is
                    // the user name and the second field is parsed as a tick count for DateTime. A
                    // value with no ';' or a non-numeric second field makes the index or
                    // long.Parse throw.
                    var createdBy = marker.Properties["createdby"];
                    if (createdBy != null)
                    {
                        string[] clientInfo = createdBy.Value.Split(';');
                        string userName = clientInfo[0];
                        DateTime editTime = new DateTime(long.Parse(clientInfo[1]));
                        content.AppendLine($"Created by {userName} at {editTime.ToLongDateString()}");
                    }

                    var lastEdit = marker.Properties["lastedit"];
                    if (lastEdit != null)
                    {
                        string[] clientInfo = lastEdit.Value.Split(';');
                        string userName = clientInfo[0];
                        DateTime editTime = new DateTime(long.Parse(clientInfo[1]));
                        content.Append($"<br/>Edited by {userName} at {editTime.ToLongDateString()}");
                    }

                    // The double-click hint is appended after the optional created/edited lines,
                    // so it is the last line on every extended-log tooltip.
                    content.AppendFormat("<br/>{0}", Strings.DoubleClickToEdit);
                }
                else  // Normal marker information
                {
                    // An unknown event type takes the else branch below and always requests
                    // peak-to-peak. Here the event type's ShowPeakToPeak setting decides.
                    CreateBasicHtmlInformationString(workspace, marker, eventType.Properties.ShowPeakToPeak, hasFlag, ref content);

                    // The marker is reported as locked when its type cannot be moved or when it
                    // belongs to a display-type scoring.
                    if (!eventType.Properties.CanMove || (marker.Properties.ScoringKey != null && marker.Properties.ScoringKey.Type == ScoringType.Display))
                    {
                        content.AppendFormat("<br/>{0}", Strings.ToolTipLocked);
                    }

                    // Build tooltip string from marker properties, if any.
                    foreach (MarkerProperty entry in marker.Properties)
                    {
                        content.Append(MarkerPropertyExtensions.ToFormattedHtmlString(entry));
                    }

                    // The warning appears only when the marker's period lies within none of the
                    // workspace's valid periods; text bookmarks are excluded.
                    if (!marker.Period.IsRelatedToAnyOf(workspace.Periods.ValidPeriods, Period.Relation.LiesWithin) &&
                        eventType.Properties.DisplayType != EventDisplayType.TextBookmark &&
                        eventType.Properties.DisplayType != EventDisplayType.ExtendedLog)
                    {
                        content.AppendFormat("<br/><br/>{0}", Strings.NotInsideAnalysisPeriods);
                    }
                    
                    label = eventType.Properties.Label;
                }
            }
            else
            {
                CreateBasicHtmlInformationString(workspace, marker, true, hasFlag, ref content);
            }

            return new Tuple<string, string>(label, content.ToString());
        }

        private static void CreateBasicHtmlInformationString(
            IWorkspace workspace,
            Marker marker, bool showPP,
            bool hasFlag,
            ref StringBuilder builder)
        {
            // hasFlag adds a leading "Type" line naming the marker type before the start time.
            if (hasFlag)
            {
                builder.Append(string.Format(Strings.ToolTipLinePlaceholder, Strings.Type));
                builder.AppendFormat("{0}<br/>", marker.Key.Type);
            }

            builder.Append(string.Format(Strings.ToolTipLinePlaceholder, Strings.ToolTipStart));
            builder.AppendFormat("{0}", marker.Period.From.ToLongTimeString());
            builder.Append(" , ");
            builder.Append(string.Format(Strings.ToolTipLinePlaceholder, Strings.Duration));
            builder.AppendFormat("{0}", TimeSpanUtils.TimeSpanToText(marker.Period.Duration));

            // Peak-to-peak is shown only when requested, when a recording is open, when it has a
            // signal at the marker's location and when that signal yields a non-NaN value.
            if (showPP)
            {
                var signal = workspace.Recording?.Signals[marker.Key.Location];
                if (signal != null)
                {
                    double pp = signal.GetPeakToPeakValue(marker);
                    if (!double.IsNaN(pp))
                    {
                        builder.AppendFormat("<br/>{0}",
                            string.Format(
                                Strings.ValueForMarker,
                                pp, signal.Info.Unit));
                    }
                }
            }

            // Manual and Automatic scorings each add one line, Automatic naming the scoring's
            // owner. Calculated, Display and Filtered add nothing, and any other ScoringType
            // throws.
            if (marker.Properties.ScoringKey != null)
            {
                switch (marker.Properties.ScoringKey.Type)
                {
                    case ScoringType.Calculated:
                        break;
                    case ScoringType.Display:
						break;
                    case ScoringType.Filtered:
						break;
                    case ScoringType.Manual:
                        builder.AppendFormat("<br/>{0}", Strings.ManuallyScored);
                        break;
                    case ScoringType.Automatic:
                        builder.AppendFormat("<br/>" + Strings.HtmlAutomaticallyScoredFormat, 
                            marker.Properties.ScoringKey.Owner);
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }

            // Both checks below run against the recording's active scoring set and are skipped
            // when there is no recording or no active scorings.
            var markers = workspace.Recording?.Scorings?.Active;
			if (markers is not null && markers.ContainsOverlappingMarkersWithinSameGroup(marker))
			{
				builder.AppendFormat("<br/>{0}", Strings.EventOverlapsEventOfSameCategory);
			}

            if (markers is not null && markers.MarkerIsWakeCriticalAndStartsInWake(marker))
            {
	            builder.AppendFormat("<br/>{0}", Strings.EventStartsDuringWake);
            }

            // The last line is the epoch number at the marker's start, as computed by the
            // workspace.
            builder.AppendFormat("<br/>" + Strings.Epoch + "# {0}", workspace.DateToEpoch(marker.Period.From));
        }
    }
}
