/*
 * Base for detector settings that also publish marker descriptions. Derived classes register their
 * markers in CreateMarkerDescriptions, which the base constructor calls. GetSummary combines the
 * inherited input sources, these markers and the inherited settings summary into readable text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Abstract base class from which all detector settings applications have to derives
    /// </summary>
    public abstract class AppDetectorSettings : DetectorSettings
    {
        /// <summary>
        /// The initializer runs before the constructor body, so the list exists when
        /// CreateMarkerDescriptions adds to it.
        /// </summary>
        private List<MarkerDescription> _markers = new List<MarkerDescription>();

        /// <summary>
        /// Initializes the detector.
        /// </summary>
        protected AppDetectorSettings()
        {
            // Runs the derived override before the derived constructor body, so the override
            // cannot rely on state set in that body.
            CreateMarkerDescriptions();
        }

        protected void AddMarkerDescription(MarkerType type, string label,
                                                   Color captionColor, TimeSpan defaultDuration,
                                                   bool showDuration = false, bool scoringType = true)
        {
            var md = new MarkerDescription(type, label,
                                           captionColor, defaultDuration, showDuration,
                                           scoringType);
            _markers.Add(md);
        }

        protected abstract void CreateMarkerDescriptions();

        public MarkerDescription[] MarkerDescriptions
        {
            // Returns a copy, so callers cannot add or remove registered markers.
            get { return _markers.ToArray(); }
        }

        /// <summary>
        /// Returns a string summary of this detector
        /// </summary>
        /// <returns></returns>
        public string GetSummary()
        {
            // Each section appears only when it has content, so no inputs, markers or settings
            // gives an empty string; 2024 is only the starting buffer capacity.
            StringBuilder sb = new StringBuilder(2024);

            //Input signals
            if (_inputSources.Count > 0)
            {
                sb.AppendLine("Input signals:");
                foreach (InputSourceDescription desc in _inputSources)
                {
                    sb.AppendLine(desc.ToString());
                }
            }
            //Event info
            if (_markers.Count > 0)
            {
                sb.AppendLine("Events:");
                foreach (MarkerDescription desc in _markers)
                {
                    sb.AppendLine(desc.ToString());
                }
            }
            //Parameters
            string settings = GetSettingsSummary();
            if (!string.IsNullOrEmpty(settings))
            {
                sb.AppendLine("Settings:");
                sb.AppendLine(settings);
            }

            return sb.ToString();
        }
    }
}
