using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ScoringEngine;

namespace BraneRix.DataEngine
{
    using Lorvitor.ComponentModel;

    /// <summary>
    /// While the Scorings class is responsible for the data behind the scorings, the ScoringsController class is responsible for
    /// making various changes to the scorings (adding groups etc.)
    /// </summary>
    public class ScoringsController
    {
        private readonly Lorvitor.ComponentModel.IScoringWriter _writer;

        public ScoringsController(Scorings scorings, Lorvitor.ComponentModel.IScoringWriter writer, string recordingId)
        {
            Scorings = scorings;
            _writer = writer;
            RecordingId = recordingId;
        }

        /// <summary>
        /// Each call passes straight through to Scorings. The controller only adds the writer used
        /// for saving and deleting.
        /// </summary>
        public void New(ScoringKey key)
        {
            Scorings.New(key);
        }

        public void RevertActiveGroup()
        {
            // Revert returns scorings that were never modified, and those are removed from the
            // collection as well.
            var untouchedScoringsToRemove = Scorings.Active.Group.Revert();
            foreach (var scoring in untouchedScoringsToRemove)
            {
                Scorings.Remove(scoring);
            }
        }

        /// <summary>
        /// This method will save the active group with a new name
        /// </summary>

        public bool SaveActiveGroupAs(string name)
        {
            // Renames the active group in place and then saves everything, so no copy under the
            // old name is kept by this call.
            Scorings.Active.Group.Name = name;
            return Scorings.Save(_writer);
        }

        public Scorings Scorings { get; }

        public string RecordingId { get; }

        public bool ActivateGroup(string name)
        {
            // Returns false and leaves the active group untouched when no group has that name.
            if (!Scorings.Groups.Contains(name))
            {
                return false;
            }
            // The current active group is cleared before the named one is opened in its place, so
            // unsaved changes to it are lost.
            Scorings.Active.Group.Clear();
            Scorings.Active.Group = Scorings.Groups.Open(name);
            return true;
        }

        public void AutoSave()
        {
            Scorings.AutoSave(_writer);
        }

        public void Clear()
        {
            Scorings.Active.Group.Clear();
        }

        public bool SaveScorings()
        {
            return Scorings.Save(_writer);
        }

        public bool DeleteGroup(string name)
        {
            return Scorings.DeleteGroup(name, _writer);
        }

        public void DiposeForTesting()
        {
            _writer.DisposeForTesting();
        }
    }
}
