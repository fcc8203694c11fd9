using System.Collections.Generic;
using System.Collections;
using BraneRix.ComponentModel;

namespace BraneRix.UI.Core
{
    /// <summary>
    /// A polygon cache for faster panning and zooming
    /// </summary>
    public partial class PolygonCache  : IWorkDone
    {
        #region Private fields

        /// <summary>
        /// The storage area for the polgons
        /// </summary>
        private List<PolygonPart> polygons;
        #endregion

        #region IEnumerable<PolygonPart> Members

        /// <summary>
        /// Gets the inclusive range of polygons to iterate on
        /// </summary>
        /// <param name="left">The start polygon (inclusive) index (zero based) in the cache.</param>
        /// <param name="right">The end polygon (inclusive) index (zero based) in the cache.</param>
        /// <returns>Returns an enmerator that interates one polygon after the previous one.</returns>
        public IEnumerable<PolygonPart> GetPolygonRange(int left, int right)
        {
            // An index of -1 on either side means "no range" and produces nothing.
            if (left == -1 || right == -1) yield break;
            // The right bound is inclusive and clipped to the cache size, so an oversize right
            // index is allowed.
            for (int i = left; i < polygons.Count && i <= right; i++)
            {
                yield return polygons[i];
            }
        }
        #endregion
    }
}
