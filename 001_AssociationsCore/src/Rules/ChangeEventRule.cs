/*
 * Relabels every marker that matches its input event types to a single output type, without
 * looking for nearby triggers; the spontaneous-arousal factory feeds all default arousal types
 * into the spontaneous type.
 */
using Associations.Core.Models;
using log4net;
using Lorvitor.ComponentModel;
using System.Collections.Generic;
using System.Linq;

namespace Associations.Core.Rules
{
    public class ChangeEventRule : RuleBase
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(ChangeEventRule));
        private MarkerType _target;
        private Expression _trigger;

        public ChangeEventRule(RuleDescription settings) : base(settings)
        {
            Initialize(settings);

            // Clears the trigger set by the base constructor and exposes the output type as the
            // target, so callers see no trigger filter.
            TriggerExpression = null;
            TargetExpression = _target;
        }

        public override sealed void Initialize(RuleDescription description)
        {
            _target = description.Arguments.GetMarkerType(AssociationsConstants.OUTPUT_EVENTS);
            _trigger = description.Arguments.GetExpression(AssociationsConstants.INPUT_EVENTS);
        }

        /// <summary>
        /// Unlike in AssociatedRule, exceptions are not caught here.
        /// </summary>
        public override List<MarkerChangeByRule> BatchProcess(IStatistics stats)
        {
            var inputs = stats.Markers[_trigger].Items.ToMarkers().ToList();

            return (inputs.Select(m => GetMarkerChangeModel(m, _target))).ToList();
        }

        public override string GetDescription()
        {
            return string.Format(this.DescriptionTemplate, _trigger, _target);
        }

        public static ChangeEventRule SpontaneousArousalChangeEventRule 
            => new ChangeEventRule(RuleDescription.SpontaneousArousalChangeEventRule());
    }
}
