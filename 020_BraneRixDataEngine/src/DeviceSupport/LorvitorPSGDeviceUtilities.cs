/*
 * Builds channel templates for a multi-channel recording device and applies them to recording
 * templates. There are two lazily built, cached catalogues of ChannelTemplate objects: a default
 * one from AvailableChannels and a SAS one from SASChannels. Each is put together from the
 * unipolar, bipolar and respiratory factory methods, plus the shared built-in and pressure channel
 * lists. InitializeNewTemplate and InitializeNewSASTemplate take name lists, remove those names
 * from a template, then add the matching catalogue entries and set fixed properties and a
 * reference. Other factories build templates from ISensor descriptions or for C1 channels,
 * DetermineTemplatePressureType infers the pressure setup from a template's channels, and
 * PinNeededEventArgs carries a PIN with a flag showing it was supplied.
 */
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ParameterLibrary;

namespace BraneRix.DataEngine.DeviceSupport
{
    /// <summary>
    /// All members are static; the only state is the two catalogue caches, which are filled on
    /// first call and reused afterwards.
    /// </summary>
    public static class LorvitorPSGDeviceUtilities
    {
        /// <summary>
        /// Provides the list of base/common channels for the device.
        /// </summary>
        public static string[] BaseChannels
        {
            get
            {
                // Each read allocates a new array, so a caller's changes never reach later reads.
                // Every one of these 16 names matches a channel added by AddBuiltInChannels,
                // AddNasalPressure or AddMaskPressure.
                return new string[]
                {
                    "Audio", "AudioVolume", "AbdomenAC", "AbdomenDC", "Acceleration_X", "Acceleration_Y", "Acceleration_Z", "PressureAC", "PressureDC", 
                    "ThoraxAC", "ThoraxDC", "Light", "BTVoltage", "AnalogVoltage", "CoreVoltage", "BatteryVoltage"
                };
            }
        }

        /// <summary>
        /// Provides the list of bipolar channels for the device.
        /// </summary>
        public static string[] BipolarChannels
        {
            get
            {
                // Both bounds are inclusive, so this yields BP2, BP3 and BP4; BP1 and BP5 to BP8
                // in the catalogue are not part of this list.
                return CreateChannelNames(2, 4, "BP{0}");
            }
        }

        /// <summary>
        /// Provides the list of EXG channels for the device.
        /// </summary>
        public static string[] EXGChannels
        {
            get
            {
                // Yields the thirteen names EXG1 through EXG13, matching the thirteen unipolar
                // entries of AvailableChannels.
                return CreateChannelNames(1, 13, "EXG{0}");
            }
        }

        /// <summary>
        /// Provides the list of connector channels for the device.
        /// </summary>
        public static string[] ConnectorChannels
        {
            get
            {
                // Yields the ten names EXG4 through EXG13, a subset of EXGChannels.
                return CreateChannelNames(4, 13, "EXG{0}");
            }
        }

        /// <summary>
        /// Formats each integer from 'from' to 'to', both included, into the pattern; for example
        /// (2, 4, "BP{0}") gives BP2, BP3 and BP4. If from is greater than to, the loop never runs
        /// and an empty array comes back.
        /// </summary>
        private static string[] CreateChannelNames(int from, int to, string channelName)
        {
            List<string> names = new List<string>();
            for (int index = from; index <= to; index++)
            {
                names.Add(string.Format(channelName, index));
            }
            return names.ToArray();
        }

