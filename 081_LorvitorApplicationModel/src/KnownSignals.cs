/*
 * Resolves commonly needed signals of the recording open in a given workspace. Most properties go
 * through GetSignalFromGroupOrList, which first asks the application's signal type groups for a
 * named group and indexes the recording's signals by it, then falls back to a type list from
 * KnownSignalTypes. Nothing is cached: each read looks the signal up again against the workspace's
 * current recording.
 */
using Lorvitor.ComponentModel;

namespace Lorvitor.ApplicationModel
{
    public class KnownSignals
    {
        private readonly IWorkspace _workspace;

        public KnownSignals(IWorkspace workspace)
        {
            _workspace = workspace;
        }
        

        /// <summary>
        /// Unlike the other properties, this one skips the group lookup and indexes the
        /// recording's signals by type list directly. Returns null when there is no recording.
        /// </summary>
        public ISignal CannulaFlow => _workspace.Recording?.Signals[KnownSignalTypes.CannulaFlow];
        
        public ISignal CPAPPressure => GetSignalFromGroupOrList(_workspace, "CPAPPressure", KnownSignalTypes.CPAPPressure);
        
        public ISignal PTT => GetSignalFromGroupOrList(_workspace, "PTT", KnownSignalTypes.PTT);
        
        public ISignal HeartRate => GetSignalFromGroupOrList(_workspace, "HeartRate", KnownSignalTypes.HeartRate);
        
        public ISignal Pulse => GetSignalFromGroupOrList(_workspace, "Pulse", KnownSignalTypes.Pulse);
        
        public ISignal Abdomen => GetSignalFromGroupOrList(_workspace, "Abdomen", KnownSignalTypes.Abdomen);
        
        public ISignal Thorax => GetSignalFromGroupOrList(_workspace, "Thorax", KnownSignalTypes.Thorax);
        
        /// <summary>
        /// No fallback list is passed for the limb properties, so they resolve only through their
        /// group and give null when there is no such group or no matching signal.
        /// </summary>
        public ISignal LeftLeg => GetSignalFromGroupOrList(_workspace, "LimbMovementLeft", null);
        
        public ISignal RightLeg => GetSignalFromGroupOrList(_workspace, "LimbMovementRight", null);

        public ISignal AnyLeg => GetSignalFromGroupOrList(_workspace, "LimbMovement", null);
        
        /// <summary>
        /// Airflow looks up the group named CannulaFlow but falls back to the wider Airflow list,
        /// which also includes the RIP-based flow types.
        /// </summary>
        public ISignal Airflow => GetSignalFromGroupOrList(_workspace, "CannulaFlow", KnownSignalTypes.Airflow);

        public ISignal Saturation => GetSignalFromGroupOrList(_workspace, "Saturation", KnownSignalTypes.SpO2);

        public ISignal RIPPhase => GetSignalFromGroupOrList(_workspace, "Phase", KnownSignalTypes.RIPPhase);

        public ISignal CO2 => GetSignalFromGroupOrList(_workspace, "CO2", KnownSignalTypes.CO2);

        private static ISignal GetSignalFromGroupOrList(IWorkspace workspace, string groupName, SignalType[] signalTypes)
        {
            if (workspace?.Recording == null)
            {
                return null;
            }

            var signalGroup = workspace.Application.SignalTypes.Groups.Find(groupName);
            ISignal signal = null;
            if (signalGroup != null)
            {
                signal = workspace.Recording.Signals[signalGroup];
            }

            // The list is tried only when the group is missing or its lookup gave null, so a
            // signal found through the group always wins over the type list.
            if (signal == null && signalTypes != null)
            {
                signal = workspace.Recording.Signals[signalTypes];
            }

            return signal;
        }
    }
}
