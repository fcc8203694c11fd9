/*
 * Holds a detector's configurable state: input sources declared by subclasses through
 * CreateInputSources during construction, plus scoring location and epoch options. Settings move
 * in and out as a DetectorSettingsDescription. GetDetectorSettingsDescription snapshots the input
 * sources and asks the subclass for its own values. ApplyDetectorSettingsDescription matches
 * sources by name, then lets the subclass read its values, then picks up the scoring location
 * group.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorvitor.ComponentModel
{
	public abstract partial class DetectorSettings
	{
		/// <summary>
		/// Set only by subclasses; it gates whether a description may supply ScoringLocationGroup.
		/// </summary>
		protected bool _scoringLocationOptional;

		protected readonly List<InputSourceDescription> _inputSources = new List<InputSourceDescription>();

		private sealed class Schema
		{
			public const string ScoringLocationGroup = "ScoringLocationGroup";
		}

		protected DetectorSettings()
		{
			// The abstract override runs from the base constructor, before the subclass
			// constructor body, so it can rely only on the subclass's field initializers.
			CreateInputSources();
		}

		#region Input Sources
		protected void AddInputSource(string name, string label, string description, string signalType, string signalGroup, bool requiredInput)
		{
			var inputSourceDescription = new InputSourceDescription(name, label, description, signalType, signalGroup, requiredInput);
			AddInputSource(inputSourceDescription);
		}

        protected void AddInputSource(string name, string label, string description, string signalType, string signalGroup, bool requiredInput, double minimumSamplingRate)
        {
            var inputSourceDescription = new InputSourceDescription(name, label, description, signalType, signalGroup, requiredInput) { LowSamplingRate = minimumSamplingRate };
            AddInputSource(inputSourceDescription);
        }

        protected void AddInputSource(InputSourceDescription description)
        {
            AddInputSource(description, 0.0);
        }

        protected void AddInputSource(InputSourceDescription description, double minimumSamplingRate)
        {
            // Names are compared ignoring case under the current culture, so the first
            // registration of a name wins and later ones are dropped silently.
            if (ContainsSourceName(description.Name))
            {
                return;
            }

            // Zero or a negative rate leaves the description's own LowSamplingRate untouched.
            if (minimumSamplingRate > 0.0)
            {
                description.LowSamplingRate = minimumSamplingRate;
            }
            _inputSources.Add(description);
        }

        private bool ContainsSourceName(string name)
        {
            return FindInputSource(name) != null;
        }

        protected InputSourceDescription FindInputSource(string name)
        {
            return _inputSources.Find(description => 0 == string.Compare(name, description.Name, StringComparison.CurrentCultureIgnoreCase));
        }

        /// <summary>
        /// A new array on each call, but it holds the same description objects, so changing an
        /// element changes these settings.
        /// </summary>
        public InputSourceDescription[] InputSources => _inputSources.ToArray();

        public virtual string ScoringExtension => string.Empty;

        #endregion

		#region Settings Methods

		public string ScoringLocationGroup { get; set; }
		
		public bool ScoringLocationOptional => _scoringLocationOptional;

		public SignalType ScoringLocation { get; private set; }

		public TimeSpan EpochDuration { get; set; }

		public string Summary => GetSettingsSummary();

		protected virtual string GetSettingsSummary()
		{
			return string.Empty;
		}

		public DetectorSettingsDescription GetDetectorSettingsDescription()
		{
			// The list shares its InputSourceDescription objects with these settings.
			var result = new DetectorSettingsDescription { InputSourceSettings = InputSources.ToList() };
			GetDetectorSpecificSettings(result);

			return result;
		}

		public void ApplyDetectorSettingsDescription(DetectorSettingsDescription detectorSettingsDescription)
		{
			//first let the inputsources take what they want from the description
			foreach (var inputSource in detectorSettingsDescription.InputSourceSettings)
            {
                // Incoming entries whose names were never declared here are ignored; Copy is told
                // whether the incoming entry carries a Label.
                FindInputSource(inputSource.Name)?.Copy(inputSource, inputSource.Label != null);
            }

			//then let the deriving class apply the rest
			ApplyDetectorSpecificSettings(detectorSettingsDescription);

			//Special for scoring location because inputsource and scoringlocationgroup can be given separately
			if (_scoringLocationOptional &&
					detectorSettingsDescription.DetectorStringSettings.ContainsKey(Schema.ScoringLocationGroup))
			{
				// Runs after ApplyDetectorSpecificSettings, so this value replaces any group the
				// subclass set from the same description.
				ScoringLocationGroup = detectorSettingsDescription.DetectorStringSettings[Schema.ScoringLocationGroup];
			}
		}
		#endregion

		#region Abstract Methods

		/// <summary>
		/// Add input sources in overriden versions of this method.
		/// </summary>
		protected abstract void CreateInputSources();
		protected abstract void GetDetectorSpecificSettings(DetectorSettingsDescription detectorSettingsDescription);
		protected abstract void ApplyDetectorSpecificSettings(DetectorSettingsDescription detectorSettingsDescription);
		#endregion
	}
}
