using System.Linq;
using Lorvitor.ComponentModel;
using ReferenceMethod = BraneRix.ParameterLibrary.Core.ReferenceMethod;

namespace Lorvitor.DynamicParameters
{
    /// <summary>
    /// Builds the definition text of a statistics method over marker types (the filter) measured against
    /// reference types, within the analysis; the supine and
    /// non-supine forms add the position to the reference.
    /// </summary>
    public static class DefinitionFactory
    {
        public static string CreateDefInAnalysis(ReferenceMethod method, object[] types, object[] refTypes)
        {
            return CreateDef(method, types, refTypes, null);
        }

        public static string CreateDefInSupine(ReferenceMethod method, object[] types, object[] refTypes)
        {
            return CreateDef(method, types, refTypes, true);
        }

        /// <summary>
        /// Non-supine is every time outside supine (FullTypes.Position.NonSupine leaves only upright aside).
        /// </summary>
        public static string CreateDefNotInSupine(ReferenceMethod method, object[] types, object[] refTypes)
        {
            return CreateDef(method, types, refTypes, false);
        }

        private static string CreateDef(ReferenceMethod method, object[] types, object[] refTypes, bool? supine)
        {
            method.Clear();
            var filter = (types ?? new object[0]).OfType<IFilterDef>().Select(f => f.AsFilterDefinition()).ToArray();
            var reference = (refTypes ?? new object[0]).OfType<IFilterDef>().Select(f => f.AsFilterDefinition()).ToArray();
            if (filter.Length > 0)
                method.Filter.Marker.Types.By(filter);
            if (reference.Length > 0)
                method.Reference.Marker.Types.By(reference);
            if (supine == true)
                method.Reference.Marker.Types.By(new[] { FullTypes.Position.Supine.AsFilterDefinition() });
            else if (supine == false)
                method.Reference.Marker.Types.OutsideOf(new[] { FullTypes.Position.Supine.AsFilterDefinition() });
            return method.ToString();
        }
    }
}
