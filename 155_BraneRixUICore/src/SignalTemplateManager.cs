using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;

namespace BraneRix.UI.Core
{
    /// <summary>
    /// The signal templates (axis range, magnitude, label, unit per signal type) that signals take when
    /// shown. They are kept as settings of the category "SignalTemplate", one name per signal type, with
    /// the keys the settings page writes: Type, Label, Unit, AxisLow,
    /// AxisHigh, AxisMin, AxisMax, AutoMagnitude, Magnitude, AutoDecimals, DecimalsPlaces; shared
    /// (global) values under the user's (local) ones. Application hands over the databases (SetDatabases).
    /// </summary>
    public class SignalTemplateManager : ISignalTemplateManager
    {
        private const string Category = "SignalTemplate";
        private static IData _localData;
        private static IData _globalData;
        private readonly Dictionary<string, SignalTemplate> _templates = new Dictionary<string, SignalTemplate>(StringComparer.OrdinalIgnoreCase);

        public static void SetDatabases(IData localData, IData globalData)
        {
            _localData = localData;
            _globalData = globalData;
        }

        public void Add(string signalType, SignalTemplate item)
        {
            _templates[signalType] = item;
        }

        /// <summary>The template of the full type (e.g. "EEG-C3-M2"), else that of its main type ("EEG"); null if none.</summary>
        public SignalTemplate GetTemplate(SignalType signalType)
        {
            if (signalType == null) return null;
            return _templates.TryGetValue(signalType.FullType ?? string.Empty, out var template) ||
                   _templates.TryGetValue(signalType.MainType ?? string.Empty, out template)
                       ? template
                       : null;
        }

        /// <summary>Reads the templates anew from the databases, dropping those added before.</summary>
        public void Load()
        {
            _templates.Clear();
            var userName = Lorvitor.ComponentModel.Constants.Settings.UserName;
            var properties = SettingsPropertiesManager.LoadFromExternal(_globalData, Category, userName);
            if (_localData != null)
            {
                properties.AddRange(SettingsPropertiesManager.LoadFromExternal(_localData, Category, userName).ToList());
            }

            foreach (var name in properties.GetNames())
            {
                properties.Name = name;
                var template = new SignalTemplate(properties.GetDoubleValue("AxisMin", double.NaN),
                                                  properties.GetDoubleValue("AxisMax", double.NaN),
                                                  properties.GetDoubleValue("AxisLow", double.NaN),
                                                  properties.GetDoubleValue("AxisHigh", double.NaN),
                                                  ReadMagnitude(properties),
                                                  properties.GetBoolValue("AutoMagnitude", true),
                                                  properties.GetBoolValue("AutoDecimals", true),
                                                  properties.GetIntValue("DecimalsPlaces", 2),
                                                  properties.GetStringValue("Label", name),
                                                  properties.GetStringValue("Unit", string.Empty));
                Add(properties.GetStringValue("Type", name), template);
            }
        }

        /// <summary>The dialog stores the magnitude as the enum (a number) and its default as the enum's name.</summary>
        private static Magnitude ReadMagnitude(SettingsProperties properties)
        {
            var value = properties.GetValue("Magnitude", null);
            if (value is string text)
                return Enum.TryParse(text, true, out Magnitude parsed) ? parsed : Magnitude.None;
            return value == null ? Magnitude.None : properties.GetEnumValue("Magnitude", Magnitude.None);
        }
    }
}
