using System;
using System.Globalization;
using System.Text;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.SystemUtilities;
using Lorvitor.CommonStrings;

namespace BraneRix.DataEngine.DeviceSupport
{

    /// <summary>
    /// Static class for interpreting sensor types and signal types in configuration files.
    /// </summary>
    /// <remarks>At the moment this class interprets device types and signal types in the deprecated SEIII setup files</remarks>
    public static class SignalUtilities
    {

        /// <summary>
        /// Gets the pressure channel for SEIII legacy supports (before firmware 3.0.0)
        /// Name:Pressure
        /// Label: NasalPressure
        /// Unit: cmH2O
        /// Type:PressureNasal
        /// Sampling Rate: 200
        /// Scale: 0.00038147
        /// </summary>
        /// <returns></returns>
        public static ChannelTemplate GetPressureChannel()
        {
            return CreateChannel("Pressure", Strings.Label_NasalPressure, "cmH2O", SignalTypes.CannulaPressure, 200, 0.00038147);
        }
        /// <summary>
        /// Gets the mask pressure channel.
        /// Name:MaskPressure
        /// Label: MaskPressure
        /// Unit: cmH2O
        /// Type:PressureMask
        /// Sampling Rate: 200
        /// Scale: 0.0038147
        /// </summary>
        /// <returns></returns>
        public static ChannelTemplate GetMaskPressureChannel()
        {
            return CreateChannel("MaskPressure", Strings.Label_MaskPressure, "cmH2O", SignalTypes.MaskPressure, 200, 0.0038147);
        }

        /// <summary>
        /// Gets the snoring microphone channel.
        /// Name: Snoring
        /// Label: AudioVolume
        /// Unit:
        /// Type: Audio
        /// Sampling Rate: 20Hz
        /// Scale 5.7363E-07
        ///  <para>
        /// Setup.ini line Microphone=Audio Volume;Audio;Slow
        /// </para>
        /// </summary>
        /// <returns></returns>
        public static ChannelTemplate GetSnoringChannel()
        {
            return CreateChannel("Snoring", Strings.Label_AudioVolume, "", SignalTypes.AudioVolume, 20, 0.00000057363);
        }


        /// <summary>
        /// Gets the audio volume channel.
        /// </summary>
        /// <returns></returns>
        public static ChannelTemplate GetAudioVolumeChannel()
        {
            return CreateChannel("AudioVolume", Strings.Label_AudioVolume, "", SignalTypes.AudioVolume, 100, 0.00000057363);
        }

        /// <summary>
        /// Gets the DC pressure channel. 
        /// Name:PressureDC
        /// Label: MaskPressure
        /// Unit: cmH2O
        /// Type:PressureMask
        /// Sampling Rate:200
        /// Scale:0.0038147
        /// </summary>
        /// <returns></returns>
        /// <remarks>
        /// Setup.ini line PressureDC=Mask Pressure;Pressure.Mask;200;Scale:0.0038147
        /// </remarks>
        public static ChannelTemplate GetDcPressureChannel()
        {
            return CreateChannel("PressureDC", Strings.Label_MaskPressure, "cmH2O", SignalTypes.MaskPressure, 200, 0.0038147);
        }

        /// <summary>
        /// Gets the AC pressure channel.
        /// Name:PressureAC
        /// Label: NasalPressure
        /// Unit: cmH2O
        /// Type:PressureNasal
        /// Sampling Rate:200
        /// Scale:0.00038147
        /// </summary>
        /// <returns></returns>
        public static ChannelTemplate GetAcPressureChannel()
        {
            return CreateChannel("PressureAC", Strings.Label_NasalPressure, "cmH2O", SignalTypes.CannulaPressure, 200, 0.00038147);
        }

        /// <summary>
        /// Gets the raw pressure channel (Quiet Breathing, Nasal Pressure).
        /// Name:PressureDC
        /// Label: RawPressure
        /// Unit: cmH2O
        /// Type:PressureRaw
        /// Sampling Rate: 200
        /// Scale: 0.0038147
        /// </summary>
        /// <returns></returns>
        public static ChannelTemplate GetRawPressureChannel()
        {
            return CreateChannel("PressureDC", Strings.Label_RawPressure, "cmH2O", SignalTypes.RawPressure, 200, 0.0038147);
        }

