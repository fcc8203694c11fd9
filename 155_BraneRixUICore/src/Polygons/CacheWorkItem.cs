using System;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;

namespace BraneRix.UI.Core.Polygons
{
    /// <summary>
    /// A piece of polygon calculation handed to the fetcher thread.
    /// </summary>
    public class CacheWorkItem
    {
        /// <summary>
        /// Parent is the empty part already placed in the cache; the computed result is copied into
        /// it unless it is marked invalid.
        /// </summary>
        public PolygonPart Parent;
        public long PixelFrom;
        public long PixelTo;
        public double ValueScale;
        public double ValueMax;
        public double PixelsPerSecond;
        public DateTime TimeAxisMin;
        public object Owner;
        public ISession Session;
        public INotifyAsynchWorkDone NotifyDone;
        public IWorkDone Receiver;
    }
}
