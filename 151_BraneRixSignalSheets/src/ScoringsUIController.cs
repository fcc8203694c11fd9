/*
 * Wraps a ScoringsController with the user prompts and audit logging that sit around saving,
 * clearing, activating and deleting scoring groups. The nested UserInputs class asks the user
 * through message boxes and a save dialog, and any of its answers can be preset so the prompt is
 * skipped. UserInputsForCloud replaces the save-or-discard flow on Clear when the application is
 * not offline. One of the Initialize overloads must run before the other members, since almost
 * every one of them goes through _controller, and most also go through _inputs. Successful saves,
 * clears and deletes each write an entry tagged with the recording id to the audit logger.
 */
using System;
using log4net;
using Lorvitor.ComponentModel;
using Lorvitor.ScoringEngine;
using Lorvitor.CommonStrings;
using BraneRix.DataEngine;
using System.Windows.Forms;
using Lorvitor.SystemUI;
using Mode = Lorvitor.ComponentModel.Mode;

namespace BraneRix.SignalSheets
{
    public class ScoringsUIController
    {
        /// <summary>
        /// Every prompt has a nullable backing field. Once that field is set, its value is returned
        /// and no dialog is shown. While it is null, each call or read opens a new dialog.
        /// </summary>
        public class UserInputs
        {
            #region Members
            IScorings _scorings;
            DialogResult? _confirmDeletion = null;
            DialogResult? _saveActiveScoring = null;
            DialogResult? _overwriteExistingScoring = null;
            DialogResult? _revertChanges = null;
            string _saveName = null;
            #endregion
            #region Initialisation           
            public UserInputs(IScorings scorings)
            {
                _scorings = scorings;
            }
            #endregion
            public DialogResult ConfirmDeletionOf(string name)
            {
                if(_confirmDeletion != null)
                {
                    return _confirmDeletion.Value;
                }

                string caption = Strings.Warning;
                return MessageBoxEx.Show(string.Format(Strings.AreYouSureToDeleteScoring, name), caption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            }
            public DialogResult ConfirmDeletion
            {
                set
                {
                    _confirmDeletion = value;
                }
            }
            
            public DialogResult SaveActiveScoring
            {
                get
                {
                    if(_saveActiveScoring != null)
                    {
                        return _saveActiveScoring.Value;
                    }
                    string caption = Strings.Properties;
                    // An unnamed active group is shown to the user under the generic
                    // active-scoring name, not as an empty string.
                    string scoringName = (_scorings.Active.Group.Name == string.Empty) ? Strings.ActiveScoringName : _scorings.Active.Group.Name;
                    return MessageBoxEx.Show(string.Format(Strings.SaveChangesTo,scoringName), caption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                }
                set
                {
                    _saveActiveScoring = value;
                }
            }

            /// <summary>
            /// This reads the same _overwriteExistingScoring preset as CanOverwriteExistingScoring,
            /// so setting OverwriteExistingScoring answers both prompts.
            /// </summary>
            internal DialogResult CanUpdateCurrentScoring(string scoringName)
            {
                if (_overwriteExistingScoring != null)
                {
                    return _overwriteExistingScoring.Value;
                }

                string caption = Strings.Properties;
                return MessageBoxEx.Show(string.Format(Strings.ScoringAlreadyExistsOverwriteQuestion, scoringName), caption, MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question);
            }

            internal DialogResult CanOverwriteExistingScoring(string scoringName)
            {
                if(_overwriteExistingScoring != null)
                {
                    return _overwriteExistingScoring.Value;
                }

                string caption = Strings.Properties;
                return MessageBoxEx.Show(string.Format(Strings.ScoringAlreadyExistsOverwriteQuestion, scoringName), caption, MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question);
            }

            public DialogResult OverwriteExistingScoring
            {
                set
                {
                    _overwriteExistingScoring = value;
                }
            }

            public DialogResult RevertChanges
            {
                get
                {
                    return (_revertChanges == null) ? MessageBoxEx.Show(Strings.AllChangesWillBeLostToScoring, Strings.RevertChanges, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) :  _revertChanges.Value;
                }
                set
                {
                    _revertChanges = value;
                }
            }
            /// <summary>
            /// When no name is preset, this opens the save dialog with a suggested name and returns
            /// the confirmed name, or an empty string if the dialog is not confirmed. Callers treat
            /// the empty string as cancel, so a preset of string.Empty also aborts the save.
            /// </summary>
            public string SaveName
            {
                get
                {
                    if(_saveName == null)
                    {
                        using (var saveScoringDialog = new SaveScoringDialog())
                        {
                            // Picks the first unused suffix. For example, if names for suffixes 1
                            // and 2 already exist in Groups, the loop checks 1, then 2, then
                            // suggests 3. The loop ends only when it finds a name that is not
                            // taken.
                            int suffix = 1;
                            while (true)
                            {
                                string suggestedName = string.Format(Strings.SuggestedScoringName, suffix);
                                if (!_scorings.Groups.Contains(suggestedName))
                                {
                                    saveScoringDialog.SuggestedSaveName = suggestedName;
                                    break;
                                }
                                ++suffix;
                            }
                            if (saveScoringDialog.ShowDialog() == DialogResult.OK)
                            {
                                return saveScoringDialog.SavedName;
                            }
                        }
                        return string.Empty;

                    }
                    else
                    {
                        return _saveName;
                    }
                }
                set
                {
                    _saveName = value;
                }
            }
        }

        public class UserInputsForCloud
        {
            #region Members
            IScorings _scorings;
            #endregion
            #region Initialisation           
            public UserInputsForCloud(IScorings scorings)
            {
                _scorings = scorings;
            }
            #endregion
            /// <summary>
            /// An OK answer clears the active scoring and is reported as Yes, so callers can
            /// compare it with the same value the save prompt uses. Any other answer is reported as
            /// Cancel.
            /// </summary>
            public DialogResult ConfirmClearCloudScoring()
            {
                string caption = Strings.Warning;
                var res = MessageBoxEx.Show(Strings.AreYouSureYouWantToClearTheCloudScoring, caption, MessageBoxButtons.OKCancel,
                    MessageBoxIcon.Warning);
                if (res == DialogResult.OK)
                {
                    ClearScoring();
                }

                return res == DialogResult.OK ? DialogResult.Yes : DialogResult.Cancel;
            }

            private void ClearScoring()
            {
                // The null-conditional skips clearing when no scorings object was supplied.
                _scorings?.Active.Clear();
            }
        }
        #region Membership
        #region ILog auditor
        /// <summary>
        /// Audit entries go to the named logger "AuditLogger", not to a logger for this class.
        /// </summary>
        private ILog _auditor = LogManager.GetLogger("AuditLogger");
        #endregion       

        UserInputs _inputs;
        UserInputsForCloud _cloudInputs;
        ScoringsController _controller;
        public ScoringsController Base
        {
            get
            {
                return _controller;
            }
        }
        #endregion
        #region Initialisation
        /// <summary>
        /// Resets every reference, so _controller is null afterwards. AutoSave tolerates this
        /// state; most other members would fail until another overload runs.
        /// </summary>
        public void Initialize()
        {
            _inputs = null;
            _cloudInputs = null;
            _controller = null;
        }
        /// <summary>
        /// Leaves _cloudInputs as it was, so Clear keeps any cloud behaviour from an earlier
        /// initialisation.
        /// </summary>
        public void Initialize(ScoringsController controller)
        {
            _controller = controller;
            _inputs = new UserInputs(controller.Scorings);
        }
        public void Initialize(IRecording recording, IScoringWriter writer)
        {
            // The as-cast gives the controller null scorings when the recording's scorings are not
            // the concrete Scorings type. The cloud inputs below take the uncast
            // recording.Scorings instead.
            _controller = new ScoringsController(recording.Scorings as Scorings, writer, recording.Info.RecID);
            _inputs = new UserInputs(_controller.Scorings);
            _cloudInputs = Constants.Settings.CloudMode == Mode.CloudMode.Offline ? null : new UserInputsForCloud(recording.Scorings);

        }
        #endregion
        
        public void New(ScoringKey key)
        {
            _controller.New(key);
        }
        public UserInputs Inputs
        {
            get
            {
                return _inputs;
            }
        }

        /// <summary>
        /// Returns false without saving or logging when the active group is unmodified. An unnamed
        /// group is routed through Save As, which writes its own audit entry, so a successful save
        /// by that path is logged twice.
        /// </summary>
        public bool SaveActiveGroup()
        {
            bool result = false;
            if (_controller.Scorings.Active.Group.IsModified)
            {
                if (_controller.Scorings.Active.Group.Name == string.Empty)
                {
                    result = SaveActiveGroupAs();
                }
                else
                {
                    result = _controller.SaveScorings();
                }
            }

            if(result)
            {
                LogAuditMessage(string.Format(Lorvitor.CommonStrings.Strings.AuditSavedScoring, _controller.Scorings.Active.Group.Name));
            }
            return result;
        }
        /// <summary>
        /// Returns OK when nothing needed saving, and otherwise returns the user's answer. On Yes,
        /// the scoring is cleared only if the save succeeds, so a failed save still returns Yes
        /// while leaving the scoring in place. Cancel changes nothing.
        /// </summary>
        public DialogResult Clear()
        {
            // In cloud mode the save-or-discard prompt is bypassed, and the cloud confirmation
            // decides the outcome on its own.
            if (Constants.Settings.CloudMode != Mode.CloudMode.Offline && _cloudInputs != null)
                return _cloudInputs.ConfirmClearCloudScoring();

            if (!_controller.Scorings.Active.Group.IsModified)
            {
                _controller.Clear();
                return DialogResult.OK;
            }

            // The name is captured before clearing, so the audit entry still names the group that
            // was cleared.
            string name = _controller.Scorings.Active.Group.Name;
            DialogResult dr = _inputs.SaveActiveScoring;
            if (dr == DialogResult.Yes)
            {
                if (SaveActiveGroup())
                {
                    _controller.Clear();
                    LogAuditMessage(string.Format(Lorvitor.CommonStrings.Strings.AuditClearedScoring, name));
                }
            }
            else if (dr == DialogResult.No)
            {
                // Any exception from reverting is swallowed, so the scoring is still cleared after
                // a No answer.
                try
                {
                    _controller.RevertActiveGroup();
                }
                catch
                {
                }
                _controller.Clear();
            }
            return dr;

        }
        /// <summary>
        /// The current name is kept only for the audit entry; an unnamed group is recorded as
        /// "Untitled". The overwrite prompt appears only when the chosen name differs from the
        /// current one and already exists. Saving under the group's own name goes ahead without
        /// asking.
        /// </summary>
        public bool SaveActiveGroupAs()
        {
            string name = _controller.Scorings.Active.Group.Name;
            if(string.IsNullOrEmpty(name))
            {
                name = Strings.Untitled;
            }
            string saveName = _inputs.SaveName;
            if (saveName == string.Empty)
            {
                return false;
            }

            if ((saveName != _controller.Scorings.Active.Group.Name)
                && _controller.Scorings.Groups.Contains(saveName)
                && _inputs.CanOverwriteExistingScoring(saveName) != DialogResult.Yes)
            {
                return false;
            }

            bool result = _controller.SaveActiveGroupAs(saveName);
            if (result)
            {
                LogAuditMessage(string.Format(Lorvitor.CommonStrings.Strings.AuditSavedScoringAs, name, saveName));
            }
            return result;
        }
        /// <summary>
        /// Returns true when the active set may be replaced: it was unmodified, saved, or the user
        /// declined to save and its content was cleared; false on Cancel or a failed save.
        /// </summary>
        private bool SavePreExisting()
        {
            bool result = !_controller.Scorings.Active.Group.IsModified;
            if (!result)
            {
                if (!_controller.Scorings.Active.Group.IsModified)
                {
                    return true;
                }
                // The save prompt is read once and the answer stored, because every read of
                // SaveActiveScoring can open a new dialog.
                DialogResult dr = _inputs.SaveActiveScoring;
                if (dr == DialogResult.Cancel)
                {
                    return false;
                }

                if (dr == DialogResult.Yes)
                {

                    if (_controller.Scorings.Active.Group.Name == string.Empty)
                    {
                        result = SaveActiveGroupAs();
                    }
                    else
                    {
                        result = _controller.SaveScorings();
                    }
                }
                else
                {
                    _controller.Clear();
                    result = true;
                }
            }
            return result;
        }
        
        public IMarkers ActiveScoring
        {
            get
            { 
                return _controller.Scorings.Active;
            }
        }
        
        
        /// <summary>
        /// Returns false both when the named group is already active and when the user cancels or
        /// the save fails, so a caller cannot tell these cases apart.
        /// </summary>
        public bool ActivateGroup(string name)
        {
            if (_controller.Scorings.Active.Group.Name != name)
            {
                bool result = SavePreExisting();
                if(result)
                {
                    _controller.ActivateGroup(name);
                }
                return result;
            }
            return false;
        }

        public bool ActivateScoring(ScoringKey key)
        {
            bool result = SavePreExisting();
            if(result)
            { 
                // Opening a group with an empty name makes the new active group unnamed, so a
                // later save of it goes through Save As.
                _controller.Scorings.Active.Group = _controller.Scorings.Groups.Open(string.Empty);
                _controller.Scorings.Active.Group.Add(key);
            }
            return result;
        }

        /// <summary>
        /// Toggles membership of the key in the active group: removes it if present, adds it
        /// otherwise.
        /// </summary>
        public void FlipCheckState(ScoringKey key)
        {
            if(_controller.Scorings.Active.Group.Contains(key))
            {
                    _controller.Scorings.Active.Group.Remove(key);
            }
            else
            {
                _controller.Scorings.Active.Group.Add(key);
            }
        }

        internal void Modify()
        {
            // The edit dialog is modal and is disposed when it closes; its result is not checked.
            using (var editActiveScoringGroup = new EditActiveScoringGroup())
            {
                editActiveScoringGroup.Initialize(_controller.Scorings);
                editActiveScoringGroup.ShowDialog();
            }
        }

        public void DeleteGroup(string name)
        {
            if (_inputs.ConfirmDeletionOf(name) == DialogResult.Yes)
            {
                _controller.DeleteGroup(name);
                LogAuditMessage(string.Format(Lorvitor.CommonStrings.Strings.AuditDeletedScoring, name));
            }
        }

        /// <summary>
        /// Goes through DeleteGroup, so the user is still asked to confirm, and the prompt shows
        /// the active group's name.
        /// </summary>
        internal void DeleteActiveGroup()
        {
            string name = _controller.Scorings.Active.Group.Name;
            DeleteGroup(name);
        }

        /// <summary>
        /// Safe to call after the parameterless Initialize, since it checks for a controller, and for a cloud
        /// recording, whose scorings (the server's) the controller does not hold.
        /// </summary>
        internal void AutoSave()
        {
            if(_controller?.Scorings != null)
            {
                _controller.AutoSave();
            }
        }

        /// <summary>
        /// Goes through Clear first, whose prompt result is ignored here. It then builds a
        /// zero-length Tick marker at the current time, adds it to the active scoring, removes it
        /// again and logs the creation.
        /// </summary>
        public void NewScoring()
        {
            Clear();

            Period period = new Period(DateTime.Now, DateTime.Now);
            Lorvitor.ComponentModel.MarkerType markerType = MarkerType.Parse("Tick");
            Marker marker = new Marker(period, markerType);
            _controller.Scorings.Active.Add(marker);
            _controller.Scorings.Active.Remove(marker);
            LogAuditMessage(Strings.AuditCreatedScoring);
        }

        private void LogAuditMessage(string actionMessage)
        {
            // Logs at log4net's Finest level, so entries appear only if the audit logger is
            // configured to accept that level. The payload is an anonymous object that carries the
            // message together with the controller's recording id.
            _auditor.Logger.Log(null, log4net.Core.Level.Finest, new { actionMessage, _controller.RecordingId }, null);
        }
    }
}