        /// <summary>
        /// Gets the raw nasal pressure channel.
        /// Name:PressureDC
        /// Label: RawPressure
        /// Unit: cmH2O
        /// Type:RawNasalPressure
        /// Sampling Rate: 200
        /// Scale: 0.0038147
        /// </summary>
        /// <returns></returns>
        public static ChannelTemplate GetRawNasalPressureChannel()
        {
            return CreateChannel("PressureDC", Strings.Label_RawPressure, "cmH2O", SignalTypes.RawNasalPressure, 200,
                0.0038147);
        }


        /// <summary>
        /// Gets the raw mask pressure channel.
        /// Name:PressureDC
        /// Label: RawPressure
        /// Unit: cmH2O
        /// Type:RawMaskPressure
        /// Sampling Rate: 200
        /// Scale: 0.0038147
        /// </summary>
        /// <returns></returns>
        public static ChannelTemplate GetRawMaskPressureChannel()
        {
            return CreateChannel("PressureDC", Strings.Label_RawPressure, "cmH2O", SignalTypes.RawMaskPressure, 200,
                0.0038147);
        }

        /// <summary>
        /// Gets the abdomen belt channel.
        /// Name: Abdomen
        /// Label:Abdomen
        /// Unit:V
        /// Type: RIPBeltAbdomen
        /// Sampling Rate: 20Hz
        /// Scale: 2.44141E-07
        /// </summary>
        /// <returns></returns>
        public static ChannelTemplate GetAbdomenChannel()
        {
            return CreateChannel("Abdomen", Strings.Label_Abdomen, "V", SignalTypes.AbdomenBeltAC, 20,
                0.000000244141);
        }

        /// <summary>
        /// Gets the thorax belt channel.
        /// Name: Thorax
        /// Label:Thorax
        /// Unit:V
        /// Type: RIPBeltThorax
        /// Sampling Rate: 20Hz
        /// Scale: 2.44141E-07
        /// </summary>
        /// <returns></returns>
        public static ChannelTemplate GetThoraxChannel()
        {
            return CreateChannel("Thorax", Strings.Label_Thorax, "V", SignalTypes.ThoraxBeltAC, 20,
                0.000000244141);
        }

        /// <summary>
        /// Gets the abdomen raw channel.
        /// Name:RipAbdomenRaw
        /// Unit: counts
        /// SamplinRate: 200
        /// Scale: 1
        /// Type: RIPBeltRaw
        /// </summary>
        /// <returns></returns>
        public static ChannelTemplate GetAbdomenRawChannel()
        {
            return CreateChannel("RipAbdomenRaw", Strings.AbdomenRaw, "counts", SignalTypes.AbdomenBeltRaw, 200, 1);
        }

        /// <summary>
        /// Gets the thorax raw channel.
        /// Name:RipThoraxRaw
        /// Unit: counts
        /// Type RIPBeltRaw
        /// </summary>
        /// <returns></returns>
        public static ChannelTemplate GetThoraxRawChannel()
        {
            return CreateChannel("RipThoraxRaw", Strings.ThoraxRaw, "counts", SignalTypes.ThoraxBeltRaw, 200, 1);
        }

        /// <summary>
        /// Gets the audio channel.
        /// Name Audio
        /// Label: Audio
        /// Unit:
        /// Type AUdio
        /// Scale 1
        /// Sampling Rate 8000
        /// </summary>
        /// <returns></returns>
        public static ChannelTemplate GetAudioChannel()
        {
            return CreateChannel("Audio", Strings.Label_Audio, "", SignalTypes.Audio, 8000, 1);
        }

        /// <summary>
        /// Gets the X axis channel.
        /// Name Activity_X
        /// Label: X-Axis
        /// Unit: g
        /// Scale: 0.000976563
        /// SampliongRate:10
        /// Type: AccelerationX
        /// </summary>
        /// <returns></returns>
        public static ChannelTemplate GetAxisXChannel()
        {
            return CreateChannel("Activity_X", Strings.Label_XAxis, "g", SignalTypes.Gravity_X, 10, 0.000976563);
        }

        /// <summary>
        /// Gets the Y axis channel.
        /// Name Activity_Y
        /// Label: Y-Axis
        /// Unit: g
        /// Scale: 0.000976563
        /// SampliongRate:10
        /// Type: AccelerationY
        /// </summary>
        /// <returns></returns>
        public static ChannelTemplate GetAxisYChannel()
        {
            return CreateChannel("Activity_Y", Strings.Label_YAxis, "g", SignalTypes.Gravity_Y, 10, 0.000976563);
        }

