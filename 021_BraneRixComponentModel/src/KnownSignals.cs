/*
 * Finds commonly used signals in the workspace's open recording. Most KnownSignals properties
 * first ask the application's signal-type catalogue for a named group and take the recording's
 * signal for it. When that gives nothing, they fall back to a list of candidate types from
 * KnownSignalTypes. CannulaFlow skips the group step, and the leg properties have no fallback
 * list. Every property returns null when the workspace has no recording.
 */
using System.Linq;

namespace BraneRix.ComponentModel
{
    public class KnownSignals
    {
        /// <summary>
        /// The workspace is read afresh at each property call, so one instance follows whatever
        /// recording is open at that moment rather than caching signals.
        /// </summary>
        private readonly IWorkspace _workspace;

        public KnownSignals(IWorkspace workspace)
        {
            _workspace = workspace;
        }

        public ISignal CannulaFlow
        {
            // Goes straight to the type list with no group lookup; the null-conditional turns a
            // missing recording into a null result.
            get { return _workspace.Recording?.Signals[KnownSignalTypes.CannulaFlow]; }
        }

        public ISignal CPAPPressure
        {
            get { return GetSignalFromGroupOrList(_workspace, "CPAPPressure", KnownSignalTypes.CPAPPressure); }
        }

        public ISignal PTT
        {
            get { return GetSignalFromGroupOrList(_workspace, "PTT", KnownSignalTypes.PTT); }
        }

        public ISignal HeartRate
        {
            get { return GetSignalFromGroupOrList(_workspace, "HeartRate", KnownSignalTypes.HeartRate); }
        }
        public ISignal Pulse
        {
            get { return GetSignalFromGroupOrList(_workspace, "Pulse", KnownSignalTypes.Pulse); }
        }
        public ISignal Abdomen
        {
            get { return GetSignalFromGroupOrList(_workspace, "Abdomen", KnownSignalTypes.Abdomen); }
        }
        public ISignal Thorax
        {
            get { return GetSignalFromGroupOrList(_workspace, "Thorax", KnownSignalTypes.Thorax); }
        }

        /// <summary>
        /// The limb properties pass no type list, so if the group is not defined or has no signal
        /// in this recording they return null.
        /// </summary>
        public ISignal LeftLeg
        {
            get { return GetSignalFromGroupOrList(_workspace, "LimbMovementLeft", null); }
        }
        
        public ISignal RightLeg
        {
            get { return GetSignalFromGroupOrList(_workspace, "LimbMovementRight", null); }
        }
        
        public ISignal AnyLeg
        {
            get { return GetSignalFromGroupOrList(_workspace, "LimbMovement", null); }
        }

        /// <summary>
        /// The CannulaFlow group is tried first, but the fallback list is KnownSignalTypes.Airflow,
        /// which is wider than CannulaFlow's and also holds the RIP and Inductive flow types.
        /// </summary>
        public ISignal Airflow
        {
            get { return GetSignalFromGroupOrList(_workspace, "CannulaFlow", KnownSignalTypes.Airflow); }
        }
        public ISignal Saturation
        {
            get { return GetSignalFromGroupOrList(_workspace, "Saturation", KnownSignalTypes.SpO2); }
        }
        public ISignal RIPPhase
        {
            get { return GetSignalFromGroupOrList(_workspace, "Phase", KnownSignalTypes.RIPPhase); }
        }
        public ISignal CO2
        {
            get { return GetSignalFromGroupOrList(_workspace, "CO2", KnownSignalTypes.CO2); }
        }

        /// <summary>
        /// Two-step lookup. It returns null when there is no workspace or no recording. Otherwise
        /// it resolves groupName in the application's catalogue and, if the group exists, asks the
        /// recording for its signal. Example: for HeartRate with no "HeartRate" group defined,
        /// group stays null, so the result comes from Signals[{HeartRate, HeartRate2}].
        /// </summary>
        private static ISignal GetSignalFromGroupOrList(IWorkspace workspace, string groupName, SignalType[] signalTypes)
        {
            if (workspace == null || workspace.Recording == null)
                return null;
            ISignalGroup group = workspace.Application.SignalTypes.Groups.Find(groupName);

            ISignal signal = null;
            if (group != null)
            {
                signal = workspace.Recording.Signals[group];
            }

            // The group comes from the application, not the recording, so a defined group can
            // still give no signal here; only then, and only if a list was passed, is the type
            // list tried.
            if (signal == null && signalTypes != null)
            {
                signal = workspace.Recording.Signals[signalTypes];
            }
            return signal;
        }

    }
    /// <summary> Shortcuts for finding signals </summary>
    public static class KnownSignalTypes
    {
        /// <summary>
        /// Each property builds a new array on every read, so callers can change the result without
        /// affecting any other caller.
        /// </summary>
        public static SignalType[] HeartRate
        {
            get
            {
                SignalType[] types = 
				{ 
					SignalTypes.HeartRate,
					SignalTypes.HeartRate2
				};
                return types;
            }
        }

        public static SignalType[] Abdomen
        {
            get
            {
                SignalType[] types = 
				{ 
					SignalTypes.AbdomenBeltAC,
				};
                return types;
            }
        }

        public static SignalType[] Thorax
        {
            get
            {
                SignalType[] types = 
				{ 
					SignalTypes.ThoraxBeltAC,
				};
                return types;
            }
        }

        /// <summary>
        /// The internal lists feed the KnownSignals lookups inside this assembly; the public ones
        /// are also open to outside callers.
        /// </summary>
        internal static SignalType[] CPAPPressure
        {
            get
            {
                SignalType[] types = 
				{ 
					SignalTypes.MaskPressure,
					SignalTypes.FlowGeneratorPressure,
				};
                return types;
            }
        }

