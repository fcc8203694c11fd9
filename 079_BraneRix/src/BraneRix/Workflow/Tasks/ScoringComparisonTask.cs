/*
 * Computes agreement statistics between two scorings of the current recording and publishes them
 * as workspace parameters. The settings are the reference and comparison name patterns, a marker
 * group name and whether to compare against the active scoring; Save and Load persist them. The
 * comparison groups live only in memory and are rebuilt from the marker group. GetParameters
 * resolves the marker group by name if needed and finds each scoring by the first group name its
 * pattern matches. It then runs KappaStatistics over the recording and turns kappa, agreement and
 * each matrix cell into a parameter, with _Representer naming cells after the comparison groups.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using BraneRix.ApplicationModel;
using BraneRix.ComponentModel;
using BraneRix.Statistics;
using BraneRix.Workflow.Tasks.Exportables;

namespace BraneRix.Workflow.Tasks {
    [Serializable]
    public class ScoringComparisonTask : ExportableWorkflowTask {
        #region Members

        /// <summary>
        /// Resolved marker group. It is null until ApplyMarkerGroup runs, and GetParameters uses
        /// that to decide whether to look the group up by MarkerGroup.
        /// </summary>
        private IMarkerGroup _markerGroup;
        /// <summary>
        /// Comparison groups whose expressions feed KappaStatistics. Save does not write them, so
        /// after Load they stay empty until the marker group is applied.
        /// </summary>
        private ComparisonGroupCollection _groups = new ComparisonGroupCollection();

        #endregion

        #region Constructor

        public ScoringComparisonTask() {}
        /// <summary>
        /// Each group is cloned, so the copy and the original don't share ComparisonGroup
        /// instances. _markerGroup is not copied, so the copy's first GetParameters call looks the
        /// group up by name again and, if it finds one, replaces the cloned groups.
        /// </summary>
        public ScoringComparisonTask(ScoringComparisonTask other) : base(other) {
            _init(other.ReferenceScoringPattern, 
                  other.ComparisonScoringPattern, 
                  other.MarkerGroup, 
                  other.UseActiveScoring, 
                  other._groups);
        }
        public ScoringComparisonTask(string referenceScoringPattern, 
                                     string comparisonScoringPattern, 
                                     string markerGroup, 
                                     bool useActiveScoring) {
            _init(referenceScoringPattern, 
                  comparisonScoringPattern, 
                  markerGroup, 
                  useActiveScoring, 
                  null);
        }
        /// <summary>
        /// Shared by both constructors. A null groups sequence leaves _groups empty.
        /// </summary>
        private void _init(string referenceScoringPattern,
                           string comparisonScoringPattern,
                           string markerGroup,
                           bool useActiveScoring,
                           IEnumerable<ComparisonGroup> groups) {
            ReferenceScoringPattern = referenceScoringPattern;
            ComparisonScoringPattern = comparisonScoringPattern;
            MarkerGroup = markerGroup;
            UseActiveScoring = useActiveScoring;
            if (groups != null) {
                foreach (ComparisonGroup item in groups) {
                    _groups.Add(item.Clone());
                }
            }
        }
        public override string Label {
            // Joins the label string, a separator resource and the marker group name.
            get { return string.Format(LabelStrings.ScoringComparisonTask_11() + Resources2.ScoringComparisonTask_12 + MarkerGroup); }
        }
        public override WorkflowTask Clone() {
            return new ScoringComparisonTask(this);
        }

        #endregion

        #region Properties

        public string ReferenceScoringPattern { get; set; }
        public string ComparisonScoringPattern { get; set; }
        public string MarkerGroup { get; set; }
        public bool UseActiveScoring { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Replaces all groups with one group per marker type in the given group. Each new group is
        /// named by the type's Classification text and holds only that type, so a group with three
        /// types yields three comparison groups. Each AddGroup call marks the task dirty.
        /// </summary>
        internal void ApplyMarkerGroup(IMarkerGroup group) {
            MarkerGroup = group.Name;
            _markerGroup = group;
            _groups.Clear();
            foreach (IMarkerTypeInfo typeInfo in group.Types) {
                string sleep = typeInfo.Type.Classification.ToString();
                AddGroup(new ComparisonGroup(sleep, 
                                             new [] { typeInfo.Type }));
            }
        }
        public void AddGroup(ComparisonGroup group) {
            this._groups.Add(group);
            this.MarkDirty();
        }
        /// <summary>
        /// Takes the given group out of the collection and marks the task dirty.
        /// </summary>
        internal void AppendGroup(ComparisonGroup group) {
            this._groups.Remove(group);
            this.MarkDirty();
        }
        /// <summary>
        /// Returns the live collection, not a copy, so a caller's changes affect the next
        /// computation.
        /// </summary>
        internal ComparisonGroupCollection GetGroups() {
            return _groups;
        }

        #endregion

        #region Protected Methods

        public override void Save(XmlWriter writer) {
            base.Save(writer);
            // The flag is written as Constants.Xml.True or Constants.Xml.False. Load reads any
            // other text as false.
            writer.WriteElementString(Constants.Xml.UseActiveScoring, (UseActiveScoring == true) ? Constants.Xml.True : Constants.Xml.False);
            writer.WriteElementString(Constants.Xml.ReferenceScoringPattern, this.ReferenceScoringPattern);
            writer.WriteElementString(Constants.Xml.ComparisonScoringPattern, this.ComparisonScoringPattern);
            writer.WriteElementString(Constants.Xml.MarkerGroup, this.MarkerGroup);
        }
        public override void Load(XmlNode node) {
            // Each element is optional. A missing element leaves the current property value
            // unchanged.
            base.Load(node);
            if(node[Constants.Xml.UseActiveScoring]!=null) {
                this.UseActiveScoring = (node[Constants.Xml.UseActiveScoring].InnerText == Constants.Xml.True);
            }
            if (node[Constants.Xml.ReferenceScoringPattern] != null) {
                this.ReferenceScoringPattern = node[Constants.Xml.ReferenceScoringPattern].InnerText;
            }
            if (node[Constants.Xml.ComparisonScoringPattern] != null) {
                this.ComparisonScoringPattern = node[Constants.Xml.ComparisonScoringPattern].InnerText;
            }
            if (node[Constants.Xml.MarkerGroup] != null) {
                this.MarkerGroup = node[Constants.Xml.MarkerGroup].InnerText;
            }
        }

        /// <summary>
        /// When either scoring can't be found, logs which one is missing and returns an empty
        /// array. Otherwise the result holds kappa first, agreement second, then one parameter per
        /// flattened matrix cell.
        /// </summary>
        protected override IWorkspaceParameter[] GetParameters() {
            if (_markerGroup == null) {
                _FindMarkerGroup();
            }
            WorkspaceParameter p;
            List<IWorkspaceParameter> result = new List<IWorkspaceParameter>();
            IScorings scorings = Instance.Workspace.Recording.Scorings;
            IPerspective reference = _FindGroup(this.ReferenceScoringPattern);
            // With UseActiveScoring set, the comparison pattern is ignored and the active scoring
            // is used instead.
            IPerspective comparison = (this.UseActiveScoring == false) ? _FindGroup(this.ComparisonScoringPattern) : scorings.Active;
            if (reference != null && comparison != null) {
                // The group expressions define the categories that are compared. Calculate
                // receives the workspace epoch size and the recording's start and stop times.
                KappaStatistics stats = new KappaStatistics(reference, comparison, _groups.GetExpressions(), false);
                ComparisonResults results = stats.Calculate(Instance.Workspace.EpochSize, Instance.Workspace.Recording.StartTime, Instance.Workspace.Recording.StopTime);
                result.Add(_CreateKappaParameter(results.Kappa));
                result.Add(_CreateAgreementParameter(results.Agreement));
                foreach (KappaComparisonCount kappaComparisonCount in results.Matrix.Flatten()) {
                    p = new WorkspaceParameter(kappaComparisonCount.Value);
                    // Name uses the cell's default text. Label goes through the representer, so it
                    // shows comparison group names wherever an expression matches one.
                    p.Name = kappaComparisonCount.ToString();
                    p.Label = kappaComparisonCount.ToString(CreateRepresenter());
                    p.Description = string.Format(LabelStrings.FrequencyDetail(), p.Name);
                    p.CategoryLabel = LabelStrings.ResultParameterCategory();
                    result.Add(p);
                }
            } else {
                // Names the reference scoring when it is missing, otherwise the comparison
                // scoring.
                string err = string.Format(Resources2.ScoringComparisonTask_10, ((reference == null) ? Resources2.ScoringComparisonTask_8 : ((comparison == null) ? Resources2.ScoringComparisonTask_9 : string.Empty)));
                Instance.Logger.Info(err);
            }
            return result.ToArray();
        }
        private void _FindMarkerGroup() {
            // Looks the group up by its saved name. If none is found, _markerGroup stays null and
            // the lookup repeats on every GetParameters call.
            IMarkerGroup group = Instance.Workspace.Application.Events.Groups[MarkerGroup];
            if (group != null) {
                this.ApplyMarkerGroup(group);
            }
        }
        /// <summary>
        /// Matching is case-insensitive and unanchored, so the pattern may match anywhere in a
        /// name. The first matching name, in the order Names yields them, is opened as a
        /// perspective; null is returned when nothing matches.
        /// </summary>
        private IPerspective _FindGroup(string pattern) {
            System.Text.RegularExpressions.Regex rx = new System.Text.RegularExpressions.Regex(pattern,
                System.Text.RegularExpressions.RegexOptions.Compiled | System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            foreach (string k in Instance.Workspace.Recording.Scorings.Groups.Names) {
                if (rx.IsMatch(k)) {
                    return Instance.Workspace.Recording.Scorings.Queries.Open(Instance.Workspace.Recording.Scorings.Groups[k]);
                }
            }
            return null;
        }
        internal RepresenterDelegate CreateRepresenter() {
            return new RepresenterDelegate(_Representer);
        }
        private IWorkspaceParameter _CreateKappaParameter(double value) {
            // A NaN kappa is published as -1.
            if (double.IsNaN(value)) {
                value = -1;
            }
            WorkspaceParameter parameter = new WorkspaceParameter(value);
            parameter.Name = Constants.WorkspaceParameterNames.Kappa;
            parameter.Label = LabelStrings.ScoringComparisonTask_0();
            parameter.Description = LabelStrings.ScoringComparisonTask_1();
            parameter.CategoryLabel = LabelStrings.ResultParameterCategory();
            return parameter;
        }
        private IWorkspaceParameter _CreateAgreementParameter(double value) {
            // A NaN agreement is published as -1, the same as kappa.
            if (double.IsNaN(value)) {
                value = -1;
            }
            WorkspaceParameter parameter = new WorkspaceParameter(value);
            parameter.Name = Constants.WorkspaceParameterNames.Agreement;
            parameter.Label = LabelStrings.ScoringComparisonTask_3();
            parameter.Description = LabelStrings.ScoringComparisonTask_4();
            parameter.CategoryLabel = LabelStrings.ResultParameterCategory();
            return parameter;
        }

        #endregion

        #region Overridables

        public override string PluginID {
            // Creates a plugin instance only to read its ID, which ties this task to
            // KappaComparisonTaskPlugin.
            get { return new KappaComparisonTaskPlugin().ID; }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Returns the name of the first group whose Expression equals the value by ==. When no
        /// group matches, falls back to the expression's own text.
        /// </summary>
        private string _Representer(Expression value) {
            string result = null;
            foreach (ComparisonGroup item in this._groups) {
                if (value == item.Expression) {
                    result = item.Name;
                    break;
                }
            }
            if (result == null) {
                return value.ToString();
            }
            return result;
        }
        #endregion
    }
}
