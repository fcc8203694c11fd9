/*
 * A device event list that also takes new markers, writing each to storage when present and adding
 * it to the in-memory container.
 */
namespace BraneRix.DataEngine
{
	using System;
using BraneRix.ComponentModel;

    public class WritableDeviceEvents : DeviceEvents, IAddMarkers
    {
        public WritableDeviceEvents()
            : base()
        {
        }

        public void Add(Marker marker)
        {
            if (_data != null)
            {
                _data.Write(marker);
            }
            // A marker without its own scoring key takes this list's key.
            if ( marker.Properties.ScoringKey == null )
            {
                marker.Properties.ScoringKey = _scoringKey;
            }
            _container.Add(marker);
            _lastModifed = DateTime.Now;
        }
    }
}
