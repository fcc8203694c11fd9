/*
 * Builds the channel layout for one recording device from a lazily built, cached catalog of
 * channel templates looked up by name, plus name lists that pick subsets of it.
 * InitializeNewTemplate takes the base, bipolar and EXG name lists, drops any same-named channels
 * already in the recording template, looks each name up in the catalog and adds a copy, then sets
 * classifier properties and a default reference. Separate factory methods build channel templates
 * either from fixed arguments, as the catalog does, or from an ISensor. GetUniPolarSensors returns
 * a fixed list of sensor objects built from label arrays.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BraneRix.ComponentModel;
using BraneRix.CommonStrings;

namespace BraneRix.DataEngine.DeviceSupport
{
    public static class LorvitorPSGDeviceUtilities
    {

        /// <summary>
        /// Each get builds a new array of 16 names, so callers may change the result without
        /// affecting later reads. Every name here must exist in the AvailableChannels catalog, or
        /// InitializeNewTemplate throws.
        /// </summary>
        public static String[] BaseChannels
        {
            get
            {
                return new String[]
            {
                "rawAudio",
                "rawVolume",
                "rawAXz",
                "rawAXy",
                "rawAXx",
                "rawBleVolt",
                "rawAnVolt",
                "LightHEX",
                "Pre",
                "PosDeteciton",
                "xlSet",
                "AmbLightCnt",
                "gySttCnt",
                "gyCnt",
                "cmosCnt",
                "AXCnt",
            };
            }
        }

        public static String[] BipolarChannels
        {
            // Yields Exg1Diff to Exg4Diff, four names, because the end bound is inclusive.
            get { return formatChannelFields(1, 4, "Exg{0}Diff"); }
        }

        public static String[] EXGChannels
        {
            // Yields Exg1Off through Exg13Off, thirteen names, one for each unipolar catalog
            // entry.
            get { return formatChannelFields(1, 13, "Exg{0}Off"); }
        }

        public static String[] ConnectorChannels
        {
            // Same pattern starting at 4, giving Exg4Off to Exg13Off, ten names.
            get { return formatChannelFields(4, 13, "Exg{0}Off"); }
        }

        /// <summary>
        /// Puts each integer from startPos to endPos inclusive into the format's {0} slot. For
        /// example, (1, 4, "Exg{0}Diff") gives Exg1Diff, Exg2Diff, Exg3Diff and Exg4Diff. If
        /// startPos is greater than endPos, the loop never runs and an empty array is returned.
        /// </summary>
        static String[] formatChannelFields(int startPos, int endPos, string format)
        {
            List<String> channels = new List<String>();
            for (int i = startPos; i <= endPos; i++)
                channels.Add(String.Format(format, i));

            return channels.ToArray();
        }

        /// <summary>
        /// Resets a recording template to this device's default channel set. Because matching names
        /// are removed first, a template that already holds some of these channels gets them
        /// replaced rather than duplicated. Channels with other names are left in place.
        /// </summary>
        public static void InitializeNewTemplate(RecordingTemplate template, bool includeAudio)
        {
            List<String> baseChannelNames = new List<String>();

            // This order sets the order in which channels are appended: base channels, then
            // bipolar, then EXG.
            baseChannelNames.AddRange(BaseChannels);
            baseChannelNames.AddRange(BipolarChannels);
            baseChannelNames.AddRange(EXGChannels);

            foreach (String name in baseChannelNames)
                template.Channels.RemoveByName(name);

            // The query is deferred and runs once, during the foreach below. FindChannelByName
            // throws if a name is missing from the catalog, so any name added to the lists above
            // needs a matching catalog entry.
            IEnumerable<ChannelTemplate> newChannels = from name in baseChannelNames
                                                       select CopyChannel(LorvitorPSGDeviceUtilities.FindChannelByName(name));

            foreach (ChannelTemplate ct in newChannels.Where(c => NotNullChannel(c)))
                template.Channels.Add(ct);

            // Overwrites any classifier settings the template already had.
            template.Properties["Classifier"] = "USTFCCSR1";
            template.Properties["ClassifierOptions"] = "UseAASMWindows";

            // Audio is removed after the full set has been added. So when includeAudio is false,
            // rawAudio is never kept, even if the template held it before the call.
            if (includeAudio == false)
                template.Channels.RemoveByName("rawAudio");

            template.References.Add(ReferenceTemplate.DefaultExGReference);
        }

        /// <summary>
        /// Uses Single, so it throws InvalidOperationException when no catalog entry has this name
        /// and also when more than one does; it never returns null. Names are compared with
        /// ordinal, case-sensitive string equality.
        /// </summary>
        public static ChannelTemplate FindChannelByName(String name)
        {
            return (from c in AvailableChannels() where c.Name == name select c).Single();
        }

        /// <summary>
        /// Catalog cache, filled on the first AvailableChannels call and kept for the rest of the
        /// process. Every caller shares these entries, which is why InitializeNewTemplate copies
        /// them before use.
        /// </summary>
        static List<ChannelTemplate> _availableChannels;
        /// <summary>
        /// Returns a new array on each call, so callers cannot change which entries the cache
        /// holds. The ChannelTemplate objects inside the array are still the cached ones.
        /// </summary>
        public static ChannelTemplate[] AvailableChannels()
        {
            if (_availableChannels == null)
            {
                _availableChannels = new List<ChannelTemplate>();

                // Thirteen unipolar entries, Exg1Off to Exg13Off, each at 200 Hz, using channel
                // numbers 1 to 13.
                _availableChannels.Add(CreateUniPolarTemplate(String.Format("Exg{0}Off", 1), SignalType.Parse("PhysioSignal", "ECG2"), 1, 200));
                _availableChannels.Add(CreateUniPolarTemplate(String.Format("Exg{0}Off", 2), SignalType.Parse("PhysioSignal", "Leg1"), 2, 200));
                _availableChannels.Add(CreateUniPolarTemplate(String.Format("Exg{0}Off", 3), SignalType.Parse("PhysioSignal", "Leg2"), 3, 200));
                _availableChannels.Add(CreateUniPolarTemplate(String.Format("Exg{0}Off", 4), SignalType.Parse(SensorGroups.EEG, "EXG1"), 4, 200));
                _availableChannels.Add(CreateUniPolarTemplate(String.Format("Exg{0}Off", 5), SignalType.Parse(SensorGroups.EEG, "EXG2"), 5, 200));
                _availableChannels.Add(CreateUniPolarTemplate(String.Format("Exg{0}Off", 6), SignalType.Parse(SensorGroups.EEG, "EXG17"), 7, 200));
                _availableChannels.Add(CreateUniPolarTemplate(String.Format("Exg{0}Off", 7), SignalType.Parse(SensorGroups.EEG, "EXG18"), 6, 200));
                _availableChannels.Add(CreateUniPolarTemplate(String.Format("Exg{0}Off", 8), SignalType.Parse(SensorGroups.EEG, "EXG3"), 8, 200));
                _availableChannels.Add(CreateUniPolarTemplate(String.Format("Exg{0}Off", 9), SignalType.Parse(SensorGroups.EEG, "EXG4"), 9, 200));
                _availableChannels.Add(CreateUniPolarTemplate(String.Format("Exg{0}Off", 10), SignalType.Parse(SensorGroups.EEG, "EXG6"), 10, 200));
                _availableChannels.Add(CreateUniPolarTemplate(String.Format("Exg{0}Off", 11), SignalType.Parse(SensorGroups.EEG, "EXG7"), 11, 200));
                _availableChannels.Add(CreateUniPolarTemplate(String.Format("Exg{0}Off", 12), SignalType.Parse(SensorGroups.OneLineEOG, "2OLEOG"), 12, 200));
                _availableChannels.Add(CreateUniPolarTemplate(String.Format("Exg{0}Off", 13), SignalType.Parse(SensorGroups.OneLineEOG, "2OREOG"), 13, 200));

                // Bip - External (Temp, ECG, LimbMov)
                _availableChannels.Add(CreateBipolarTemplate(String.Format("Exg{0}Diff", 1), SignalTypes.Thermocouple, Strings.SignalLabel_Thermocouple, 14, false, true));
                _availableChannels.Add(CreateBipolarTemplate(String.Format("Exg{0}Diff", 2), SignalTypes.EKG, Strings.SignalLabel_ECG, 15, true, false));
                _availableChannels.Add(CreateBipolarTemplate(String.Format("Exg{0}Diff", 3), SignalTypes.LimbMovementLeft, Strings.SignalLabel_LegLeft, 16, true, false));
                _availableChannels.Add(CreateBipolarTemplate(String.Format("Exg{0}Diff", 4), SignalTypes.LimbMovementRight, Strings.SignalLabel_LegRight, 17, true, false));

                //// Bip - Internal (Resp)
                _availableChannels.Add(CreateBipolarTemplate(String.Format("Exg{0}Diff", 5), SignalType.Parse("RespiratorySignal.Airflow-Nasal"), "Nasal Thermal", 18, false, false));
                _availableChannels.Add(CreateBipolarTemplate(String.Format("Exg{0}Diff", 6), SignalType.Parse("RespiratorySignal.CPAP-FlowRate"), "CPAP Flow", 19, false, false));
                _availableChannels.Add(CreateBipolarTemplate(String.Format("Exg{0}Diff", 7), SignalType.Parse("RespiratorySignal.EPAP-PressureLevel"), "EPAP Pressure", 20, false, false));
                _availableChannels.Add(CreateBipolarTemplate(String.Format("Exg{0}Diff", 8), SignalType.Parse("RespiratorySignal.IPAP-PressureLevel"), "IPAP Pressure", 21, false, false));

                // The remaining 16 entries use the generic CreateTemplate, each with its own
                // sampling rate and scale, and they carry the names listed in BaseChannels. Their
                // channel numbers run from 22 to 32 and then from 40 to 44.
                _availableChannels.Add(CreateTemplate("rawAXz", SignalTypes.AbdomenBeltAC, Strings.Abdomen, String.Empty, 22, 20, 1.5259254737998597e-08));
                _availableChannels.Add(CreateTemplate("PosDeteciton", SignalTypes.ThoraxBeltAC, Strings.Thorax, String.Empty, 23, 20, 1.5259254737998597e-08));
                _availableChannels.Add(CreateTemplate("rawAXy", SignalTypes.AbdomenBeltDC, Strings.SignalLabel_InductanceAbdomen, String.Empty, 24, 1, 100));
                _availableChannels.Add(CreateTemplate("xlSet", SignalTypes.ThoraxBeltDC, Strings.SignalLabel_InductanceThorax, String.Empty, 25, 1, 100));
                _availableChannels.Add(CreateTemplate("rawVolume", SignalTypes.AudioVolume, Strings.AudioVolume, String.Empty, 26, 20, 8.60445e-07));
                _availableChannels.Add(CreateTemplate("rawAXx", SignalTypes.Gravity_X, Strings.XAxis, Strings.Unit_Percentage, 27, 10, 0.000976563));
                _availableChannels.Add(CreateTemplate("rawBleVolt", SignalTypes.Gravity_Y, Strings.YAxis, Strings.Unit_Percentage, 28, 10, 0.000976563));
                _availableChannels.Add(CreateTemplate("rawAnVolt", SignalTypes.Gravity_Z, Strings.ZAxis, Strings.Unit_Percentage, 29, 10, 0.000976563));
                _availableChannels.Add(CreateTemplate("LightHEX", SignalTypes.CannulaPressure, Strings.Label_NasalPressure, Strings.Unit_cmH2O, 30, 200, 0.0003051850947599719));
                _availableChannels.Add(CreateTemplate("Pre", SignalTypes.MaskPressure, Strings.Label_MaskPressure, Strings.Unit_cmH2O, 31, 200, 0.0030518509475997192));
                // rawAudio is sampled at 8000 Hz with scale 1. InitializeNewTemplate takes it back
                // out of the template when audio is not wanted.
                _availableChannels.Add(CreateTemplate("rawAudio", SignalTypes.Audio, Strings.Audio, String.Empty, 32, 8000, 1));
                _availableChannels.Add(CreateTemplate("AmbLightCnt", SignalTypes.Light, Strings.Light, Strings.LightStrengthUnit, 40, 1, 1));
                _availableChannels.Add(CreateTemplate("gySttCnt", SignalTypes.VoltageBluetooth, Strings.Label_Bluetooth, String.Empty, 41, 1, 1));
                _availableChannels.Add(CreateTemplate("gyCnt", SignalTypes.VoltageAnalog, Strings.Label_Analog, String.Empty, 42, 1, 1));
                _availableChannels.Add(CreateTemplate("cmosCnt", SignalTypes.VoltageCore, Strings.CoreHourMeter, String.Empty, 43, 1, 1));
                _availableChannels.Add(CreateTemplate("AXCnt", SignalTypes.VoltageBattery, Strings.BatteryHourMeter, String.Empty, 44, 1, 1));
            }

            return _availableChannels.ToArray();
        }

        /// <summary>
        /// Generic factory for the catalog's non-EXG entries. It marks every result as bipolar and
        /// AC (IsDC false), stores samples as doubles with zero offset, and takes label, unit, rate
        /// and scale from the caller. ImpedanceCheck and IsRespiratory are not set here, so they
        /// keep ChannelTemplate's own defaults.
        /// </summary>
        static ChannelTemplate CreateTemplate(String name, SignalType type, string label, string unit, int channelNumber, double samplingRate, double scale)
        {
            ChannelTemplate ct = new ChannelTemplate();
            ct.Name = name;
            ct.ChannelNumber = channelNumber;
            ct.Format = DataFormat.Double;
            ct.Scale = scale;
            ct.Offset = 0;
            ct.Label = label;
            ct.Type = type;
            ct.IsBipolar = true;
            ct.IsDC = false;
            ct.SamplingRate = samplingRate;
            ct.Unit = unit;

            return ct;
        }

        /// <summary>
        /// Bipolar channel with a fixed 2.5e-07 scale, a 200 Hz rate and an empty unit. Only the
        /// name, type, label, number and the two flags vary between calls.
        /// </summary>
        public static ChannelTemplate CreateBipolarTemplate(String name, SignalType type, string label, int channelNumber, bool impedanceCheck, bool isRespiratory)
        {
            ChannelTemplate ct = new ChannelTemplate();
            ct.Name = name;
            ct.ChannelNumber = channelNumber;
            ct.Format = DataFormat.Double;
            ct.Scale = 2.5e-07;
            ct.Offset = 0;
            ct.Label = label;
            ct.Type = type;
            ct.IsBipolar = true;
            ct.IsDC = false;
            ct.IsRespiratory = isRespiratory;
            ct.SamplingRate = 200;
            ct.Unit = String.Empty;
            ct.ImpedanceCheck = impedanceCheck;
            return ct;
        }


        /// <summary>
        /// Unipolar channel with a fixed 1e-07 scale and impedance checking switched on; the caller
        /// chooses the sampling rate.
        /// </summary>
        public static ChannelTemplate CreateUniPolarTemplate(String name, SignalType type, int channelNumber, double samplingRate)
        {
            ChannelTemplate ct = new ChannelTemplate();
            ct.Name = name;
            ct.ChannelNumber = channelNumber;
            ct.Format = DataFormat.Double;
            ct.Scale = 1e-07;
            ct.Offset = 0;
            ct.Type = type;
            // The label comes from the parsed type: its SubType when that is non-empty, otherwise
            // its MainType. Type must be assigned before this line because this line reads it.
            ct.Label = String.IsNullOrEmpty(ct.Type.SubType) ? ct.Type.MainType : ct.Type.SubType;
            ct.IsBipolar = false;
            ct.IsDC = false;
            ct.SamplingRate = samplingRate;
            ct.Unit = String.Empty;
            ct.ImpedanceCheck = true;
            return ct;
        }

        /// <summary>
        /// Sensor-driven overload that copies all descriptive fields from the sensor, including
        /// IsBipolar. It keeps the 2.5e-07 scale whatever the sensor's IsBipolar value is, unlike
        /// CreateTemplate(String, ISensor, int), which picks the scale from IsBipolar.
        /// </summary>
        public static BraneRix.ComponentModel.ChannelTemplate CreateBipolarTemplate(String name, ISensor sensor, int channelNumber)
        {
            ChannelTemplate ct = new ChannelTemplate();
            ct.Name = name;
            ct.ChannelNumber = channelNumber;
            ct.Format = DataFormat.Double;
            ct.Scale = 2.5e-07;
            ct.Offset = 0;
            ct.Label = GetLabel(sensor);
            ct.Type = SignalType.Parse(sensor.MainType, sensor.SubType);
            ct.IsBipolar = sensor.IsBipolar;
            ct.IsDC = sensor.IsDC;
            ct.SamplingRate = sensor.DefaultSamplingRate;
            ct.Unit = sensor.Unit;
            ct.Function = sensor.Function;
            ct.IsRespiratory = sensor.IsRespiratory;
            ct.ImpedanceCheck = sensor.ImpedanceCheck;
            ct.ExternalPowerType = sensor.ExternalPowerType;
            ct.ExternalPowerValue = sensor.ExternalPowerValue;
            return ct;
        }

        public static BraneRix.ComponentModel.ChannelTemplate CreateTemplate(String name, BraneRix.ComponentModel.ISensor sensor, int channelNumber)
        {
            ChannelTemplate ct = new ChannelTemplate();
            ct.Name = name;
            ct.ChannelNumber = channelNumber;
            ct.Format = DataFormat.Double;
            // The scale follows the sensor: 2.5e-07 when it is bipolar, 1e-07 otherwise, the same
            // constants the fixed factories use.
            ct.Scale = sensor.IsBipolar == true ? 2.5e-07 : 1e-07;
            ct.Offset = 0;
            ct.Label = GetLabel(sensor);
            ct.Type = SignalType.Parse(sensor.MainType, sensor.SubType);
            ct.IsBipolar = sensor.IsBipolar;
            ct.IsDC = sensor.IsDC;
            ct.SamplingRate = sensor.DefaultSamplingRate;
            ct.Unit = sensor.Unit;
            ct.Function = sensor.Function;
            ct.IsRespiratory = sensor.IsRespiratory;
            ct.ImpedanceCheck = sensor.ImpedanceCheck;
            ct.ExternalPowerType = sensor.ExternalPowerType;
            ct.ExternalPowerValue = sensor.ExternalPowerValue;
            return ct;
        }

        /// <summary>
        /// Falls back in order through the sensor's Label, then SubType, then MainType, skipping
        /// any that is null or empty. For example, an empty Label with SubType "EXG3" gives "EXG3".
        /// If SubType is also empty, MainType is returned, even if it too is empty.
        /// </summary>
        static string GetLabel(ISensor sensor)
        {
            string label = sensor.Label;

            if (String.IsNullOrEmpty(sensor.Label) == true)
            {
                if (String.IsNullOrEmpty(sensor.SubType) == false)
                    label = sensor.SubType;
                else
                    label = sensor.MainType;
            }

            return label;
        }

        /// <summary>
        /// Returns 24 sensors in a fixed order: the 19 EEG labels EXG1 to EXG19, then the 2
        /// one-line EOG labels, then the 3 two-line EOG labels, each paired with its group name. A
        /// new list is built on every call.
        /// </summary>
        public static IEnumerable<ISensor> GetUniPolarSensors()
        {
            String[] eegChannelNames = new String[19] {
                "EXG1", "EXG2", "EXG3", "EXG4", "EXG5", 
                "EXG6", "EXG7", "EXG8", "EXG9", "EXG10",
                "EXG11", "EXG12", "EXG13", "EXG14", "EXG15",
                "EXG16", "EXG17", "EXG18", "EXG19"
            };
            String[] onelineLabels = new String[2] { "2OLEOG", "2OREOG" };
            String[] twolineLabels = new String[3] { "Leg2", "Leg1", "ECG2" };

            List<ISensor> sensors = new List<ISensor>();
            sensors.AddRange(findSensors(SensorGroups.EEG, eegChannelNames));
            sensors.AddRange(findSensors(SensorGroups.OneLineEOG, onelineLabels));
            sensors.AddRange(findSensors(SensorGroups.TwoLineEOG, twolineLabels));
            return sensors;
        }
        /// <summary>
        /// Builds one Sensor per label, in label order. The query is forced into a presized list so
        /// the caller gets concrete objects, not a deferred query that would construct new Sensor
        /// instances on every enumeration.
        /// </summary>
        static IEnumerable<ISensor> findSensors(String labelGroup, String[] sensorLabels)
        {
            IEnumerable<ISensor> query = (from label in sensorLabels select new Sensor(label, labelGroup));

            List<ISensor> s = new List<ISensor>(sensorLabels.Length);
            s.AddRange(query);

            return s;
        }

        static bool NotNullChannel(ChannelTemplate channel)
        {
            return channel != null;
        }

        /// <summary>
        /// Null passes through as null. Otherwise the channel is written to XML and parsed back, so
        /// the template gets its own object rather than the cached catalog entry.
        /// </summary>
        static ChannelTemplate CopyChannel(ChannelTemplate source)
        {
            return source == null ? null : ChannelTemplate.FromXML(source.ToXML());
        }
    }
}
