/*
 * Derives enable states for scoring commands from the recording given to Initialize, computing
 * each one fresh on every read. Clear, save-as and property editing need an active group with at
 * least one key. Delete also needs a non-empty name, and save also needs the group to be unnamed
 * or modified.
 */
using Lorvitor.ComponentModel;

namespace BraneRix.SignalSheets
{
    public class ScoringsModel
    {
        public ScoringsModel()
        {
        }

        public void Initialize(IRecording recording)
        {
            _recording = recording;
        }

        private IRecording _recording;

        /// <summary>
        /// Only a recording is required here, even one without scorings.
        /// </summary>
        public bool NewScoringEnabled => _recording != null;


        public bool ClearScoringEnabled => _recording?.Scorings?.Active != null && _recording.Scorings.Active.Group.ScoringKeys.Length != 0;


        public bool DeleteScoringEnabled => ClearScoringEnabled && _recording.Scorings.Active.Group.Name != string.Empty;

        public bool SaveScoringEnabled => ClearScoringEnabled && ((_recording.Scorings.Active.Group.Name == string.Empty) || _recording.Scorings.Active.Group.IsModified);

        public bool SaveScoringAsEnabled => ClearScoringEnabled;


        /// <summary>
        /// Same as ClearScoringEnabled, but it also tolerates a null Group or ScoringKeys.
        /// </summary>
        public bool ModifyEnabled => _recording?.Scorings?.Active?.Group?.ScoringKeys != null && _recording.Scorings.Active.Group.ScoringKeys.Length != 0;


        public bool CanEditScoringProperties => ClearScoringEnabled;
    }
}