        /// <summary>
        /// The mode is chosen by initialTemplate. With no initial template, or one without
        /// channels, the default catalogue is applied. Otherwise the initial template's channels,
        /// its two properties and its references replace those of the target.
        /// </summary>
        public static void InitializeNewTemplate(RecordingTemplate template, RecordingTemplate initialTemplate, bool includeAudio)
        {
            //initialize a new template with the properties of the initial (default) template
            //	remove channels
            //	add desired channels

            var lstChannels = new List<string>();
            // The list holds the base channels, then BP2 to BP4, then EXG1 to EXG13, and channels
            // are appended in this order.
            lstChannels.AddRange(BaseChannels);
            lstChannels.AddRange(BipolarChannels);
            lstChannels.AddRange(EXGChannels);

            if(initialTemplate == null || !initialTemplate.Channels.Any())
            {
                // Removing every listed name first stops a repeated initialization from leaving
                // two channels with the same name. Channels whose names are not in the list, such
                // as BP1 or AbdomenACFast, stay as they were.
                foreach (var oldChannelName in lstChannels)
                {
                    template.Channels.RemoveByName(oldChannelName);
                }

                // FindChannelByName uses Single, so a name missing from the catalogue would throw
                // InvalidOperationException rather than be skipped; every listed name exists
                // there. The target receives the result of Clone, not the cached catalogue object.
                foreach (var channel in lstChannels.Select(FindChannelByName).Where(channel => channel != null))
                {
                    template.Channels.Add(channel.Clone());
                }


                template.Properties["CommonReference"] = "Disable";
                template.Properties["UserInterface"] = "Standard";
                if (!includeAudio)
                {
                    // Audio is added along with the others and only removed afterwards when
                    // includeAudio is false.
                    template.Channels.RemoveByName("Audio");
                }
                // The reference is appended without clearing References first, so any existing
                // references remain beside it.
                template.References.Add(ReferenceTemplate.DefaultExGReference);

                
            }
            else
            {
                // Channels are cleared entirely here rather than removed by name, so the target
                // ends with exactly the initial template's channels, in their order.
                template.Channels.Clear();

                foreach (var channel in initialTemplate.Channels)
                {
                    // The initial template's channel objects are added as they are, without the
                    // Clone used in the default branch.
                    template.Channels.Add(channel);
                }

                // Only CommonReference and UserInterface are copied; other properties on the
                // target are left untouched.
                template.Properties["CommonReference"] = initialTemplate.Properties["CommonReference"];
                template.Properties["UserInterface"] = initialTemplate.Properties["UserInterface"];

                // References are cleared before copying, unlike the default branch, which only
                // appends.
                template.References.Clear();
                foreach (var reference in initialTemplate.References)
                {
                    template.References.Add(reference);
                }
            }
           
        }

