using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using BraneRix.CommonStrings;

using BraneRix.ComponentModel;
using BraneRix.ScoringEngine;

using BraneRix.SignalProcessing;
using BraneRix.SignalProcessing.Filters;

using BraneRix.SignalSheets.Core;
using BraneRix.SignalSheets.Drawing;
using BraneRix.SignalSheets.IO;
using BraneRix.SignalSheets.Controls;

using BraneRix.UI.Core;
using BraneRix.UI.Forms;
using BraneRix.UI.Plugin;
using BraneRix.UI.Style;

namespace BraneRix.SignalSheets.Core
{
    /// <summary>
    /// A base SignalView class to draw
    /// </summary>
    public class SignalView : TimeView, ISignalView, IPolygonCacheOwner
    {
        #region Drawing Members

        /// <summary>
        /// A cached point of a segment together with its sample and the segment's origin
        /// </summary>
        private struct SamplePoint
        {
            public PointF Pt;
            public Point Origin;
            public ValueSample Sample;
        }

        /// <summary>
        /// Enumerates the cached points of the given segments together with their <see cref="ValueSample"/>s
        /// </summary>
        private IEnumerable<SamplePoint> SamplesByPoint(IEnumerable<PolygonCacheSegment> segments, long xOffset, int y)
        {
            foreach (var segment in segments)
            {
                // Origin of the segment relative to the given offset
                var origin = new Point((int)(segment.Range.Start - xOffset), y);

                foreach (var sample in segment.ValueSamples)
                {
                    var samplePoint = new SamplePoint();
                    samplePoint.Pt = segment.Points[sample.Index];
                    samplePoint.Sample = sample;
                    samplePoint.Origin = origin;
                    yield return samplePoint;
                }
            }
        }

        #endregion
    }
}
