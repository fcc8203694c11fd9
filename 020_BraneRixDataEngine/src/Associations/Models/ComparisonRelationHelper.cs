/*
 * Supplies the display label and description for three comparison relations. GetTemplates builds
 * the list on first use and keeps it in a static field. The list is sorted by the localized label,
 * so the order shown follows the current text. GetLabel looks a relation up in that list.
 */
using Lorvitor.CommonStrings;
using static Lorvitor.ComponentModel.Period;
using System.Collections.Generic;
using System.Linq;

namespace BraneRix.DataEngine.Associations.Models
{
    public static class ComparisonRelationHelper
    {
        #region Instance Variables

        static List<ComparisonRelationTemplate> _templates;

        #endregion

        public static List<ComparisonRelationTemplate> GetTemplates()
        {
            // An empty list is rebuilt, just as a null one is.
            if (_templates == null || _templates.Count == 0)
            {
                _templates = new List<ComparisonRelationTemplate>();
                _templates.Add(new ComparisonRelationTemplate(ComparisonRelation.Onset, Strings.OnsetToOnset, Strings.OnsetToOnsetDescription));
                _templates.Add(new ComparisonRelationTemplate(ComparisonRelation.Overlaps, Strings.AnyToOnset, Strings.AnyToOnsetDescription));
                _templates.Add(new ComparisonRelationTemplate(ComparisonRelation.End, Strings.EndToOnset, Strings.EndToOnsetDescription));
                // The labels are the translated texts, so the sort follows that text.
                _templates = _templates.OrderBy(a => a.Label).ToList();
            }

            return _templates;
        }

        /// <summary>
        /// Callers must pass Onset, Overlaps or End, the only relations with a template. For any
        /// other value FirstOrDefault yields null and reading Label throws a
        /// NullReferenceException.
        /// </summary>
        public static string GetLabel(ComparisonRelation relation)
        {
            ComparisonRelationTemplate template = GetTemplates().FirstOrDefault(a => a.Relation == relation);
            return template.Label;
        }
    }

    /// <summary>
    /// Values are set once by the constructor; the private setters keep them fixed from outside.
    /// </summary>
    public class ComparisonRelationTemplate
    {
        #region Properties

        public ComparisonRelation Relation { get; private set; }
        public string Label { get; private set; }
        public string Description { get; private set; }

        #endregion

        #region Public Methods

        public ComparisonRelationTemplate(ComparisonRelation relation, string label, string description)
        {
            this.Relation = relation;
            this.Label = label;
            this.Description = description;
        }

        #endregion
    }
}
