/*
 * Turns a span of a session's recorded samples into screen polylines for a waveform view, and
 * holds the results as parts that can be joined. Each CalculatePolygon variant maps a pixel window
 * [pixelFrom, pixelTo] to sample indices. It uses the session's start offset from the recording
 * start and the ratio of pixels per second to sampling rate, then reads those samples once. When
 * samples are at least a pixel apart it emits one point per sample; otherwise it reduces each
 * pixel's samples to a min/max pair. Y is (sampleYMax − value) × sampleYScale, so with a positive
 * scale larger values get smaller screen Y. The result is wrapped in a PolygonPart or
 * PolygonPartF, which keeps point X relative to its start, applies a vertical scale factor when
 * read, and can append a following part through Join.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Drawing;

using System.Linq;


namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Static builders only. Each call reads its own samples through ISession.ReadSamples and
    /// returns a new part, so calls do not depend on one another except through the lastInfo
    /// argument of the first CalculatePolygon1.
    /// </summary>
    public class PolygonHelper
    {
        /// <summary>
        /// Native routine that scans the first len values of pSrc and returns the smallest and
        /// largest values with their indices. The decimating loops pass a scratch buffer plus a
        /// length, so only the current pixel's chunk is scanned.
        /// </summary>
        [DllImport(@"ippspx.dll", EntryPoint = "ippsMinMaxIndx_64f")]
        private static extern void ippsMinMaxIndx_64f(double[] pSrc, int len, out double pMin, out int pMinIndx, out double pMax, out int pMaxIndx);
        /// <summary>
        /// Native routine returning the mean of the first len values of pSrc.
        /// </summary>
        [DllImport(@"ippspx.dll", EntryPoint = "ippsMean_64f")]
        private static extern void ippsMean_64f(double[] pSrc, int len, out double pMean);
        /// <summary>
        /// Label spacing in pixels. In decimated output a label is taken at every pixel whose
        /// absolute index is 7 modulo 14. In per-sample output a label is taken every ceil(14 /
        /// pixelsPerSample) samples. Above 14 pixels per sample, labels are gathered even when the
        /// caller did not ask for them.
        /// </summary>
        public const int MinGapBetweenSampleEllipses = 14;

        /// <summary>
        /// Builds an integer-point polygon the same way as CalculatePolygon, but first consults
        /// lastInfo, the sample range and session of the previously built part, so that a few
        /// samples overlapping its end are not read again. Also sets SampleRange and RealLength on
        /// the result.
        /// </summary>
        public static PolygonPart CalculatePolygon1(bool gatherSampleValues, long pixelFrom, long pixelTo, double pixelsPerSecond, double sampleYScale, double sampleYMax,
            DateTime recordingStart, ISession session, Pair<Range, ISession> lastInfo)
        {
            if (session == null)
            {
                // A null session yields an empty part flagged partial. Its Range collapses to (0,
                // 0) because it has no points.
                return new PolygonPart(0, new Range(pixelFrom, pixelTo), new Point[] { }, new SampleValueIdx[] { }, 0, 0, true);
            }
            
            bool isEmpty = false;
            
            // Negative pixel windows are cut at zero; pixelTo is left unclamped.
            pixelFrom = Math.Max(0, pixelFrom);

            List<SampleValueIdx> sampleValues = new List<SampleValueIdx>();
            // Pixel of the session's first sample, measured from the recording start and
            // truncated. For example, a session starting 2.5 s in at 100 px/s sits at pixel 250.
            int sessionPixel = (int)((session.StartTime - recordingStart).TotalSeconds * pixelsPerSecond);

            // Example: 100 px/s over a 1000 Hz rate gives 0.1 pixels per sample, i.e. 10 samples
            // per pixel, which selects the min/max branch below.
            double pixelsPerSample = (pixelsPerSecond / session.SamplingRate);
            double samplesPerPixel = 1 / pixelsPerSample;
            // Window edges converted to fractional sample indices counted from the session start.
            // With sessionPixel 250, pixelFrom 300 and 0.1 px per sample, this is sample 500.
            double firstSample = ((pixelFrom - sessionPixel) / pixelsPerSample);
            double lastSample = ((pixelTo - sessionPixel) / pixelsPerSample);

            // Cannot calculate negative sample
            firstSample = Math.Max(0, firstSample);
            lastSample = Math.Max(0, lastSample);

            long sampleStart = (long)firstSample;
            long sampleEnd = (long)lastSample;

            // Distance from this window's first sample to the previous part's Stop. lastInfo.First
            // is read before the session match is checked.
            long lastSize = sampleStart - lastInfo.First.Stop;

            // Applies when the previous part came from the same session and its stop lies 1 to 9
            // samples past this start; the start is then moved forward to that stop. Example: stop
            // 1000 and start 995 give lastSize −5, so reading starts at 1000. A gap, or an overlap
            // of 10 or more, leaves the start alone.
            if ((lastInfo.Second == session) && (lastSize > -10) && (lastSize < 0))
            {
                sampleStart = lastInfo.First.Stop;
            }

            // Computed after the possible adjustment, so the X origin matches the first sample
            // actually read. Its integer part becomes the part's xPosition and its fraction
            // becomes the first point's X offset.
            double startPixel = sessionPixel + sampleStart * pixelsPerSample;
            long ixStartPixel = (long)startPixel;

            // At least 3 samples are requested, even for a zero-width window or when the
            // adjustment above moved the start past sampleEnd.
            long numberOfSamples = Math.Max(3, sampleEnd - sampleStart + 1);
            
            double[] samples = session.ReadSamples(sampleStart, numberOfSamples, ReadOptions.Detail);
            
            long real = -1;

            // ReadSamples returned fewer samples than requested. The part is flagged partial only
            // for online sessions, and RealLength records the pixel where the returned data stops,
            // e.g. pixelFrom 300 + 0.1 × 40 samples = 304.
            if (samples.Length < numberOfSamples)
            {
                isEmpty = session.IsOnline;
                real = (long)(pixelFrom + pixelsPerSample * samples.Length);
            }

            int idx = 0;
            double offsetValue = startPixel - ixStartPixel;
            int i = 0;

            // Scratch buffer for one pixel's chunk, with ten slots of headroom over
            // samplesPerPixel; 10 samples per pixel gives a 20-slot buffer.
            double[] sampleMap = new double[((int)(samplesPerPixel + 10))];

            // Sentinels that the first sample seen replaces in both directions. On an empty read
            // they pass through to the part unchanged.
            double minval = double.MaxValue;
            double maxval = double.MinValue;
            Point[] points;
            Point pt = Point.Empty;
            // Label stride for the per-sample branch. At 2 pixels per sample, ceil(14 / 2) = 7, so
            // every seventh absolute sample index gets a label; at 20 pixels per sample the stride
            // is 1, a label on every sample.
            int SAMPLE_VALUE_INDEX_STEP = (int)Math.Ceiling(MinGapBetweenSampleEllipses / pixelsPerSample);

            if (!gatherSampleValues)
            {
                // Samples more than 14 pixels apart always get labels, since every sample is then
                // already further than the label gap from its neighbour.
                gatherSampleValues = pixelsPerSample > 14;
            }

            // Below one pixel per sample several samples share a pixel, so each pixel becomes a
            // vertical segment of two points, its minimum and its maximum.
            if (pixelsPerSample < 1)
            {
                long contigLength = Math.Max(0, pixelTo - pixelFrom + 1);
                // Two points per pixel in the window. The array is trimmed to the pixels actually
                // filled once the samples run out.
                points = new Point[contigLength * 2];

                int px = 0;
                for (; px < contigLength; px++)
                {
                    if (i >= samples.Length)
                    {
                        break;
                    }

                    // Samples belonging to pixel px: the cumulative sample count at the end of
                    // that pixel minus those already consumed, so fractional rates spread evenly.
                    // At 2.5 samples per pixel the chunks go 2, 3, 2, 3.
                    int chunkSamples = (int)((px + 1) * samplesPerPixel - i);
                    // The last chunk is clipped to the samples actually read.
                    if (i + chunkSamples > samples.Length)
                    {
                        chunkSamples = samples.Length - i;
                    }

                    // BlockCopy counts bytes, hence the factor of 8 for each double.
                    Buffer.BlockCopy(samples, i * 8, sampleMap, 0, chunkSamples * 8);

                    double pmin;
                    double pmax;
                    int pmaxIndx;
                    int pminIndx;
                    ippsMinMaxIndx_64f(sampleMap, chunkSamples,
                                       out pmin,
                                       out pminIndx,
                                       out pmax,
                                       out pmaxIndx);

                    // Running extremes over raw sample values, reported as the part's ValueMin and
                    // ValueMax.
                    maxval = pmax > maxval ? pmax : maxval;
                    minval = pmin < minval ? pmin : minval;

                    int pt_idx = px * 2;

                    pt.X = px;

                    // A label is taken at each pixel whose absolute index (window start plus px)
                    // is 7 modulo 14, using the chunk's middle sample. Its index points at the
                    // first point of that pixel's pair.
                    if (gatherSampleValues && (((pixelFrom + px) % MinGapBetweenSampleEllipses) == MinGapBetweenSampleEllipses / 2))
                    {
                        sampleValues.Add(new SampleValueIdx(pt_idx, sampleMap[chunkSamples / 2]));
                    }

                    // The pair is ordered by time. If the maximum occurs earlier in the chunk it
                    // is placed first, otherwise the minimum is, so the line joining neighbouring
                    // pixels follows the signal's direction.
                    if (pmaxIndx < pminIndx)
                    {
                        pt.Y = (int)((sampleYMax - pmax) * sampleYScale);
                        points[pt_idx] = pt;
                        pt.Y = (int)((sampleYMax - pmin) * sampleYScale);
                        points[pt_idx + 1] = pt;
                    }
                    else
                    {
                        pt.Y = (int)((sampleYMax - pmax) * sampleYScale);
                        points[pt_idx + 1] = pt;
                        pt.Y = (int)((sampleYMax - pmin) * sampleYScale);
                        points[pt_idx] = pt;
                    }

                    i += chunkSamples;
                }

                // px counts the pixels filled before the samples ran out, so trailing unused slots
                // are dropped.
                Array.Resize(ref points, px * 2);
            }
            else
            {

                // Room for the window's pixels plus 6. In this branch pixels per sample is at
                // least one, so only the second arm of the conditional applies. Samples beyond len
                // are still scanned for min/max but are not drawn.
                long len = Math.Max(0, pixelsPerSample < 1 ? (6 + ((pixelTo - pixelFrom) * 2)) : (pixelTo - pixelFrom + 6));
                
                points = new Point[len];

                for (int p = 0; p < samples.Length; p++)
                {
                    double s = samples[p];
                    float doubleY = (float)((sampleYMax - s) * sampleYScale);

                    maxval = s > maxval ? s : maxval;
                    minval = s < minval ? s : minval;

                    // Y is clamped to ±5000 before the int cast, keeping far off-scale values
                    // within a fixed range for drawing.
                    doubleY = doubleY < -5000 ? -5000 : doubleY;
                    doubleY = doubleY > 5000 ? 5000 : doubleY;

                    if (idx < len)
                    {
                        // X is the running position truncated; it starts at the fractional start
                        // offset and advances by pixelsPerSample. With offset 0.4 and 2.5 px per
                        // sample the X values are 0, 2, 5, 7.
                        points[idx] = new Point((int)offsetValue, (int)doubleY);

                        idx++;

                        if (gatherSampleValues)
                        {
                            // The test uses the absolute sample index, so labels stay on the same
                            // samples as the window scrolls. The label index refers to the point
                            // just written.
                            if (SAMPLE_VALUE_INDEX_STEP == 0 || ((sampleStart + p) % SAMPLE_VALUE_INDEX_STEP) == 0)
                            {
                                sampleValues.Add(new SampleValueIdx(idx - 1, s));
                            }
                        }
                        offsetValue += pixelsPerSample;
                    }
                }

                Array.Resize(ref points, idx);
            }

            // xPosition is the integer start pixel, and every point X is relative to it.
            // SampleRange pairs the possibly adjusted start with the unadjusted end.
            return new PolygonPart(ixStartPixel,
                               new Range(pixelFrom, pixelTo),
                               points,
                               sampleValues.ToArray(),
                               minval, maxval,
                               isEmpty)
            {
                SampleRange = new Range(sampleStart, sampleEnd),
                RealLength = real
            };
        }

        /// <summary>
        /// Uses the same window-to-sample mapping and both drawing branches as the first
        /// CalculatePolygon1, without reusing a previous part's range. The read always starts at
        /// the truncated first sample of the window.
        /// </summary>
        public static PolygonPart CalculatePolygon(bool gatherSampleValues, long pixelFrom, long pixelTo, double pixelsPerSecond, double sampleYScale, double sampleYMax, DateTime recordingStart, ISession session)
        {
            if (session == null)
            {
                return new PolygonPart(0, new Range(pixelFrom, pixelTo), new Point[] { }, new SampleValueIdx[] { }, 0, 0, true);
            }

            bool isEmpty = false;
            
            pixelFrom = Math.Max(0, pixelFrom);

            List<SampleValueIdx> sampleValues = new List<SampleValueIdx>();
            int sessionPixel = (int)((session.StartTime - recordingStart).TotalSeconds * pixelsPerSecond);

            double pixelsPerSample = (pixelsPerSecond / session.SamplingRate);
            double samplesPerPixel = 1 / pixelsPerSample;
            int SAMPLE_VALUE_INDEX_STEP = (int)Math.Ceiling(MinGapBetweenSampleEllipses / pixelsPerSample);

            if (!gatherSampleValues)
            {
                gatherSampleValues = pixelsPerSample > MinGapBetweenSampleEllipses;
            }

            double firstSample = ((pixelFrom - sessionPixel) / pixelsPerSample);
            double lastSample = ((pixelTo - sessionPixel) / pixelsPerSample);

            // Cannot calculate negative sample
            firstSample = Math.Max(0, firstSample);
            lastSample = Math.Max(0, lastSample);

            long firstExactSample = (long)firstSample;
            long lastExactSample = (long)lastSample;

            // Example: samples 500 to 600 give 101; a window that falls inside one sample still
            // asks for 3.
            long numberOfSamples = Math.Max(3, lastExactSample - firstExactSample + 1);

            double startPoint = sessionPixel + firstExactSample * pixelsPerSample;

            long iStartPoint = (long)startPoint;

            double[] samples = session.ReadSamples(firstExactSample, numberOfSamples, ReadOptions.Detail);
            long real = -1;

            if (samples.Length < numberOfSamples)
            {
                // Here the part is also flagged partial when nothing at all was returned, whether
                // or not the session is online.
                isEmpty = session.IsOnline || samples.Length == 0;
                real = (long)(pixelFrom + pixelsPerSample * samples.Length);
            }

            int idx = 0;
            double offsetValue = startPoint - iStartPoint;
            int i = 0;

            // Holds one pixel's chunk for the native min/max scan.
            double[] sampleMap = new double[((int)(samplesPerPixel + 10))];

            double minval = double.MaxValue;
            double maxval = double.MinValue;
            Point[] points;
            Point pt = Point.Empty;

            if (pixelsPerSample < 1)
            {
                long contigLength = Math.Max(0, pixelTo - pixelFrom + 1);
                points = new Point[contigLength * 2];

                int px = 0;
                for (; px < contigLength; px++)
                {
                    if (i >= samples.Length)
                    {
                        break;
                    }

                    int chunkSamples = (int)((px + 1) * samplesPerPixel - i);
                    if (i + chunkSamples > samples.Length)
                    {
                        chunkSamples = samples.Length - i;
                    }

                    Buffer.BlockCopy(samples, i * 8, sampleMap, 0, chunkSamples * 8);

                    double pmin;
                    double pmax;
                    int pmaxIndx;
                    int pminIndx;
                    ippsMinMaxIndx_64f(sampleMap, chunkSamples,
                                       out pmin,
                                       out pminIndx,
                                       out pmax,
                                       out pmaxIndx);

                    maxval = pmax > maxval ? pmax : maxval;
                    minval = pmin < minval ? pmin : minval;

                    int pt_idx = px * 2;

                    pt.X = px;


                    // A label goes at pixel indices that are 7 modulo 14 and carries the chunk's
                    // middle sample. The label index is the pair's first slot.
                    if (gatherSampleValues && (((pixelFrom + px) % MinGapBetweenSampleEllipses) == MinGapBetweenSampleEllipses / 2))
                    {
                        sampleValues.Add(new SampleValueIdx(pt_idx, sampleMap[chunkSamples / 2]));
                    }

                    if (pmaxIndx < pminIndx)
                    {
                        pt.Y = (int)((sampleYMax - pmax) * sampleYScale);
                        points[pt_idx] = pt;
                        pt.Y = (int)((sampleYMax - pmin) * sampleYScale);
                        points[pt_idx + 1] = pt;
                    }
                    else
                    {
                        pt.Y = (int)((sampleYMax - pmax) * sampleYScale);
                        points[pt_idx + 1] = pt;
                        pt.Y = (int)((sampleYMax - pmin) * sampleYScale);
                        points[pt_idx] = pt;
                    }


                    i += chunkSamples;
                }

                Array.Resize(ref points, px * 2);
            }
            else
            {
                // Point X here is relative to iStartPoint, so the last point's X sets the end of
                // the part's Range.
                long len = Math.Max(0, pixelsPerSample < 1 ? (6 + ((pixelTo - pixelFrom) * 2)) : (pixelTo - pixelFrom + 6));

                points = new Point[len];


                for (int p = 0; p < samples.Length; p++)
                {
                    double s = samples[p];
                    float doubleY = (float)((sampleYMax - s) * sampleYScale);

                    maxval = s > maxval ? s : maxval;
                    minval = s < minval ? s : minval;

                    doubleY = doubleY < -5000 ? -5000 : doubleY;
                    doubleY = doubleY > 5000 ? 5000 : doubleY;

                    if (idx < len)
                    {
                        points[idx] = new Point((int)offsetValue, (int)doubleY);

                        idx++;

                        if (gatherSampleValues)
                        {
                            // Every sample whose absolute index is a multiple of the stride is
                            // labelled; with a stride of 1 this means every sample.
                            if (SAMPLE_VALUE_INDEX_STEP == 0 || ((firstExactSample + p) % SAMPLE_VALUE_INDEX_STEP) == 0)
                            {
                                sampleValues.Add(new SampleValueIdx(idx - 1, s));
                            }
                        }
                        offsetValue += pixelsPerSample;
                    }
                }

                Array.Resize(ref points, idx);
            }

            return new PolygonPart(iStartPoint,
                               new Range(pixelFrom, pixelTo),
                               points,
                               sampleValues.ToArray(),
                               minval, maxval,
                               isEmpty)
            {
                SampleRange = new Range(firstExactSample, lastExactSample),
                RealLength = real
            };
        }

        /// <summary>
        /// Float-point builder that groups consecutive samples into runs of about a quarter pixel
        /// and emits each run's two screen-Y extremes in the order of their X. This keeps sub-pixel
        /// detail. It computes pixels per sample in float.
        /// </summary>
        public static PolygonPartF CalculatePolygonF(bool gatherSampleValues, long pixelFrom, long pixelTo, double pixelsPerSecond, double sampleYScale, double sampleYMax, DateTime recordingStart, ISession session)
        {
            // A negative sampling rate is handled like a missing session and gives an empty
            // partial part.
            if (session == null || session.SamplingRate < 0)
            {
                return new PolygonPartF(0, new Range(pixelFrom, pixelTo), new PointF[] { }, new SampleValueIdx[] { }, 0, 0, true);
            }

            bool isEmpty = false;
            pixelFrom = Math.Max(0, pixelFrom);

            List<SampleValueIdx> sampleValues = new List<SampleValueIdx>();
            // Computed in float, so sample positions carry float rounding.
            float pixelsPerSample = (float)(pixelsPerSecond / session.SamplingRate);
            int sessionPixel = (int)((session.StartTime - recordingStart).TotalSeconds * pixelsPerSecond);

            if (!gatherSampleValues)
            {
                gatherSampleValues = pixelsPerSample > MinGapBetweenSampleEllipses;
            }

            double firstSample = ((pixelFrom - sessionPixel) / pixelsPerSample);
            double lastSample = ((pixelTo - sessionPixel) / pixelsPerSample);

            // Cannot calculate negative sample
            firstSample = Math.Max(0, firstSample);
            lastSample = Math.Max(0, lastSample);

            long firstExactSample = (long)firstSample;
            long lastExactSample = (long)lastSample;

            double startPoint = sessionPixel + firstExactSample * pixelsPerSample;

            long iStartPoint = (long)startPoint;

            long numberOfSamples = Math.Max(3, lastExactSample - firstExactSample + 1);

            double[] samples = session.ReadSamples(firstExactSample, numberOfSamples, ReadOptions.Detail);

            // A short read only sets the partial flag, and only for online sessions; no end pixel
            // is recorded here.
            if (samples.Length < numberOfSamples)
            {
                isEmpty = session.IsOnline;
            }

            // Running X of the current sample relative to iStartPoint, starting at the fractional
            // offset of the first sample read.
            float pixelPerStep = (float)((startPoint - iStartPoint));

            double minval = double.MaxValue;
            double maxval = double.MinValue;

            List<PointF> points = new List<PointF>();
            PointF lastPoint = new PointF();

            int sampleCount = 0;
            // Group state in screen space. maxY is the largest screen Y, which is the smallest
            // sample value when sampleYScale is positive. minX and maxX remember where each
            // extreme occurred.
            float minY = float.MaxValue;
            float maxY = float.MinValue;
            float minX = float.MaxValue;
            float maxX = float.MinValue;

            // Samples per group minus one, chosen so that a group spans about a quarter pixel. At
            // 0.01 px per sample this is 25, giving groups of 26 samples. Above 0.125 px per
            // sample it is 1, giving groups of two.
            int stepping = (int)(0.25f / (float)pixelsPerSample);
            if (stepping == 0) stepping = 1;
            for (long i = 0; i < samples.Length; i++)
            {
                double sample = samples[i];
                float doubleY = (float)((sampleYMax - sample) * sampleYScale);

                maxval = sample > maxval ? sample : maxval;
                minval = sample < minval ? sample : minval;

                // A group takes samples while the counter is at most stepping. The sample that
                // exceeds it closes the group and then seeds the next one.
                if (sampleCount <= stepping)
                {
                    // Strict comparisons keep the first occurrence when values tie.
                    if (doubleY > maxY)
                    {
                        maxY = doubleY;
                        maxX = pixelPerStep;
                    }

                    if (doubleY < minY)
                    {
                        minY = doubleY;
                        minX = pixelPerStep;
                    }
                }
                else
                {
                    // The two extremes are emitted in the order they occurred. When both fall on
                    // the same X, as in a one-sample group or a flat run, the max-Y point comes
                    // first.
                    if (minX < maxX)
                    {
                        lastPoint.X = minX;
                        lastPoint.Y = minY;
                        points.Add(lastPoint);

                        lastPoint.X = maxX;
                        lastPoint.Y = maxY;
                        points.Add(lastPoint);
                    }
                    else
                    {
                        lastPoint.X = maxX;
                        lastPoint.Y = maxY;
                        points.Add(lastPoint);

                        lastPoint.X = minX;
                        lastPoint.Y = minY;
                        points.Add(lastPoint);
                    }

                    // Resets the group, starting it with the sample that closed the previous
                    // one.
                    minY = doubleY;
                    maxY = doubleY;
                    minX = pixelPerStep;
                    maxX = pixelPerStep;
                    sampleCount = 0;
                }

                pixelPerStep += pixelsPerSample;
                sampleCount++;
            }

            // Emits the extremes of the last, unfinished group.
            if (minX != float.MaxValue)
            {
                // The flush runs once any sample has been read, because the first sample always
                // replaces the sentinel minX.
                if (minX < maxX)
                {
                    lastPoint.X = minX;
                    lastPoint.Y = minY;
                    points.Add(lastPoint);

                    lastPoint.X = maxX;
                    lastPoint.Y = maxY;
                    points.Add(lastPoint);
                }
                else
                {
                    lastPoint.X = maxX;
                    lastPoint.Y = maxY;
                    points.Add(lastPoint);

                    lastPoint.X = minX;
                    lastPoint.Y = minY;
                    points.Add(lastPoint);
                }
            }

            // PolygonPartF has no SampleRange or RealLength, so only the extremes, points and
            // partial flag carry the outcome of the read.
            return new PolygonPartF(iStartPoint,
                               new Range(pixelFrom, pixelTo),
                               points.ToArray(),
                               sampleValues.ToArray(),
                               minval, maxval,
                               isEmpty);
        }

        /// <summary>
        /// PointF counterpart of CalculatePolygon with the same two branches. Pixels per sample is
        /// rounded through float, the scratch buffer has one slot over samplesPerPixel, and the
        /// point order within each pixel pair is fixed.
        /// </summary>
        public static PolygonPartF CalculatePolygonOldF(bool gatherSampleValues, long pixelFrom, long pixelTo, double pixelsPerSecond, double sampleYScale, double sampleYMax, DateTime recordingStart, ISession session)
        {
            if (session == null)
            {
                return new PolygonPartF(0, new Range(pixelFrom, pixelTo), new PointF[] { }, new SampleValueIdx[] { }, 0, 0, true);
            }

            bool isEmpty = false;
            pixelFrom = Math.Max(0, pixelFrom);

            List<SampleValueIdx> sampleValues = new List<SampleValueIdx>();
            double pixelsPerSample = (float)(pixelsPerSecond / session.SamplingRate);
            double samplesPerPixel = 1 / pixelsPerSample;
            int sessionPixel = (int)((session.StartTime - recordingStart).TotalSeconds * pixelsPerSecond);

            if (!gatherSampleValues)
            {
                gatherSampleValues = pixelsPerSample > MinGapBetweenSampleEllipses;
            }

            double firstSample = ((pixelFrom - sessionPixel) / pixelsPerSample);
            double lastSample = ((pixelTo - sessionPixel) / pixelsPerSample);

            // Cannot calculate negative sample
            firstSample = Math.Max(0, firstSample);
            lastSample = Math.Max(0, lastSample);

            long firstExactSample = (long)firstSample;
            long lastExactSample = (long)lastSample;

            double startPoint = sessionPixel + firstExactSample * pixelsPerSample;

            long iStartPoint = (long)startPoint;

            long numberOfSamples = Math.Max(3, lastExactSample - firstExactSample + 1);

            double[] samples = session.ReadSamples(firstExactSample, numberOfSamples, ReadOptions.Detail);

            if (samples.Length < numberOfSamples)
            {
                isEmpty = session.IsOnline;
            }

            int idx = 0;
            double offsetValue = startPoint - iStartPoint;
            int i = 0;

            // Sized to one pixel's worth of samples plus one.
            double[] sampleMap = new double[((int)(samplesPerPixel + 1))];

            double minval = double.MaxValue;
            double maxval = double.MinValue;
            PointF[] points;
            PointF pt = PointF.Empty;
            int SAMPLE_VALUE_INDEX_STEP = (int)Math.Ceiling(MinGapBetweenSampleEllipses / pixelsPerSample);

            if (pixelsPerSample < 1)
            {
                long contigLength = Math.Max(0, pixelTo - pixelFrom + 1);
                points = new PointF[contigLength * 2];

                int px = 0;
                for (; px < contigLength; px++)
                {
                    if (i >= samples.Length)
                    {
                        break;
                    }

                    int chunkSamples = (int)((px + 1) * samplesPerPixel - i);
                    if (i + chunkSamples > samples.Length)
                    {
                        chunkSamples = samples.Length - i;
                    }

                    Buffer.BlockCopy(samples, i * 8, sampleMap, 0, chunkSamples * 8);

                    double pmin;
                    double pmax;
                    int pmaxIndx;
                    int pminIndx;
                    ippsMinMaxIndx_64f(sampleMap, chunkSamples,
                                       out pmin,
                                       out pminIndx,
                                       out pmax,
                                       out pmaxIndx);

                    maxval = pmax > maxval ? pmax : maxval;
                    minval = pmin < minval ? pmin : minval;

                    int pt_idx = px * 2;

                    pt.X = px;


                    if (gatherSampleValues && (((pixelFrom + px) % MinGapBetweenSampleEllipses) == MinGapBetweenSampleEllipses / 2))
                    {
                        sampleValues.Add(new SampleValueIdx(pt_idx, sampleMap[chunkSamples / 2]));
                    }

                    // Unlike the integer builders, the minimum always takes the first slot of the
                    // pair and the maximum the second, whatever their order in time. Y values are
                    // truncated to whole pixels.
                    pt.Y = (int)((sampleYMax - pmax) * sampleYScale);
                    points[pt_idx + 1] = pt;
                    pt.Y = (int)((sampleYMax - pmin) * sampleYScale);
                    points[pt_idx] = pt;


                    i += chunkSamples;
                }

                Array.Resize(ref points, px * 2);
            }
            else
            {
                long len = Math.Max(0, pixelsPerSample < 1 ? (6 + ((pixelTo - pixelFrom) * 2)) : (pixelTo - pixelFrom + 6));

                points = new PointF[len];


                for (int p = 0; p < samples.Length; p++)
                {
                    double s = samples[p];
                    float doubleY = (float)((sampleYMax - s) * sampleYScale);

                    maxval = s > maxval ? s : maxval;
                    minval = s < minval ? s : minval;

                    doubleY = doubleY < -5000 ? -5000 : doubleY;
                    doubleY = doubleY > 5000 ? 5000 : doubleY;

                    if (idx < len)
                    {
                        // The integer Point converts implicitly to PointF, so X and Y stay whole
                        // numbers here as well.
                        points[idx] = new Point((int)offsetValue, (int)doubleY);

                        idx++;

                        if (gatherSampleValues)
                        {
                            if (SAMPLE_VALUE_INDEX_STEP == 0 || ((firstExactSample + p) % SAMPLE_VALUE_INDEX_STEP) == 0)
                            {
                                sampleValues.Add(new SampleValueIdx(idx - 1, s));
                            }
                        }
                        offsetValue += pixelsPerSample;
                    }
                }

                Array.Resize(ref points, idx);
            }

            return new PolygonPartF(iStartPoint,
                               new Range(pixelFrom, pixelTo),
                               points,
                               sampleValues.ToArray(),
                               minval, maxval,
                               isEmpty);
        }

        /// <summary>
        /// Single-loop builder writing into one array sized from the window. At one pixel per
        /// sample or more, each sample becomes a point. Below that, samples are folded into pairs
        /// of points, each pair tracking the highest and lowest screen Y over about one pixel of
        /// samples.
        /// </summary>
        public static PolygonPart CalculatePolygon1(bool gatherSampleValues, long pixelFrom, long pixelTo, double pixelsPerSecond, double sampleYScale, double sampleYMax, DateTime recordingStart, ISession session)
        {
            if (session == null)
            {
                return new PolygonPart(0, new Range(pixelFrom, pixelTo), new Point[] { }, new SampleValueIdx[] { }, 0, 0, true);
            }
            
            bool isEmpty = false;
            
            List<SampleValueIdx> sampleValues = new List<SampleValueIdx>();
            float pixelsPerSample = (float)(pixelsPerSecond / session.SamplingRate);
            // Capacity comes from the window before pixelFrom is clamped: two points per pixel
            // plus 6 when decimating, one per pixel plus 6 otherwise.
            long len = pixelsPerSample < 1 ? (6 + ((pixelTo - pixelFrom) * 2)) : (pixelTo - pixelFrom + 6);
            Point[] points = new Point[len];

            // The stride is rounded here rather than rounded up. At 0.5 px per sample it is 28; at
            // 3 px per sample, 14 / 3 rounds to 5.
            int SAMPLE_VALUE_INDEX_STEP = (int)Math.Round((double)(((float)MinGapBetweenSampleEllipses) / pixelsPerSample));
            int sessionPixel = (int)((session.StartTime - recordingStart).TotalSeconds * pixelsPerSecond);

            pixelFrom = Math.Max(0, pixelFrom);
            double firstSample = (pixelFrom - sessionPixel) / pixelsPerSample;
            double lastSample = (pixelTo - sessionPixel) / pixelsPerSample;
            firstSample = Math.Max(0, firstSample);
            lastSample = Math.Max(0, lastSample);

            // The read runs from the floor of the first sample to the ceiling of the last, so a
            // partly covered final sample is included. There is no minimum of 3 here.
            long side1Count = (long)Math.Floor(firstSample);
            long side2Count = (long)Math.Ceiling(lastSample);

            double minval = double.MaxValue, maxval = double.MinValue;


            long numberOfSamples = side2Count - side1Count + 1;
            // Uses the fractional first sample, so unless firstSample was clamped at zero the
            // origin equals pixelFrom up to rounding. offsetValue below is the fractional part of
            // that origin.
            double startPoint = sessionPixel + firstSample * pixelsPerSample;

            int iStartPoint = (int)startPoint;
            double[] samples = session.ReadSamples(side1Count, numberOfSamples, ReadOptions.Detail);

            if (samples.Length < numberOfSamples)
            {
                isEmpty = session.IsOnline;
            }

            bool addSampleValue = false;
            int numPoints = 0;
            Point idx = Point.Empty;
            float maxUpXval = 0;
            float minDownXval = 0;

            float offsetValue = (float)(startPoint - iStartPoint);
            // Tracks how far along the current pixel the samples have advanced. When it reaches 1,
            // a new pair opens and 1 is subtracted.
            double mySamplePoints = offsetValue;
            for (int i = 0; i < samples.Length; i++)
            {
                double sample = samples[i];
                float doubleY = (float)((sampleYMax - sample) * sampleYScale);
                doubleY = doubleY < -5000 ? -5000 : doubleY;
                doubleY = doubleY > 5000 ? 5000 : doubleY;

                maxval = sample > maxval ? sample : maxval;
                minval = sample < minval ? sample : minval;


                if (gatherSampleValues)
                {
                    // Marks the sample for a label by its absolute index. The flag is consumed
                    // after the sample is placed.
                    if (SAMPLE_VALUE_INDEX_STEP == 0 || ((side1Count + i) % SAMPLE_VALUE_INDEX_STEP) == 0)
                    {
                        addSampleValue = true;
                    }
                }



                idx.X = (int)offsetValue;
                idx.Y = (int)doubleY;

                if (pixelsPerSample < 1)
                {
                    // Applies while the current pixel is not yet full and more than one pair
                    // exists: the sample updates the open pair instead of adding points. A larger
                    // screen Y replaces the pair's second point, and a smaller one replaces its
                    // first.
                    if (numPoints > 2 && mySamplePoints < 1)
                    {
                        if (maxUpXval < doubleY)
                        {
                            points[numPoints - 1] = idx;
                            maxUpXval = doubleY;
                        }
                        if (minDownXval > doubleY)
                        {
                            points[numPoints - 2] = idx;
                            minDownXval = doubleY;
                        }
                    }
                    else
                    {
                        if (numPoints > 1)
                        {
                            mySamplePoints--;
                            // Before a new pair opens, the closed pair is reordered so that its
                            // point with the smaller X comes first.
                            if (points[numPoints - 2].X > points[numPoints - 1].X)
                            {
                                //Swap Position ((Up/Down) if Down point X value is above than Up point's X value.
                                Point myPointTemp = points[numPoints - 2];
                                points[numPoints - 2] = points[numPoints - 1];
                                points[numPoints - 1] = myPointTemp;
                            }
                            points[numPoints - 2].X = points[numPoints - 2].X;
                            points[numPoints - 1].X = points[numPoints - 1].X;
                        }
                        // A new pair starts with the sample in both slots, and both tracked
                        // extremes reset to its Y.
                        points[numPoints++] = idx;
                        points[numPoints++] = idx;

                        maxUpXval = doubleY;
                        minDownXval = doubleY;

                    }
                    mySamplePoints += pixelsPerSample;
                }
                else
                {
                    idx.X = idx.X;
                    idx.Y = (int)doubleY;
                    points[numPoints++] = idx;
                }

                if (addSampleValue)
                {
                    // The label points at the last slot written. When the sample only updated a
                    // pair, that is the pair's second point, whichever sample currently sits
                    // there.
                    sampleValues.Add(new SampleValueIdx(numPoints - 1, sample));
                }
                addSampleValue = false;
                offsetValue += pixelsPerSample;
            }

            // Trims the array to the points actually written.
            Array.Resize(ref points, numPoints);

            if (numPoints > 1)
            {
                points[numPoints - 2].X = points[numPoints - 2].X;
                points[numPoints - 1].X = points[numPoints - 1].X;
            }

            // xPosition is the truncated start point, and no SampleRange or RealLength is set on
            // the result.
            return new PolygonPart((int)startPoint,
                                   new Range(pixelFrom, pixelTo),
                                   points,
                                   sampleValues.ToArray(),
                                   minval, maxval,
                                   isEmpty);
        }
    }

    /// <summary>
    /// Label for one drawn value. Index is a position in the owning part's point array, and Value
    /// is the raw sample value shown there.
    /// </summary>
    public struct SampleValueIdx
    {
        public double Value;
        public int Index;

        public SampleValueIdx(int index, double value)
        {
            Value = value;
            Index = index;
        }
    }

    /// <summary>
    /// Holds one built polygon slice: points with X relative to the part's start and unscaled Y,
    /// the value extremes, label entries, the screen window it was built for, and a vertical scale
    /// factor applied when Points is read.
    /// </summary>
    public class PolygonPart : IDisposable
    {
        private Point[]         _points;
        private SampleValueIdx[] _valueSamples;

        private double          _valueMin;
        private double          _valueMax;
        /// <summary>
        /// Multiplier applied to Y on read; the stored points are never rescaled in place.
        /// </summary>
        private double          _scaleFactor;
        private Range           _screenRange;
        private Range           _sampleRange;
        /// <summary>
        /// Set by Dispose. Replace is the only member here that can clear it again, by copying
        /// another part's flag.
        /// </summary>
        private bool            _invalid       = false;
        private bool            _partialPart   = false;

        private Range _range;
        /// <summary>
        /// Pixel where the data ended when a builder's read came up short, −1 when it did not, and
        /// 0 for parts whose builder does not set it.
        /// </summary>
        private long _realLength;

        private PolygonPart()
        {

        }

        /// <summary>
        /// Change test that compares point count, value extremes, start, scale and screen window,
        /// but not the point coordinates. Two parts with equal counts and extremes but different
        /// shapes therefore compare as the same.
        /// </summary>
        public bool AreSame(PolygonPart other)
        {
            if (_points.Length == other._points.Length
                && _valueMax == other._valueMax
                && _valueMin == other._valueMin
                && _range.Start == other._range.Start
                && _scaleFactor == other._scaleFactor
                && _screenRange.CompareTo(other._screenRange) == 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Takes over another part's state by reference, sharing its arrays rather than copying
        /// them. The sample range is not taken.
        /// </summary>
        public void Replace(PolygonPart part)
        {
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
        /// Placeholder for a screen window with no data: no points, and inverted extremes so a
        /// later Join takes the other part's values. The label array stays null, so Join on this
        /// part does not collect labels.
        /// </summary>
        public PolygonPart(Range screenRange)
        {
            _screenRange = screenRange;
            _points = new Point[0];

            _valueMax = double.MinValue;
            _valueMin = double.MaxValue;
          
            _scaleFactor = 1;
        }

        /// <summary>
        /// Range runs from xPosition to xPosition plus the last point's X, which is the largest X
        /// whenever points come in increasing X order.
        /// </summary>
        public PolygonPart(long xPosition, Range screenRange, Point[] points, SampleValueIdx[] valueSamples, double valueMin, double valueMax, bool partialPart)
        {
            _partialPart = partialPart;
            _scaleFactor = 1;

            _valueMin = valueMin;
            _valueMax = valueMax;
            
            _valueSamples = valueSamples;
            _points = points;

            if (_points.Length == 0)
            {
                _range = new Range(xPosition, xPosition);
            }
            else
            {
                _range = new Range(xPosition, xPosition + _points[_points.Length - 1].X);
            }

            _screenRange = screenRange;
        }

        public void SetPrevPart(PolygonPart part)
        {
        }

        /// <summary>
        /// Takes the unscaled points together with the scale factor.
        /// </summary>
        public void CopyFrom(PolygonPart other)
        {
            
            _points = other._points;

            _valueMin = other._valueMin;
            _valueMax = other._valueMax;

            _range = other._range;

            _screenRange = other.Screen;
            _points = other._points;
            // Arrays are shared with other. Reading through ValueSamples turns a null label array
            // into an empty one, which lets Join collect labels afterwards. The invalid flag and
            // the sample range are not copied.
            _valueSamples = other.ValueSamples;

            _scaleFactor = other._scaleFactor;

            _partialPart = other.IsPartialPart;

            _realLength = other._realLength;
        }

        public bool Invalid
        {
            get
            {
                return _invalid;
            }
        }

        /// <summary>
        /// Only marks the part invalid; its arrays stay in place and remain readable.
        /// </summary>
        public void Dispose()
        {
            _invalid = true;
        }

        public Point[] Points
        {
            get
            {
                // With a factor other than 1, a new array is built on every read with Y multiplied
                // and truncated; a Y of 101 at factor 0.5 reads as 50. With factor 1 the stored
                // array itself is returned, so writing into it changes the part.
                if (_scaleFactor != 1)
                {
                    Point[] scaledPoints = new Point[_points.Length];

                    for (int i = 0; i < _points.Length; i++)
                    {
                        Point pt = _points[i];
                        double ptY = pt.Y * _scaleFactor;
                        pt.Y = (int) ptY;

                        scaledPoints[i] = pt;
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
                // Never returns null; a missing array reads as empty.
                if (_valueSamples == null)
                {
                    return new SampleValueIdx[0];
                }
                
                return _valueSamples; 
            }
        }

        public Range SampleRange
        {
            get { return _sampleRange; }
            set { _sampleRange = value; }
        }


        public Range Range
        {
            get { return _range; }
        }

        public Range Screen
        {
            // Returns a fresh Range with the stored bounds.
            get { return new Range(_screenRange.Start, _screenRange.Stop); }
        }

        public long RealLength
        {
            get { return _realLength; }
            set { _realLength = value; }
        }

        public double ValueMin
        {
            get { return _valueMin; }
        }

        public double ValueMax
        {
            get { return _valueMax; }
        }

        public bool IsEmpty
        {
            get
            {
                // Fewer than two points counts as empty. IsReady below is the exact opposite.
                return _points == null || !(_points.Length > 1);
            }
        }

        public void ScalePolygon(double scale)
        {
            // Factors accumulate: 2 then 0.5 gives 1, and Points then returns the stored array
            // again.
            _scaleFactor *= scale;
        }

        public bool IsReady
        {
            get
            {
                return _points != null && _points.Length > 1;
            }
        }

        public bool IsPartialPart
        {
            get
            {
                return _partialPart;
            }
        }

        public double ScaleFactor
        {
            get
            {
                return _scaleFactor;
            }
        }

        /// <summary>
        /// Appends other's points after this part's, shifting X into this part's origin and
        /// converting Y between the two scale factors. It also unites the screen windows, widens
        /// the extremes, appends labels and makes the partial flag sticky.
        /// </summary>
        public void Join(PolygonPart other)
        {
            // The other part's unscaled points are converted to this part's scale factor.
            Point[] newPoints = new Point[_points.Length + other._points.Length];
            _points.CopyTo(newPoints, 0);
            other._points.CopyTo(newPoints, _points.Length);

            for (int b = _points.Length; b < _points.Length + other._points.Length; b++)
            {
                // Example: this part starts at 100 and other at 130, so an other point at X 5
                // becomes 35. With this scale 2 and other scale 1, a Y of 100 is stored as 50 and
                // reads back through Points as 100.
                newPoints[b] = new Point(newPoints[b].X + (int)(other.Range.Start - Range.Start), (int)(newPoints[b].Y * other._scaleFactor / _scaleFactor));
            }

            _points = newPoints;

            _screenRange = _screenRange.Union(other.Screen);

            _valueMax = Math.Max(_valueMax, other.ValueMax);
            _valueMin = Math.Min(_valueMin, other.ValueMin);

            // Appended label indices are offset by this part's previous point count.
            if (_valueSamples != null)
            {
                SampleValueIdx[] newVals = new SampleValueIdx[_valueSamples.Length + other.ValueSamples.Length];

                _valueSamples.CopyTo(newVals, 0);
                other.ValueSamples.CopyTo(newVals, _valueSamples.Length);

                for (int v = _valueSamples.Length; v < newVals.Length; v++)
                {
                    // _points already holds the joined array here, so the difference is the old
                    // count. With 40 old points, an appended index of 3 becomes 43.
                    newVals[v].Index += _points.Length - other._points.Length;
                }

                _valueSamples = newVals;
            }

            // Once any joined part was partial, this part stays partial.
            if (other.IsPartialPart)
            {
                _partialPart = true;
            }
        }

        
    }

    /// <summary>
    /// Float-point twin of PolygonPart with the same fields apart from sample range and real
    /// length. Points keep fractional X, but Y is truncated to whole units whenever a scale factor
    /// applies.
    /// </summary>
    public class PolygonPartF : IDisposable
    {
        private PointF[]        _points;
        private SampleValueIdx[] _valueSamples;

        private double          _valueMin;
        private double          _valueMax;
        private double          _scaleFactor;
        private Range           _screenRange;
        private bool            _invalid       = false;
        private bool            _partialPart   = false;

        private Range _range;

        private PolygonPartF()
        {

        }

        public bool AreSame(PolygonPartF other)
        {
            if (_points.Length == other._points.Length
                && _valueMax == other._valueMax
                && _valueMin == other._valueMin
                && _range.Start == other._range.Start
                && _scaleFactor == other._scaleFactor
                && _screenRange.CompareTo(other._screenRange) == 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// _points stays null here, so IsEmpty reports true and IsReady false until points are
        /// assigned.
        /// </summary>
        public PolygonPartF(Range screenRange)
        {
            _screenRange = screenRange;

            _valueMax = double.MinValue;
            _valueMin = double.MaxValue;

            _scaleFactor = 1;
        }

        public PolygonPartF(long xPosition, Range screenRange, PointF[] points, SampleValueIdx[] valueSamples, double valueMin, double valueMax, bool partialPart)
        {
            _partialPart = partialPart;
            _scaleFactor = 1;

            _valueMin = valueMin;
            _valueMax = valueMax;

            _valueSamples = valueSamples;
            _points = points;

            if (_points.Length == 0)
            {
                _range = new Range(xPosition, xPosition);
            }
            else
            {
                // The last point's X is truncated to a whole pixel for the range end.
                _range = new Range(xPosition, xPosition + (long)_points[_points.Length - 1].X);
            }

            _screenRange = screenRange;
        }

        public void SetPrevPart(PolygonPartF part)
        {
        }

        /// <summary>
        /// Shares other's arrays, and reading through ValueSamples turns a null label array into an
        /// empty one. This part's invalid flag is kept as it is.
        /// </summary>
        public void CopyFrom(PolygonPartF other)
        {
            _points = other._points;

            _valueMin = other._valueMin;
            _valueMax = other._valueMax;

            _range = other._range;

            _screenRange = other._screenRange;
            _points = other._points;
            _valueSamples = other.ValueSamples;

            _scaleFactor = other._scaleFactor;

            _partialPart = other.IsPartialPart;

        }

        public bool Invalid
        {
            get
            {
                return _invalid;
            }
        }

        public void Dispose()
        {
            _invalid = true;
        }

        public PointF[] Points
        {
            get
            {
                if (_scaleFactor != 1)
                {
                    PointF[] scaledPoints = new PointF[_points.Length];

                    for (int i = 0; i < _points.Length; i++)
                    {
                        PointF pt = _points[i];
                        double ptY = pt.Y * _scaleFactor;
                        // The scaled Y is truncated toward zero to a whole value before it is
                        // stored in the float point.
                        pt.Y = (int)ptY;

                        scaledPoints[i] = pt;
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
                if (_valueSamples == null)
                {
                    return new SampleValueIdx[0];
                }

                return _valueSamples;
            }
        }


        public Range Range
        {
            get { return _range; }
        }

        public Range Screen
        {
            // Unlike PolygonPart.Screen, this returns a range whose stop is one less than stored.
            get { return new Range(_screenRange.Start, _screenRange.Stop - 1); }
        }

        public double ValueMin
        {
            get { return _valueMin; }
        }

        public double ValueMax
        {
            get { return _valueMax; }
        }

        public bool IsEmpty
        {
            get
            {
                return _points == null || !(_points.Length > 1);
            }
        }

        public void ScalePolygon(double scale)
        {
            _scaleFactor *= scale;
        }

        public bool IsReady
        {
            get
            {
                return _points != null && _points.Length > 1;
            }
        }

        public bool IsPartialPart
        {
            get
            {
                return _partialPart;
            }
        }

        public double ScaleFactor
        {
            get
            {
                return _scaleFactor;
            }
        }

        /// <summary>
        /// Works like PolygonPart.Join, except that screen windows are united from the stored
        /// ranges and label indices are appended as they are, without an offset.
        /// </summary>
        public void Join(PolygonPartF other)
        {
            PointF[] newPoints = new PointF[_points.Length + other._points.Length];
            _points.CopyTo(newPoints, 0);
            other._points.CopyTo(newPoints, _points.Length);

            for (int b = _points.Length; b < _points.Length + other._points.Length; b++)
            {
                // The start difference is truncated to int before it is added to the float X.
                newPoints[b] = new PointF(newPoints[b].X + (int)(other.Range.Start - Range.Start), (float)(newPoints[b].Y * other._scaleFactor / _scaleFactor));
            }

            _points = newPoints;

            _screenRange = _screenRange.Union(other._screenRange);

            _valueMax = Math.Max(_valueMax, other.ValueMax);
            _valueMin = Math.Min(_valueMin, other.ValueMin);

            if (_valueSamples != null)
            {
                SampleValueIdx[] newVals = new SampleValueIdx[_valueSamples.Length + other.ValueSamples.Length];

                _valueSamples.CopyTo(newVals, 0);
                other.ValueSamples.CopyTo(newVals, _valueSamples.Length);

                _valueSamples = newVals;
            }

            if (other.IsPartialPart)
            {
                _partialPart = true;
            }
        }


    }
}
