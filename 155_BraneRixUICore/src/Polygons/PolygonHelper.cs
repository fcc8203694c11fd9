/*
 * Turns a time window of session samples into screen polygon data for drawing a signal trace.
 * CalculatePolygon maps the requested pixel range to sample indices and reads those samples once.
 * When samples are denser than pixels, it reduces each pixel column to a min/max pair; otherwise
 * it emits one point per sample, optionally recording which points carry value markers.
 * CalculatePolygonF works the same way with float coordinates, grouping dense samples into small
 * buckets and skipping samples inside artifact intervals. PolygonPart holds the result (unscaled
 * points, their x extent, value bounds and a vertical scale applied on read) and can absorb a
 * neighbouring part through Join.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Lorvitor.ComponentModel;
using BraneRix.UI.Core;

namespace BraneRix.UI.Core.Polygons
{
    /// <summary>
    /// Helper to create sample value polygons
    /// </summary>
    public class PolygonHelper
    {
        /// <summary>
        /// Builds an integer-coordinate polygon for the pixel columns pixelFrom..pixelTo. Point X
        /// values are relative to destX, the truncated pixel position of the first sample read,
        /// which becomes the part's xPosition. Y is (sampleYMax - value) * sampleYScale, so larger
        /// values land higher on screen.
        /// </summary>
        public static PolygonPart CalculatePolygon(bool gatherSampleValues, long pixelFrom, long pixelTo, double pixelsPerSecond, int minGapBetweenSampleEllipses, double sampleYScale, double sampleYMax,
            DateTime recordingStart, ISession session)
        {
            // Without a session, an empty part flagged as partial is returned at x 0.
            if(session == null) return new PolygonPart(0, new Range(pixelFrom, pixelTo), new Point[0], new SampleValueIdx[0], 0, 0, true);
            var partialPart = false;

            // Negative start pixels are clamped to 0; pixelTo is not clamped.
            pixelFrom = Math.Max(0, pixelFrom);

            var valueSamples = new List<SampleValueIdx>();

            // sessOfs is where the session begins, in pixels from the recording start, so the
            // sample indices below are relative to the session.
            var sessOfs = (session.StartTime - recordingStart).TotalSeconds * pixelsPerSecond;

            // A pixelsPerSample below 1 means several samples share one pixel; sampleDelta is its
            // inverse, samples per pixel. Example: 100 px/s at 250 Hz gives 0.4 px per sample and
            // 2.5 samples per pixel.
            var pixelsPerSample = pixelsPerSecond / session.SamplingRate;

            var sampleDelta = 1 / pixelsPerSample;

            // Pixel positions are converted to sample indices and truncated; both are clamped to 0
            // for pixels before the session start. Example: pixelFrom 50, sessOfs 10 and 0.4 px
            // per sample give firstSample 100, and tFrom = 10 + 100 * 0.4 = 50.
            var firstSample = (long)Math.Max(0, (pixelFrom - sessOfs) / pixelsPerSample);
            var lastSample = (long)Math.Max(0, (pixelTo - sessOfs) / pixelsPerSample);

            var tFrom = sessOfs + firstSample * pixelsPerSample;

            var destX = (long) tFrom;

            // At least three samples are requested, even for a very narrow range.
            var sCount = Math.Max(3, lastSample - firstSample + 1);

            // The read may return fewer than sCount samples, so the length is checked right after.
            var sampleValues = session.ReadSamples(firstSample, sCount, ReadOptions.ReturnFewerSamples);
            long realLength = -1;
            if (sampleValues.Length < sCount)
            {
                // A short read marks the part partial when the session is online or nothing came
                // back. realLength records the pixel where the read data ends, measured from
                // pixelFrom; it stays -1 for a complete read.
                partialPart = session.IsOnline || sampleValues.Length == 0;
                realLength = (long) (pixelFrom + pixelsPerSample * sampleValues.Length);
            }

            var dp = 0;
            var pDiff = (tFrom - (destX));
            var startSampleIndex = 0;

            // Scratch buffer for one pixel column's samples; the sampleDelta + 10 slots leave room
            // for the rounding in the per-column range below.
            var sample = new double[(int)(sampleDelta + 10)];

            double vMin = double.MaxValue;
            double vMax = double.MinValue;

            Point[] gridPoints;

            Point pt = Point.Empty;
            // ellipseGap converts the marker spacing from pixels to samples, rounding up; only the
            // one-point-per-sample branch uses it. Example: 20 px at 3 px per sample gives 7
            // samples, about 21 px apart.
            var ellipseGap = (int)Math.Ceiling(minGapBetweenSampleEllipses / pixelsPerSample);
            // Dense case: each pixel column i becomes two points at X = i, one for the column's
            // minimum and one for its maximum.
            if (pixelsPerSample < 1)
            {
                var length = Math.Max(0, pixelTo - pixelFrom + 1);

                gridPoints = new Point[length * 2];

                var i = 0;
                for (; i < length; i++)
                {
                    if(startSampleIndex >= sampleValues.Length) break;
                    // range is how many samples belong to column i: the truncated boundary (i + 1)
                    // * sampleDelta minus the samples earlier columns used, so fractional counts
                    // carry over. With 2.5 samples per pixel the columns take 2, 3, 2, 3 samples.
                    // The last column is cut down to what was actually read.
                    var range = (int)((i + 1) * sampleDelta - startSampleIndex);
                    if (startSampleIndex + range > sampleValues.Length)
                    {
                        range = sampleValues.Length - startSampleIndex;
                    }

                    // Buffer.BlockCopy counts bytes, hence the factor of 8 per double.
                    Buffer.BlockCopy(sampleValues, startSampleIndex * 8, sample, 0, range * 8);
                    // MinMaxIndex yields the extremes of the first range samples and where they
                    // occur; the running vMin/vMax keep the raw extremes for the whole part.
                    var (dMin, iMin, dMax, iMax) = SignalProcessingIpp.Statistics.MinMaxIndex(sample, range);
                    vMax = dMax > vMax ? dMax : vMax;
                    vMin = dMin < vMin ? dMin : vMin;

                    // id is the index of the first point of this column's pair.
                    var id = (i * 2);
                    pt.X = i;
                    var gapPos = minGapBetweenSampleEllipses/2;
                    // Value markers are placed at fixed screen pixels, offset by half the gap, so
                    // they do not move as the range scrolls. A gap of 0 puts a marker on every
                    // pixel.
                    if (gatherSampleValues && (minGapBetweenSampleEllipses == 0 || (pixelFrom + i) % minGapBetweenSampleEllipses == gapPos))
                    {
                        // The marker value is the middle sample of the column, tied to the pair's
                        // first point index.
                        valueSamples.Add(new SampleValueIdx(id, sample[range / 2]));
                    }

                    // The pair is stored in time order. If the maximum comes before the minimum,
                    // the max point goes first; otherwise the min point does. This way the trace
                    // runs through the extremes in the order the signal reached them.
                    if (iMax < iMin)
                    {
                        pt.Y = (int)((sampleYMax - dMax) * sampleYScale);
                        gridPoints[id] = pt;

                        pt.Y = (int)((sampleYMax - dMin) * sampleYScale);
                        gridPoints[id + 1] = pt;
                    }
                    else
                    {
                        pt.Y = (int)((sampleYMax - dMax) * sampleYScale);
                        gridPoints[id + 1] = pt;

                        pt.Y = (int)((sampleYMax - dMin) * sampleYScale);
                        gridPoints[id] = pt;
                    }

                    startSampleIndex += range;
                }

                // Trims unused slots when the samples ran out before the last pixel column.
                Array.Resize(ref gridPoints, i * 2);
            }
            else
            {
                // Sparse case: one point per sample, capped at the pixel span plus 6 points.
                var length = Math.Max(0, pixelsPerSample < 1 ? 6 + (pixelTo - pixelFrom) * 2 : (pixelTo - pixelFrom) + 6);
                gridPoints = new Point[length];
                for (var i = 0; i < sampleValues.Length; i++)
                {
                    var ySample = sampleValues[i];
                    var y = (float)((sampleYMax - ySample) * sampleYScale);

                    vMax = ySample > vMax ? ySample : vMax;
                    vMin = ySample < vMin ? ySample : vMin;


                    {
                        // Screen Y is clamped to ±5000 before the cast to int, which keeps extreme
                        // values inside a bounded drawing range; vMin/vMax above still see the
                        // unclamped value.
                        y = y < -5000 ? -5000 : y;
                        y = y > 5000 ? 5000 : y;

                        // Once the cap is reached, the remaining samples still update vMin/vMax
                        // but add no points.
                        if (dp < length)
                        {
                            // X starts at the fractional offset tFrom - destX and advances by
                            // pixelsPerSample per sample; it is truncated to int when stored.
                            gridPoints[dp] = new Point((int) pDiff, (int) y);
                            dp++;
                            if (gatherSampleValues)
                            {
                                // Markers follow absolute sample indices (firstSample + i), so the
                                // same samples carry markers wherever the window starts; a gap of
                                // 0 marks every sample. The stored index is that of the point just
                                // added.
                                if (ellipseGap == 0 || (firstSample + i) % ellipseGap == 0)
                                {
                                    valueSamples.Add(new SampleValueIdx(dp - 1, ySample));
                                }
                            }

                            pDiff += pixelsPerSample;
                        }
                    }
                }

                // Trims the array to the points actually written.
                Array.Resize(ref gridPoints, dp);
            }

            // SampleRange keeps the requested sample indices even when the read returned fewer.
            var part = new PolygonPart(destX, new Range(pixelFrom, pixelTo), gridPoints, valueSamples.ToArray(),
                vMin, vMax, partialPart)
            {
                SampleRange = new Range(firstSample, lastSample),
                RealLength = realLength
            };
            return part;
        }

        /// <summary>
        /// Float-coordinate variant that ignores samples lying inside artifact intervals and
        /// reduces each small bucket of samples to its two extreme points. Points are relative to
        /// destX, as in CalculatePolygon.
        /// </summary>
        public static PolygonPartF CalculatePolygonF(bool gatherSampleValues, long pixelFrom, long pixelTo, double pixelsPerSecond, double sampleYScale, double sampleYMax,
            DateTime recordingStart, ISession session, List<(DateTime startDate, DateTime endDate)> artifacts)
        {
            // A null session or a negative sampling rate yields an empty partial part.
            if (session == null || session.SamplingRate < 0)
            {
                return new PolygonPartF(0, new Range(pixelFrom, pixelTo), new PointF[0], new SampleValueIdx[0], 0, 0, true);
            }
            var partialPart = false;

            pixelFrom = Math.Max(0, pixelFrom);

            var valueSamples = new List<SampleValueIdx>();

            var pixelsPerSample = (float)(pixelsPerSecond / session.SamplingRate);

            // Unlike CalculatePolygon, this truncates the session offset to whole pixels before
            // using it.
            var sessOfs = (int)((session.StartTime - recordingStart).TotalSeconds * pixelsPerSecond);
            var firstSample = (long)Math.Max(0, (pixelFrom - sessOfs) / pixelsPerSample);
            var lastSample = (long)Math.Max(0, (pixelTo - sessOfs) / pixelsPerSample);

            double tFrom = sessOfs + firstSample * pixelsPerSample;

            var destX = (long)tFrom;

            var sCount = Math.Max(3, lastSample - firstSample + 1);

            var sampleValues = session.ReadSamples(firstSample, sCount, ReadOptions.ReturnFewerSamples);
            if (sampleValues.Length < sCount)
            {
                // Here a short read marks the part partial only for an online session.
                partialPart = session.IsOnline;
            }

            var pDiff = (float)(tFrom - destX);

            // Artifact time spans become (start, end) sample index pairs; a null list turns off
            // filtering.
            var artRange = artifacts != null ? artifacts.Select(a => (session.DateToIndex(a.startDate), session.DateToIndex(a.endDate))).ToList() : null;
            double vMin = double.MaxValue;
            double vMax = double.MinValue;
            var list = new List<PointF>();
            var pt = new PointF();
            var prevHeightCount = 0;
            var yMax = float.MinValue;
            var yMax1 = float.MaxValue;
            var yMin = float.MaxValue;
            var yMin1 = float.MinValue;
            // peakWidthF is the bucket size in samples, about a quarter pixel's worth and at least
            // 1. Example: 0.01 px per sample gives 25; 0.5 px per sample truncates to 0 and
            // becomes 1. A bucket holds peakWidthF + 1 samples, because counts 0 through
            // peakWidthF are accepted.
            var peakWidthF = (int)(0.25f / pixelsPerSample) == 0 ? 1 : (int)(0.25f / pixelsPerSample);
            for (var sampleIdx = 0L; sampleIdx < sampleValues.Length; sampleIdx++)
            {
                var sampleValue = sampleValues[sampleIdx];

                // vMin/vMax take every sample, artifacts included.
                vMax = sampleValue > vMax ? sampleValue : vMax;
                vMin = sampleValue < vMin ? sampleValue : vMin;

                if (prevHeightCount <= peakWidthF)
                {
                    // A sample is skipped when its absolute index lies within any artifact pair,
                    // both ends included.
                    if (artRange == null || !artRange.Any(ai => ai.Item1 <= firstSample + sampleIdx && !(firstSample + sampleIdx > ai.Item2)))
                    {
                        // yMin1 keeps the bucket's largest screen Y (its lowest value) with that
                        // sample's X in yMax; yMax1 keeps the smallest screen Y (its highest
                        // value) with that X in yMin.
                        var val = (float)((sampleYMax - sampleValue) * sampleYScale);
                        if (val > yMin1)
                        {
                            yMin1 = val;
                            yMax = pDiff;
                        }

                        if (val < yMax1)
                        {
                            yMax1 = val;
                            yMin = pDiff;
                        }
                    }
                }
                else
                {
                    // Points are emitted only when at least one sample in the bucket passed the
                    // artifact filter; otherwise the bucket adds nothing.
                    if (yMin < float.MaxValue && yMax > float.MinValue && yMax1 < float.MaxValue && yMin1 > float.MinValue)
                    {
                        // The two extremes are added in X order, so the trace passes through them
                        // in the order they occurred.
                        if (yMin < yMax)
                        {
                            pt.X = yMin;
                            pt.Y = yMax1;
                            list.Add(pt);
                            pt.X = yMax;
                            pt.Y = yMin1;
                            list.Add(pt);
                        }
                        else
                        {
                            pt.X = yMax;
                            pt.Y = yMin1;
                            list.Add(pt);
                            pt.X = yMin;
                            pt.Y = yMax1;
                            list.Add(pt);
                        }
                    }

                    // The sample that closes a bucket is evaluated again as the first sample of
                    // the next bucket. The last bucket is never flushed.
                    yMax1 = float.MaxValue;
                    yMin1 = float.MinValue;
                    yMin = float.MaxValue;
                    yMax = float.MinValue;
                    prevHeightCount = 0;
                    sampleIdx--;
                    continue;
                }

                // pDiff advances only after a sample is taken into a bucket, so the sample re-read
                // after a flush keeps its own X.
                pDiff += pixelsPerSample;
                prevHeightCount++;
            }

            var part = new PolygonPartF(destX, new Range(pixelFrom, pixelTo), list.ToArray(), valueSamples.ToArray(),
                vMin, vMax, partialPart);
            return part;
        }
    }

    /// <summary>
    /// Container that holds polygon from a smaller recording part
    /// </summary>
    public class PolygonPart : IDisposable, IComparable<PolygonPart>
    {
        /// <summary>
        /// _points are stored unscaled, and Points applies _scaleFactor on read. The arrays are
        /// shared by reference with whatever built or copied them.
        /// </summary>
        private Point[] _points;
        private SampleValueIdx[] _valueSamples;
        private double _valueMin;
        private double _valueMax;
        /// <summary>
        /// Cumulative vertical scale: it starts at 1 and is multiplied by each ScalePolygon call.
        /// </summary>
        private double _scaleFactor;
        /// <summary>
        /// _screenRange is the requested pixel range, while _range is the x extent the points
        /// actually cover.
        /// </summary>
        private Range _screenRange;
        /// <summary>
        /// Only Dispose sets this flag.
        /// </summary>
        private bool _invalid;
        private bool _partialPart;
        private Range _range;
        /// <summary>
        /// CalculatePolygon sets this to the pixel where a short read ended, or to -1 for a
        /// complete read; it stays 0 for other parts unless assigned.
        /// </summary>
        private long _realLength;

        private PolygonPart()
        {
        }

        /// <summary>
        /// Check if this part has the same points as the other. Doesn't check if ranges are the same.
        /// </summary>
        /// <param name="other">The other polygon part to be checked for equality</param>
        /// <returns>True if parts have the same contents</returns>
        public bool AreSame(PolygonPart other)
        {
            // Compares point counts, value bounds, the start of the x extent, scale and screen
            // range, but not individual coordinates, so parts with equal metadata but different
            // shapes count as the same. A null other throws.
            if (this._points.Length == other._points.Length && this._valueMax == other._valueMax &&
                this._valueMin == other._valueMin && this._range.Start == other._range.Start &&
                this._scaleFactor == other._scaleFactor && this._screenRange.CompareTo(other._screenRange) == 0)
                return true;
            return false;
        }

        /// <summary>
        /// Replace contents of this part with the content of the part received in parameter
        /// </summary>
        /// <param name="part">The part which will be used to replace the contents of this part</param>
        public void Replace(PolygonPart part)
        {
            // Takes over the other part's arrays by reference, including its invalid flag.
            _points = part._points;
            _valueSamples = part._valueSamples;
            _valueMin = part._valueMin;
            _valueMax = part._valueMax;
            _scaleFactor = part._scaleFactor;
            _screenRange = part._screenRange;
            _invalid = part._invalid;
            _partialPart = part._partialPart;
            _range = part._range;
            _realLength = part._realLength;
        }

        /// <summary>
        /// Construct an empty polygon part that contains only the range that needs to be filled.
        /// </summary>
        /// <param name="screenRange"></param>
        public PolygonPart(Range screenRange)
        {
            _screenRange = screenRange;
            // The bounds start at opposite extremes so that the first Join adopts the other part's
            // values through Math.Max and Math.Min.
            _valueMax = Double.MinValue;
            _valueMin = Double.MaxValue;
            _scaleFactor = 1;
        }

        public PolygonPart(long xPosition, Range screenRange, Point[] points, SampleValueIdx[] valueSamples,
            double valueMin, double valueMax, bool partialPart)
        {
            _partialPart = partialPart;
            _scaleFactor = 1;
            _valueMin = valueMin;
            _valueMax = valueMax;
            _valueSamples = valueSamples;
            _points = points;
            // The x extent runs from xPosition to xPosition plus the last point's X, which assumes
            // points are in ascending X. Example: xPosition 120 and last X 79 give 120..199.
            if (_points.Length == 0)
                _range = new Range(xPosition, xPosition);
            else
                _range = new Range(xPosition, xPosition + _points[_points.Length - 1].X);
            _screenRange = screenRange;
        }


        /// <summary>
        /// Unlike Replace, this does not copy the invalid flag, and a null value-sample array
        /// arrives as an empty one through ValueSamples.
        /// </summary>
        public void CopyFrom(PolygonPart other)
        {
            _points = other._points;
            _valueMin = other._valueMin;
            _valueMax = other._valueMax;
            _range = other._range;
            _screenRange = other.Screen;
            _valueSamples = other.ValueSamples;
            _scaleFactor = other._scaleFactor;
            _partialPart = other.IsPartialPart;
            _realLength = other._realLength;
        }

        public bool Invalid => _invalid;

        public void Dispose()
        {
            _invalid = true;
        }

        public Point[] Points
        {
            get
            {
                // With a scale other than 1, a new array is built on each call, scaling only Y and
                // truncating; otherwise the internal array itself is returned. Example: Y 40 at
                // scale 0.5 becomes 20.
                if (_scaleFactor != 1)
                {
                    var scaledPoints = new Point[_points.Length];
                    for (var index = 0; index < _points.Length; index++)
                    {
                        var point = _points[index];
                        var y = (double)point.Y * _scaleFactor;
                        point.Y = (int)y;
                        scaledPoints[index] = point;
                    }

                    return scaledPoints;
                }

                return _points;
            }
        }

        public SampleValueIdx[] ValueSamples
        {
            get
            {
                // Returns an empty array instead of null.
                if (_valueSamples == null)
                    return new SampleValueIdx[0];
                return _valueSamples;
            }
        }

        public Range SampleRange { get; set; }

        public Lorvitor.ComponentModel.Range Range => _range;

        public Lorvitor.ComponentModel.Range Screen => new Lorvitor.ComponentModel.Range(_screenRange.Start, _screenRange.Stop);

        public long RealLength
        {
            get { return _realLength; }
            set { _realLength = value; }
        }

        public double ValueMin => _valueMin;

        public double ValueMax => _valueMax;

        /// <summary>
        /// Fewer than two points, or none at all, count as empty; IsReady below is its exact
        /// opposite.
        /// </summary>
        public bool IsEmpty => _points == null || (_points.Length <= 1);

        #region Operations on polygon

        public void ScalePolygon(double scale)
        {
            // Scales compound: two calls with 2 give a factor of 4.
            _scaleFactor *= scale;
        }

        #endregion

        public bool IsReady => _points != null && _points.Length > 1;

        public bool IsPartialPart => _partialPart;

        public double ScaleFactor => _scaleFactor;

        /// <summary>
        /// Appends only the points of the other part that lie to the right of this part's end. X
        /// values are rebased onto this part's start. _points may be null for a part built from a
        /// screen range only.
        /// </summary>
        public void Join(PolygonPart other)
        {
            // The union becomes the new extent; an empty union leaves this part unchanged.
            var range = _range.Union(other.Range);
            if (range.IsEmpty) return;
            // The other part's X values are rebased by the distance between the two starts, and
            // only points beyond this part's local end are kept. Example: this 100..150 and other
            // 140..200 give xDiff 40 and myXStop 50; the other part's X 5 maps to 45 and is
            // dropped, while X 15 maps to 55 and is kept.
            var xDiff = (int)(other.Range.Start - this.Range.Start);
            var myXStop = (int)(this.Range.Stop - this.Range.Start);
            // Y values of the other part are converted to this part's scale factor, so they are
            // stored unscaled like this part's own points.
            var pointsToAdd = other._points.Where(p => p.X + xDiff > myXStop).Select(p => new Point(p.X + xDiff, (int)(p.Y * other._scaleFactor / _scaleFactor))).ToArray();
            var first = this._points ?? new Point[0];
            var second = pointsToAdd;
            var joined = new Point[first.Length + second.Length];
            first.CopyTo(joined, 0);
            second.CopyTo(joined, first.Length);
            _points = joined;

            var screenRange = this._screenRange.Union(other.Screen);
            _screenRange = screenRange;

            _range = range;

            _valueMax = Math.Max(this._valueMax, other.ValueMax);
            _valueMin = Math.Min(this._valueMin, other.ValueMin);
            // Value samples are merged only when this part already has an array; the other part's
            // samples follow this part's.
            if (_valueSamples != null)
            {
                var smarray = new SampleValueIdx[_valueSamples.Length + other.ValueSamples.Length];
                this._valueSamples.CopyTo(smarray, 0);
                other.ValueSamples.CopyTo(smarray, this._valueSamples.Length);
                _valueSamples = smarray;
            }

            // Partial status is sticky: one partial part makes the joined part partial.
            if (other.IsPartialPart)
            {
                _partialPart = true;
            }
        }

        public int CompareTo(PolygonPart other)
        {
            // A null part sorts before any part; otherwise order is by screen range first, then by
            // x extent.
            if (ReferenceEquals(this, other)) return 0;
            if (other == null) return 1;
            var screenRangeCompare = _screenRange.CompareTo(other._screenRange);
            if (screenRangeCompare != 0) return screenRangeCompare;
            return _range.CompareTo(other._range);
        }

        public long GetOrderKey()
        {
            // Combines screen start and x start into one sortable number. Example: screen start 3
            // and range start 250 give 30000250; the screen start dominates as long as Range.Start
            // stays between 0 and 9999999.
            return _screenRange.Start * 10000000 + Range.Start;
        }
    }


}
