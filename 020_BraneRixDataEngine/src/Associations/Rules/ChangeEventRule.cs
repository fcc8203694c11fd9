/*
 * Retypes markers of one input type to an output type as soon as they are added, with no timing or
 * pairing condition. Initialize reads both types from the description's InputEvents and
 * OutputEvents arguments, while the three-argument constructor sets them directly and keeps no
 * settings. Apply acts only on added markers with no owner or the owner Manual Scorer.
 * BatchProcess converts every input marker in the statistics whatever its owner. Both paths go
 * through ChangeMarker, which swaps the marker for a retyped copy in the active scoring.
 */
using BraneRix.DataEngine.Associations.Models;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using static Lorvitor.ComponentModel.Period;
using Lorvitor.ParameterLibrary.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;

namespace BraneRix.DataEngine.Associations.Rules
{
    public class ChangeEventRule : IMarkerRule
    {
        #region Instance Variables

        private readonly static ILog _logger = LogManager.GetLogger(typeof(ChangeEventRule));
        private MarkerType _target;
        private Expression _trigger;
        private RuleDescription _settings;
        private static MarkerProperty _toolProperty;


        #endregion

        #region Properties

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
        public string RuleTypeName
        {
            get { return Strings.Rule_ChangeEventsName; }
        }

        public string Name { get; private set; }

        public string DescriptionTemplate { get; private set; }
        #endregion

        #region Public Methods

        public ChangeEventRule()
        {
        }

        public ChangeEventRule(RuleDescription settings)
        {
            _settings = settings;
            Initialize(settings);
        }

        /// <summary>
        /// Without settings, Enabled and GetRuleSettings have nothing to read, and GetDescription
        /// falls back to Name because DescriptionTemplate stays null.
        /// </summary>
        public ChangeEventRule(string name, MarkerType target, Expression trigger)
        {
            _target = target;
            _trigger = trigger;
            Name = name;
        }

        /// <summary>
        /// Removals are ignored and return false, so a retyped marker is never changed back by this
        /// rule.
        /// </summary>
        public bool Apply(ScoreAction action, Marker marker, IMarkers markers, IScorings scorings)
        {
            if (action == ScoreAction.Added)
                return HandleMarkerAdded(marker, scorings);
            return false;
        }

        public void Initialize(RuleDescription description)
        {
            _settings = description;
            Enabled = description.Enabled;
            Name = description.Name;
            // These literal keys equal AssociationsConstants.OUTPUT_EVENTS and INPUT_EVENTS.
            _target = description.Arguments.GetMarkerType("OutputEvents");
            _trigger = description.Arguments.GetMarkerType("InputEvents");
            DescriptionTemplate = description.DescriptionTemplate;
            _toolProperty = new MarkerProperty(Strings.AssosicatedWith, Strings.ArousalTool);
        }

        #endregion

        #region IMarkerRule Members

        /// <summary>
        /// Unlike Apply, this path has no owner check. The returned count includes markers whose
        /// swap ChangeMarker skips.
        /// </summary>
        public int BatchProcess(IScorings scorings, IStatistics stats)
        {
            _logger.Info("Batch processing change event rule");

            List<Marker> markers = stats.Markers[_trigger].Items.ToMarkers().ToList();

            markers.ForEach(a => ChangeMarker(a, _target, scorings));

            return markers.Count;
        }

        /// <summary>
        /// {0} is filled with the trigger and {1} with the target, each through its string form.
        /// </summary>
        public string GetDescription()
        {
            if (DescriptionTemplate == null)
                return Name;
            return string.Format(DescriptionTemplate, _trigger, _target);
        }

        public RuleDescription GetRuleSettings()
        {
            return _settings;
        }

        #endregion

        #region Private Methods

        private bool HandleMarkerAdded(Marker marker, IScorings scorings)
        {
            // The owner check runs before the type check. A retyped copy carries this rule's
            // description as owner, so it is not retyped again unless that description is empty or
            // equals Manual Scorer.
            if (!string.IsNullOrEmpty(marker.Owner) && marker.Owner != "Manual Scorer")
            {
                return false; // Marker has an owner, it wasn't added manually.
            }
            if (_trigger.Matches(marker))
            {
                ChangeMarker(marker, _target, scorings);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Works like AssociatedRule.ChangeMarker. The copy keeps its location and takes the new
        /// type and the description as owner. It replaces the original only when the scoring key is
        /// among the scorings' keys, but the original's owner changes either way.
        /// </summary>
        private void ChangeMarker(Marker old, MarkerType type, IScorings scorings)
        {
            Marker marker = old.Copy();

            marker.Key = new MarkerKey(type, old.Key.Location);
            marker.Owner = GetDescription();
            old.Owner = GetDescription();
            marker.Properties.Add(new MarkerProperty(Strings.AssosicatedWith, Strings.ArousalTool));

            if (old.CreatedByAutomaticScorer)
            {
                marker.Properties.Add(new MarkerProperty(Strings.OriginallyScoredBy, old.CreatedBy));
            }

            if (scorings.Keys.Contains(old.Properties.ScoringKey))
            {
                scorings.Active.Remove(old);
                scorings.Active.Add(marker);
                _logger.Debug(string.Format("{0} changed new marker from {1} to {2}", RuleTypeName, old.Key, marker.Key));
            }
        }
        #endregion
    }
}