        /// <summary>
        /// Gets the Z axis channel.
        /// Name Activity_Z
        /// Label: Z-Axis
        /// Unit: g
        /// Scale: 0.000976563
        /// SampliongRate:10
        /// Type: AccelerationZ
        /// </summary>
        /// <returns></returns>
        public static ChannelTemplate GetAxisZChannel()
        {
            return CreateChannel("Activity_Z", Strings.Label_ZAxis, "g", SignalTypes.Gravity_Z, 10, 0.000976563);
        }


        /// <summary>
        /// Gets the acceleration X axis channel. (Quiet Breathing & Nasal Pressure)
        /// Name Acceleration_X
        /// Label: X-Axis
        /// Unit: g
        /// Scale: 0.000976563
        /// SampliongRate:20
        /// Type: AccelerationX
        /// </summary>
        /// <returns></returns>
        public static ChannelTemplate GetAccelerationXChannel()
        {
            return CreateChannel("Acceleration_X", Strings.Label_XAxis, "g", SignalTypes.Gravity_X, 20, 0.000976563);
        }

        /// <summary>
        /// Gets the acceleration Y axis channel. (Quiet Breathing & Nasal Pressure)
        /// Name Acceleration_Y
        /// Label: Y-Axis
        /// Unit: g
        /// Scale: 0.000976563
        /// SampliongRate:20
        /// Type: AccelerationY
        /// </summary>
        /// <returns></returns>
        public static ChannelTemplate GetAccelerationYChannel()
        {
            return CreateChannel("Acceleration_Y", Strings.Label_YAxis, "g", SignalTypes.Gravity_Y, 20, 0.000976563);
        }

        /// <summary>
        /// Gets the acceleration Z axis channel. (Quiet Breathing & Nasal Pressure)
        /// Name Acceleration_Z
        /// Label: Z-Axis
        /// Unit: g
        /// Scale: 0.000976563
        /// SampliongRate:20
        /// Type: AccelerationZ
        /// </summary>
        /// <returns></returns>
        public static ChannelTemplate GetAccelerationZChannel()
        {
            return CreateChannel("Acceleration_Z", Strings.Label_ZAxis, "g", SignalTypes.Gravity_Z, 20, 0.000976563);
        }

        /// <summary>
        /// Gets the light channel.
        /// Name: Light
        /// Label: Light
        /// Unit:LUX
        /// Scale:1
        /// Type: Light
        /// SamplingRate: 1
        /// </summary>
        /// <returns></returns>
        public static ChannelTemplate GetRecorderLightChannel()
        {
            return CreateChannel("Light", Strings.Light, "LUX", SignalTypes.Light, 1, 1);
        }


        /// <summary>
        /// Gets the core voltage channel.
        /// Name: CoreVoltage
        /// Label: Core Voltage
        /// Unit: V
        /// Scale:1
        /// Type:VoltageCore
        /// SamplingRate:100
        /// </summary>
        /// <returns></returns>
        public static ChannelTemplate GetCoreVoltageChannel()
        {
            return CreateChannel("CoreVoltage", Strings.VoltageCore, "V", SignalTypes.VoltageCore, 100, 1);
        }

        /// <summary>
        /// Gets the battery voltage channel.
        /// Name: BatteryVoltage
        /// Label: Battery Voltage
        /// Unit: V
        /// Scale:1
        /// Type:VoltageBattery
        /// SamplingRate:100
        /// </summary>
        /// <returns></returns>
        public static ChannelTemplate GetBatteryVoltageChannel()
        {
            return CreateChannel("BatteryVoltage", Strings.VoltageBattery, "V", SignalTypes.VoltageBattery, 100, 1);
        }

        /// <summary>
        /// Gets the device current channel.
        /// Name: DeviceCurrent
        /// Label: Device Current
        /// Unit: A
        /// Scale:1
        /// Type:DeviceCurrent
        /// SamplingRate:100
        /// </summary>
        /// <returns></returns>
        public static ChannelTemplate GetDeviceCurrentChannel()
        {
            return CreateChannel("DeviceCurrent", Strings.DeviceCurrent, "A", SignalTypes.DeviceCurrent, 100, 1);
        }


