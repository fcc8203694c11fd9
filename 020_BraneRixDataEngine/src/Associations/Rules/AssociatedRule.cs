/*
 * Retypes a target marker to an output type when a trigger marker lies within a time window of it.
 * When that trigger is removed, it sets the output marker to a fallback type. Initialize reads the
 * arguments that RuleDescription stores under m1 to m5, s1, r1 and r2, while the long constructor
 * sets the same fields directly. Apply handles one marker at a time by searching windows before
 * and after it with IMarkers.Find, and BatchProcess queries IStatistics for every pair at once.
 * Both paths end in ChangeMarker, which swaps the marker in the active scoring for a retyped copy.
 */
using log4net;
using BraneRix.DataEngine.Associations.Models;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Associations;
using static Lorvitor.ComponentModel.Period;
using Lorvitor.ParameterLibrary.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BraneRix.DataEngine.Associations.Rules
{
    public class AssociatedRule : IMarkerRule
    {
        #region Instance Variables

        private readonly static ILog _logger = LogManager.GetLogger(typeof(AssociatedRule));
        private MarkerRuleInfo _info;
        private Expression _targetExpression;
        private Expression _triggerExpression;
        private MarkerType _outputType;
        private Expression _periodFilter;
        private ComparisonRelation _comparison;
        private ExpressionPresentation _presentation;
        public TimeSpan _duration;
        /// <summary>
        /// Inside is kept when the long constructor gets no relation. Only GreaterThan changes
        /// behaviour here: it limits matches to triggers that come before their target.
        /// </summary>
        private Lorvitor.ComponentModel.Period.Relation _relation = Lorvitor.ComponentModel.Period.Relation.Inside;
        private RuleDescription _settings;
        private MarkerType _fallbackType;

        #endregion

        #region Properties

        /// <summary>
        /// Reads and writes the stored RuleDescription, so it works only after Initialize; the long
        /// constructor leaves no settings behind.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return _settings.Enabled;
            }
            set
            {
                _settings.Enabled = value;
            }
        }

        public string Name { get; private set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Loads every field from the description's arguments, each key matching a RuleDescription
        /// setter, such as m1 from SetTarget or SetTargets and s1 from SetDuration. It keeps a
        /// reference to the description, which Enabled and GetRuleSettings later change.
        /// </summary>
        public void Initialize(RuleDescription settings)
        {
            _settings = settings;
            Name = _settings.Name;
            _targetExpression = _settings.Arguments.GetExpression("m1");
            _triggerExpression = _settings.Arguments.GetExpression("m2");
            _outputType = _settings.Arguments.GetMarkerType("m3");
            _duration = _settings.Arguments.GetTimeSpan("s1");
            // r1 and r2 hold enum names written by SetRelation and SetPeriodRelation, such as
            // Onset. Enum.Parse throws if a stored name is not a member, so a bad setting fails
            // here.
            _comparison = (ComparisonRelation)Enum.Parse(typeof(ComparisonRelation), _settings.Arguments[_settings.UID, "r1"].Values[0]);
            _relation = (Lorvitor.ComponentModel.Period.Relation)Enum.Parse(typeof(Lorvitor.ComponentModel.Period.Relation), _settings.Arguments[_settings.UID, "r2"].Values[0]);
            _fallbackType = _settings.Arguments.GetMarkerType("m4");
            // BatchProcess skips the period-filter step when this is null.
            _periodFilter = Extensions.GetExpression(_settings.Arguments, "m5");
            DescriptionTemplate = _settings.DescriptionTemplate;
            Enabled = _settings.Enabled;
        }
        #endregion
        
        #region IMarkerRule Members

        public string RuleTypeName
        {
            get
            {
                return Strings.Rule_AssociatedRuleName;
            }
        }

        public string DescriptionTemplate { get; private set; }

        public AssociatedRule()
        {
        }

        public AssociatedRule(RuleDescription ruleDescription)
        {
            Initialize(ruleDescription);
        }

        /// <summary>
        /// Builds a rule without a RuleDescription. DescriptionTemplate is empty, so GetDescription
        /// yields an empty string, and Enabled and GetRuleSettings have no settings to use.
        /// </summary>
        public AssociatedRule(string name, Expression target, Expression trigger,
        MarkerType outputType, ComparisonRelation comparison, TimeSpan maxDuration,
        ExpressionPresentation presentation = null, MarkerType fallbackType = null, Lorvitor.ComponentModel.Period.Relation relation = Lorvitor.ComponentModel.Period.Relation.Inside)
        {
            _targetExpression = target;
            _triggerExpression = trigger;
            _outputType = outputType;
            _comparison = comparison;
            _duration = maxDuration;
            _presentation = presentation;
            _relation = relation;
            DescriptionTemplate = "";
            // Without a fallback, a removed trigger turns the output marker back into the target
            // type. This needs the target expression to be a MarkerType at run time, or the cast
            // throws.
            _fallbackType = fallbackType == null ? (MarkerType)_targetExpression : fallbackType;
            Name = name;
        }

        /// <summary>
        /// Any action other than Added is handled as a removal.
        /// </summary>
        public bool Apply(ScoreAction action, Marker marker, IMarkers markers, IScorings scorings)
        {
            if (action == ScoreAction.Added)
                return HandleMarkerAdded(marker, markers, scorings);

            return HandleMarkerRemoved(marker, markers, scorings);
        }


        /// <summary>
        /// Collects every target marker paired with a trigger across the statistics, retypes each
        /// one to the output type and returns how many were found. Any exception is logged and
        /// reported as 0, even if some markers were already changed.
        /// </summary>
        public int BatchProcess(IScorings scorings, IStatistics stats)
        {
            _logger.Info("Batch processing associated rule");
            try
            {
                List<Marker> markers = new List<Marker>();

                // With GreaterThan, each trigger period is widened to the right by _duration, and
                // targets are then taken from the statistics for those periods, so a trigger
                // before or overlapping a target qualifies.
                if (_relation == Lorvitor.ComponentModel.Period.Relation.GreaterThan)
                {
                    Periods periods = stats.Markers[_triggerExpression].Periods.Content;
                    periods.ExpandRight(_duration);
                    if (_periodFilter == null)
                    {
                        markers = stats[periods].Markers[_targetExpression].Items.ToMarkers().ToList();
                    }
                    else
                    {
                        markers = stats[periods].Markers[_targetExpression].Near(_periodFilter, LinkRelation.Overlapped, _duration, _duration).Items.ToMarkers().ToList();
                    }
                }
                else
                {
                    // Otherwise Near gets _duration for both margins, so the trigger may fall
                    // before or after the target. When a period filter is present, it narrows the
                    // result with the same margins.
                    if (_periodFilter == null)
                    {
                        markers = stats.Markers[_targetExpression].Near(_triggerExpression, LinkRelation.Overlapped, _duration, _duration).Items.ToMarkers().ToList();
                    }
                    else
                    {
                        markers = stats.Markers[_targetExpression].Near(_triggerExpression, LinkRelation.Overlapped, _duration, _duration).Near(_periodFilter, LinkRelation.Overlapped, _duration, _duration).Items.ToMarkers().ToList();
                    }
                }

                markers.ForEach(a => ChangeMarker(a, _outputType, scorings));

                // The count covers all markers found, including any whose swap ChangeMarker skips.
                return markers.Count;
            }

            catch (Exception e)
            {
                _logger.Error("Error processing associated rule.", e);
            }

            return 0;
       }


        #endregion

        #region Private Methods

        /// <summary>
        /// When a trigger is removed, this looks for an output-typed marker in the window after the
        /// trigger, or failing that, before it, and sets the first one found to the fallback type.
        /// Only one marker changes per call. For example, a trigger at 100 to 102 s with a 10 s
        /// duration searches 100 to 112 s first, then 90 to 102 s. Unlike the added path, the
        /// backward search runs whatever _relation is.
        /// </summary>
        bool HandleMarkerRemoved(Marker marker, IMarkers markers, IScorings scorings)
        {
            bool handledMarker = false;
            if (_triggerExpression.Matches(marker))
            {
                IFindResult foundNext = markers.Find(new Period(marker.Period.From, marker.Period.To + _duration), Lorvitor.ComponentModel.Period.Relation.CoveredBy, _outputType);
                var dirty = foundNext.Count > 0;

                if (dirty)
                {
                    Marker first = foundNext.First;
                    ChangeMarker(first, _fallbackType, scorings);
                    handledMarker = true;
                }
                else
                {
                    IFindResult foundPrevious = markers.Find(new Period(marker.Period.From - _duration, marker.Period.To), Lorvitor.ComponentModel.Period.Relation.Covers, _outputType);

                    dirty = foundPrevious.Count > 0;

                    if (dirty)
                    {
                        Marker first = foundPrevious.First;
                        ChangeMarker(first, _fallbackType, scorings);
                        handledMarker = true;
                    }
                }
            }


            return handledMarker;
        }

        private void logSpecial(string msg)
        {
            _logger.Debug(msg);
        }
        /// <summary>
        /// A marker matching both expressions is handled as a trigger. Triggers are handled
        /// whatever their owner. Targets are skipped when their owner is set to anything but Manual
        /// Scorer, which includes markers already retyped under a non-empty description.
        /// </summary>
        bool HandleMarkerAdded(Marker marker, IMarkers markers, IScorings scorings)
        {
            if (_triggerExpression.Matches(marker))
            {
                logSpecial("Trigger added");
                return TriggerMarkerAdded(marker, markers, scorings);
            }
            else if (_targetExpression.Matches(marker))
            {
                logSpecial("Target added");
                if (!string.IsNullOrEmpty(marker.Owner) && marker.Owner != "Manual Scorer")
                {
                    logSpecial("owner set");
                    return false;
                }
                return TargetMarkerAdded(marker, markers, scorings);
            }

            return false;
        }

        /// <summary>
        /// Looks for a target from the trigger's start to _duration past its end. If none is found,
        /// and unless _relation is GreaterThan, it also looks from _duration before the trigger to
        /// its end. Only the first target found is retyped to the output type.
        /// </summary>
        private bool TriggerMarkerAdded(Marker marker, IMarkers markers, IScorings scorings)
        {

            IFindResult found = markers.Find(new Period(marker.Period.From, marker.Period.To + _duration), Lorvitor.ComponentModel.Period.Relation.CoveredBy, _targetExpression);
            if (found.Count == 0 && _relation != Lorvitor.ComponentModel.Period.Relation.GreaterThan)
            {
                found = markers.Find(new Period(marker.Period.From - _duration, marker.Period.To), Lorvitor.ComponentModel.Period.Relation.Covers, _targetExpression);
            }
            if (found.Count > 0)
            {
                Marker first = found.First;
                ChangeMarker(first, _outputType, scorings);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Mirrors TriggerMarkerAdded. It searches for a trigger before the target first, then
        /// after it unless _relation is GreaterThan. On success it retypes the added target itself,
        /// not the trigger.
        /// </summary>
        private bool TargetMarkerAdded(Marker marker, IMarkers markers, IScorings scorings)
        {
            if (!string.IsNullOrEmpty(marker.Owner) && marker.Owner != "Manual Scorer")
            {
                return false; // Marker has an owner, it wasn't added manually.
            }

            Period period = new Period(marker.Period.From - _duration, marker.Period.To);
            _logger.DebugFormat("Search before :{0}", period.ToString());
            IFindResult found = markers.Find(period, Lorvitor.ComponentModel.Period.Relation.Covers, _triggerExpression);
            if (found.Count == 0 && _relation != Lorvitor.ComponentModel.Period.Relation.GreaterThan)
            {
                period = new Period(marker.Period.From, marker.Period.To + _duration);
                _logger.DebugFormat("Found none, search after :{0}", period.ToString());
                found = markers.Find(period, Lorvitor.ComponentModel.Period.Relation.CoveredBy, _triggerExpression);
            }

            if (found.Count > 0)
            {
                _logger.Debug("found trigger");
                ChangeMarker(marker, _outputType, scorings);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Replaces the marker in the active scoring with a copy that keeps its location but takes
        /// the new type, the rule description as owner and an association property. A marker first
        /// scored automatically also records its original creator.
        /// </summary>
        private void ChangeMarker(Marker old, MarkerType type, IScorings scorings)
        {
            Marker marker = old.Copy();

            marker.Key = new MarkerKey(type, old.Key.Location);
            marker.Owner = GetDescription();
            // The original's owner is overwritten too, even when the scoring check below skips the
            // swap.
            old.Owner = GetDescription();
            marker.Properties.Add(new MarkerProperty(Strings.AssosicatedWith, Strings.ArousalTool));

            if (old.CreatedByAutomaticScorer)
            {
                marker.Properties.Add(new MarkerProperty(Strings.OriginallyScoredBy, old.CreatedBy));
            }
            // The swap happens only when the marker's scoring key is among the scorings' keys;
            // otherwise the scoring is left unchanged.
            if (scorings.Keys.Contains(old.Properties.ScoringKey))
            {
                scorings.Active.Remove(old);
                scorings.Active.Add(marker);
                _logger.Debug(string.Format("{0} changed new marker from {1} to {2}", RuleTypeName, old.Key, marker.Key));
            }
        }
        /// <summary>
        /// Fills {0} of the template with the duration in seconds, so a 15 s duration puts 15
        /// there. The result becomes the owner of every marker this rule retypes.
        /// </summary>
        public string GetDescription()
        {
            return string.Format(DescriptionTemplate, _duration.TotalSeconds);
        }

        /// <summary>
        /// Writes the current _duration back to s1, then returns the same RuleDescription object
        /// the rule was initialized with, not a copy.
        /// </summary>
        public RuleDescription GetRuleSettings()
        {
            _settings.Arguments.Set(new MethodArgument(_settings.UID, "s1", MethodArgument.ArgType.TimeSpan, _duration.ToString()));
            return _settings;
        }
        #endregion
    }
}
