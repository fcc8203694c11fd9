using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel;
using System.Linq;
using System.Reflection;
using log4net;
using Lorvitor.SystemUtilities;
using static BraneRix.Devices.SentecDevices.SentecUtilities;
using static System.String;

namespace BraneRix.Devices.SentecDevices
{
    /// <summary>
    /// Turns text responses into sample-and-hold data, new sessions and event markers, one model
    /// per signal name.
    /// </summary>
    public class SentecOnlineDeviceDataProcessor
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private DateTime? _lastDataTime;
        private readonly IRecordingWriter _recordingWriter;
        private readonly Dictionary<string, SentecSignalStateModel> _nameToSentecSignalStateModels;

        public SentecOnlineDeviceDataProcessor(IRecordingWriter writer, Dictionary<string, SentecSignalStateModel> sentecNameToSentecSignalStateModels)
        {
            _recordingWriter = writer;
            _nameToSentecSignalStateModels = sentecNameToSentecSignalStateModels;
            _lastDataTime = null;
        }

        public void ProcessData(string response, DateTime timeStamp, SentecOnlineDeviceState state)
        {
            var dataWrapper = GetDataFragments(response);

            foreach (string dataFragment in dataWrapper)
            {
                // Fragments split on '=' and '|': name, value, then an optional quality field.
                var valueList = dataFragment.Split(new[] { '=', '|' });
                if (valueList.Length < 2)
                {
                    continue;
                }

                var name = valueList[0];
                var valueString = valueList[1];

                // A sensor-information fragment re-parses the whole response, not just this
                // fragment.
                if (name.Contains(SentecCommands.SensorInformation))
                {
                    GetSensorInfo(response, state);
                    continue;
                }

                if (HandleMetaStates(state, name, valueString, timeStamp))
                {
                    continue;
                }

                // Data readings need a quality field; two-part fragments that are not meta states
                // are ignored.
                if (valueList.Length < 3)
                {
                    continue;
                }

                var quality = GetQuality(valueList[2]);
                HandleDataForSentecSignal(name, valueString, quality, timeStamp);
            }
        }

        /// <summary>
        /// Writes a closing marker at the last data time for every model reporting TimesClosed;
        /// nothing is written if no reading was ever handled.
        /// </summary>
        public void FlushEvents()
        {
            if (_lastDataTime == null)
            {
                return;
            }

            var e = _nameToSentecSignalStateModels.Where(x => x.Value.State == SentecConstants.Quality.Questionable).Select(x => x.Value);
            foreach (var eventMarker in e.Select(x => x.GetMarker(_lastDataTime.Value)))
            {
                _recordingWriter.WriteEvent(eventMarker);
            }
        }

        private void HandleDataForSentecSignal(string signalName, string stringValue, SentecConstants.Quality quality, DateTime timeStamp)
        {
            if (!_nameToSentecSignalStateModels.TryGetValue(signalName, out SentecSignalStateModel stateModel))
            {
                return;
            }

            // Session is opened before the value is written so the value lands in the new session.
            if (stateModel.NeedsNewSession(quality))
            {
                _recordingWriter.CreateNewSession(stateModel.ChannelId, timeStamp);
            }

            // Values that fail invariant parsing are skipped but still update the model's state
            // below.
            if (stateModel.ShouldWriteData(quality) && DoubleUtils.TryParseInvariant(stringValue, out double value))
            {
                _recordingWriter.WriteSampleAndHoldData(stateModel.ChannelId, value, timeStamp);
            }

            if (stateModel.ShouldWriteEvent(quality))
            {
                Marker eventMarker = stateModel.GetMarker(timeStamp);
                _recordingWriter.WriteEvent(eventMarker);
            }

            // Update runs last because the checks above compare against the previous quality.
            stateModel.Update(quality, timeStamp);
            _lastDataTime = timeStamp;
        }

        private bool HandleMetaStates(SentecOnlineDeviceState state, string name, string value, DateTime timeStamp)
        {
            var statusChanged = false;
            var alarmChanged = false;

            switch (name)
            {
                // Status and alarm markers fire only on a change; the first value after reset
                // differs from the empty string and so always fires.
                case SentecConstants.CO2MetaEvents.Status:
                {
                    if (state.AppStatus != value)
                    {
                        statusChanged = true;
                    }

                    state.AppStatus = value;
                    break;
                }
                case SentecConstants.CO2MetaEvents.EtCo2Reached:
                {
                    if (state.AppAlarm != value)
                    {
                        alarmChanged = true;
                    }

                    state.AppAlarm = value;
                    break;
                }
                case SentecConstants.CO2MetaEvents.GeneralState:
                {
                    state.AppStatusText = value;
                    break;
                }
                // False tells the caller the fragment is a data reading, not a meta state.
                default:
                {
                    return false;
                }
            }

            if (statusChanged)
            {
                HandleAppStatusChanged(state, timeStamp);
            }

            if (alarmChanged)
            {
                HandleAlarmChanged(state, timeStamp);
            }

            return true;
        }

        private void HandleAppStatusChanged(SentecOnlineDeviceState state, DateTime dateTime)
        {
            Marker eventMarker = new Marker(
                new Period(dateTime, dateTime.AddSeconds(0.5)),
                FullTypes.Device.Notification,
                SignalTypes.TcCO2,
                null);

            eventMarker.Properties.Add(SentecConstants.MetadataKeys.NotificationLevel, state.AppStatus);

            _recordingWriter.WriteEvent(eventMarker);
        }

        private void HandleAlarmChanged(SentecOnlineDeviceState state, DateTime dateTime)
        {
            // No marker for the no-alarm and not-determined states, so only entering an active
            // alarm is logged.
            if (state.AppAlarm == SentecConstants.AlarmStates.AppNoAlarm ||
                state.AppAlarm == SentecConstants.AlarmStates.AppNotDetermined)
            {
                return;
            }

            Marker eventMarker = new Marker(
                new Period(dateTime, dateTime.AddSeconds(0.5)),
                FullTypes.Device.Alarm,
                SignalTypes.Saturation_CO2,
                null);

            // The alarm type takes AppAlarm; the alarm level takes AppStatus.
            eventMarker.Properties.Add(SentecConstants.MetadataKeys.AlarmType, state.AppAlarm);
            eventMarker.Properties.Add(SentecConstants.MetadataKeys.AlarmLevel, state.AppStatus);

            _recordingWriter.WriteEvent(eventMarker);
        }
    }
}