        /// <summary>
        /// Gets the c1 light channel. Elratro specific.
        /// Name: ADC1
        /// Label: LightIntensity
        /// Unit:
        /// Scale:0.00030517
        /// Sampling Rate: 250.02
        /// Type: LightC1
        /// </summary>
        /// <returns></returns>
        public static ChannelTemplate GetC1LightChannel()
        {
            // The name is built from the channel number, so ADC1 and ChannelNumber 1 must be
            // changed together.
            var c1 = CreateChannel("ADC" + 1, Strings.Label_LightIntensitiy, string.Empty, SignalTypes.LightC1, 250.02,
                0.00030517);
            // CreateChannel leaves ChannelNumber unset; this pins the channel to the ADC input its
            // name refers to.
            c1.ChannelNumber = 1;
            return c1;
        }

        /// <summary>
        /// Gets the c1 differential pressure channel. Elratro Specific.
        /// Name: ADC0
        /// Label: LabelDiffPressure
        /// Unit:cmH2O
        /// Scale:0.00305195
        /// Sampling Rate: 250.02
        /// Type: DiffPressure
        /// </summary>
        /// <returns></returns>
        public static ChannelTemplate GetC1DifferentialPressureChannel()
        {
            // Scale is 3.05195 / 1000 = 0.00305195 cmH2O per count, ten times the C1 light scale.
            var c1 = CreateChannel("ADC" + 0, Strings.Labell_DiffPressure, "cmH2O", SignalTypes.DifferentialPressure,
                250.02,
                3.05195 / 1000.0);
            // Must match the index in the name ADC0.
            c1.ChannelNumber = 0;
            return c1;
        }

        /// <summary>
        /// Offset defaults to zero, so a stored value is raw count times scale. With the nasal
        /// pressure scale, 10000 counts give about 3.81 cmH2O.
        /// </summary>
        private static ChannelTemplate CreateChannel(string name, string label, string unit, SignalType type,
            double samplingRate, double scale, double offset = 0.0)
        {
            return new ChannelTemplate
            {
                Name = name,
                Label = label,
                Type = type,
                Unit = unit,
                Scale = scale,
                Offset = offset,
                SamplingRate = samplingRate
            };
        }

        /// <summary>
        /// The name is EXG plus the index, so index 3 gives EXG3. A channel without the high-pass
        /// filter is marked respiratory, which makes AppendChannelTemplate write it with the Slow
        /// suffix.
        /// </summary>
        public static ChannelTemplate CreateExGChannel(int index, string label, string unit, SignalType type,
            double samplingRate, double scale, bool hpFilter, SensorPowerSourceType powerType, double externalPowerValue)
        {
            return new ChannelTemplate
            {
                Name = string.Format("EXG{0}", index),
                SamplingRate = samplingRate,
                Scale = scale,
                Type = type,
                Unit = unit,
                Label = label,
                IsRespiratory = !hpFilter,
                ExternalPowerType = powerType,
                ExternalPowerValue = externalPowerValue
            };
        }

        /// <summary>
        /// The sampling rate is fixed at 200. Scale, offset and power settings are left at their
        /// defaults.
        /// </summary>
        public static ChannelTemplate CreateBiPolarChannel(int index, string label, string unit, SignalType type)
        {
            return new ChannelTemplate
            {
                Name = string.Format("BP{0}", index),
                Label = label,
                Unit = unit,
                Type = type,
                SamplingRate = 200
            };
        }

        /// <summary>
        /// This changes the template it is given and returns that same object; it does not return a
        /// copy. Names not starting with EXG come back unchanged, so a second call does nothing.
        /// </summary>
        public static ChannelTemplate MapExgChannelToBipolarChannel(ChannelTemplate incomingChannelTemplate)
        {
            string oldName = incomingChannelTemplate.Name;
            if (!oldName.StartsWith("EXG"))
                return incomingChannelTemplate;
            // Replace swaps every EXG in the name, not only the prefix.
            incomingChannelTemplate.Name = oldName.Replace("EXG", "BP");
            incomingChannelTemplate.IsBipolar = true;
            return incomingChannelTemplate;
        }

