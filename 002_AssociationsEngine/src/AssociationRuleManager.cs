/*
 * Keeps a list of marker rules that pair trigger markers with nearby target markers, and rewrites
 * markers in the scorings according to what those rules return. Rules run either as a batch over
 * all statistics or on a local slice whenever a marker is added to or deleted from the active
 * scoring. Enabled rules and their combined trigger and target expressions are cached lazily until
 * Save calls Reset. Every write back to the scorings is bracketed by Unsubscribe and Subscribe, so
 * the manager's own Remove and Add calls do not re-enter its event handlers. SetDatabases fills
 * static fields shared by all instances, and it must run before construction for stored rules to
 * be found.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using System.Globalization;
using Associations.Core;
using Associations.Core.Models;
using Associations.Core.Rules;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.DetectorLibrary.Extensions;
using Constants = Lorvitor.ComponentModel.Constants;
using log4net;

namespace Associations.Engine
{
    public class AssociationRuleManager : IDisposable
    {
        /// <summary>
        /// Taken from _scorings.Active once, in the constructor; event handlers stay attached to
        /// this scoring, while updates go through _scorings.Active each time they run.
        /// </summary>
        readonly IMarkers _markers;
        readonly IScorings _scorings;
        readonly IStatistics _statistics;
        /// <summary>
        /// Static and shared by all instances; when null, stored rules are neither loaded from it
        /// nor saved to it.
        /// </summary>
        static IData _localData;
        static IData _globalData;

        public const string AutomaticArousalAssociationSetting = "AutomaticArousalAssociationSetting";

        /// <summary>
        /// Lazy caches; null means "not yet computed", and Reset sets them all back to null.
        /// </summary>
        List<IMarkerRule> _activeRules;
        Expression _activeTargets;
        Expression _activeTriggers;
        ChangeEventRule _activeChangeRule;

        private static readonly ILog _logger = LogManager.GetLogger("AssociationRuleManager");

        /// <summary>
        /// True between Unsubscribe and Subscribe; both marker handlers return at once while it is
        /// set.
        /// </summary>
        public bool AnalysisRunning { get; set; }

        public List<IMarkerRule> Rules { get; }

        public bool IsAutomatic { get; private set; }

        /// <summary>
        /// Only affects instances built afterwards, since InitializeRules reads these fields in the
        /// constructor.
        /// </summary>
        public static void SetDatabases(IData localData, IData globalData)
        {
            _localData = localData;
            _globalData = globalData;
        }

        public AssociationRuleManager(IStatistics statistics, IScorings scorings)
        {
            _scorings = scorings;
            _statistics = statistics;

            // this currently assumes AutoArousal association events only occur in the active scoring
            _markers = _scorings.Active;

            Rules = new List<IMarkerRule>();
            // Rules and IsAutomatic are set before the handlers are attached.
            InitializeRules();

            Subscribe();
        }

        /// <summary>
        /// Process rules in batch
        /// </summary>
        /// <param name="rules">A null list will default to using all active rules.</param>
        public string BatchProcess(List<IMarkerRule> rules = null, bool cliOutputFormat = false)
        {
            // A null argument falls back to the cached list of enabled rules.
            rules = rules ?? ActiveRules;

            var changeCounts = RunBatchProcess(rules, null);

            var sb = new StringBuilder();
            foreach (var (name, count) in changeCounts)
            {
                // The CLI form gives "name: count events" on one line; the other form puts the
                // count on an indented second line, and AppendLine adds a blank line after it.
                string line = cliOutputFormat ? $"{name}: {count} {Strings.Events.ToLower(CultureInfo.CurrentUICulture)}" : $"{name}: \r\n\t{count} {Strings.Events.ToLower(CultureInfo.CurrentUICulture)}\r\n";
                sb.AppendLine(line);
            }

            return sb.ToString();
        }
        /// <summary>
        /// Process active rules/markers in batch
        /// </summary>
        public List<(string Name, int Changes)> RunBatchProcess(IProgress<double> progress = null) => RunBatchProcess(ActiveRules, progress);

        /// <summary>
        /// Runs each rule over the full statistics, keeps one change per marker ID, applies those
        /// changes, and returns how many each rule name applied. If anything throws, the error is
        /// logged and an empty list is returned; the finally block always reattaches the handlers.
        /// </summary>
        private List<(string Name, int Changes)> RunBatchProcess(List<IMarkerRule> rules, IProgress<double> progress = null)
        {
            var changeCounts = new List<(string Name, int Changes)>();
            try
            {
                Unsubscribe();
                var allChanges = new List<MarkerChangeByRule>();
                var ruleChangeCount = new Dictionary<string, int>(rules.Count);

                for (var i = 0; i < rules.Count; i++)
                {
                    var ruleToProcess = rules[i];
                    var changes = ruleToProcess.BatchProcess(_statistics);
                    allChanges.AddRange(changes);
                    // Starting each name at 0 keeps rules that applied nothing in the result; two
                    // rules with the same name share one entry.
                    ruleChangeCount[ruleToProcess.Name] = 0;
                    // Progress is reported before the rule's work is counted, so with 4 rules the
                    // reports are 0, 0.25, 0.5 and 0.75, and 1.0 is never sent.
                    progress?.Report((double)i / rules.Count);
                }

                var filteredChanges = FilterChanges(allChanges);
                UpdateScoringWithMarkerChangesAndKeepCount(filteredChanges.Values, ruleChangeCount);

                changeCounts = ruleChangeCount.Select(kvp => (kvp.Key, kvp.Value)).ToList();
            }
            catch (Exception e)
            {
                _logger.Error("Error batch processing rules", e);
            }
            finally
            {
                Subscribe();
            }

            return changeCounts;
        }

        /// <summary>
        /// Clears the caches so the Active* members are rebuilt from the new list. IsAutomatic is
        /// only held in memory here. Without local data the rules are not stored; with it, all
        /// stored descriptions are deleted before each rule's settings are written.
        /// </summary>
        public void Save(List<IMarkerRule> rules, bool isAutomatic)
        {
            IsAutomatic = isAutomatic;
            Reset();
            Rules.Clear();
            Rules.AddRange(rules);
            if (_localData == null)
                return;

            _localData.DeleteAll<RuleDescription>();
            foreach (var r in rules)
                _localData.Write(r.GetRuleSettings());
        }

        /// <summary>
        /// Builds new rule instances on every access. Its four entries match the count that
        /// InitializeRules expects from stored data.
        /// </summary>
        public List<IMarkerRule> DefaultRules => new List<IMarkerRule>
        {
            AssociatedRule.RespiratoryArousalAssociatedRule(5),
            AssociatedRule.PLMArousalAssociatedRule(0.5),
            AssociatedRule.LMArousalAssociatedRule(0.5),
            ChangeEventRule.SpontaneousArousalChangeEventRule,
        };

        /// <summary>
        /// Get the change with the lowest rule order for each marker (a change in rule order removes a later change)
        /// </summary>
        private static Dictionary<string, MarkerChangeByRule> FilterChanges(IEnumerable<MarkerChangeByRule> changes)
        {
            // For each marker ID the first change with the lowest RuleOrder wins. For example,
            // changes to "a" with orders 2, 1, 1 leave the first order-1 change, because a tie
            // does not replace the entry.
            var filteredChanges = new Dictionary<string, MarkerChangeByRule>();
            foreach (var change in changes)
            {
                if (!filteredChanges.TryGetValue(change.ID, out var existingChange)
                    || change.RuleOrder < existingChange.RuleOrder)
                    filteredChanges[change.ID] = change;
            }
            return filteredChanges;
        }

        /// <summary>
        /// Adds and removes a list of marker changes, and keeps track of how many removals/additions occur
        /// </summary>
        private void UpdateScoringWithMarkerChangesAndKeepCount(IEnumerable<MarkerChangeByRule> markerChanges,
            Dictionary<string, int> ruleChangeCount = null)
        {
            // The counts are optional; HandleMarkerChange and HandleNonAssociativeMarker pass
            // none.
            var keepCount = ruleChangeCount != null;
            foreach (var markerChange in markerChanges)
            {
                // A change is applied only if it is marked different and its old marker's scoring
                // key exists, yet the swap always targets the active scoring. Counts go up only
                // for rule names already in the dictionary.
                if (markerChange.IsDifferent && _scorings.Keys.Contains(markerChange.OldMarker.Properties.ScoringKey))
                {
                    if (keepCount && ruleChangeCount.ContainsKey(markerChange.RuleName))
                        ruleChangeCount[markerChange.RuleName]++;

                    _scorings.Active.Remove(markerChange.OldMarker);
                    _scorings.Active.Add(markerChange.NewMarker);
                }
            }
        }

        private void InitializeRules()
        {
            // Local data is used only if it holds exactly 4 rule descriptions, then global data
            // under the same test. Any other count, such as 3 or 5, falls through to DefaultRules.
            var dataToLookForRules = (_localData != null && _localData.Count<RuleDescription>() == 4) ? _localData
                : (_globalData != null && _globalData.Count<RuleDescription>() == 4) ? _globalData : null;

            if (dataToLookForRules != null)
                LoadRules(dataToLookForRules);
            else
                Rules.AddRange(DefaultRules);

            // This flag is read from the user settings, whatever source the rules came from.
            IsAutomatic = GetAutomaticSetting();
        }

        private void LoadRules(IData data)
        {
            // Sorting by OrderNumber makes the order of Rules follow the stored order.
            var ruleDescriptions = data.All<RuleDescription>().ConvertTo<RuleDescription>()
                .OrderBy(a => a.OrderNumber).ToList();

            if (!ruleDescriptions.Any())
                return;

            foreach (var ruleDescription in ruleDescriptions)
            {
                // Descriptions of any other type are skipped, so Rules can end up with fewer than
                // four entries.
                switch (ruleDescription.Type)
                {
                    case "AssociatedRule":
                        Rules.Add(new AssociatedRule(ruleDescription));
                        break;
                    case "ChangeEventRule":
                        Rules.Add(new ChangeEventRule(ruleDescription));
                        break;
                }
            }
        }

        private void Active_MarkerAdded(object sender, MarkerEventArgs e)
        {
            if (AnalysisRunning) //logic if this is part of the batch process
                return;

            // An added marker is processed if it matches either expression; a deleted one only if
            // it is a trigger.
            if (IsMarkerTrigger(e.Marker) || IsMarkerTarget(e.Marker))
                HandleMarkerChange(e.Marker);
        }

        private void Active_MarkerDeleted(object sender, MarkerEventArgs e)
        {
            if (AnalysisRunning) //logic if this is part of the batch process
                return;

            if (!IsMarkerTrigger(e.Marker))
                return;

            HandleMarkerChange(e.Marker);
        }

        /// <summary>
        /// Does nothing unless automatic mode is on. The marker's period is widened by the active
        /// rules. A trigger then pulls in nearby targets and their triggers, while a target pulls
        /// in only triggers. The active rules are rerun on the statistics slice covering that whole
        /// span.
        /// </summary>
        private void HandleMarkerChange(Marker m)
        {
            if (!IsAutomatic)
                return;

            var extendedPeriod = ExtendedPeriod(m.Period);

            var markerIsTrigger = IsMarkerTrigger(m);
            var periodOfMarkerInfluence = markerIsTrigger ? FindTargetsAndTriggersInPeriod(extendedPeriod)
                : FindTriggersInPeriod(extendedPeriod);

            // When nothing related lies nearby, only the change-event path may apply.
            if (periodOfMarkerInfluence == null || periodOfMarkerInfluence.IsEmpty)
            {
                HandleNonAssociativeMarker(m, markerIsTrigger);
                return;
            }

            // Merges the found periods with the widened period, so that Enclosing below yields one
            // span covering all of them.
            var recomputePeriodOfInfluence = periodOfMarkerInfluence | extendedPeriod;

            var subsetStats = _statistics[recomputePeriodOfInfluence.Enclosing];
            if (subsetStats == null) // This can occur when the electrode count changes and it hasn't been recomputed.
                return;

            var allChanges = new List<MarkerChangeByRule>();
            foreach (var rule in ActiveRules)
            {
                var changes = rule.BatchProcess(subsetStats);
                allChanges.AddRange(changes);
            }

            // Returning here skips detaching and reattaching the handlers when there is nothing to
            // write.
            if (allChanges.Count == 0)
                return;

            var filteredChanges = FilterChanges(allChanges);
            try
            {
                Unsubscribe();
                UpdateScoringWithMarkerChangesAndKeepCount(filteredChanges.Values);
            }
            finally
            {
                Subscribe();
            }
        }

        /// <summary>
        /// Detaches only from the scoring captured at construction.
        /// </summary>
        public void Dispose()
        {
            _markers.MarkerAdded -= Active_MarkerAdded;
            _markers.MarkerDeleted -= Active_MarkerDeleted;
        }

        void Subscribe()
        {
            AnalysisRunning = false;
            _markers.MarkerAdded += Active_MarkerAdded;
            _markers.MarkerDeleted += Active_MarkerDeleted;
        }

        void Unsubscribe()
        {
            AnalysisRunning = true;
            _markers.MarkerAdded -= Active_MarkerAdded;
            _markers.MarkerDeleted -= Active_MarkerDeleted;
        }

        /// <summary>
        /// Acts only on non-trigger markers, and only when an active ChangeEventRule exists. That
        /// rule alone is run over the statistics for the marker's own period, and its changes are
        /// applied without filtering by RuleOrder.
        /// </summary>
        void HandleNonAssociativeMarker(Marker m, bool markerIsTrigger)
        {
            if (markerIsTrigger || ActiveChangeEventRule == null)
                return;

            var subsetStats = _statistics[m.Period];
            if (subsetStats == null) // This can occur when the electrode count changes and it hasn't been recomputed.
                return;
            var changeEventChanges = ActiveChangeEventRule.BatchProcess(subsetStats);
            Unsubscribe();
            UpdateScoringWithMarkerChangesAndKeepCount(changeEventChanges);
            Subscribe();
        }

        /// <summary>
        /// Returns null when no active rule has a trigger expression, and an empty result when no
        /// trigger lies in the period.
        /// </summary>
        Periods FindTriggersInPeriod(Period period)
        {
            if (ActiveTriggers == null)
                return null;
            var triggers = _markers.Find(period, use: ActiveTriggers);
            return triggers.ToPeriods();
        }

        /// <summary>
        /// Returns null if no rule has a target expression or no target lies in the period.
        /// Otherwise it starts from the target periods and adds the triggers found in each target's
        /// widened period.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        Periods FindTargetsAndTriggersInPeriod(Period period)
        {
            // Find the targets.

            if (ActiveTargets == null)
                return null;
            var targets = _markers.Find(period, use: ActiveTargets);
            var targetPeriods = targets.ToPeriods();

            if (targetPeriods.IsEmpty)
                return null;

            // Pair them with the triggers.

            var triggerPeriodList = new Periods(targetPeriods);

            foreach (var targetPeriod in targetPeriods)
            {
                var extendedPeriod = ExtendedPeriod(targetPeriod);
                var triggerPeriods = FindTriggersInPeriod(extendedPeriod);

                if (triggerPeriods != null && triggerPeriods.Any())
                    triggerPeriodList.Add(triggerPeriods);
            }

            return triggerPeriodList;
        }

        private static bool GetAutomaticSetting()
        {
            // Returns false when no settings are stored or the key is absent; the name is set
            // before the value is read.
            var props = SettingsPropertiesManager.Load("Settings", Constants.Settings.UserName);

            if (props == null)
                return false;

            props.Name = "ApplicationSettings";
            return props.GetBoolValue(AutomaticArousalAssociationSetting, false);
        }

        void Reset()
        {
            _activeRules = null;
            _activeTriggers = null;
            _activeTargets = null;
            _activeChangeRule = null;
        }

        /// <summary>
        /// A null expression counts as no match.
        /// </summary>
        bool IsMarkerTarget(Marker m) => ActiveTargets?.Matches(m) == true;

        bool IsMarkerTrigger(Marker m) => ActiveTriggers?.Matches(m) == true;

        /// <summary>
        /// Each active rule widens p in its own way, and Enclosing gives the one span covering them
        /// all. If one rule gives [t-5, t+5] and another [t-1, t+1], the result is [t-5, t+5].
        /// </summary>
        Period ExtendedPeriod(Period p)
        {
            var p2 = new Periods(ActiveRules.Select(r => r.ExtendPeriod(p)));
            return p2.Enclosing;
        }

        /// <summary>
        /// Changing Enabled on a rule after this is cached has no effect until Reset.
        /// </summary>
        List<IMarkerRule> ActiveRules => _activeRules ?? (_activeRules = Rules.Where(r => r.Enabled).ToList());

        /// <summary>
        /// Null if no active rule has a target expression; a non-null result is
        /// cached until Reset.
        /// </summary>
        Expression ActiveTargets => _activeTargets ?? (_activeTargets = ActiveRules
                                        .Select(r => r.TargetExpression)
                                        .Where(t => t != null)
                                        .DefaultIfEmpty()
                                        .Aggregate((x, y) => x | y));

        /// <summary>
        /// ORs together the trigger expressions of all active rules. DefaultIfEmpty turns an empty
        /// sequence into a single null, so Aggregate returns null instead of throwing, and a null
        /// result is recomputed on each access.
        /// </summary>
        Expression ActiveTriggers => _activeTriggers ?? (_activeTriggers = ActiveRules
                                     .Select(r => r.TriggerExpression)
                                     .Where(t => t != null)
                                     .DefaultIfEmpty()
                                     .Aggregate((x, y) => x | y));

        /// <summary>
        /// Takes the first ChangeEventRule in active-rule order; a null result is not cached.
        /// </summary>
        ChangeEventRule ActiveChangeEventRule => _activeChangeRule ?? (_activeChangeRule = ActiveRules.OfType<ChangeEventRule>().FirstOrDefault());
    }
}
