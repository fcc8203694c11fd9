/*
 * Contract for rules that retype scored markers. Apply reacts to one added or removed marker, and
 * BatchProcess reworks a whole scoring and returns a count. Initialize loads settings from a
 * RuleDescription, which GetRuleSettings hands back.
 */
using BraneRix.DataEngine.Associations.Models;
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine.Associations
{
    public interface IMarkerRule
    {
        #region Properties

        string Name { get; }
        bool Enabled { get; set; }

        #endregion

        #region Public Methods

        bool Apply(ScoreAction action, Marker marker, IMarkers markers, IScorings scorings);
        int BatchProcess(IScorings scorings, IStatistics statistics);
        void Initialize(RuleDescription description);
        string RuleTypeName { get; }
        string DescriptionTemplate { get; }       
        string GetDescription();
        RuleDescription GetRuleSettings();


        #endregion
    }
}
