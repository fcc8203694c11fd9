/*
 * Chooses which scoring group of the recording becomes the active scoring's group, using one of
 * three methods. FirstAvailable keeps the active scoring, LastModified takes the most recently
 * modified group, and RegularExpressions takes the first group whose name matches a pattern.
 * OnStarted returns whether a scoring was found, and _SelectScoringGroup performs the switch. The
 * method and the pattern are persisted and described in the label.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using BraneRix.ComponentModel;
using BraneRix.Workflow.Tasks.SingleInputSteps;
using System.Text.RegularExpressions;
using BraneRix.DataEngine;

namespace BraneRix.Workflow.Tasks {
    [Serializable]
    public class SelectScoringTask : WorkflowTask {
        #region Members

        private string _pattern;
        /// <summary>
        /// Defaults to FirstAvailable, the enum's first member.
        /// </summary>
        private ScoringSelectionMethod _selectionMethod;

        #endregion

        #region Constructor

        public SelectScoringTask() { }
        public SelectScoringTask(SelectScoringTask other) : base(other) {
            this._pattern = other._pattern;
            this._selectionMethod = other._selectionMethod;
        }

        #endregion

        #region Properties

        public override string Label {
            get {
                string msg = Resources2.SelectScoringTask_0;
                // The pattern text appears in the label only for RegularExpressions.
                switch (SelectionMethod) {
                    case ScoringSelectionMethod.FirstAvailable:
                        msg += Resources2.SelectScoringTask_1;
                        break;
                    case ScoringSelectionMethod.LastModified:
                        msg += Resources2.SelectScoringTask_2;
                        break;
                    case ScoringSelectionMethod.RegularExpressions:
                        msg += Resources2.SelectScoringTask_3 + Pattern + Resources2.SelectScoringTask_4;
                        break;
                }
                return msg;
            }
        }
        public string Pattern {
            get { return _pattern; }
            set { _pattern = value; }
        }
        public ScoringSelectionMethod SelectionMethod {
            get { return _selectionMethod; }
            set { _selectionMethod = value; }
        }
        public override WorkflowTask Clone() {
            return new SelectScoringTask(this);
        }

        #endregion

        #region Implementation of IPersistable

        public override void Save(XmlWriter writer) {
            base.Save(writer);
            // The method is saved by member name and Load parses that name, so renaming enum
            // members makes saved tasks fail to load.
            writer.WriteElementString(Constants.Xml.SelectionMethod, _selectionMethod.ToString());
            writer.WriteElementString(Constants.Xml.MatchingPattern, _pattern);
        }
        public override void Load(XmlNode node) {
            base.Load(node);
            if (node[Constants.Xml.SelectionMethod] != null) {
                _selectionMethod = (ScoringSelectionMethod)Enum.Parse(typeof(ScoringSelectionMethod), node[Constants.Xml.SelectionMethod].InnerText);
            }
            if (node[Constants.Xml.MatchingPattern] != null) {
                _pattern = node[Constants.Xml.MatchingPattern].InnerText;
            }
        }

        #endregion

        #region Implementation of WorkflowTask

        protected override bool OnStarted() {
            bool result = false;
            switch (_selectionMethod) {
                case ScoringSelectionMethod.FirstAvailable:
                    // Changes nothing; it only reports whether an active scoring exists.
                    if (Instance.Workspace.Recording.Scorings.Active != null) {
                        result = true;
                    }
                    break;

                case ScoringSelectionMethod.LastModified:
                    IScoringGroup group, selection;
                    DateTime now = DateTime.MinValue;
                    selection = null;
                    foreach (string name in Instance.Workspace.Recording.Scorings.Groups.Names) {
                        group = Instance.Workspace.Recording.Scorings.Groups[name];
                        // The comparison is strict, so on equal dates the name earlier in Names
                        // order wins. A group dated DateTime.MinValue is never picked.
                        if(group.DateModified > now) {
                            now = group.DateModified;
                            selection = group;
                        }
                    }
                    if(selection != null) {
                        _SelectScoringGroup(selection.Name);
                        result = true;
                    } else {
                        result = false;
                    }
                    
                    break;

                case ScoringSelectionMethod.RegularExpressions:
                    // Case-insensitive, unanchored match. The first matching name in Names order
                    // is selected and the loop stops; with no match the result stays false.
                    Regex rx = new Regex(_pattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);
                    foreach (string name in Instance.Workspace.Recording.Scorings.Groups.Names) {
                        if (rx.IsMatch(name) == true) {
                            _SelectScoringGroup(name);
                            result = true;
                            break;
                        }
                    }
                    break;
            }
            return result;
        }
        protected override void OnCompleted() {}
        protected override void OnReset() {}
        protected override void OnContinue() {}
        protected override void OnStopped() {}

        #endregion

        #region Overridables

        public override string PluginID {
            get { return new SelectScoringTaskPlugin().ID; }
        }

        #endregion

        #region Private Members

        private void _SelectScoringGroup(string name) {
            // Requires an active scoring. Its current group is cleared before the named group is
            // opened and assigned.
            Instance.Workspace.Recording.Scorings.Active.Group.Clear();
            Instance.Workspace.Recording.Scorings.Active.Group = Instance.Workspace.Recording.Scorings.Groups.Open(name);
            // (the program maps a recording's markers as its scorings are read: SignalMarkerMapper)
        }

        #endregion

        #region Types

        /// <summary>
        /// Saved tasks store the member name.
        /// </summary>
        public enum ScoringSelectionMethod {
            FirstAvailable, LastModified, RegularExpressions
        }

        #endregion
    }
}
