/*
 * Keeps an ordered list of marker rules that derive typed markers (by default arousal subtypes)
 * from other scored events, and runs them either live or in one batch. The constructor takes the
 * active marker set from the scorings and subscribes to its add and delete events; each event is
 * passed to every rule's Apply in list order while no batch is running. BatchProcess detaches
 * those handlers, runs each rule's own BatchProcess over the scorings and statistics, and
 * reattaches them in a finally block. Rules come either from the static local store set through
 * SetDatabases or from four built-in defaults, and Save writes their settings back to that store.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using log4net;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.ParameterLibrary.Core;
using Lorvitor.ParameterLibrary.Models;
using BraneRix.DataEngine.Associations.Models;
using BraneRix.DataEngine.Associations.Rules;

namespace BraneRix.DataEngine.Associations
{
    /// <summary>
    /// Dispose must be called to detach the two marker event handlers; until then the active marker
    /// set keeps a reference to this manager through them.
    /// </summary>
    public class AssociationRuleManager : IDisposable
    {
        #region Private Refrences

        private readonly IMarkers _markers;
        private readonly IScorings _scorings;
        private readonly IStatistics _statistics;
        private static ILog _logger;
        private static List<IMarkerRule> _baseRules;
        /// <summary>
        /// Both stores are static, so SetDatabases affects every manager. It must run before
        /// construction for stored rules to be loaded, and before Save, which writes to _localData
        /// without a null check.
        /// </summary>
        private static IData _localData;
        private static IData _globalData;
        #endregion

        #region Local Instantiation

        /// <summary>
        /// Durations in seconds, converted with TimeSpan.FromSeconds when AddDefaultRules builds
        /// the respiratory, PLM and LM rules.
        /// </summary>
        private const double DefaultArousalDuration = 5.0;
        private const double DefaultPLMDuration = 0.5;
        private const double DefaultLMDuration = 0.5;

        public bool RuleHit { get; set; }
        /// <summary>
        /// While true, the marker handlers apply no rules. The setter is public, so a caller can
        /// also pause live rule handling.
        /// </summary>
        public bool AnalysisRunning { get; set; }

        /// <summary>
        /// Rules in the order they are applied. The Set*Rule methods append to it, so calling one
        /// twice adds a second rule of that kind rather than replacing the first.
        /// </summary>
        public List<IMarkerRule> _rules = new List<IMarkerRule>();

        #endregion

        #region Public Methods

        public static void SetDatabases(IData localData, IData globalData)
        {
            _localData = localData;
            _globalData = globalData;
        }


        /// <summary>
        /// Pass false to start with an empty list that is filled through the Set*Rule methods; true
        /// loads stored or default rules.
        /// </summary>
        public AssociationRuleManager(IStatistics statistics, IScorings scorings, bool initializeDefaultRules)
        {
            _logger = LogManager.GetLogger(typeof(AssociationRuleManager));
            _scorings = scorings;
            _statistics = statistics;
            _markers = _scorings.Active;
            _markers.MarkerAdded += Active_MarkerAdded;
            _markers.MarkerDeleted += _markers_MarkerDeleted;

            _rules = new List<IMarkerRule>();
            if (initializeDefaultRules)
            {
                InitializeRules();
            }
        }

        /// <summary>
        /// Each entry holds the rule name, the count its batch run returned, and the localized
        /// events word in lower case. The CLI format keeps an entry on one line; the other format
        /// puts the count on an indented second line followed by a blank line. If the batch throws,
        /// only the rules that finished before the failure are listed.
        /// </summary>
        public string BatchProcess(bool cliOutputFormat = false)
        {
            var results = BatchProcess(_rules);

            var response = new StringBuilder();
            foreach (var result in results)
            {
                var rulename = result.Item1;
                var count = result.Item2;
                response.AppendLine(cliOutputFormat
                    ?
                    $"{rulename}: {count} {Lorvitor.CommonStrings.Strings.Events.ToLower(CultureInfo.CurrentUICulture)}"
                    : $"{rulename}: \r\n\t{count} {Lorvitor.CommonStrings.Strings.Events.ToLower(CultureInfo.CurrentUICulture)}\r\n");
            }

            return response.ToString();
        }

        /// <summary>
        /// Returns (rule name, count) pairs in rule order. Exceptions are logged, not rethrown, so
        /// the list may be partial. After each rule, progress receives the same increment,
        /// 1/rules.Count (for four rules, 0.25 four times), so a caller must sum the reports to get
        /// total progress.
        /// </summary>
        public List<(string, int)> BatchProcess(List<IMarkerRule> rules, IProgress<double> progress = null)
        {
            var results = new List<(string, int)>();
            try
            {
                AnalysisRunning = true;
                // Detached for the batch so that markers a rule adds or deletes do not trigger
                // live rule application mid-run.
                _markers.MarkerAdded -= Active_MarkerAdded;
                _markers.MarkerDeleted -= _markers_MarkerDeleted;

                foreach (var rule in rules)
                {
                    var newrefs = rule.BatchProcess(_scorings, _statistics);
                    results.Add((rule.Name, newrefs));
                    if(progress != null)
                        progress.Report(1.0 / rules.Count);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Error batch processing rules", ex);
            }
            finally
            {
                // Reattached in finally, so live handling resumes even after a rule throws.
                _markers.MarkerAdded += Active_MarkerAdded;
                _markers.MarkerDeleted += _markers_MarkerDeleted;
                AnalysisRunning = false;
            }

            return results;
        }

        public void SetRespiratoryRule(double duration)
        {
            _rules.Add(CreateRespiratoryRule(duration));
        }

        public void SetPLMRule(double duration)
        {
            _rules.Add(CreatePLMRule(duration));
        }

        public void SetLMRule(double duration)
        {
            _rules.Add(CreateLMRule(duration));
        }

        public void SetSpontaneousArousalRule()
        {
            _rules.Add(CreateDefaultChangeRule());
        }

        #endregion

        #region Private Methods

        private void InitializeRules()
        {
            // Stored rules are used only when the local store holds exactly four RuleDescription
            // entries. Any other count, or no store, falls back to the built-in defaults without
            // changing the store.
            if (_localData != null && _localData.Count<RuleDescription>() == 4)
            {
                var rules =
                    _localData.All<RuleDescription>().ConvertTo<RuleDescription>().OrderBy(a => a.OrderNumber).ToList();
                if (rules != null && rules.Any())
                {
                    foreach (var rule in rules)
                    {
                        // Entries whose Type matches neither string are skipped, so the list can
                        // end up with fewer than four rules.
                        if (rule.Type == "AssociatedRule")
                        {
                            _rules.Add(new AssociatedRule(rule));
                        }

                        if (rule.Type == "ChangeEventRule")
                        {
                            _rules.Add(new ChangeEventRule(rule));
                        }
                    }
                }
            }
            else
            {
                AddDefaultRules();
            }
        }

        private void AddDefaultRules()
        {
            // This 1 to 4 order matches the OrderNumber each factory assigns, so a saved and
            // reloaded default set keeps the same order.
            _rules.Add(CreateRespiratoryRule(DefaultArousalDuration));
            _rules.Add(CreatePLMRule(DefaultPLMDuration));
            _rules.Add(CreateLMRule(DefaultLMDuration));
            _rules.Add(CreateDefaultChangeRule());
        }

        private ChangeEventRule CreateDefaultChangeRule()
        {
           return CreateChangeRule(Strings.ArousalToSpontaneous, 4, FullTypes.Arousal.Spontaneous,
                FullTypes.Arousal.Default, Strings.SpontaneousArousalsDescription);
        }

        private void Active_MarkerAdded(object sender, MarkerEventArgs e)
        {
            if (AnalysisRunning == false)
            {
                // Every rule sees the added marker in list order. A rule's Apply result is only
                // logged and does not stop later rules from running.
                _rules.ForEach(a =>
                {
                    _logger.DebugFormat("AssociationRule handling add : {0}", a.Name);
                    if (a.Apply(ScoreAction.Add, e.Marker, _markers, _scorings))
                    {
                        _logger.DebugFormat("AssociationRule handled add marker : {0}", a.Name);
                    }
                });

            }
        }

        private void _markers_MarkerDeleted(object sender, MarkerEventArgs e)
        {
            if (AnalysisRunning == false)
            {
                // Same pattern as Active_MarkerAdded, with ScoreAction.Delete.
                _rules.ForEach(a =>
                {
                    _logger.DebugFormat("AssociationRule handling delete : {0}", a.Name);
                    if (a.Apply(ScoreAction.Delete, e.Marker, _markers, _scorings))
                    {
                        _logger.DebugFormat("AssociationRule handled delete marker : {0}", a.Name);
                    }
                });
            }
        }


        /// <summary>
        /// Replaces every stored RuleDescription with the settings of the given rules. For
        /// InitializeRules to reload them later, the list must yield exactly four entries.
        /// </summary>
        public void Save(List<IMarkerRule> rules)
        {

            _localData.DeleteAll<RuleDescription>();
            foreach (var rule in rules)
            {
                _localData.Write(rule.GetRuleSettings());
            }
        }

        /// <summary>
        /// Apnea or hypopnea triggers are compared onset to onset, within the duration in seconds,
        /// with default, PLM, LM or spontaneous arousals. Matches become respiratory arousals, with
        /// Default set as the fallback type.
        /// </summary>
        private AssociatedRule CreateRespiratoryRule(double duration)
        {

            var rule = new RuleDescription(Guid.NewGuid().ToString())
            {
                Name = Strings.RespiratoryArousal,
                OrderNumber = 1,
                Enabled = true,
                Type = "AssociatedRule",
                DescriptionTemplate = Strings.RespiratoryArousalDescription
            };

            rule.SetTriggers(new List<IFilterDef>() { Types.Apnea, Types.Hypopnea });
            rule.SetTargets(new List<IFilterDef>() { FullTypes.Arousal.Default, FullTypes.Arousal.PLM, FullTypes.Arousal.LimbMovement, FullTypes.Arousal.Spontaneous });
            rule.SetOutputType(FullTypes.Arousal.Respiratory);
            rule.SetDuration(TimeSpan.FromSeconds(duration));
            rule.SetRelation(Period.ComparisonRelation.OnsetToOnset);
            rule.SetPeriodRelation(Period.Relation.IsPartlyRelatedTo);
            rule.SetFallbackType(FullTypes.Arousal.Default);
            return new AssociatedRule(rule);
        }
        /// <summary>
        /// Limb-movement triggers are compared any-to-onset, with a period filter on periodic
        /// twitch limb movements. Respiratory and PLM arousals are not among the targets.
        /// </summary>
        private AssociatedRule CreatePLMRule(double duration)
        {
            var rule = new RuleDescription(Guid.NewGuid().ToString())
            {
                Name = Strings.PLMArousal,
                OrderNumber = 2,
                Enabled = true,
                Type = "AssociatedRule",
                DescriptionTemplate = Strings.PLMArousalDescription
            };

            rule.SetTriggers(new List<IFilterDef>() { Types.LimbMovement });
            rule.SetTargets(new List<IFilterDef>() { FullTypes.Arousal.Default, FullTypes.Arousal.LimbMovement, FullTypes.Arousal.Spontaneous });
            rule.SetOutputType(FullTypes.Arousal.PLM);
            rule.SetDuration(TimeSpan.FromSeconds(duration));
            rule.SetRelation(Period.ComparisonRelation.AnyToOnset);
            rule.SetPeriodRelation(Period.Relation.IsRelatedTo);
            rule.SetFallbackType(FullTypes.Arousal.Default);
            rule.SetPeriodFilter(new List<IFilterDef> { FullTypes.LimbMovement.PeriodicTwitch });
            return new AssociatedRule(rule);
        }

        /// <summary>
        /// Default or twitch limb movements trigger this rule. Only default and spontaneous
        /// arousals are targets, so arousals already typed respiratory, PLM or LM are not retagged
        /// here.
        /// </summary>
        private AssociatedRule CreateLMRule(double duration)
        {

            var rule = new RuleDescription(Guid.NewGuid().ToString())
            {
                Name = Strings.LMArousal,
                OrderNumber = 3,
                Enabled = true,
                Type = "AssociatedRule",
                DescriptionTemplate = Strings.LMArousalDescription
            };

            rule.SetTriggers(new List<IFilterDef>() { FullTypes.LimbMovement.Default, FullTypes.LimbMovement.Twitch });
            rule.SetTargets(new List<IFilterDef>() { FullTypes.Arousal.Default, FullTypes.Arousal.Spontaneous });
            rule.SetOutputType(FullTypes.Arousal.LimbMovement);
            rule.SetDuration(TimeSpan.FromSeconds(duration));
            rule.SetRelation(Period.ComparisonRelation.AnyToOnset);
            rule.SetPeriodRelation(Period.Relation.IsRelatedTo);
            rule.SetFallbackType(FullTypes.Arousal.Default);

            return new AssociatedRule(rule);
        }

        /// <summary>
        /// Both event-collection arguments are stored under the new rule's UID with the ids
        /// OutputEvents and InputEvents, the owner-and-id pair that MethodArguments lookups such as
        /// GetExpression use.
        /// </summary>
        private ChangeEventRule CreateChangeRule(string name, int order, IFilterDef output, IFilterDef input, string descriptionTemplate)
        {
            var rule = new RuleDescription(Guid.NewGuid().ToString());
            rule.Name = name;
            rule.OrderNumber = order;
            rule.Enabled = true;
            rule.Type = "ChangeEventRule";
            rule.DescriptionTemplate = descriptionTemplate;

            rule.Arguments.Set(new MethodArgument(rule.UID, "OutputEvents", MethodArgument.ArgType.EventCollection, output.AsFilterDefinition()));
            rule.Arguments.Set(new MethodArgument(rule.UID, "InputEvents", MethodArgument.ArgType.EventCollection, input.AsFilterDefinition()));

            return new ChangeEventRule(rule);
        }

        #endregion

        #region IDispose

        /// <summary>
        /// Only the two handlers are detached; the rules and stores stay as they are. A later
        /// BatchProcess call reattaches the handlers in its finally block.
        /// </summary>
        public void Dispose()
        {
            _markers.MarkerAdded -= Active_MarkerAdded;
            _markers.MarkerDeleted -= _markers_MarkerDeleted;
        }

        #endregion

        /// <summary>
        /// Swaps in a new list holding the four defaults and writes them to the local store, so the
        /// next manager created loads these defaults.
        /// </summary>
        public void RestoreDefaultRules()
        {
            _rules = new List<IMarkerRule>();
            AddDefaultRules();
            Save(_rules);
        }
    }
}