        internal static SignalType[] PTT
        {
            get
            {
                SignalType[] types = 
				{ 
					SignalTypes.PTT
				};
                return types;
            }
        }

        /// <summary>
        /// Names the Mask and FlowGenerator pressures by parsing type and subtype strings, whereas
        /// CPAPPressure uses the predefined SignalTypes members.
        /// </summary>
        public static SignalType[] CPAP
        {
            get
            {
                SignalType[] types = 
				{ 
					SignalType.Parse("Resp.Pressure", "Mask"),
					SignalType.Parse("Resp.Pressure", "FlowGenerator"),
				};
                return types;
            }
        }

        internal static SignalType[] RIPPhase
        {
            get
            {
                SignalType[] types = 
				{ 
					SignalType.Parse("Resp.Phase", "RIP"),
					SignalType.Parse("Resp.Phase", "Inductive")
				};
                return types;
            }
        }
        internal static SignalType[] CO2
        {
            get
            {
                SignalType[] types = 
				{ 
					SignalTypes.EtCO2,
					SignalTypes.TcCO2
				};
                return types;
            }
        }

        /// <summary>
        /// Combines two-part parsed types with single-name Schema types; the one-argument Parse
        /// calls give types with no second part.
        /// </summary>
        public static SignalType[] Position
        {
            get
            {
                SignalType[] types = 
				{ 
					SignalType.Parse("Pos.Angle", "Gravity"),
					SignalType.Parse(Schema.ActivityType, "Gravity"),
					SignalType.Parse(Schema.ActivityType),
					SignalType.Parse(Schema.PositionType)
				};
                return types;
            }
        }

        public static SignalType[] RIPFlow
        {
            get
            {
                SignalType[] types = 
				{ 
					SignalType.Parse("Resp.Flow", "RIP"),
					SignalType.Parse("Resp.Flow", "Inductive")
				};
                return types;
            }
        }

        public static SignalType[] RIP
        {
            get
            {
                SignalType[] types = 
				{ 
					SignalType.Parse("Resp.Movement", "Inductive.Abdomen"),
					SignalType.Parse("Resp.Movement", "Inductive.Thorax"),
					SignalType.Parse(Schema.AbdomenType),
					SignalType.Parse(Schema.ThoraxType)
				};
                return types;
            }
        }

        /// <summary>
        /// Includes both the SpO2 and SaO2 single-name types after the two averaged-probe forms.
        /// </summary>
        public static SignalType[] SpO2
        {
            get
            {
                SignalType[] types = 
                { 
                    SignalType.Parse("SpO2.Averaged", "Probe"),
                    SignalType.Parse(Schema.SpO2AverageProbeType),
                    SignalType.Parse(Schema.SpO2Type), 
                    SignalType.Parse(Schema.SaO2Type), 
                };
                return types;
            }
        }

        internal static SignalType[] Pulse
        {
            get
            {
                SignalType[] types = 
                { 
                    SignalType.Parse("Pulse.Averaged", "Probe"),
                    SignalType.Parse(Schema.PulseAverageProbeType), 
                    SignalType.Parse(Schema.PulseType), 
                };
                return types;
            }
        }

        internal static SignalType[] Airflow
        {
            get
            {
                SignalType[] types = 
				{ 
					SignalType.Parse("Resp.Flow", "Cannula.Nasal"),
					SignalType.Parse("Resp.Flow", "Cannula.NasalOral"),
					SignalType.Parse("Resp.Flow", "RIP"),
					SignalType.Parse("Resp.Flow", "Inductive"),
					SignalType.Parse(Schema.FlowType)
				};
                return types;
            }
        }

        /// <summary>
        /// The same as Airflow without the RIP and Inductive entries; KnownSignals.CannulaFlow
        /// looks it up directly, with no group step.
        /// </summary>
        public static SignalType[] CannulaFlow
        {
            get
            {
                SignalType[] types = 
				{ 
					SignalType.Parse("Resp.Flow", "Cannula.Nasal"),
					SignalType.Parse("Resp.Flow", "Cannula.NasalOral"),
					SignalType.Parse(Schema.FlowType)
				};

                return types;
            }
        }

        /// <summary>
        /// Raw names that the lists above turn into signal types through SignalType.Parse.
        /// </summary>
        private static class Schema
        {
            ///<summary>Group name of SpO2 signals.</summary>
            internal const string SpO2GroupName = "SpO2";
            
            ///<summary>Group name of Pulse signals.</summary>
            internal const string PulseGroupName = "Pulse";
            
            ///<summary>Signal type of average SpO2.</summary>
            internal const string SpO2AverageProbeType = "SpO2.Average-Probe";
            
            ///<summary>Signal type of SpO2 non-average from old data.</summary>
            internal const string SpO2Type = "SpO2";

            ///<summary>Signal type of instant SaO2.</summary>
            internal const string SaO2Type = "SaO2";

            ///<summary>Signal type of average Pulse SpO2.</summary>
            internal const string PulseAverageProbeType = "Pulse.Average-Probe";
            
            ///<summary>Signal type of non-average Pulse from old data.</summary>
            internal const string PulseType = "Pulse";

            ///<summary>Signal type of non-average Flow from old data.</summary>
            internal const string FlowType = "Flow";

            ///<summary>Signal type of non-average Abdomen from old data.</summary>
            internal const string AbdomenType = "Abdomen";
            internal const string ThoraxType = "Thorax";

            internal const string ActivityType = "Activity";
            ///<summary>Signal type of non-average position from old data.</summary>
            internal const string PositionType = "Position";
        }
    }
}
