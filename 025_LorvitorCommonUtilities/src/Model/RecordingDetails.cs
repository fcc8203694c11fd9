/*
 * Builds a plain, serializable snapshot of a recording. Create copies the recording's info and
 * overall start and stop times, then walks every signal and each of its sessions. The result is a
 * three-level tree of data-only objects: recording, then signal, then session. The JSON export
 * serializes this tree.
 */
using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel;
using Lorvitor.PriraRa;

namespace Lorvitor.CommonUtilities.Model
{
    public class RecordingDetailsDto
    {
        public IRecordingInfo Info { get; set; }
        public DateTime SignalStart { get; set; }
        public DateTime SignalStop { get; set; }
        public List<SignalInfoDto> SignalInfoList { get; set; }

        /// <summary>
        /// Signals and sessions appear in the order the recording enumerates them. A recording with
        /// no signals, or a signal with no sessions, gets an empty list rather than null.
        /// </summary>
        public static RecordingDetailsDto Create(IRecording recording)
        {
            var details = new RecordingDetailsDto()
            {
                Info = recording.Info,
                SignalStart = recording.Signals.StartTime,
                SignalStop = recording.Signals.StopTime,
                SignalInfoList = new List<SignalInfoDto>()
            };

            foreach (var signal in recording.Signals)
            {
                // Only LorvitorSignal3 signals have a backing file; all other signals export an
                // empty FilePath.
                var filePath = string.Empty;
                if (signal is LorvitorSignal3 lorvitorSignal)
                {
                    filePath = lorvitorSignal.Path;
                }

                // IsDerived only checks whether the "AutomaticDerivedSignal" custom property
                // exists, whatever its value. SignalType holds the text form of the type, not the
                // type itself.
                var signalInfo = new SignalInfoDto()
                {
                    Name = signal.Info.Name,
                    Label = signal.Info.Label,
                    SignalType = signal.Info.Type.ToString(),
                    StartTime = signal.StartTime,
                    StopTime = signal.StopTime,
                    IsDerived = signal.Info.CustomProperties.ValueExists("AutomaticDerivedSignal"),
                    FilePath = filePath,
                    Sessions = new List<SessionInfoDto>()
                };
                
                foreach (var session in signal.Sessions)
                {
                    // Each session becomes exactly one SessionInfoDto with its times, sampling
                    // rate and sample count.
                    var sessionInfo = new SessionInfoDto()
                    {
                        StartTime = session.StartTime,
                        StopTime = session.StopTime,
                        SamplingRate = session.SamplingRate,
                        NumberOfSamples = session.NumberOfSamples
                    };
                    signalInfo.Sessions.Add(sessionInfo);
                }

                details.SignalInfoList.Add(signalInfo);
            }

            return details;
        }


    }

    /// <summary>
    /// Signal-level entry in the exported tree. FilePath is empty for any signal that is not a
    /// LorvitorSignal3.
    /// </summary>
    public class SignalInfoDto
    {
        public string Name { get; set; }
        public string Label { get; set; }
        public string SignalType { get; set; }
        public bool IsDerived { get; set; }
        public string FilePath { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime StopTime { get; set; }

        public List<SessionInfoDto> Sessions { get; set; }
    }

    /// <summary>
    /// Session-level entry; values are copied unchanged from the session they describe.
    /// </summary>
    public class SessionInfoDto
    {
        public DateTime StartTime { get; set; }
        public DateTime StopTime { get; set; }
        public double SamplingRate { get; set; }
        public long NumberOfSamples { get; set; }
    }
}
