/*
 * Keeps the set of enabled parameter-panel identifiers and stores it as one semicolon-joined
 * string setting. Initialize fills the set from that setting, or from a built-in default list when
 * the stored value is empty, and should run before the other members are used. Add and Remove act
 * only when the set actually changes; each change rewrites the whole setting and then raises
 * ParameterChanged with the identifier and its new state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;

namespace BraneRix.UI.Core
{
    public class ParameterPanelManager : IParameterPanelManager
    {
        private const char Separator = ';';
        /// <summary>
        /// A HashSet drops duplicate identifiers from the stored string, and its Add and Remove
        /// results tell callers whether anything changed.
        /// </summary>
        private readonly HashSet<string> _enabledParameters;
        private readonly SettingsProperties _settings;

        public ParameterPanelManager(SettingsProperties settingsProperties)
        {
            _settings = settingsProperties;
            _enabledParameters = new HashSet<string>();
        }

        public event EventHandler<ParameterPanelVisibilityChangedArgs> ParameterChanged;

        public void Initialize()
        {
            var parameterPanelSettings = _settings.GetStringValue(
                "ParameterPanelSettings", string.Empty);

            // Because an empty value falls back to the defaults, removing every parameter saves an
            // empty string, and the next Initialize brings all defaults back.
            if (string.IsNullOrEmpty(parameterPanelSettings))
            {
                _enabledParameters.UnionWith(GetDefaults());
                return;
            }

            // Split keeps empty entries, so a stored "A;;B" adds "A", an empty string and "B".
            _enabledParameters.UnionWith(parameterPanelSettings.Split(Separator));
        }

        public IEnumerable<string> GetEnabled()
        {
            // The live set is returned rather than a copy, so later Add or Remove calls show
            // through to the caller.
            return _enabledParameters;
        }

        public bool IsEnabled(string identifier)
        {
            return _enabledParameters.Contains(identifier);
        }

        public void Add(string identifier)
        {
            // Add returns false for an identifier already present, so re-adding it skips both the
            // save and the event.
            if (_enabledParameters.Add(identifier))
            {
                SaveSettings();

                OnParameterChanged(identifier, true);
            }
        }

        public void Remove(string identifier)
        {
            if (_enabledParameters.Remove(identifier))
            {
                SaveSettings();

                OnParameterChanged(identifier, false);
            }
        }

        private void OnParameterChanged(string identifier, bool isEnabled)
        {
            ParameterChanged?.Invoke(this, new ParameterPanelVisibilityChangedArgs(identifier, isEnabled));
        }

        private void SaveSettings()
        {
            // For the set {"A", "B"} this writes "A;B".
            var parameterPanelSettings = string.Join(Separator.ToString(), _enabledParameters);
            _settings.SetValue("ParameterPanelSettings", parameterPanelSettings);
        }

        private static IEnumerable<string> GetDefaults()
        {
            return new List<string>
                   {
                           "AHIParameter",
                           "AIParameter",
                           "ArousalIndexParameter",
                           "AverageCO2Parameter",
                           "AverageDbParameter",
                           "AverageDesatParameter",
                           "AveragePulseParameter",
                           "FlowLimitationParameter",
                           "HIParameter",
                           "HypoxicBurden",
                           "MaxCO2Parameter",
                           "MaxPulseParameter",
                           "MinDesatParameter",
                           "MinPulseParameter",
                           "ODIParameter",
                           "PLMSParameter",
                           "REMLatencyParameter",
                           "SleepLatencyParameter",
                           "SnorePercentageParameter",
                           "SignalIndicators"
                   };
        }
    }
}
