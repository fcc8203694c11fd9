/*
 * Builds a textual condition expression for markers. Four TypeBasedFilter properties hold
 * type-based overlap conditions, and the FollowedBy, PrecededBy and Near methods and their
 * negations append link conditions to a private list. The IFilterDef overloads turn each filter
 * into its string form and delegate to the string overloads. ToString joins everything with " and
 * ": first the filter entries, in the fixed order overlapping, not overlapping, starting, ending,
 * and then the link conditions. Setup calls may come in any order before ToString.
 */
using System.Linq;
using Lorvitor.ComponentModel;
using static Lorvitor.ComponentModel.Period;

namespace Lorvitor.ParameterLibrary.Core
{
    public class MarkerConditionsFilter
    {
        /// <summary>
        /// Link conditions are kept in the order the methods were called. Nothing removes them, so
        /// repeated or duplicate calls each add another condition.
        /// </summary>
        private readonly System.Collections.Generic.List<LinkCondition> _markerConditions;

        /// <summary>
        /// Every filter starts empty, so ToString returns an empty string until a filter or link
        /// condition is added.
        /// </summary>
        public MarkerConditionsFilter()
        {
            Overlapping = new TypeBasedFilter();
            NotOverlapping = new TypeBasedFilter();
            EndingIn = new TypeBasedFilter();
            StartingIn = new TypeBasedFilter();
            _markerConditions = new System.Collections.Generic.List<LinkCondition>();
        }

        public TypeBasedFilter Overlapping { get; private set; }

        public TypeBasedFilter NotOverlapping { get; private set; }

        public TypeBasedFilter EndingIn { get; private set; }

        public TypeBasedFilter StartingIn { get; private set; }
        
        /// <summary>
        /// Each IFilterDef is converted with ToString and the call is delegated, so both overloads
        /// produce identical conditions. A null array makes Select throw ArgumentNullException.
        /// </summary>
        public void FollowedBy(IFilterDef[] filter, LinkRelation relation, double seconds)
        {
            FollowedBy(filter.Select(x => x.ToString()).ToArray(), relation, seconds);
        }

        public void FollowedBy(string[] filterDefs, LinkRelation relation, double seconds)
        {
            // The single seconds value is wrapped in a one-element array. The Near variants pass
            // two values instead.
            _markerConditions.Add(new LinkCondition("MarkerFollowedBy", filterDefs, relation, new[] { seconds }));
        }
        
        public void NotFollowedBy(IFilterDef[] filter, LinkRelation relation, double seconds)
        {
            NotFollowedBy(filter.Select(x => x.ToString()).ToArray(), relation, seconds);
        }

        public void NotFollowedBy(string[] filterDefs, LinkRelation relation, double seconds)
        {
            _markerConditions.Add(new LinkCondition("MarkerNotFollowedBy", filterDefs, relation, new[] { seconds }));
        }

        public void PrecededBy(IFilterDef[] filters, LinkRelation relation, double seconds)
        {
            PrecededBy(filters.Select(x => x.ToString()).ToArray(), relation, seconds);
        }

        public void PrecededBy(string[] filterDefs, LinkRelation relation, double seconds)
        {
            _markerConditions.Add(new LinkCondition("MarkerPrecededBy", filterDefs, relation, new[] { seconds }));
        }

        public void NotPrecededBy(IFilterDef[] filters, LinkRelation relation, double seconds)
        {
            NotPrecededBy(filters.Select(x => x.ToString()).ToArray(), relation, seconds);
        }

        public void NotPrecededBy(string[] filterDefs, LinkRelation relation, double seconds)
        {
            _markerConditions.Add(new LinkCondition("MarkerNotPrecededBy", filterDefs, relation, new[] { seconds }));
        }

        public void Near(IFilterDef[] filters, LinkRelation relation, double from, double upTo)
        {
            Near(filters.Select(x => x.ToString()).ToArray(), relation, from, upTo);
        }

        public void Near(string[] filterDefs, LinkRelation relation, double from, double upTo)
        {
            // The range goes in as a two-element array, from first and upTo second.
            _markerConditions.Add(new LinkCondition("MarkerNear", filterDefs, relation, new[]{from, upTo}));
        }
        
        public void NotNear(IFilterDef[] filters, LinkRelation relation, double from, double upTo)
        {
            NotNear(filters.Select(x => x.ToString()).ToArray(), relation, from, upTo);
        }

        public void NotNear(string[] filterDefs, LinkRelation relation, double from, double upTo)
        {
            _markerConditions.Add(new LinkCondition("MarkerNotNear", filterDefs, relation, new[] { from, upTo }));
        }

        public override string ToString()
        {
            const string and = " and ";

            var overlappingCondition = GetXmlFromFilter(Overlapping, "MarkerEndingInOrStartingIn");
            var notOverlappingCondition = GetXmlFromFilter(NotOverlapping, "MarkerNeitherEndingInNorStartingIn");
            var endingCondition = GetXmlFromFilter(EndingIn, "MarkerEndingIn");
            var startingCondition = GetXmlFromFilter(StartingIn, "MarkerStartingIn");

            var markerConditions = string.Join(and, _markerConditions.Select(markerCondition => markerCondition.ToString()));

            // Starting is placed before ending, which differs from the order of the property
            // declarations. For example, if only EndingIn holds A and one link condition exists,
            // the result is "MarkerEndingIn(A) and " followed by that condition's text.
            var builder = new[] { overlappingCondition, notOverlappingCondition, startingCondition, endingCondition, markerConditions };
            // Empty parts are dropped so that no leading, trailing or doubled " and " appears.
            return string.Join(and, builder.Where(condition => !string.IsNullOrEmpty(condition)));
        }

        private static string GetXmlFromFilter(TypeBasedFilter filter, string filterType)
        {
            const string and = " and ";

            var filterArray = filter.AsFilterDefinitions();
            // A filter for which ArrayUtil.HasAny is false contributes an empty string, which
            // ToString then discards.
            if (!ArrayUtil.HasAny(filterArray))
            {
                return string.Empty;
            }

            var conditions = new System.Collections.Generic.List<string>(filterArray.Length);
            // Each definition is wrapped in the condition name. With MarkerStartingIn and the
            // definitions X and Y, this yields "MarkerStartingIn(X) and MarkerStartingIn(Y)".
            conditions.AddRange(filterArray.Select(f => string.Format("{0}({1})", filterType, f)));
            return string.Join(and, conditions);
        }
    }
}
