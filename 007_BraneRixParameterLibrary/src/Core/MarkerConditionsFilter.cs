/*
 * Collects marker conditions and turns them into one dot-chained definition string. Four type
 * filters hold the overlapping, not-overlapping, starting-in and ending-in conditions. The
 * FollowedBy, PrecededBy and Near methods, and their negations, append link conditions to a
 * private list. Each IFilterDef overload converts its filters to definition strings and delegates
 * to the string overload. ToString renders every type filter as one call per definition, then the
 * links in the order they were added, and leaves out empty sections so no empty segments appear
 * between the dots.
 */
using System.Collections.Generic;
using System.Linq;
using BraneRix.ComponentModel;
using static BraneRix.ComponentModel.Period;

namespace BraneRix.ParameterLibrary.Core
{
    public class MarkerConditionsFilter
    {
        /// <summary>
        /// All four type filters and the link list exist from construction, so ToString never meets
        /// a null section.
        /// </summary>
        public MarkerConditionsFilter()
        {
            Overlapping = new TypeBasedFilter();
            NotOverlapping = new TypeBasedFilter();
            EndingIn = new TypeBasedFilter();
            StartingIn = new TypeBasedFilter();
            _links = new List<LinkCondition>();
        }

        public TypeBasedFilter Overlapping { get; private set; }
        public TypeBasedFilter NotOverlapping { get; private set; }
        public TypeBasedFilter EndingIn { get; private set; }
        public TypeBasedFilter StartingIn { get; private set; }

        /// <summary>
        /// Each filter is converted with AsFilterDefinition in array order before the string
        /// overload stores it.
        /// </summary>
        public void FollowedBy(IFilterDef[] filter, LinkRelation relation, double seconds)
        {
            FollowedBy(filter.Select(f => f.AsFilterDefinition()).ToArray(), relation, seconds);
        }

        public void FollowedBy(string[] filterDefs, LinkRelation relation, double seconds)
        {
            // The single time limit is wrapped in a one-element array, whereas Near and NotNear
            // pass a two-element range.
            _links.Add(new LinkCondition("FollowedBy", filterDefs, relation, new [] {seconds}));
        }

        public void NotFollowedBy(IFilterDef[] filter, LinkRelation relation, double seconds)
        {
            NotFollowedBy(filter.Select(f => f.AsFilterDefinition()).ToArray(), relation, seconds);
        }

        public void NotFollowedBy(string[] filterDefs, LinkRelation relation, double seconds)
        {
            _links.Add(new LinkCondition("NotFollowedBy", filterDefs, relation, new [] {seconds}));
        }

        public void PrecededBy(IFilterDef[] filters, LinkRelation relation, double seconds)
        {
            PrecededBy(filters.Select(f => f.AsFilterDefinition()).ToArray(), relation, seconds);
        }

        public void PrecededBy(string[] filterDefs, LinkRelation relation, double seconds)
        {
            _links.Add(new LinkCondition("PrecededBy", filterDefs, relation, new [] {seconds}));
        }

        public void NotPrecededBy(IFilterDef[] filters, LinkRelation relation, double seconds)
        {
            NotPrecededBy(filters.Select(f => f.AsFilterDefinition()).ToArray(), relation, seconds);
        }

        public void NotPrecededBy(string[] filterDefs, LinkRelation relation, double seconds)
        {
            _links.Add(new LinkCondition("NotPrecededBy", filterDefs, relation, new [] {seconds}));
        }

        public void Near(IFilterDef[] filters, LinkRelation relation, double from, double upTo)
        {
            Near(filters.Select(type => type.AsFilterDefinition()).ToArray(), relation, from, upTo);
        }

        public void Near(string[] filterDefs, LinkRelation relation, double from, double upTo)
        {
            // The range is stored as {from, upTo} in that order; it is not checked or reordered
            // here.
            _links.Add(new LinkCondition("Near", filterDefs, relation, new [] {from, upTo}));
        }


        public void NotNear(IFilterDef[] filters, LinkRelation relation, double from, double upTo)
        {
            NotNear(filters.Select(type => type.AsFilterDefinition()).ToArray(), relation, from, upTo);
        }

        public void NotNear(string[] filterDefs, LinkRelation relation, double from, double upTo)
        {
            _links.Add(new LinkCondition("NotNear", filterDefs, relation, new [] {from, upTo}));
        }


        public override string ToString()
        {
            var overlapping = ToFunctionDef(Overlapping, "Overlapping");
            var notOverlapping = ToFunctionDef(NotOverlapping, "NotOverlapping");
            var endingIn = ToFunctionDef(EndingIn, "EndingIn");
            var startingIn = ToFunctionDef(StartingIn, "StartingIn");
            // With no links this join yields an empty string, which the Where below then drops.
            var links = string.Join(".", _links.Select(l => l.ToString()));

            // StartingIn is emitted before EndingIn, the reverse of the order computed above. For
            // example, Overlapping with definitions a and b plus one link gives
            // "Overlapping(a).Overlapping(b).<link>".
            return string.Join(".", new[] { overlapping, notOverlapping, startingIn, endingIn, links }.Where(s => s != string.Empty));
        }

        /// <summary>
        /// Keeps insertion order, which is also the output order; duplicate conditions are kept and
        /// rendered twice.
        /// </summary>
        private List<LinkCondition> _links;
        /// <summary>
        /// Wraps each definition as funcName(definition) and chains them with dots; a filter with
        /// no definitions yields an empty string.
        /// </summary>
        private static string ToFunctionDef(TypeBasedFilter typeFilter, string funcName)
        {
            var defs = typeFilter.AsFilterDefinitions();

            if (!defs.Any()) return string.Empty;

            var functions = new List<string>(defs.Length);
            functions.AddRange(defs.Select(arg => string.Format("{0}({1})", funcName, arg)));

            return string.Join(".", functions);
        }
    }
}
