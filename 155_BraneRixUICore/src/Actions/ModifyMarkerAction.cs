/*
 * Records one or more marker edits as original/modified pairs so the history can revert them. Undo
 * swaps each pair, passes the swapped sequence to ScoreActionWrapper.Modify, then clears the
 * active signal sheet's selected marker. Name picks a singular or plural label from the pair
 * count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;

namespace BraneRix.UI.Core.Actions
{
    public class ModifyMarkerAction : HistoryAction
    {
        /// <summary>
        /// Each tuple pairs a marker's state before an edit with its state after it.
        /// </summary>
        readonly IEnumerable<(Marker original, Marker modified)> _markersBeforeAndAfterModification;

        public ModifyMarkerAction(Marker markerBeforeModification, Marker markerAfterModification)
        {
            // Wraps the single pair in a one-element array so both constructors share the same
            // sequence handling.
            _markersBeforeAndAfterModification = new[] { (markerBeforeModification, markerAfterModification) };
        }

        public ModifyMarkerAction(IEnumerable<(Marker original, Marker modified)> markersBeforeAndAfterModification)
        {
            _markersBeforeAndAfterModification = markersBeforeAndAfterModification;
        }

        public override void Undo(IWorkspace workspace)
        {
            // Simply reverse  the operation
            var reversedModifications = _markersBeforeAndAfterModification.Select(mp => (mp.modified, mp.original));
            // Select is lazy, so the pairs are swapped only as Modify enumerates them.
            ScoreActionWrapper.Modify(workspace, reversedModifications);

            if (workspace.ActiveSignalSheet != null)
            {
                workspace.ActiveSignalSheet.SelectedMarker = null; // Avoid referencing an invalid marker.
            }
        }

        public override string Name
        {
            get
            {
                // A null sequence, or any count other than one, gives the plural label.
                if (_markersBeforeAndAfterModification != null && _markersBeforeAndAfterModification.Count() == 1)
                {
                    return "Modify Event";
                }

                return "Modify Events";
            }
        }
    }
}
