/*
 * Builds a definition string by configuring a ReferenceMethod in place and returning its ToString
 * text. The three public entry points differ only in the position constraint they apply to the
 * reference periods. Each one routes through MarkersReferenceMethod, which limits the periods to
 * sleep, adds the marker types, runs the position delegate and then renders the text.
 */
using System.Collections.Generic;
using BraneRix.ComponentModel;
using BraneRix.ParameterLibrary.Core;
using BraneRix.ParameterLibrary.Periods;

namespace BraneRix.GeneralParameters
{
    internal static class Definitions
    {
        private delegate void PeriodBasedFilterDelegate(PeriodBasedFilter period);
        private delegate void TypeBasedFilterDelegate(IFilterDef def);

        public static string Create(ReferenceMethod method, object[] types, object[] refTypes = null)
        {
            return MarkersReferenceMethod(
                method,
                period => { },
                types,
                refTypes
                );
        }

        public static string CreateInSupine(ReferenceMethod method, object[] types, object[] refTypes = null)
        {
            return MarkersReferenceMethod(method, period => period.Types.By(FullTypes.Position.Supine), types, refTypes);
        }

        public static string CreateInNonSupine(ReferenceMethod method, object[] types, object[] refTypes = null)
        {
            return MarkersReferenceMethod(method, 
                period =>
                    {
                        // Limits the periods to position types, and the next line then excludes
                        // supine.
                        period.Types.By(Types.Position);
                        period.Types.OutsideOf(FullTypes.Position.Supine);
                    },
                    types, refTypes);
        }

        static string MarkersReferenceMethod(ReferenceMethod method, PeriodBasedFilterDelegate filter, IEnumerable<object> types, IEnumerable<object> refTypes = null)
        {
            method.Reference.Periods.Names.By(NamedPeriods.Sleep);

            ApplyTypesToFilter(refTypes, defs => method.Reference.Marker.Types.By(defs));
            ApplyTypesToFilter(types, defs => method.Filter.Marker.Types.By(defs));

            // Runs after the marker types are set and before the method is rendered, so the
            // position constraint is part of the returned text.
            filter(method.Reference.Periods);

            return method.ToString();
        }

        static void ApplyTypesToFilter(IEnumerable<object> types, TypeBasedFilterDelegate method)
        {
            // A null list, such as the default refTypes, adds no marker type constraint.
            if (types == null)
            {
                return;
            }

            foreach (var item in types)
            {
                // Every element must implement IFilterDef, or this cast throws
                // InvalidCastException.
                method((IFilterDef)item);
            }
        }
    }
}
