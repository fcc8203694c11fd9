/*
 * Adds removal and clearing to marker adding, and inherits the Cleared event from IClearable.
 */
namespace BraneRix.ComponentModel
{
    public interface IAddRemoveMarkers : IAddMarkers, IClearable
    {
        void Remove(Marker marker);
        void Clear();
    }
}
