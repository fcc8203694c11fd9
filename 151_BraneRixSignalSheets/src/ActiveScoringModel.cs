/*
 * Exposes the recording's active scoring group as an enumerable of ScoringRepresentation and
 * raises Updated whenever that group may have changed. Initialize detaches handlers from the
 * previous recording, stores and wires the new one, then raises Updated once so listeners refresh
 * straight away. Updates of the active group, and the Saved and Opened events when Scorings
 * implements IMultipleStateScorings, all lead to the same Updated event. IsEmpty, Name and the
 * enumeration are worked out from the current recording on each access, so nothing is cached.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;

namespace BraneRix.SignalSheets
{
    public class ActiveScoringModel : IEnumerable<ScoringRepresentation>
    {
        public ActiveScoringModel()
        {
        }

        /// <summary>
        /// The order matters: unwiring has to run against the old _recording before it is replaced,
        /// or its handlers stay attached and the old recording keeps firing Updated on this model.
        /// </summary>
        public void Initialize(IRecording recording)
        {
            UnWireRecording();

            _recording = recording;

            WireRecording();
            
            RaiseInfoUpdated();
        }

        /// <summary>
        /// Mirrors WireRecording step for step, so each subscription made there is removed here,
        /// and a null Scorings or Active is skipped in the same way.
        /// </summary>
        private void UnWireRecording()
        {
            if (_recording?.Scorings == null)
                return;

            if (_recording.Scorings.Active != null)
                _recording.Scorings.Active.Group.Updated -= OnActiveSetAffected;

            IMultipleStateScorings multipleStateScorings = _recording.Scorings as IMultipleStateScorings;
            if (multipleStateScorings != null)
            {
                multipleStateScorings.Saved -= OnActiveSetAffected;
                multipleStateScorings.Opened -= OnScoringOpened;
            }
        }

        /// <summary>
        /// Opened uses its own argument type, so this adapter forwards it to the shared handler.
        /// </summary>
        void OnScoringOpened(object sender, ScoringOpenedEventArgs e)
        {
            OnActiveSetAffected(this, System.EventArgs.Empty);
        }

        private void WireRecording()
        {
            // Like UnWireRecording this also guards against null Scorings, so a recording
            // without scorings is kept but never wired.
            if (_recording?.Scorings == null)
                return;

            if (_recording.Scorings.Active != null)
                _recording.Scorings.Active.Group.Updated += OnActiveSetAffected;

            IMultipleStateScorings multipleStateScorings = _recording.Scorings as IMultipleStateScorings;
            if (multipleStateScorings != null)
            {
                multipleStateScorings.Saved += OnActiveSetAffected;
                multipleStateScorings.Opened += OnScoringOpened;
            }
        }

        /// <summary>
        /// True when there is no recording, no Scorings or no Active; otherwise true only when the
        /// active group holds zero keys.
        /// </summary>
        public bool IsEmpty
        {
            get 
            {
                if (_recording?.Scorings?.Active == null)
                    return true;

                return _recording.Scorings.Active.Group.ScoringKeys.Length == 0;
            }
        }

        /// <summary>
        /// The getter yields an empty string for a missing or unnamed active group. Otherwise it
        /// yields the name, plus the localized modified marker in parentheses when IsModified is
        /// set: a modified group named "Night" gives "Night (" + Strings.modified + ")".
        /// </summary>
        public string Name
        {
            get 
            {
                if (_recording?.Scorings?.Active == null || _recording.Scorings.Active.Group.Name == string.Empty)
                    return string.Empty;
                

                var sb = new StringBuilder(_recording.Scorings.Active.Group.Name);
                if (_recording.Scorings.Active.Group.IsModified)
                    sb.Append(" (" + Strings.modified + ")");

                return sb.ToString();
            }

            // No null checks here, so it needs an initialized recording whose Scorings has an
            // active group.
            set
            {
                _recording.Scorings.Active.Group.Name = value;
            }
        }

        public event System.EventHandler Updated;
        private IRecording _recording;

        private void OnActiveSetAffected(object sender, System.EventArgs e)
        {
            RaiseInfoUpdated();
        }

        private void RaiseInfoUpdated()
        {
            Updated?.Invoke(this, System.EventArgs.Empty);
        }

        /// <summary>
        /// Lazy iterator that builds new wrappers on each pass, in the order of ScoringKeys, and
        /// yields nothing when there is no active scoring.
        /// </summary>
        private IEnumerator<ScoringRepresentation> Enumerate()
        {
            if (_recording?.Scorings?.Active == null)
                yield break;

            foreach (ScoringKey scoringKey in _recording.Scorings.Active.Group.ScoringKeys)
                yield return new ScoringRepresentation(scoringKey);
        }

        public IEnumerator<ScoringRepresentation> GetEnumerator()
        {
            return Enumerate();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return Enumerate();
        }
    }
}
