/*
 * Routes scoring actions for one recording to that recording's Scorings object. Every operation
 * that persists data is given the writer that was stored at construction, and the class keeps no
 * other state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BraneRix.ComponentModel;

namespace BraneRix.DataEngine
{
    public class ScoringsController
    {
        #region Members

        private readonly IRecording _recording;
        private readonly IScoringWriter _scoringWriter;

        #endregion // Members

        #region Construction

        public ScoringsController(IRecording recording, IScoringWriter writer)
        {
            _recording = recording;
            _scoringWriter = writer;
        }

        #endregion // Construction

        #region Operations

        /// <summary>
        /// Create a new scoring
        /// </summary>
        public void New(ScoringKey key)
        {
            _recording.Scorings.New(key);
        }

        #endregion Operations

        #region Properties

        /// <summary>
        /// The recording this controller is attached to
        /// </summary>
        public IRecording Recording
        {
            get
            {
                return _recording;
            }
        }

        #endregion // Properties

        #region Methods

        /// <summary>
        /// Revert returns the keys it changed, and each of those keys is then removed from the
        /// recording's scorings.
        /// </summary>
        public void RevertActiveGroup()
        {
            ScoringKey[] touchedKeys = _recording.Scorings.Active.Group.Revert();
            foreach (ScoringKey key in touchedKeys)
            {
                _recording.Scorings.Remove(key);
            }
        }

        /// <summary>
        /// Saves active group using a different group name
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool SaveActiveGroupAs(string name)
        {
            // The rename is applied before saving and stays in place even when Save returns false.
            _recording.Scorings.Active.Group.Name = name;
            return _recording.Scorings.Save(_scoringWriter);
        }

        /// <summary>
        /// Returns false and leaves the active group untouched when no group has that name;
        /// otherwise the current group is cleared before the named one is opened and made active.
        /// </summary>
        public bool ActivateGroup(string name)
        {
            if (_recording.Scorings.Groups.Contains(name))
            {
                _recording.Scorings.Active.Group.Clear();
                _recording.Scorings.Active.Group = Recording.Scorings.Groups.Open(name);
                return true;
            }
            return false;
        }

        public void AutoSave()
        {
            _recording.Scorings.AutoSave(_scoringWriter);
        }

        public void Clear()
        {
            _recording.Scorings.Active.Group.Clear();
        }

        #region Delegate functions called from menu, toolbar and the autosave timer

        /// <summary>
        /// Saves scorings to file using the scoring writer
        /// </summary>
        public bool SaveScorings()
        {
            return _recording.Scorings.Save(_scoringWriter);
        }

        public bool DeleteGroup(string name)
        {
            return _recording.Scorings.DeleteGroup(name, _scoringWriter);
        }

        #endregion // Delegate functions called from menu, toolbar and the autosave timer

        #endregion		// Methods
    }
}
