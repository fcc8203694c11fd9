/*
 * Builds labelled groups of markers for a marker graph, each group carrying a colour rule that
 * picks a colour per marker. The static builders share one pattern: keep only visible event types,
 * index them by type name and then classification, and turn that index into a colour lookup or a
 * combined query. ParseMarkerTypes turns a semicolon list into event types that the builders can
 * take. ListSeperate makes one group per type, while ListMerged makes one group per type name,
 * with all of that name's classifications queried together. ColorFor is how a caller asks a built
 * group for a marker's colour.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.ScoringEngine.Core;

namespace BraneRix.UI.Forms.Controls
{
    /// <summary>
    /// A group of markers shown under one label, with a per-marker colour rule that is fixed when
    /// the group is built.
    /// </summary>
    public class MarkerEntry
    {
        public string Label { get; private set; }

        public IEnumerable<Marker> Markers { get; private set; }

        public Color DefaultColor { get; set; }

        /// <summary>
        /// Set only through the constructors. Callers read it only through ColorFor.
        /// </summary>
        private Func<Marker, Color> _colorMapper;

        /// <summary>
        /// The mapper captures the defaultColor argument, so a later change to DefaultColor does
        /// not change what ColorFor returns.
        /// </summary>
        public MarkerEntry(string label, IEnumerable<Marker> markers, Color defaultColor)
            : this(label, markers, defaultColor, marker => defaultColor)
        {

        }

        private MarkerEntry(string label, IEnumerable<Marker> markers, Color defaultColor, Func<Marker, Color> colorMapper)
        {
            Label = label;
            Markers = markers;
            DefaultColor = defaultColor;
            _colorMapper = colorMapper;
        }

        /// <summary>
        /// Markers are kept as passed, not filtered. Each marker's colour is the CaptionColor of
        /// the visible type with the same name and classification, or Black when there is none.
        /// </summary>
        public static MarkerEntry Join(string label, IEnumerable<IEventType> _markerTypes, IEnumerable<Marker> markers)
        {
            var namesToTypesToInfos = new Dictionary<TypeName, Dictionary<TypeClassification, IEventType>>();

            // Invisible types never enter the index. When two visible types share a name and
            // classification, the first one seen wins and later ones are ignored.
            foreach(var eventType in _markerTypes.Where(t => t.Properties.Visible))
            {
                if (!namesToTypesToInfos.ContainsKey(eventType.Type.Name))
                    namesToTypesToInfos[eventType.Type.Name] = new Dictionary<TypeClassification, IEventType>();
                if (!namesToTypesToInfos[eventType.Type.Name].ContainsKey(eventType.Type.Classification))
                    namesToTypesToInfos[eventType.Type.Name][eventType.Type.Classification] = eventType;
            }

            Func<Marker, Color> mapper = marker => 
                namesToTypesToInfos.ContainsKey(marker.Key.Type.Name) && namesToTypesToInfos[marker.Key.Type.Name].ContainsKey(marker.Key.Type.Classification) ?
                    namesToTypesToInfos[marker.Key.Type.Name][marker.Key.Type.Classification].Properties.CaptionColor : Color.Black;

            return new MarkerEntry(label, markers, Color.Black, mapper);
        }

        public static IEventType[] ParseMarkerTypes(string markerTypes, IEventManager typeManager)
        {
            // Empty pieces are dropped, so "a;;b;" gives two lookups. Lookups that return null are
            // removed from the result.
            return
                (from type in markerTypes.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                 select typeManager.Types[MarkerType.Parse(type)])
                .Where(x=>x!=null)
                .ToArray();
        }


        /// <summary>
        /// Gives one entry per type, in input order, with no visibility check. Each entry holds the
        /// markers lying within the periods for that exact type, labelled and coloured by that
        /// type's Label and BackgroundColor.
        /// </summary>
        public static MarkerEntry[] ListSeperate(IEnumerable<IEventType> markerTypes, IMarkerQuery perspective, Periods periods)
        {
            var list = new System.Collections.Generic.List<MarkerEntry>();

            foreach (var type in markerTypes)
            {
                var entry = new MarkerEntry(type.Properties.Label, perspective.Find(periods, Period.Relation.LiesWithin, type.Type).ToMarkers(), type.Properties.BackgroundColor);

                list.Add(entry);
            }

            return list.ToArray();
        }

        public static MarkerEntry[] ListMerged(IEventType[] _markerTypes, IMarkerQuery perspective, Periods periods)
        {
            var namesToTypesToInfos = new Dictionary<TypeName, Dictionary<TypeClassification, IEventType>>();

            // Uses the same first-visible-wins index as Join, so each type name groups all of its
            // visible classifications.
            foreach (var eventType in _markerTypes.Where(t => t.Properties.Visible))
            {
                if (!namesToTypesToInfos.ContainsKey(eventType.Type.Name))
                    namesToTypesToInfos[eventType.Type.Name] = new Dictionary<TypeClassification, IEventType>();
                if (!namesToTypesToInfos[eventType.Type.Name].ContainsKey(eventType.Type.Classification))
                    namesToTypesToInfos[eventType.Type.Name][eventType.Type.Classification] = eventType;
            }

            var list = new List<MarkerEntry>();

            foreach (var typeName in namesToTypesToInfos.Keys)
            {
                var expression = BuildExpression(namesToTypesToInfos[typeName]);
                // One query per type name, matching markers of any classification grouped under
                // that name.
                var query = perspective.Find(periods, Period.Relation.LiesWithin, expression);

                // Names with no matching markers produce no entry.
                if (query.Count > 0)
                {

                    // The lambda looks up the whole index, not just this name. It uses
                    // BackgroundColor, where Join uses CaptionColor.
                    Func<Marker, Color> mapper = marker =>
                      namesToTypesToInfos.ContainsKey(marker.Key.Type.Name) && namesToTypesToInfos[marker.Key.Type.Name].ContainsKey(marker.Key.Type.Classification) ?
                          namesToTypesToInfos[marker.Key.Type.Name][marker.Key.Type.Classification].Properties.BackgroundColor : Color.Black;
                    // The label comes from the Class of whichever type the inner dictionary
                    // enumerates first. If that Class is null, the name is skipped even when
                    // markers were found.
                    var infoClass = namesToTypesToInfos[typeName].First().Value.Class;
                    if (infoClass != null)
                        list.Add(new MarkerEntry(infoClass.Label, query.ToMarkers(), Color.Black, mapper));
                }
            }

            return list.ToArray();
        }

        /// <summary>
        /// ORs the types together with Expression's | operator, so types A and B give A | B. An
        /// empty dictionary returns null, but ListMerged only passes dictionaries that hold at
        /// least one entry.
        /// </summary>
        private static Expression BuildExpression(Dictionary<TypeClassification, IEventType> eventTypes)
        {
            Expression expression = null;
            foreach (var eventType in eventTypes.Values)
            {
                if (expression == null)
                    expression = eventType.Type;
                else
                    expression |= eventType.Type;
            }

            return expression;
        }

        

        /// <summary>
        /// Runs the mapper chosen at construction: the fixed default colour for the public
        /// constructor, or the index lookup with a Black fallback for Join and ListMerged.
        /// </summary>
        public Color ColorFor(Marker marker)
        {
            return _colorMapper(marker);
        }
    }
}