        public static ChannelTemplate FindChannelByName(string name)
        {
            // Matching ignores case, so "exg1" finds EXG1. Single throws if no channel, or more
            // than one channel, has that name.
            return AvailableChannels().Single(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Cache of the default catalogue; it stays null until the first AvailableChannels call
        /// builds it.
        /// </summary>
        static List<ChannelTemplate> _templates;

        /// <summary>
        /// Returns channels for the device.
        /// </summary>
        /// <returns>Array of templates.</returns>
        public static ChannelTemplate[] AvailableChannels()
        {
            if (_templates != null)
            {
                // Later calls return a fresh array over the same cached ChannelTemplate objects.
                // Replacing array slots does not affect the cache, but changing a returned
                // template changes the cached one.
                return _templates.ToArray();
            }

            // Interpolated names such as $"EXG{1}" format a constant and yield "EXG1", matching
            // the names from CreateChannelNames. Unipolar channels take numbers 1 to 13 and
            // bipolar ones 14 to 21, all at sampling rate 200.0. BP1 passes isVoltageSignal false,
            // so it gets an empty unit and DC external power of 1.0.
            _templates = new List<ChannelTemplate>
            {
                CreateUniPolarTemplate($"EXG{1}", SignalTypes.EMG_F, 1, 200.0),
                CreateUniPolarTemplate($"EXG{2}", SignalTypes.EMG_2, 2, 200.0),
                CreateUniPolarTemplate($"EXG{3}", SignalTypes.EMG_1, 3, 200.0),
                CreateUniPolarTemplate($"EXG{4}", SignalTypes.EEG_M1, 4, 200.0),
                CreateUniPolarTemplate($"EXG{5}", SignalTypes.EEG_M2, 5, 200.0),
                CreateUniPolarTemplate($"EXG{6}", SignalTypes.EEG_O1, 7, 200.0),
                CreateUniPolarTemplate($"EXG{7}", SignalTypes.EEG_O2, 6, 200.0),
                CreateUniPolarTemplate($"EXG{8}", SignalTypes.EEG_C3, 8, 200.0),
                CreateUniPolarTemplate($"EXG{9}", SignalTypes.EEG_C4, 9, 200.0),
                CreateUniPolarTemplate($"EXG{10}", SignalTypes.EEG_F3, 10, 200.0),
                CreateUniPolarTemplate($"EXG{11}", SignalTypes.EEG_F4, 11, 200.0),
                CreateUniPolarTemplate($"EXG{12}", SignalTypes.EOG_E1, 12, 200.0),
                CreateUniPolarTemplate($"EXG{13}", SignalTypes.EOG_E2, 13, 200.0),
                CreateBipolarTemplate($"BP{1}", SignalTypes.Thermistor, Strings.SignalLabel_Thermistor, 14, false, true, false, SensorPowerSourceType.DC, 1.0),
                CreateBipolarTemplate($"BP{2}", SignalTypes.EKG, Strings.SignalLabel_ECG, 15, true, false, true, SensorPowerSourceType.None, 0.0),
                CreateBipolarTemplate($"BP{3}", SignalTypes.LimbMovementLeft, Strings.SignalLabel_LegLeft, 16, true, false, true, SensorPowerSourceType.None, 0.0),
                CreateBipolarTemplate($"BP{4}", SignalTypes.LimbMovementRight, Strings.SignalLabel_LegRight, 17, true, false, true, SensorPowerSourceType.None, 0.0),
                CreateBipolarTemplate($"BP{5}", SignalType.Parse("BP-5"), "BP 5", 18, false, false, true, SensorPowerSourceType.None, 0.0),
                CreateBipolarTemplate($"BP{6}", SignalType.Parse("BP-6"), "BP 6", 19, false, false, true, SensorPowerSourceType.None, 0.0),
                CreateBipolarTemplate($"BP{7}", SignalType.Parse("BP-7"), "BP 7", 20, false, false, true, SensorPowerSourceType.None, 0.0),
                CreateBipolarTemplate($"BP{8}", SignalType.Parse("BP-8"), "BP 8", 21, false, false, true, SensorPowerSourceType.None, 0.0)
            };

            // The built-in, nasal and mask channels come after the ExG and bipolar entries, giving
            // 39 templates: 13 unipolar, 8 bipolar, 16 built-in and 2 pressure channels.
            AddBuiltInChannels(_templates);
            AddNasalPressure(_templates);
            AddMaskPressure(_templates);

            return _templates.ToArray();
        }

       
        /// <summary>
        /// Appends the sixteen channels shared by both catalogues, numbered 22 to 29, 32 and 40 to
        /// 46; numbers 30 and 31 are left to the pressure channels.
        /// </summary>
        private static void AddBuiltInChannels(List<ChannelTemplate> templates)
        {
            templates.Add(CreateRespiratoryTemplate("AbdomenAC", SignalTypes.AbdomenBeltAC, Strings.Label_Abdomen, "V", 22, 20.00, 1.5259254737998597e-08));
            templates.Add(CreateRespiratoryTemplate("ThoraxAC", SignalTypes.ThoraxBeltAC, Strings.Label_Thorax, "V", 23, 20.00, 1.5259254737998597e-08));

            templates.Add(CreateRespiratoryTemplate("AbdomenDC", SignalTypes.AbdomenBeltDC, Strings.SignalLabel_InductanceAbdomen, "V", 24, 1.00, 100.0));
            templates.Add(CreateRespiratoryTemplate("ThoraxDC", SignalTypes.ThoraxBeltDC, Strings.SignalLabel_InductanceThorax, "V", 25, 1.00, 100.0));

            templates.Add(CreateRespiratoryTemplate("AudioVolume", SignalTypes.AudioVolume, Strings.Label_AudioVolume, "", 26, 20.00, 8.60445e-07));
            templates.Add(CreateRespiratoryTemplate("Acceleration_X", SignalTypes.Gravity_X, Strings.Label_XAxis, "g", 27, 10.00, 0.000976563));
            templates.Add(CreateRespiratoryTemplate("Acceleration_Y", SignalTypes.Gravity_Y, Strings.Label_YAxis, "g", 28, 10.00, 0.000976563));
            templates.Add(CreateRespiratoryTemplate("Acceleration_Z", SignalTypes.Gravity_Z, Strings.Label_ZAxis, "g", 29, 10.00, 0.000976563));

            // Audio and AudioVolume get an empty unit. Audio uses sampling rate 8000.0 and, with
            // no scale given, the default scale of 1.0.
            templates.Add(CreateRespiratoryTemplate("Audio", SignalTypes.Audio, Strings.Label_Audio, "", 32, 8000.0));

            // Light and the four voltage channels use sampling rate 1.0 and the default scale.
            templates.Add(CreateRespiratoryTemplate("Light", SignalTypes.Light, Strings.Light, "LUX", 40, 1.0));
            templates.Add(CreateRespiratoryTemplate("BTVoltage", SignalTypes.VoltageBluetooth, Strings.VoltageBluetooth, "V", 41, 1.0));
            templates.Add(CreateRespiratoryTemplate("AnalogVoltage", SignalTypes.VoltageAnalog, Strings.VoltageAnalog, "V", 42, 1.0));
            templates.Add(CreateRespiratoryTemplate("CoreVoltage", SignalTypes.VoltageCore, Strings.VoltageCore, "V", 43, 1.0));
            templates.Add(CreateRespiratoryTemplate("BatteryVoltage", SignalTypes.VoltageBattery, Strings.VoltageBattery, "V", 44, 1.0));

            // The fast belt channels repeat the AC belts' scale, but at sampling rate 200.0
            // instead of 20.0.
            templates.Add(CreateRespiratoryTemplate("AbdomenACFast", SignalTypes.AbdomenBeltFast, Strings.AbdomenFast, "V", 45, 200.00, 1.5259254737998597e-08));
            templates.Add(CreateRespiratoryTemplate("ThoraxACFast", SignalTypes.ThoraxBeltFast, Strings.ThoraxFast, "V", 46, 200.00, 1.5259254737998597e-08));

           
        }


        /// <summary>
        /// Adds PressureAC as channel 30. When a template has no raw pressure channels,
        /// DetermineTemplatePressureType treats this name as Cannula.
        /// </summary>
        public static void AddNasalPressure(List<ChannelTemplate> templates)
        {
            templates.Add(CreateRespiratoryTemplate("PressureAC", SignalTypes.CannulaPressure, Strings.Label_NasalPressure, Strings.Unit_cmH2O, 30, 200.00, 0.0003051850947599719));
        }

        /// <summary>
        /// Adds PressureDC as channel 31. SASChannels never calls this, so the SAS catalogue has no
        /// PressureDC entry.
        /// </summary>
        public static void AddMaskPressure(List<ChannelTemplate> templates)
        {
            templates.Add(CreateRespiratoryTemplate("PressureDC", SignalTypes.MaskPressure, Strings.Label_MaskPressure, Strings.Unit_cmH2O, 31, 200.00, 0.0030518509475997192));
        }

        /// <summary>
        /// Unlike InitializeNewTemplate, this always applies one fixed layout and has no
        /// initial-template or audio option, so Audio is always kept.
        /// </summary>
        public static void InitializeNewSASTemplate(RecordingTemplate template)
        {
            // Uses BP1 to BP3 and EXG1 to EXG12, where the default layout uses BP2 to BP4 and EXG1
            // to EXG13.
            var lstBipChannels = CreateChannelNames(1, 3, "BP{0}");
            var lstEXGChannels = CreateChannelNames(1, 12, "EXG{0}");
            //	remove channels
            //	add desired channels

            var lstChannels = new List<string>();
            lstChannels.AddRange(BaseChannels);
            lstChannels.AddRange(lstEXGChannels);
            lstChannels.AddRange(lstBipChannels);

            foreach (var oldChannelName in lstChannels)
            {
                template.Channels.RemoveByName(oldChannelName);
            }

            // FindSASChannelByName returns null for names missing from the SAS catalogue, and the
            // filter drops them. PressureDC from BaseChannels is such a name, so it is removed
            // above and never re-added. The cached SAS objects are added directly, not cloned.
            foreach (var channel in lstChannels.Select(FindSASChannelByName).Where(channel => channel != null))
            {
                template.Channels.Add(channel);
            }


            template.Properties["CommonReference"] = "Disable";
            template.Properties["UserInterface"] = "Standard";
            // Beyond the two properties the default layout sets, this also turns the
            // multi-connector flag off and fixes the battery type.
            template.Properties["LorvitorPSG_MultiConnector"] = false;
            template.Properties["BatteryType"] = "Lithium";
            
            // Appended without clearing existing references.
            template.References.Add(ReferenceTemplate.SASExGReference);
        }

        public static ChannelTemplate FindSASChannelByName(string name)
        {
            // SingleOrDefault returns null when no name matches, unlike FindChannelByName. Two
            // matching names would still throw.
            return SASChannels().SingleOrDefault(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Cache of the SAS catalogue, built on the first SASChannels call.
        /// </summary>
        static List<ChannelTemplate> _sasTemplates;
        /// <summary>
        /// Returns channels for the device.
        /// </summary>
        /// <returns>Array of templates.</returns>
        public static ChannelTemplate[] SASChannels()
        {
            // Built once, with 12 unipolar, 3 bipolar, 16 built-in and 1 nasal pressure channel,
            // 32 templates in all. Later calls return a new array over the same objects.
            if (_sasTemplates == null)
            {
                _sasTemplates = new List<ChannelTemplate>();

                //init ExG channels
                _sasTemplates.Add(CreateUniPolarTemplate($"EXG{1}", SignalTypes.EKG_RA, 1, 200.0));
                // EXG2 is the only entry with an impedance short connection name, set through the
                // wrapper factory.
                _sasTemplates.Add(CreateUnipolarTemplateWithShortConnection($"EXG{2}", SignalTypes.EKG_LA, 2, 200.0, "IMP_BP1n"));
                _sasTemplates.Add(CreateUniPolarTemplate($"EXG{3}", SignalTypes.EKG_LF, 3, 200.0));
                _sasTemplates.Add(CreateUniPolarTemplate($"EXG{4}", SignalTypes.EEG_AF7, 4, 200.0));
                _sasTemplates.Add(CreateUniPolarTemplate($"EXG{5}", SignalTypes.EEG_AF8, 5, 200.0));
                _sasTemplates.Add(CreateUniPolarTemplate($"EXG{6}", SignalTypes.EOG_E3, 6, 200.0));
                _sasTemplates.Add(CreateUniPolarTemplate($"EXG{7}", SignalTypes.EOG_E4, 7, 200.0));
                _sasTemplates.Add(CreateUniPolarTemplate($"EXG{8}", SignalTypes.EOG_E1, 8, 200.0));
                _sasTemplates.Add(CreateUniPolarTemplate($"EXG{9}", SignalTypes.EOG_E2, 9, 200.0));
                _sasTemplates.Add(CreateUniPolarTemplate($"EXG{10}", SignalTypes.EEG_AF3, 10, 200.0));
                _sasTemplates.Add(CreateUniPolarTemplate($"EXG{11}", SignalTypes.EEG_AF4, 11, 200.0));
                _sasTemplates.Add(CreateUniPolarTemplate($"EXG{12}", SignalTypes.EEG_AFz, 12, 200.0));
                //init bipolar channels

                _sasTemplates.Add(CreateBipolarTemplate($"BP{1}", SignalTypes.EKG_LA_RF, "ECG-LA-RF", 14, true, false, true, 
                    SensorPowerSourceType.None, 0.0));

                        // BP1 to BP3 take channel numbers 14 to 16, the same numbers as in the
                        // default catalogue. Number 13 is left free because this ExG list ends at
                        // EXG12.
                        _sasTemplates.Add(CreateBipolarTemplate($"BP{2}", SignalTypes.LimbMovementRight, Strings.SignalLabel_LegRight, 15, true, false, true, SensorPowerSourceType.None, 0.0));
                _sasTemplates.Add(CreateBipolarTemplate($"BP{3}", SignalTypes.LimbMovementLeft, Strings.SignalLabel_LegLeft, 16, true, false, true, SensorPowerSourceType.None, 0.0));
                AddBuiltInChannels(_sasTemplates);
                AddNasalPressure(_sasTemplates);
            }

            

            return _sasTemplates.ToArray();
        }

        /// <summary>
        /// Simple template for respiration from elastic bands.
        /// </summary>
        private static ChannelTemplate CreateRespiratoryTemplate(string name, SignalType signalType, string label, string unit, int channelNumber, double samplingRate, double scale = 1.0)
        {
            // Every template from this factory is bipolar, non-DC and Int32 with zero offset;
            // IsRespiratory and ImpedanceCheck are not set here.
            return new ChannelTemplate
            {
                Name = name,
                ChannelNumber = channelNumber,
                Format = DataFormat.Int32,
                Scale = scale,
                Offset = 0.0,
                Label = label,
                Type = signalType,
                IsBipolar = true,
                IsDC = false,
                SamplingRate = samplingRate,
                Unit = unit
            };
        }

        /// <summary>
        /// Scale 2.5E-7 and sampling rate 200.0 are fixed; only the flags and power settings vary.
        /// isVoltageSignal only picks the unit, "V" or empty.
        /// </summary>
        public static ChannelTemplate CreateBipolarTemplate(string name, SignalType type, string label, int channelNumber,
            bool impedanceCheck, bool isRespiratory, bool isVoltageSignal = true,
            SensorPowerSourceType powerSource = SensorPowerSourceType.None, double powerValue = 0.0)
        {
            return new ChannelTemplate
            {
                Name = name,
                ChannelNumber = channelNumber,
                Format = DataFormat.Int32,
                Scale = 2.5E-7,
                Offset = 0.0,
                Label = label,
                Type = type,
                IsBipolar = true,
                IsDC = false,
                IsRespiratory = isRespiratory,
                SamplingRate = 200.0,
                Unit = isVoltageSignal ? "V" : "",
                ImpedanceCheck = impedanceCheck,
                ExternalPowerType = powerSource,
                ExternalPowerValue = powerValue
            };
        }

        public static ChannelTemplate CreateUniPolarTemplate(string name, SignalType type, int channelNumber, double samplingRate)
        {
            // Every unipolar template gets scale 1E-7 and impedance check on. The label is the
            // signal type's SubType, or MainType when SubType is null or empty.
            return new ChannelTemplate
            {
                Name = name,
                ChannelNumber = channelNumber,
                Format = DataFormat.Int32,
                Scale = 1E-7,
                Offset = 0.0,
                Type = type,
                Label = String.IsNullOrEmpty(type.SubType) ? type.MainType : type.SubType,
                IsBipolar = false,
                IsDC = false,
                SamplingRate = samplingRate,
                Unit = "V",
                ImpedanceCheck = true,
            };
        }

        /// <summary>
        /// Builds the ordinary unipolar template and then sets ImpedanceShortConnection on it.
        /// </summary>
        public static ChannelTemplate CreateUnipolarTemplateWithShortConnection(string name, SignalType type, int channelNumber, double samplingRate, String impedanceShortConnection)
        {
            var template = CreateUniPolarTemplate(name, type, channelNumber, samplingRate);
            template.ImpedanceShortConnection = impedanceShortConnection;
            return template;
        }

        public static ChannelTemplate CreateTemplate(string name, ISensor sensor, int channelNumber)
        {
            // Scale follows the same rule as the fixed factories: 2.5E-7 for bipolar sensors and
            // 1E-7 otherwise. Everything else comes from the sensor.
            return new ChannelTemplate
            {
                Name = name,
                ChannelNumber = channelNumber,
                Format = DataFormat.Int32,
                Scale = sensor.IsBipolar ? 2.5E-7 : 1E-7,
                Offset = 0.0,
                Label = GetLabelFromSensor(sensor),
                Type = SignalType.Parse(sensor.MainType, sensor.SubType),
                IsBipolar = sensor.IsBipolar,
                IsDC = sensor.IsDC,
                SamplingRate = sensor.DefaultSamplingRate,
                Unit = sensor.Unit,
                Function = sensor.Function,
                IsRespiratory = sensor.IsRespiratory,
                ImpedanceCheck = sensor.ImpedanceCheck,
                ExternalPowerType = sensor.ExternalPowerType,
                ExternalPowerValue = sensor.ExternalPowerValue
            };
        }

        /// <summary>
        /// Falls back in the order Label, SubType, MainType. For example, an empty Label with
        /// SubType "C3" gives "C3", and an empty Label with an empty SubType gives MainType.
        /// </summary>
        private static string GetLabelFromSensor(ISensor sensor)
        {
            var label = sensor.Label;
            if (string.IsNullOrEmpty(sensor.Label))
            {
                if (!string.IsNullOrEmpty(sensor.SubType))
                {
                    label = sensor.SubType;
                }
                else
                {
                    label = sensor.MainType;
                }
            }
            return label;
        }

        /// <summary>
        /// Yields 24 sensors, in this order: 19 EEG, 2 EOG and 3 EMG.Submental.
        /// </summary>
        public static IEnumerable<ISensor> GetUniPolarSensors()
        {
            var eegSubTypes = new[] { "M1", "M2", "C3", "C4", "Cz", "F3", "F4", "F7", "F8", "Fp1", "Fp2", "Fpz", "T3", "T4", "T5", "T6", "O1", "O2", "Oz" };
            var eogSubTypes = new[] { "E1", "E2" };
            var emgSubTypes = new[] { "1", "2", "F" };

            var lstSensors = new List<ISensor>();
            lstSensors.AddRange(CreateSensors("EEG", eegSubTypes));
            lstSensors.AddRange(CreateSensors("EOG", eogSubTypes));
            lstSensors.AddRange(CreateSensors("EMG.Submental", emgSubTypes));
            return lstSensors;
        }

        private static IEnumerable<ISensor> CreateSensors(string mainType, string[] subTypes)
        {
            var lstSensors = new List<ISensor>(subTypes.Length);
            // Each sub-type string becomes the Name, Label and SubType of one sensor, with
            // mainType as both Category and MainType. All sensors share sampling rate 250.02, unit
            // "V" and impedance check on.
            lstSensors.AddRange(subTypes.Select(subType => new Lorvitor.ComponentModel.Sensor
            {
                Category = mainType,
                DefaultSamplingRate = 250.02,
                ImpedanceCheck = true,
                IsBipolar = false,
                IsDC = false,
                IsRespiratory = false,
                Label = subType,
                MainType = mainType,
                Name = subType,
                SubType = subType,
                Unit = "V"
            }));

            return lstSensors;
        }

        /// <summary>
        /// Derives a linear scale and offset from the sensor's auxiliary voltage and physical
        /// ranges. Each of the four bounds falls back to -5 or +5 on its own when it is NaN.
        /// </summary>
        public static ChannelTemplate CreateC1Template(string name, int channelNumber, ISensor sensor)
        {
            //Assume nominal signal voltage range is (-5V,+5V), if unknown
            var aMin = double.IsNaN(sensor.AuxVoltageMinimum) ? -5 : sensor.AuxVoltageMinimum;
            var aMax = double.IsNaN(sensor.AuxVoltageMaximum) ? 5 : sensor.AuxVoltageMaximum;
            //Assume nominal signal range is (-5,+5) if unknown
            var bMin = double.IsNaN(sensor.AuxPhysicalMinimum) ? -5 : sensor.AuxPhysicalMinimum;
            var bMax = double.IsNaN(sensor.AuxPhysicalMaximum) ? 5 : sensor.AuxPhysicalMaximum;
            // The scale is physical span over voltage span, so the defaults give 10/10 = 1, and
            // voltage 1 to 5 with physical 0 to 100 gives m = 100/4 = 25. Equal voltage bounds
            // make the denominator zero, which with doubles yields infinity or NaN rather than an
            // exception.
            var m = (bMax - bMin) / (aMax - aMin);
            // With the defaults, c = 1 × (-5) - (-5) = 0; in the 1-to-5 and 0-to-100 example, c =
            // 25 × 1 - 0 = 25.
            var c = m * aMin - bMin;
            // C1 templates are DC and bipolar at sampling rate 250.02, with impedance check off
            // and a fixed DeviceID.
            return new ChannelTemplate
            {
                Name = name,
                ChannelNumber = channelNumber,
                DeviceID = "TelmeTec.LorvitorC1AccessPoint",
                Format = DataFormat.Int32,
                Scale = m,
                Offset = c,
                Label = GetLabelFromSensor(sensor),
                Type = SignalType.Parse(sensor.MainType, sensor.SubType),
                IsBipolar = true,
                IsDC = true,
                SamplingRate = 250.02,
                Unit = sensor.Unit,
                Function = sensor.Function,
                IsRespiratory = false,
                ImpedanceCheck = false

            };
        }

        /// <summary>
        /// Template for a C1 channel with no sensor, using unit scale and zero offset. Label and
        /// type use channelNumber - 1, so channel number 1 gets type "Channel-0".
        /// </summary>
        public static ChannelTemplate CreateC1DefaultTemplate(string name, int channelNumber)
        {
            return new ChannelTemplate
            {
                Name = name,
                ChannelNumber = channelNumber,
                DeviceID = "TelmeTec.LorvitorC1AccessPoint",
                Format = DataFormat.Int32,
                Scale = 1,
                Offset = 0,
                Label = string.Format(Strings.DefaultChannelNumber, channelNumber - 1),
                Type = SignalType.Parse($"Channel-{channelNumber - 1}"),
                IsBipolar = true,
                IsDC = true,
                SamplingRate = 250.02,
                Unit = "V",
                IsRespiratory = false,
                ImpedanceCheck = false
            };
        }

        /// <summary>
        /// The raw pressure signal types take precedence; the names PressureAC and PressureDC are
        /// only checked when none of them is present.
        /// </summary>
        public static PressureType DetermineTemplatePressureType(RecordingTemplate template)
        {

            var foundRawMaskTemplate = template.Channels.Find(SignalTypes.RawMaskPressure) != null;
            var foundRawNasalTemplate = template.Channels.Find(SignalTypes.RawNasalPressure) != null;
            var foundRawPressureChannel = template.Channels.Find(SignalTypes.RawPressure) != null;

            if (foundRawMaskTemplate || foundRawNasalTemplate || foundRawPressureChannel)
            {
                //can have up to 3 channels of the same type with different blue material
                if (foundRawPressureChannel)
                {
                    // Raw pressure wins over the others. If raw mask and raw nasal are both
                    // present without raw pressure, the result is Mask, not MaskAndCannula.
                    return PressureType.MaskAndCannula;
                }
                if (foundRawMaskTemplate)
                {
                    return PressureType.Mask;
                }
                return PressureType.Cannula;
            }
            else //backward compatibility with 1 or 2 channel of the same type
            {
                // PressureAC is the nasal channel and PressureDC the mask channel, as built by
                // AddNasalPressure and AddMaskPressure. Both names together mean MaskAndCannula;
                // one alone means Cannula or Mask.
                var bHasPressureAC = template.Channels.FindByName("PressureAC") != null;
                var bHasPressureDC = template.Channels.FindByName("PressureDC") != null;

                if (bHasPressureAC && bHasPressureDC)
                {
                    return PressureType.MaskAndCannula;
                }

                if (bHasPressureAC)
                {
                    return PressureType.Cannula;
                }

                if (bHasPressureDC)
                {
                    return PressureType.Mask;
                }
            }
            // Reached only when there is no raw pressure channel and neither name exists.
            return PressureType.NotConfigured;
        }
    }

    /// <summary>
    /// Event data that carries a PIN back to the raiser; both setters are private, so SetPin is the
    /// only way to fill it.
    /// </summary>
    public class PinNeededEventArgs : EventArgs
    {
        public string Pin { get; private set; }
        public bool PinSet { get; private set; }

        /// <summary>
        /// PinSet becomes true even when pin is null or empty, so a handler that called SetPin can
        /// be told apart from one that did not.
        /// </summary>
        public void SetPin(string pin)
        {
            this.Pin = pin;
            this.PinSet = true;
        }
    }
}
