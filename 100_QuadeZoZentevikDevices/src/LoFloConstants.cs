/*
 * Shared LoFlo protocol values: the device name, serial baud rate, default barometric pressure and
 * packet timeout. It also holds the error definitions matched against waveform responses, channel
 * templates for the CO2 waveform and EtCO2 values, and byte enums for error types, NACK error
 * codes and commands.
 */
using System;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using QuadeZo.ZentevikDevices.Models;

namespace QuadeZo.ZentevikDevices
{
    public static partial class LoFloConstants
    {
        public const string LoFloName = "LoFlo EtCO2";
        public const int DefaultBarometricPressure = 760;
        public const int BaudRate = 19200;
        /// <summary>
        /// Entries come from three constructions, and only the last three spell out their test.
        /// Each of those checks one bit (5, 6 or 7) of payload byte 3 in DPI 1 responses, and only
        /// bit 7 is Correctable. HasError applies such a test after confirming the DPI and that the
        /// payload reaches that byte.
        /// </summary>
        public static global::QuadeZo.ZentevikDevices.Models.LoFloError[] SupportedLoFloErrors = new[]
        {
            LoFloError.Prioritized(1, ErrorType.Hardware, Strings.LoFloSensorOverTemperatureTitle, Strings.LoFloSensorOverTemperatureMessage),
            LoFloError.Prioritized(2, ErrorType.Hardware, Strings.LoFloSensorFaultyTitle, Strings.LoFloSensorFaultyMessage),
            LoFloError.Prioritized(3, ErrorType.Correctable, Strings.LoFloFailedToSetPressureTitle, Strings.LoFloFailedToSetPressureMessage),
            LoFloError.Prioritized(10, ErrorType.Correctable, Strings.LoFloCheckSamplingLineTitle, Strings.LoFloCheckSamplingLineMessage),
            LoFloError.Prioritized(7, ErrorType.Correctable, Strings.LoFloZeroRequiredTitle, Strings.LoFloZeroRequiredMessage),
            LoFloError.Prioritized(8, ErrorType.Correctable, Strings.LoFloCo2OutOfRangeTitle, Strings.LoFloCo2OutOfRangeMessage),
            LoFloError.Prioritized(9, ErrorType.Correctable, Strings.LoFloCheckAirwayAdapterTitle, Strings.LoFloCheckAirwayAdapterMessage),

            LoFloError.Hardware(0, new[] { 0, 1, 2, 3, 4, 5, 6 }, Strings.LoFloSensorFaultyTitle, Strings.LoFloSensorFaultyMessage),
            LoFloError.Hardware(1, new[] { 3, 4, 5, 6 }, Strings.LoFloSensorFaultyTitle, Strings.LoFloSensorFaultyMessage),

            new LoFloError(dpi: 1, byteNr: 3, byteSetFunc: b => b.IsBitSet(5), errorType: ErrorType.Informative, title: Strings.LoFloSamplingLineDisconnectedTitle, message: Strings.LoFloSamplingLineDisconnectedMessage),
            new LoFloError(dpi: 1, byteNr: 3, byteSetFunc: b => b.IsBitSet(6), errorType: ErrorType.Informative, title: Strings.LoFloPumpLifeExceededTitle, message: Strings.LoFloPumpLifeExceededMessage),
            new LoFloError(dpi: 1, byteNr: 3, byteSetFunc: b => b.IsBitSet(7), errorType: ErrorType.Correctable, title: Strings.LoFloPneumaticSystemErrorTitle, message: Strings.LoFloPneumaticSystemErrorMessage),
        };

        public static TimeSpan PacketTimeout = TimeSpan.FromMilliseconds(500);

        public static ChannelTemplate Co2ChannelTemplate
        {
            get
            {
                // Each get builds a new ChannelTemplate, so a caller changing its fields does not
                // affect later callers. Both templates are Float32 in percent, unipolar, with
                // scale 1 and offset 0.
                return new ChannelTemplate
                {
                    Label = "CO2 Wave",
                    Type = SignalTypes.EtCO2_Waveform,
                    Offset = 0,
                    DeviceID = "LoFlo",
                    Scale = 1,
                    SamplingRate = 100,
                    Source = "Monitor",
                    Unit = "%",
                    IsBipolar = false,
                    Format = DataFormat.Float32
                };
            }
        }

        public static ChannelTemplate EtCo2ChannelTemplate
        {
            get
            {
                // This differs from the waveform template only in label, signal type and
                // SamplingRate, which is 1 instead of 100.
                return new ChannelTemplate
                {
                    Label = "EtCO2",
                    Type = SignalTypes.EtCO2,
                    Offset = 0,
                    DeviceID = "LoFlo",
                    Scale = 1,
                    SamplingRate = 1,
                    Source = "Monitor",
                    Unit = "%",
                    IsBipolar = false,
                    Format = DataFormat.Float32
                };
            }
        }

        /// <summary>
        /// Correctable and Hardware take 1 and 2 by position after Informative = 0. Inserting or
        /// reordering members changes those values.
        /// </summary>
        public enum ErrorType
        {
            Informative = 0,
            Correctable,
            Hardware
        }

        /// <summary>
        /// Codes 0 through 5 run in order, while None and SystemFault sit apart from them. A byte
        /// cast to Error outside these values is still legal but matches no member.
        /// </summary>
        public enum Error : byte
        {
            BootCode = 0,
            InvalidCommand = 1,
            ChecksumError = 2,
            TimeOutError = 3,
            InvalidByteCount = 4,
            InvalidDataByte = 5,
            None = 0xa1,
            SystemFault = 0xff
        }

        public enum Command : byte
        {
            CO2WaveformDataMode = 0x80,
            CapostatZero = 0x82,
            SensorSettings = 0x84,
            CO2O2WaveformMode = 0x90,
            NACKError = 0xC8,
            StopContinuousMode = 0xC9,
            GetSoftwareRevision = 0xCA,
            SensorCapabilities = 0xCB,
            ResetNoBreathsDetectedFlag = 0xCC,
            ResetCapnostatZeroFlag = 0xF8,
            // the names LoFloDevice sends under (one command, two names)
            Stop = StopContinuousMode, StartWaveformResponse = CO2WaveformDataMode, BarometricPressure = SensorSettings,
            /// <summary>
            /// These aliases share values with other members. A switch over Command cannot list
            /// both names of one value, and ToString on such a value may yield either name.
            /// </summary>
            StopAndReprogramZeroConfigParams = CapostatZero
        }
    }
}
