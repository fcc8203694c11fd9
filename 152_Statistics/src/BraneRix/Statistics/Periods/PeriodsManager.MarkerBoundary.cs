// The accessors of PeriodsManager.MarkerBoundary (its fields are in PeriodsManager.cs), written from
// AdjacentMarkerPair and RemoveLeftMarkers/RemoveRightMarkers, which call them.
using Lorvitor.ComponentModel;

namespace BraneRix.Statistics.Periods
{
    public partial class PeriodsManager
    {
        private sealed partial class MarkerBoundary
        {
            public Marker GetMarker() => marker;
            public void SetMarker(Marker value) => marker = value;
            public bool HasLeft() => hasLeft;
            public void SetHasLeft(bool value) => hasLeft = value;
            public bool HasRight() => hasRight;
            public void SetHasRight(bool value) => hasRight = value;
        }
    }
}
