/*
 * Keeps a lazily built, label-sorted list of the three comparison relations, each paired with
 * display text, and looks up labels by relation. The list is built on first request and rebuilt
 * only if it is found empty.
 */
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;
using Strings = Lorvitor.CommonStrings.Strings;

namespace Associations.Core.Models
{
    public static class ComparisonRelationHelper
    {
        private static List<ComparisonRelationTemplate> _templates;

        public static List<ComparisonRelationTemplate> GetTemplates()
        {
            if (_templates == null || _templates.Count == 0)
            {
                _templates = new List<ComparisonRelationTemplate>();
                _templates.Add(new ComparisonRelationTemplate(Period.ComparisonRelation.FirstOnsetsCloserThan,
                    Strings.OnsetToOnset, Strings.OnsetToOnsetDescription));
                _templates.Add(new ComparisonRelationTemplate(Period.ComparisonRelation.AnyOnset,
                    Strings.AnyToOnset, Strings.AnyToOnsetDescription));
                _templates.Add(new ComparisonRelationTemplate(Period.ComparisonRelation.SecondOnsetAfterFirstEnd,
                    Strings.EndToOnset, Strings.EndToOnsetDescription));
                // Sorting by the localized label means list positions follow the text, not the
                // enum order.
                _templates = _templates.OrderBy(a => a.Label).ToList();
            }

            return _templates;
        }

        /// <summary>
        /// The relation must be one of the three templated values, because a miss yields null
        /// before Label is read.
        /// </summary>
        public static string GetLabel(Period.ComparisonRelation relation)
        {
            return GetTemplates().FirstOrDefault(a => a.Relation == relation).Label;
        }
    }

    /// <summary>
    /// Values are fixed once constructed, because the setters are private.
    /// </summary>
    public class ComparisonRelationTemplate
    {
        public Period.ComparisonRelation Relation { get; private set; }
        public string Label { get; private set; }
        public string Description { get; private set; }

        public ComparisonRelationTemplate(Period.ComparisonRelation relation, string label, string description)
        {
            Relation = relation;
            Label = label;
            Description = description;
        }
    }
}