        /// <summary>
        /// The reverse mapping leaves IsBipolar as it was, so a round trip from EXG to BP and back
        /// still has IsBipolar true.
        /// </summary>
        public static ChannelTemplate MapBPChannelToExgChannel(ChannelTemplate incomingChannelTemplate)
        {
            string oldName = incomingChannelTemplate.Name;
            if (!oldName.StartsWith("BP"))
                return incomingChannelTemplate;
            incomingChannelTemplate.Name = oldName.Replace("BP", "EXG");
            return incomingChannelTemplate;
        }

        /// <summary>
        /// Writes one line as Name=Label;Type;Rate;Unit, with the rate rounded to a whole number.
        /// For example 250.02 is written as 250.
        /// </summary>
        internal static void AppendChannelTemplate(StringBuilder builder, ChannelTemplate ct)
        {
            builder.Append(string.Format("{0}={1};{2};{3};{4}", ct.Name, ct.Label, ct.Type, Math.Round(ct.SamplingRate).ToString("F0"), ct.Unit));
            // A BtSerial property takes the place of the Slow marker. The parser reads the sixth
            // field either as Slow or as a device pin, so only one of them fits.
            if (ct.CustomProperties.ValueExists("BtSerial"))
            {
                builder.AppendLine(";" + ct.CustomProperties.GetString("BtSerial", string.Empty));
            }
            else
            {
                if (ct.IsRespiratory)
                {
                    builder.AppendLine(";Slow");
                }
                else
                {
                    builder.AppendLine();
                }
            }
        }

        /// <summary>
        /// Unlike the older writer, the sampling rate is written as the double itself, so 250.02
        /// stays 250.02. A null template writes nothing.
        /// </summary>
        public static void AppendChannelTemplateV3(StringBuilder builder, ChannelTemplate ct)
        {
            if (ct == null)
                return;
            builder.Append(string.Format("{0}={1};{2};{3};{4}", ct.Name, ct.Label, ct.Type, ct.SamplingRate.ToString(CultureInfo.InvariantCulture), ct.Unit));
            if (ct.ExternalPowerType != SensorPowerSourceType.None)
            {
                // The empty field between the two semicolons keeps the power type in the seventh
                // field. Any type other than Ac is written as DC.
                builder.Append(";;" + (ct.ExternalPowerType == SensorPowerSourceType.AC ? "AC" : "DC") + ";" +
                               DoubleUtils.DoubleValueToString(ct.ExternalPowerValue));
            }

            builder.AppendLine();
        }

        internal static void AppendImpedanceTemplate(StringBuilder builder, ChannelTemplate ct)
        {
            // The impedance line is a fixed 1 Ohm channel named IMP_ plus the channel name. The
            // short connection is appended as an extra field only when it is set.
            string impedanceString = ct.ImpedanceShortConnection == null ? 
                "IMP_" + ct.Name + "=" + 
                SignalType.GetImpedanceSignalLabel(ct.Label) + ";" + 
                SignalType.GetImpedanceType(ct.Type.ToString()) + ";1;Ohm"
                :
                "IMP_" + ct.Name + "=" +
                SignalType.GetImpedanceSignalLabel(ct.Label) + ";" +
                SignalType.GetImpedanceType(ct.Type.ToString()) + ";1;Ohm;" + ct.ImpedanceShortConnection;
            builder.AppendLine(impedanceString);
        }

        public static void AppendReference(ReferenceTemplate reference, StringBuilder builder)
        {
            // An empty reference writes no line at all, so no bare Name= line appears.
            if (reference.Count == 0)
                return;
            builder.Append(reference.Name);
            builder.Append("=");
            StringBuilder subBuilder = new StringBuilder();
            foreach (var channelName in reference.Channels)
            {
                subBuilder.Append(channelName);
                subBuilder.Append(";");
            }
            // The trailing semicolon is trimmed, so channels A and B give Name=A;B.
            builder.AppendLine(subBuilder.ToString().TrimEnd(';'));
        }
        /// <summary>
        /// 1 maps to NiMH and 2 to Lithium. Every other value, including 0 and negative numbers,
        /// maps to Alkaline.
        /// </summary>
        public static string GetBatteryTypeString(int batteryType)
        {
            switch (batteryType)
            {
                case 1:
                    return "NiMH";
                case 2:
                    return "Lithium";
                default:
                    return "Alkaline";
            }
        }
    }
}
