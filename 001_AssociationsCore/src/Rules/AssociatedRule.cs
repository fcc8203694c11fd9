/*
 * Relabels target markers found with trigger events, such as apneas or limb movements, to an
 * output arousal type. The base constructor stores the RuleDescription and reads m1 and m2, then
 * Initialize reads every argument into fields. BatchProcess either selects targets inside trigger
 * periods widened to the right or keeps targets near triggers within the duration, optionally also
 * near a period-filter marker. Each selected marker then becomes a change proposal through the
 * base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Associations.Core.Models;
using Lorvitor.ComponentModel;
using log4net;

namespace Associations.Core.Rules
{
    public class AssociatedRule : RuleBase
    {
        private static readonly ILog _logger = LogManager.GetLogger(typeof(AssociatedRule));

        private Expression _targetExpression;
        private Expression _triggerExpression;

        private MarkerType _outputType;

        /// <summary>
        /// This initial value is always replaced in Initialize by the stored r2 argument.
        /// </summary>
        private Period.Relation _relation = Period.Relation.CoveringLeft;
        private Expression _periodFilter = null;
        private MarkerType _fallbackType;
        private TimeSpan _duration;
        private RuleDescription _settings;

        public AssociatedRule(RuleDescription ruleDescription) : base(ruleDescription)
        {
            Initialize(ruleDescription);
        }

        /// <summary>
        /// Sealed because the constructor calls it; m3, s1, r2 and m4 must exist, while a missing
        /// m5 leaves the period filter null.
        /// </summary>
        public override sealed void Initialize(RuleDescription settings)
        {
            this._settings = settings;
            this._targetExpression = this._settings.Arguments.GetExpression("m1");
            this._triggerExpression = this._settings.Arguments.GetExpression("m2");
            this._outputType = this._settings.Arguments.GetMarkerType("m3");
            this._duration = this._settings.Arguments.GetTimeSpan("s1");
            this._relation = (Period.Relation)Enum.Parse(typeof(Period.Relation), this._settings.Arguments[this._settings.UID, "r2"].Values[0]);
            this._fallbackType = this._settings.Arguments.GetMarkerType("m4");
            this._periodFilter = this._settings.Arguments.GetExpression("m5");
        }

        /// <summary>
        /// Setting the duration also writes s1 back into the settings through the base class, so
        /// the stored description follows the rule; Initialize assigns the field directly.
        /// </summary>
        public TimeSpan Duration
        {
            get => _duration;
            set
            {
                _duration = value;
                OnDurationChanged(_duration);
            }
        }

        public Period.Relation Relation => this._relation;

        /// <summary>
        /// Any exception is logged and yields an empty list, so a failing rule proposes no changes
        /// instead of propagating the error.
        /// </summary>
        public override List<MarkerChangeByRule> BatchProcess(IStatistics stats)
        {
            try
            {
                List<Marker> toChange = new List<Marker>();

                // With Containing, each trigger period is lengthened on the right by the duration,
                // and only targets inside those extended periods (and near a period-filter marker
                // when m5 is set) are selected.
                if (this._relation == Period.Relation.Containing)
                {
                    var periodMarkers = stats.Markers[_triggerExpression].Periods.Content;
                    // The widened periods are what the statistics are narrowed to on the next
                    // lines; with a 5 s duration, an apnea from 100 to 115 s covers 100 to 120 s.
                    periodMarkers.ExpandRight(this._duration);

                    if (this._periodFilter == null)
                    {
                        toChange = stats[periodMarkers].Markers[this._targetExpression].Items.ToMarkers().ToList();
                    }
                    else
                    {
                        // The duration is also used as both margins for the period-filter check.
                        toChange = stats[periodMarkers].Markers[this._targetExpression]
                            .Near(this._periodFilter, Period.LinkRelation.Any, this._duration, this._duration).Items.ToMarkers().ToList();
                    }
                }
                else
                {
                    if (this._periodFilter == null)
                    {
                        // The same duration is passed as both the before and the after margin of
                        // the Near check.
                        toChange = stats.Markers[this._targetExpression]
                            .Near(this._triggerExpression, Period.LinkRelation.Any, this._duration, this._duration).Items.ToMarkers().ToList();
                    }
                    else
                    {
                        // The second Near applies only to targets already near a trigger, so a
                        // marker must pass both checks.
                        toChange = stats.Markers[this._targetExpression]
                            .Near(this._triggerExpression, Period.LinkRelation.Any, this._duration, this._duration)
                            .Near(this._periodFilter, Period.LinkRelation.Any, this._duration, this._duration).Items.ToMarkers().ToList();
                    }
                }

                // Every selected marker becomes a proposal with the output type, whether or not it
                // already has that type; IsDifferent tells the two cases apart.
                return (from m in toChange select this.GetMarkerChangeModel(m, this._outputType)).ToList();
            }
            catch (Exception e)
            {
                _logger.Error("Error processing associated rule.", e);
            }

            return new List<MarkerChangeByRule>();
        }

        /// <summary>
        /// The template's first placeholder receives the window in seconds, so a 0.5 s duration
        /// fills in as 0.5.
        /// </summary>
        public override string GetDescription()
        {
            return string.Format(this.DescriptionTemplate, _duration.TotalSeconds);
        }

        public static AssociatedRule RespiratoryArousalAssociatedRule(double duration)
            => new AssociatedRule(RuleDescription.RespiratoryArousalAssociationRule(duration));

        public static AssociatedRule PLMArousalAssociatedRule(double duration)
            => new AssociatedRule(RuleDescription.PLMArousalAssociationRule(duration));

        public static AssociatedRule LMArousalAssociatedRule(double duration)
            => new AssociatedRule(RuleDescription.LMArousalAssociationRule(duration));
    }
}
