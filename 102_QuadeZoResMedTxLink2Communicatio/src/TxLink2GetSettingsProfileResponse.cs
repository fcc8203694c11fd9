/*
 * Holds the reply to a get-settings-profile JSON-RPC call as read by Newtonsoft.Json, and turns
 * its active therapy profile into marker properties and a tolerant equality check. The result
 * nests the active-profile names, the feature settings and a dictionary of therapy profiles keyed
 * by name. The active profile is found by looking up ActiveProfiles.TherapyProfile in that
 * dictionary. ToMarkerProperties picks the pressure fields that matter for the profile's therapy
 * mode. Equals compares only the active profile and the mask type, with pressures matched within
 * 0.02.
 */
using Lorvitor.ComponentModel;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Globalization;

namespace QuadeZo.ResMedTxLink2Communication {
    public class TxLink2GetSettingsProfileResponse
    {
        [JsonProperty("jsonrpc")]
        public string JsonRPC { get; set; }

        [JsonProperty("id")]
        public int ID { get; set; }

        [JsonProperty("result")]
        public TxLink2SettingsProfileResult Result { get; set; }
		
		public class TxLink2SettingsProfileResult
		{
            /// <summary>
            /// These nested properties carry no JsonProperty attribute, so Newtonsoft binds them by
            /// its default name matching, which ignores case.
            /// </summary>
            public SettingProfiles SettingProfiles { get; set; }
		}

		public class SettingProfiles
		{
            public ActiveProfiles ActiveProfiles { get; set; }
            public FeatureProfiles FeatureProfiles { get; set; }
            public TherapyProfiles TherapyProfiles { get; set; }
            
            /// <summary>
            /// Returns the profile whose dictionary key equals the active profile name. Returns
            /// null when either section is missing or no profile has that name. Equals and
            /// GetHashCode both go through this lookup.
            /// </summary>
            private TherapyProfile GetActiveTherapyProfile()
            {
                if (ActiveProfiles != null && TherapyProfiles != null &&
                                              TherapyProfiles.ContainsKey(ActiveProfiles.TherapyProfile))
                {
                    return TherapyProfiles[ActiveProfiles.TherapyProfile];
                }

                return null;
            }

            /// <summary>
            /// Builds key/value markers from the active profile: first a mode-specific set of
            /// pressures, then TherapyMode and MaskType. When no active profile can be resolved,
            /// the returned set is empty.
            /// </summary>
            public MarkerProperties ToMarkerProperties()
            {
                MarkerProperties properties = new MarkerProperties();

                if (ActiveProfiles != null && TherapyProfiles != null &&
                                              TherapyProfiles.ContainsKey(ActiveProfiles.TherapyProfile))
                {
                    var profile = TherapyProfiles[ActiveProfiles.TherapyProfile];
                    // Each mode lists the pressures that define it. For example, an AutoSet
                    // profile with TargetExpiratoryPressure 8 and TargetInspiratoryPressure 12.5
                    // yields those two keys. A mode not listed here adds no pressure keys but
                    // still gets the mode and mask entries below.
                    switch (profile.TherapyMode)
                    {
                        case "MinPress":
                        case "CPAP":
                        case "Timed":
                            addItem(profile.SetPressure, properties, "SetPressure");
                            break;
                        case "AutoSet":
                        case "AutoSetH":
                        case "AutoSetC":
                            addItem(profile.TargetExpiratoryPressure, properties, "TargetExpiratoryPressure");
                            addItem(profile.TargetInspiratoryPressure, properties, "TargetInspiratoryPressure");
                            break;
                        case "ASVAuto":
                            addItem(profile.MinExpiratoryPressure, properties, "MinExpiratoryPressure");
                            addItem(profile.MaxInspiratoryPressure, properties, "MaxInspiratoryPressure");
                            break;
                        case "ASV":
                            addItem(profile.MaxPressureSupport, properties, "MaxPressureSupport");
                            addItem(profile.MinPressureSupport, properties, "MinPressureSupport");
                            addItem(profile.TargetExpiratoryPressure, properties, "TargetExpiratoryPressure");
                            break;
                        case "ASVAVAuto":
                            addItem(profile.MaxExpiratoryPressure, properties, "MaxExpiratoryPressure");
                            addItem(profile.MinExpiratoryPressure, properties, "MinExpiratoryPressure");
                            addItem(profile.MaxPressureSupport, properties, "MaxPressureSupport");
                            addItem(profile.MinPressureSupport, properties, "MinPressureSupport");
                            break;
                        case "AVAPS":
                            addItem(profile.MinPressure, properties, "MinPressure");
                            addItem(profile.MaxPressure, properties, "MaxPressure");
                            break;
                    }

                    properties.Add("TherapyMode", profile.TherapyMode);
                    properties.Add("MaskType", FeatureProfiles.CircuitFeature.MaskType);
                }
                
                return properties;
           }

