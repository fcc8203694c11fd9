using System;
using System.Collections.Generic;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Defines an object that serializes/deserializes and containes scoring entries. Contains a scoring referred to as Active with real-time query sourcing provided for MarkerQuery objects used for detection. Also used as a container when loading scoring data.
    /// </summary>
    public interface IScorings
    {
        event ScoringOpenedEventHandler Opened;

        event EventHandler Imported;

        event EventHandler Saved;



        /// <summary>
        /// The scoring that detectors write to and that marker queries read live.
        /// </summary>
        IMarkers Active { get; }

        int Count { get; }

        void Close ();

        IEnumerable<ScoringKey> Keys { get; }

        IScoring New(ScoringKey key);

        IScoring New(ScoringType type);

        IScoring Open(ScoringKey key);
        
        void Remove(ScoringKey key);

        IScoring this[ScoringKey key] { get; }


        IMarkerQueries Queries { get; }

        IRevision[] Revisions { get; }

        IScoringGroups Groups { get; }

        IDeviceEvents DeviceEvents { get; }


        /// <summary>
        /// Returns a count of the items imported, written through the given writer.
        /// </summary>
        int Import(IScorings scorings, IScoringWriter writer);

        bool DeleteGroup (string name, IScoringWriter writer);

        bool IsSaved(ScoringKey key);
        
        bool Save(IScoringWriter writer);

        void AutoSave(IScoringWriter writer);

        /// <summary>
        /// Loading through a reader may take place off the UI thread; LoadAsActive also makes the
        /// loaded result the active scoring.
        /// </summary>
        void Load(IScoringReader reader);

        void Load(ScoringLoadResults loadResults);

        void LoadAsActive(ScoringLoadResults loadResults);
    }
}
