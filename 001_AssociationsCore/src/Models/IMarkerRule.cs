/*
 * Contract for a rule that scans marker statistics and proposes marker relabelings, exposes its
 * persisted settings, and reports its trigger and target filters.
 */
using System.Collections.Generic;
using Lorvitor.ComponentModel;

namespace Associations.Core.Models
{
    public interface IMarkerRule
    {
        string Name { get; }
        bool Enabled { get; set; }

        List<MarkerChangeByRule> BatchProcess(IStatistics statistics);

        void Initialize(RuleDescription description);

        string DescriptionTemplate { get; }

        string GetDescription();

        RuleDescription GetRuleSettings();

        Expression TriggerExpression { get; }

        Expression TargetExpression { get; }
    }
}