            /// <summary>
            /// Adds a value only when it is set, so a null pressure leaves its key out instead of
            /// adding an empty value. InvariantCulture fixes the decimal point, so 12.5 is written
            /// as "12.5" on any machine locale.
            /// </summary>
            private void addItem(double? source, MarkerProperties properties, string key)
            {
                if (source.HasValue)
                {
                    properties.Add(key, source.Value.ToString(CultureInfo.InvariantCulture));
                }
            }

            /// <summary>
            /// Compares the active therapy profile and mask type only; inactive profiles are
            /// ignored. Returns false when the active profile or the mask sections cannot be resolved.
            /// </summary>
            public override bool Equals(object obj)
            {
                var item = obj as SettingProfiles;
                if (item == null)
                    return false;

                // Only this side's active profile is checked for null here. If the other side has
                // no active profile, the TherapyProfile.Equals call below gets null and returns
                // false.
                var profile = GetActiveTherapyProfile();
                if (profile == null || FeatureProfiles == null || FeatureProfiles.CircuitFeature == null ||
                    item.FeatureProfiles == null || item.FeatureProfiles.CircuitFeature == null)
                    return false;

                return profile.Equals(item.GetActiveTherapyProfile()) &&
                       FeatureProfiles.CircuitFeature.MaskType == item.FeatureProfiles.CircuitFeature.MaskType;
            }

            public override int GetHashCode()
            {
                return GetActiveTherapyProfile().GetHashCode() ^
                       FeatureProfiles.CircuitFeature.MaskType.GetHashCode();
            }
        }
        
        public class ActiveProfiles
        {
            public string TherapyProfile { get; set; }
        }

        public class FeatureProfiles
        {
            public CircuitFeature CircuitFeature { get; set; }
        }

        public class CircuitFeature
        {
            public string MaskType { get; set; }
        }

        /// <summary>
        /// Maps each profile name in the JSON object to that profile's settings; the active profile
        /// is picked out by key.
        /// </summary>
        public class TherapyProfiles : Dictionary<string, TherapyProfile>
        {
        }

        /// <summary>
        /// StartPressure is a plain double, so a missing JSON value reads as 0. The other pressures
        /// are nullable and stay null when absent, which is what lets addItem skip them.
        /// </summary>
        public class TherapyProfile
        {
            public string TherapyMode { get; set; }
            public double StartPressure { get; set; }
            public double? SetPressure { get; set; }
            public double? TargetExpiratoryPressure { get; set; }
            public double? TargetInspiratoryPressure { get; set; }
            public double? MinPressureSupport { get; set; }
            public double? MaxPressureSupport { get; set; }
            public double? MaxExpiratoryPressure { get; set; }
            public double? MinExpiratoryPressure { get; set; }
            public double? MinPressure { get; set; }
            public double? MaxPressure { get; set; }
            public double? MaxInspiratoryPressure { get; set; }

            public override string ToString()
            {
                return string.Format("[TherapyMode]{0} [StartPressure]{1} [SetPressure]{2} [MinPressureSupport]{3} " +
                                     "[MaxPressureSupport]{4}",
                    TherapyMode, StartPressure, SetPressure, MinPressureSupport, MaxPressureSupport);
            }

            public override int GetHashCode()
            {
                return base.GetHashCode();
            }

            /// <summary>
            /// Two profiles match when their modes are equal as strings and every pressure matches.
            /// StartPressure is included, so profiles that differ only in start pressure compare
            /// unequal.
            /// </summary>
            public override bool Equals(object obj)
            {
                var item = obj as TherapyProfile;
                if (item == null)
                    return false;

                return TherapyMode == item.TherapyMode &&
                       isEqual(StartPressure, item.StartPressure) &&
                       isEqual(SetPressure, item.SetPressure) &&
                       isEqual(MinPressureSupport, item.MinPressureSupport) &&
                       isEqual(MaxPressureSupport, item.MaxPressureSupport) &&
                       isEqual(TargetExpiratoryPressure, item.TargetExpiratoryPressure) &&
                       isEqual(TargetInspiratoryPressure, item.TargetInspiratoryPressure) &&
                       isEqual(MaxExpiratoryPressure, item.MaxExpiratoryPressure) &&
                       isEqual(MinExpiratoryPressure, item.MinExpiratoryPressure) &&
                       isEqual(MaxInspiratoryPressure, item.MaxInspiratoryPressure) &&
                       isEqual(MinPressure, item.MinPressure) &&
                       isEqual(MaxPressure, item.MaxPressure);
            }

            /// <summary>
            /// Pressures count as equal when they differ by less than 0.02: 10.0 and 10.01 match,
            /// but 10.0 and 10.05 do not.
            /// </summary>
            private bool isEqual(double x, double y)
            {
                return System.Math.Abs(x - y) < 0.02;
            }

            /// <summary>
            /// Two nulls match, a null against a value never matches, and two values are compared
            /// with the 0.02 tolerance.
            /// </summary>
            private bool isEqual(double? x, double? y)
            {
                if (!x.HasValue && !y.HasValue)
                    return true;

                if (!x.HasValue || !y.HasValue)
                    return false;

                return isEqual(x.Value, y.Value);
            }
        }
	}
}
