using System;
using System.Collections.Generic;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Set of signals with events for added or removed signals and for new sessions. Indexers
    /// return null when no signal matches.
    /// </summary>
    public interface ISignals : IEnumerable<ISignal>
    {
        /// <summary>
        /// Event that is raised when a signal is added to this set of signals.
        /// </summary>
        event SignalChangeHandler SignalAdded;

        /// <summary>
        /// Event that is raised when a signal is removed from this set of signals.
        /// </summary>
        event SignalChangeHandler SignalRemoved;

        /// <summary>
        /// Event that is raised when any signal in the collection goes online or offline.
        /// </summary>
        event EventHandler OnlineStatusChanged;

        /// <summary>
        /// Event that is raised when a new session is created in the signal.
        /// </summary>
        /// <remarks>Subscribe to this event to be notified when sessions are created.</remarks>
        event SessionEventHandler SessionCreated;

        /// <summary>
        /// Adds a collection of signals to this object.
        /// </summary>
        /// <param name="signals">Signals to add.</param>
        void AddRange(IEnumerable<ISignal> signals);

        /// <summary>
        /// Adds a signal to this object.
        /// </summary>
        /// <param name="signal">Signals to add.</param>
        void Add(ISignal signal);

        /// <summary>
        /// Removes a signal from this object.
        /// </summary>
        /// <param name="signal">Signal to remove.</param>
        /// <returns>True if the signal could be found and removed otherwise false.</returns>
        bool Remove(ISignal signal);

        /// <summary>
        /// Clears this set of signals.
        /// </summary>
        void Clear();

        /// <summary>
        /// Updates the start and stop times.
        /// </summary>
        /// <remarks>All event handlers are assumed to already have been registered.</remarks>
        void Update();

        /// <summary>
        /// Updates all the signals sessions
        /// </summary>
        void UpdateSessions();

        /// <summary>
        /// Checks if a specific signal is part of this object.
        /// </summary>
        /// <param name="signal">Signal to check.</param>
        /// <returns>True if the signal is contained here otherwise false.</returns>
        bool Contains(ISignal signal);

        /// <summary>
        /// Checks if the type is already in use by one of the signals.
        /// </summary>
        /// <param name="signal">Signal to check issue of signaltype.</param>
        /// <returns>Null if the type is not already used otherwise the reference to the signal own that signaltype.</returns>
        ISignal HasSignal(ISignal signal);

        /// <summary>
        /// Gets the number of ISignal objects in this object.
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Gets a signal based at a specific index.
        /// </summary>
        /// <param name="index">Index within bounds to retrieve.</param>
        /// <returns>A signal if found otherwise null.</returns>
        ISignal this[int index] { get; }

        /// <summary>
        /// Gets the first signal that matches th specified datatype.
        /// </summary>
        /// <param name="dataType">Datatype we wich to look for.</param>
        /// <returns>A signal, if no signal could be found null is returned.</returns>
        ISignal this[string dataType] { get; }

        /// <summary>
        /// Gets the first signal that matches the specified type and label.
        /// </summary>
        /// <param name="type">Type the signal must contain.</param>
        /// <param name="label">Label the signal must contain.</param>
        /// <returns>A signal, if no signal could be found null is returned.</returns>
        ISignal this[string type, string label] { get; }

        /// <summary>
        /// Gets the first signal that matches the specified SignalType.
        /// </summary>
        /// <param name="type">The SignalType to match.</param>
        /// <returns>A signal, if no signal could be found null is returned.</returns>
        ISignal this[SignalType type] { get; }

        /// <summary>
        /// Gets the first signal that matches an array of specified SignalTypes.
        /// </summary>
        /// <param name="types">An array of SignalTypes to match.</param>
        /// <returns>A signal, if no signal could be found null is returned.</returns>
        ISignal this[SignalType[] types] { get; }

        /// <summary>
        /// Gets the first signal that matches an ISignalGroup.
        /// </summary>
        /// <param name="group">The ISignalGroup to match.</param>
        /// <returns>A signal, if no signal could be found null is returned.</returns>
        ISignal this[ISignalGroup group] { get; }

        /// <summary>
        /// Gets a subset of signals that matches the specified main type.
        /// </summary>
        ISignal[] GetSignalFromMainOrSubType(string mainType);

        /// <summary>
        /// Gets the date the first sample was recorded.
        /// </summary>
        DateTime StartTime { get; }

        /// <summary>
        /// Gets the data the last sample was recorded.
        /// </summary>
        DateTime StopTime { get; }
        
        /// <summary>
        /// Is the recording active?
        /// </summary>
        bool IsRecording { get; }

        /// <summary>
        /// Is the ISignals object busy updating, or have a signal awaiting an update
        /// </summary>
        bool IsUpdatingOrPendingUpdate { get; }

        /// <summary>
        /// Should we allow more then one signal with same signaltype?
        /// </summary>
        bool AllowDuplicateSignalTypes { get; set; }

        /// <summary>
        /// When true, the recording period is taken from the signals themselves.
        /// </summary>
        bool DefineRecordingPeriodFromSignals { get; set; }

        /// <summary>
        /// Should we automatically generate global signals, such as Cz-global, from the input signals available?
        /// </summary>
        bool AutomaticallyCreateRereferenceSignals { get; set; }

        /// <summary>
        /// Checks if any of signals is online.
        /// </summary>
        /// <returns>True if at least one signal is online otherwise false.</returns>
        /// <param name="onlyCheckRawSignals">If checking online for async signals, only check the raw signals.</param>
        bool IsOnline(bool onlyCheckRawSignals);

        /// <summary>
        /// Resets the start time cache for signals
        /// </summary>
        void ResetStartTimeCache();

        /// <summary>
        /// Sets the recording file. Set only when reading a recording.
        /// </summary>
        /// <param name="recordingFolder">The recording folder.</param>
        void SetRecordingPath(string recordingFolder);

        /// <summary>
        /// Suspends automatic signal processing, e.g automatic rereference signal 
        /// calculations.
        /// </summary>
        void SuspendAutomaticSignals();

        /// <summary>
        /// Resumes automatic signals processing after having been suspended.
        /// </summary>
        void ResumeAutomaticSignals();

        /// <summary>
        /// Creates a new signal and assigns signaltype and creates the appropriate sessions.
        /// </summary>
        /// <param name="description">A string in the format [type] [label @ sampling rate].</param>
        /// <returns>A null value if duplicates are not allowed but the channel already exist.</returns>
        ISignal Create(string description);

        /// <summary>
        /// Creates a new signal and assigns signaltype and creates the appropriate sessions.
        /// </summary>
        /// <param name="description">A string in the format [type] [label @ sampling rate].</param>
        /// <param name="addToSignaList">If we should add the signal to this signal list</param>
        /// <returns>A null value if duplicates are not allowed but the channel already exist.</returns>
        ISignal Create(string description, bool addToSignaList);

        /// <summary>
        /// Creates a new signal and assigns signaltype and creates the appropriate sessions.
        /// </summary>
        /// <param name="description">A string in the format [type] [label @ sampling rate].</param>
        /// <param name="addToSignaList">If we should add the signal to this signal list</param>
        /// <param name="useStrictDescription">If true the description must match match a signal type for seting signaltype, if not
        /// we allow partial matches</param>
        /// <returns>A null value if duplicates are not allowed but the channel already exist.</returns>
        ISignal Create(string description, bool addToSignaList, bool useStrictDescription);

        /// <summary>
        /// Factory used to create derived signals.
        /// </summary>
        IDerivedSignalsFactory Factory { get; set; }

        /// <summary>
        /// Returns array representation of signal collection.
        /// </summary>
        /// <returns></returns>
        ISignal[] ToArray();

        /// <summary>
        /// Time spans covered by the signals as periods.
        /// </summary>
        Periods ToPeriods();
        /// <summary>
        /// Overload that keeps only spans lasting at least minimumValidDuration.
        /// </summary>
        Periods ToPeriods(TimeSpan minimumValidDuration);
    }
}
