using System;
using System.Collections.Generic;
using System.Linq;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// The recording's signal collection. StartTime and StopTime cover all signals, and lookups go
    /// by type, label, priority list or group.
    /// </summary>
    public interface ISignals : IEnumerable<ISignal>
    {
        /// <summary>
        /// This event is fired when a signal is added to this collection (use the SignalEventArgs arguments to decide if
        /// it is the signal that is of interest).
        /// </summary>
        event SignalChangeHandler SignalAdded;

        /// <summary>
        /// This event is fired when a signal is removed from this collection (use the SignalEventArgs arguments to decide if
        /// it is the signal that is of interest).
        /// </summary>
        event SignalChangeHandler SignalRemoved;

        /// <summary>
        /// Called when the online/playback mode has been set (has to be triggered from the derived signal 
        /// class).
        /// </summary>
        event EventHandler OnlineStatusChanged;

        /// <summary>
        /// This event is fired when the signal recieves a new signal (and thus creates a new session).
        /// </summary>
        event EventHandler SessionCreated;

        /* properties */

        /// <summary>
        /// Add several signals
        /// </summary>
        /// <param name="signals">The signals to add.</param>
        void AddRange(IEnumerable<ISignal> signals);
        
        /// <summary>
        /// Add a signal to the collection and call <see cref="Signal.Update"/> when done.
        /// </summary>
        /// <param name="signal">The signal to add.</param>
        void Add(ISignal signal);

        /// <summary>
        /// Remove the signal attched to the index
        /// </summary>
        /// <param name="signal">The signal which shall be removed.</param>
        /// <returns></returns>
        bool Remove(ISignal signal);

        /// <summary>
        /// Remove all signals from the collection.
        /// </summary>
        void Clear();


        /// <summary>
        /// Update after removal, etc. Sort the collection so that numeric and string signals are sorted according to their index 
        /// </summary>
        void Update();

        /// <summary>
        /// Update all contained sessions (to ensure times are correct)
        /// </summary>
        void UpdateSessions();

        /// <summary>
        /// Test if a specific signal is present in the collection.
        /// </summary>
        /// <param name="signal">The signal to test for.</param>
        /// <returns></returns>
        bool Contains(ISignal signal);

        /// <summary>
        /// Returns the signal in this collection that is equal to the parameter supplied.
        /// </summary>
        /// <param name="signal"></param>
        /// <returns></returns>
        ISignal HasSignal(ISignal signal);

        /// <summary>
        /// Get the number of elements in the collection.
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Get the Signal with the specific index.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        ISignal this[int index] { get; }

        /// <summary>
        /// Get the Signal with the description corresponding to the parameter.
        /// </summary>
        /// <param name="dataType">The full description of the index.</param>
        /// <returns></returns>
        ISignal this[string dataType] { get; }

        /// <summary>
        /// Gets the signal as defined by a type and a label.
        /// </summary>
        /// <remarks>The type and/ or the label can be null. 
        /// <list type="bullet">
        /// <item><description>Both type and label are set, get the signal with correspoding type and label</description></item>
        /// <item><description>Only the type is set; get the (single) signal with corresponding type</description></item>
        /// <item><description>Only the label is set; get the (single) signal with the corresponding label</description></item>
        /// <item><description>Neither the type not the label is set; returns null</description></item>
        /// </list>
        /// </remarks>
        /// <param name="type">The SignalType (can be null).</param>
        /// <param name="label">The signal text label, normally this is the same as ISignal.Label.</param>
        /// <returns>The ISignal that matches the given type and/ or label.</returns>
        ISignal this[string type, string label] { get; }

        /// <summary>
        /// Get the Signal with the specific SignaTyp.
        /// </summary>
        /// <param name="type">The SignalType identifying the ISignal to return</param>
        /// <returns></returns>
        ISignal this[SignalType type] { get; }


        /// <summary>
        /// Get the Signal with the types given as parameters, searching in decreasing priority.
        /// </summary>
        /// <param name="types">The types to look for in decreasing priority.</param>
        /// <returns></returns>
        ISignal this[SignalType[] types] { get; }


        /// <summary>
        /// Gets the signal first signal matching any of the signal types in the group
        /// </summary>
        /// <param name="group">A signal group</param>
        /// <returns></returns>
        ISignal this[ISignalGroup group] { get; }

        /// <summary>
        /// Fetch all ISignals that part of the selected main type or sub type. This is routed to the same function on all
        /// the ISIgnal objects in the collection (until there is found one that has a node with a valid data type description).
        /// This is currently only recommended for getting Marker-signals of different kinds.
        /// </summary>
        /// <param name="mainType">Pass "Markers" to get all marker signals.</param>
        /// <returns>A list of ISignal objects that have this main type.</returns>
        ISignal[] GetSignalFromMainOrSubType(string mainType);

        /// <summary>
        /// Gets the first hour glass start time of the earliest signal in the collection.
        /// </summary>
        DateTime StartTime { get; }

        /// <summary>
        /// Gets the last hour glass stop time of the latest signal in the collection.
        /// </summary>
        DateTime StopTime { get; }

        /// <summary>
        /// Gets a value indicating if the recording is currently online recording.
        /// </summary>
        bool IsRecording { get; }

        /// <summary>
        /// Indicates that the collection is allowed to have two signals with the same datatype description. Use with caution,
        /// since the behavior might not be as expected.
        /// </summary>
        bool AllowDuplicateSignalTypes { get; set; }

        /// <summary>
        /// Indicates if the recording start time should be given as the minimum start time over all signals (this should
        /// normally be true and is the main reason for having this property).
        /// </summary>
        bool DefineRecordingPeriodFromSignals { get; set; }


        /// <summary>
        /// Indicates if Rereference signals should be created or not in ISignals.Create(...)
        /// </summary>
        bool AutomaticallyCreateRereferenceSignals { get; set; }


        /// <summary>
        /// Return true if all signals are online or if onlyCheckRawSignals is true return if at leas a single raw signal
        /// is online
        /// </summary>
        bool IsOnline(bool onlyCheckRawSignals);

       
        /// <summary>
        /// Should be called when a signal change state to online recording
        /// </summary>
        void ResetStartTimeCache();

        /// <summary>
        /// Sets the folder of the recording the signals belong to.
        /// </summary>
        /// <param name="recordingFolder">The recording folder.</param>
        void SetRecordingPath(string recordingFolder);

        /// <summary>
        /// Gets or Sets the signal factory used to create derived signals.
        /// </summary>
        IDerivedSignalsFactory Factory { get; set; }



        /// <summary>
        /// Create a derived signal (reference, parameter etc)
        /// </summary>
        ISignal Create(string description);
        /// <summary>
        /// With addToSignaList false, the derived signal is created but not put in this collection.
        /// </summary>
        ISignal Create(string description, bool addToSignaList);
        /// <summary>
        /// useStrictDescription controls how strictly the description must match when the signal is
        /// built.
        /// </summary>
        ISignal Create(string description, bool addToSignaList, bool useStrictDescription);

        /// <summary>
        /// Convert the class into an array of signals.
        /// </summary>
        /// <returns></returns>
        ISignal[] ToArray();

        /// <summary>Convert sessions in the recording to Period objects. The objects will contain the right annotation and labels.</summary>
        /// <remarks>The resulting periods might be marked invalid if there are gaps with less than IPeriod.MinimumValidDuration between to 
        /// consecutive periods.</remarks>
        /// <returns>Periods</returns>
        Periods ToPeriods();

        /// <summary>Convert sessions in the recording to Period objects. The objects will contain the right annotation and labels.</summary>
        /// <remarks>The resulting periods might be marked invalid if there are gaps with less than IPeriod.MinimumValidDuration between to 
        /// consecutive periods.</remarks>
        /// <param name="minimumValidDuration">Periods with shorter duration than minimumValidDuration will be marked as invalid, 
        /// while periods longer will be marked as valid.</param>
        /// <returns>Periods</returns>
        Periods ToPeriods(TimeSpan minimumValidDuration);
    }
}
