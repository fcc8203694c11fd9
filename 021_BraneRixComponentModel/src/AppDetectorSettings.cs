using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Abstract base class for a detector settings object.
    /// </summary>
    public abstract class AppDetectorSettings : DetectorSettings
    {
        private List<MarkerDescription> _markers = new List<MarkerDescription>();

        /// <summary>
        /// Constructor.
        /// </summary>
        protected AppDetectorSettings()
        {
            // This virtual call runs before the derived constructor body, so overrides must not
            // rely on fields the subclass sets in its own constructor.
            CreateMarkerDescriptions();
        }
        
        /// <summary>
        /// Override this method to add marker descriptions. Use AddMarkerDescription.
        /// </summary>
        protected abstract void CreateMarkerDescriptions();

        /// <summary>
        /// Adds a new marker description.
        /// </summary>
        /// <param name="type">Marker type constant.</param>
        /// <param name="label">Marker label.</param>
        /// <param name="captionColor">Color used for the marker.</param>
        /// <param name="defaultDuration">Default length of the marker when it is created.</param>
        /// <param name="showDuration">Should the marker duration be shown in the caption.</param>
        /// <param name="scoringType">Color type.</param>
        protected void AddMarkerDescription(MarkerType type, 
            string label, Color captionColor, TimeSpan defaultDuration, bool showDuration, bool scoringType)
        {
            MarkerDescription description = new MarkerDescription(
                type, label, captionColor, defaultDuration, showDuration, scoringType);
            // Duplicates are not checked; adding the same marker type twice yields two
            // descriptions and two summary lines.
            _markers.Add(description);
        }

        /// <summary>
        /// Gets the marker description collection.
        /// </summary>
        public MarkerDescription[] MarkerDescriptions
        {
            get
            {
                // A new array is returned on each read, so callers cannot add to or remove from
                // the internal list through it.
                return _markers.ToArray();
            }
        }

        /// <summary>
        /// Returns general settings summary.
        /// </summary>
        /// <returns></returns>
        public string GetSummary()
        {
            StringBuilder sb = new StringBuilder();
            // The input source list comes from the base settings class; a heading is written only
            // when it holds entries, so an empty list adds nothing.
            if (_inputSources.Count > 0)
            {
                sb.AppendLine("Input signals:");
                foreach (InputSourceDescription source in _inputSources)
                {
                    sb.AppendLine(source.ToString());
                }
            }
            if (_markers.Count > 0)
            {
                sb.AppendLine("Events:");
                foreach (MarkerDescription marker in _markers)
                {
                    sb.AppendLine(marker.ToString());
                }
            }
            // The detector-specific summary comes last; a null or empty result leaves out the
            // Settings heading entirely.
            string summary = GetSettingsSummary();

            if (!string.IsNullOrEmpty(summary))
            {
                sb.AppendLine("Settings:");
                sb.AppendLine(summary);
            }
            // With no sources, no markers and no summary, this returns an empty string.
            return sb.ToString();
        }
    }
}
