using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;

namespace BraneRix.UI.Core
{
    /// <summary>
    /// Helper for building up the titration menu.
    /// </summary>
    public static class TitrationMenuHelper
    {
        /// <summary>
        /// Constructs the menu items.
        /// </summary>
        /// <param name="workspace">
        /// The workspace.
        /// </param>
        /// <returns>
        /// The newly constructed items.
        /// </returns>
        public static ICollection<ToolStripItem> GetItems(IWorkspace workspace)
        {
            // No application or no event set yields an empty menu rather than a null.
            var events = workspace.Application?.Events;
            if (events == null)
                return Array.Empty<ToolStripItem>();

            // Scoring items are enabled only when a signal is active; period items are left as
            // they are.
            var signalToScore = workspace.ActiveSignalSheet?.ActiveSignal;
            var canScoreSignal = signalToScore != null;

            // Titration menu items
            var startTitration = new ToolStripMenuItem { Tag = events.Types?[FullTypes.Period.PapTitrationStart] };
            // Each Tag may be null if the event type is missing; such items keep no label and are
            // skipped in the loop below.
            var stopTitration = new ToolStripMenuItem { Tag = events.Types?[FullTypes.Period.PapTitrationStop] };
            var cpap = new ToolStripMenuItem { Tag = events.Types?[FullTypes.Flowgenerator.CPAP] };
            var vpap = new ToolStripMenuItem { Tag = events.Types?[FullTypes.Flowgenerator.VPAP] };
            var autoVpap = new ToolStripMenuItem { Tag = events.Types?[FullTypes.Flowgenerator.ASV] };
            var autoVpapTarget = new ToolStripMenuItem { Tag = events.Types?[FullTypes.Flowgenerator.ASVAuto] };
            var customPap = new ToolStripMenuItem { Tag = events.Types?[FullTypes.Flowgenerator.Custom] };
            var oxygenIncrease = new ToolStripMenuItem { Tag = events.Types?[FullTypes.Oxygen.O2] };

            // This array fixes the menu order, with start first and stop last.
            var items = new[]
            {
                startTitration, cpap, vpap, autoVpap, autoVpapTarget, oxygenIncrease, customPap, stopTitration
            };

            // Update the labels.
            startTitration.Text = Strings.StartTitration;
            stopTitration.Text = Strings.StopTitration;
            foreach (var item in items)
            {
                // The pattern match skips items whose event type was not found.
                if (!(item.Tag is IEventType evt))
                    continue;

                // Update shortcut key.
                if (Enum.TryParse(evt.Properties.ShortcutKey.ToString(), out Keys shortcutKeyEvent))
                    item.ShortcutKeyDisplayString = ((int)shortcutKeyEvent) == 0 ? string.Empty : shortcutKeyEvent.ToString();

                // Period items keep the fixed start or stop label and are not gated on a selected
                // signal.
                if (IsPeriodItem(item))
                    continue;

                item.Text = evt.Properties.Label;
                item.Enabled = canScoreSignal;
                // The tooltip names the disabled item so the user knows a signal must be selected
                // first.
                item.ToolTipText = canScoreSignal ? string.Empty : string.Format(Strings.SelectSignalToScoreFormat, item.Text);
            }

            return items;
        }

        /// <summary>
        /// Determines whether the specified item is a period item.
        /// </summary>
        /// <param name="item">
        /// The item.
        /// </param>
        /// <returns>
        /// True if the item is a period event item, false otherwise.
        /// </returns>
        public static bool IsPeriodItem(ToolStripItem item)
        {
            return item.Tag is IEventType evt && evt.IsPeriodEvent;
        }
    }
}
