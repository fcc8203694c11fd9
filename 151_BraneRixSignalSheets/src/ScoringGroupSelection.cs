/*
 * Supplies the names of the scoring groups a recording offers, and its imported keys when
 * requested, and raises Refreshed whenever that list may be stale. Initialize stores the import
 * flag, moves the subscriptions from the old recording to the new one and raises Refreshed. The
 * Saved, Opened and Imported events refresh directly. Updates of the active group refresh only
 * when its name changed or is empty, which is tracked through _activeGroupName. Close detaches the
 * handlers.
 */
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;

namespace BraneRix.SignalSheets
{
    public class ScoringGroupSelection
    {
        public event System.EventHandler Refreshed;

        private IRecording _recording;

        /// <summary>
        /// Name of the active group as last seen. OnActiveGroupUpdated compares against it to
        /// filter out updates that leave the name list unchanged.
        /// </summary>
        private string _activeGroupName;

        public void Initialize(
            IRecording recording, 
            bool includeImportKeys)
        {
            IncludeImportKeys = includeImportKeys;

            UnWireRecording();

            _recording = recording;

            WireRecording();

            Refreshed?.Invoke(this, System.EventArgs.Empty);
        }

        public bool IncludeImportKeys
        {
            get;
            private set;
        }

        /// <summary>
        /// An unnamed active group that holds keys appears as an empty-string entry ahead of the
        /// names of non-deleted revisions. For example, an unnamed group with 2 keys and revisions
        /// "A" and "B" (deleted) gives ["", "A"].
        /// </summary>
        public string[] Names
        {
            get
            {
                if (_recording == null)
                    return new string[0];

                List<string> allNames = new List<string>();

                if (_recording.Scorings != null)
                {
                    if (_recording.Scorings.Active.Group != null && _recording.Scorings.Active.Group.Name == string.Empty && _recording.Scorings.Active.Group.ScoringKeys.Length != 0)
                        allNames.Add(string.Empty);

                    allNames.AddRange(_recording.Scorings.Revisions.Where(rev => !rev.Content.IsDeleted).Select(revision => revision.Content.Name));
                }
                return allNames.ToArray();
            }
        }

        /// <summary>
        /// Empty unless IncludeImportKeys is set and a recording exists; otherwise the recording's
        /// keys are filtered to the Imported type.
        /// </summary>
        public ScoringKey[] ImportKeys
        {
            get
            {
                return IncludeImportKeys && _recording != null ? _recording.Scorings.Keys.Where(key => key.Type == ScoringType.Imported).ToArray() : new ScoringKey[0];
            }
        }

        /// <summary>
        /// Detaches the handlers but keeps _recording, so Names and ImportKeys still read it
        /// afterwards.
        /// </summary>
        internal void Close()
        {
            UnWireRecording();
        }

        private void UnWireRecording()
        {
            if ((_recording == null) || (_recording.Scorings == null))
                return;

            _recording.Scorings.Active.Group.Updated -= OnActiveGroupUpdated;

            IMultipleStateScorings multipleStateScorings = _recording.Scorings as IMultipleStateScorings;
            if (multipleStateScorings != null)
            {
                multipleStateScorings.Saved -= OnRefresh;
                multipleStateScorings.Opened -= OnRefresh;
                multipleStateScorings.Imported -= OnRefresh;
            }
        }

        private void WireRecording()
        {
            if ((_recording == null) || (_recording.Scorings == null))
                return;

            // The name is captured at wiring time so the first update compares against the current
            // name.
            _activeGroupName = _recording.Scorings.Active.Group.Name;
            _recording.Scorings.Active.Group.Updated += OnActiveGroupUpdated;

            IMultipleStateScorings multipleStateScorings = _recording.Scorings as IMultipleStateScorings;
            if (multipleStateScorings != null)
            {
                multipleStateScorings.Saved += OnRefresh;
                multipleStateScorings.Opened += OnRefresh;
                multipleStateScorings.Imported += OnRefresh;
            }
        }

        private void OnActiveGroupUpdated(object sender, System.EventArgs e)
        {
            if (_recording.Scorings == null)
                return;

            // An empty name always refreshes: the empty entry in Names appears or disappears with
            // the key count, and comparing names cannot detect that.
            if (_activeGroupName != _recording.Scorings.Active.Group.Name || _recording.Scorings.Active.Group.Name == string.Empty)
            {
                _activeGroupName = _recording.Scorings.Active.Group.Name;
                OnRefresh(sender, e);
            }
        }
        
        private void OnRefresh(object sender, System.EventArgs e)
        {
            Refreshed?.Invoke(this, e);
        }

    }
}
