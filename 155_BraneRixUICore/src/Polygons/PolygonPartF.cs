/*
 * Holds one polygon segment whose point X values are offsets from the segment's start position,
 * along with its value bounds, optional value samples and screen range. Y values are stored
 * unscaled: ScalePolygon only multiplies a stored factor, and Points applies that factor when
 * read. Join appends a following segment, shifting its X values and converting its Y values to
 * this segment's factor.
 */
using Lorvitor.ComponentModel;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace BraneRix.UI.Core.Polygons
{
	public class PolygonPartF : IDisposable
	{
		private PointF[] _points;
		private SampleValueIdx[] _valueSamples;

		private double _valueMin;
		private double _valueMax;
		private double _scaleFactor;

		private Range _screenRange;

		bool _invalid;
		bool _partialPart;

		/// <summary>
		/// Compares only point count, value bounds, start position, scale factor and screen range;
		/// point coordinates and value samples are not compared.
		/// </summary>
		public bool AreSame(PolygonPartF other)
		{
			if (_points.Length == other._points.Length &&
				_valueMax == other._valueMax &&
				_valueMin == other._valueMin &&
				_range.Start == other._range.Start &&
				this._scaleFactor == other._scaleFactor &&
				_screenRange.CompareTo(other._screenRange) == 0
				)
				return true;

			return false;
		}

		private PolygonPartF()
		{
		}
		public PolygonPartF(Range screenRange)
		{
			_screenRange = screenRange;
			_valueMax = double.MinValue;
			_valueMin = double.MaxValue;
			_scaleFactor = 1;
		}

		public PolygonPartF(long xPosition, Range screenRange, PointF[] points, SampleValueIdx[] valueSamples, double valueMin, double valueMax, bool partialPart)
		{
			this._partialPart = partialPart;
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
				// The extent is the last point's X, truncated: xPosition 100 with a last X of 49.7
				// gives Range 100 to 149.
				_range = new Range(xPosition, xPosition + (long)_points[_points.Length - 1].X);
			}
			_screenRange = screenRange;
		}

		public void SetPrevPart(PolygonPartF part)
		{
		}

		public void CopyFrom(PolygonPartF other)
		{
			// Arrays are shared by reference rather than copied, and the Invalid flag is not
			// copied.
			_points = other._points;
			_valueMin = other._valueMin;
			_valueMax = other._valueMax;
			_range = other._range;
			_screenRange = other._screenRange;
			_valueSamples = other.ValueSamples;
			_scaleFactor = other._scaleFactor;
			_partialPart = other.IsPartialPart;
		}

		public bool Invalid
		{
			get { return this._invalid; }
		}

		public void Dispose()
		{
			_invalid = true;
		}

		public PointF[] Points
		{
			get
			{
				// With factor 1 the internal array itself is returned, so writes to it change the
				// segment; otherwise each Y is scaled and truncated, e.g. 7 at 1.5 becomes 10.
				if (this._scaleFactor != 1)
				{
					PointF[] ret = new PointF[_points.Length];
					for (int i = 0; i < _points.Length; i++)
					{
						PointF p = _points[i];
						double y = p.Y * _scaleFactor;
						p.Y = (int)y;
						ret[i] = p;
					}

					return ret;
				}
				else
				{
					return _points;
				}
			}
		}

		public SampleValueIdx[] ValueSamples
		{
			get
			{
				if (_valueSamples == null)
					return new SampleValueIdx[0];
				return _valueSamples;
			}
		}

		public Range Range
		{
			get { return this._range; }
		}

		public Range Screen
		{
			get
			{
				// Reports the stop one lower than the stored value, so a stored 0 to 800 reads as
				// 0 to 799.
				return new Range(_screenRange.Start, _screenRange.Stop-1);
			}
		}

		public double ValueMin
		{
			get { return this._valueMin; }
		}

		public double ValueMax
		{
			get { return this._valueMax; }
		}		

		public bool IsEmpty
		{
			get { return this._points == null || _points.Length <= 1; }
		}

		public void ScalePolygon(double scale)
		{
			// Factors accumulate, so 2 then 0.5 returns to 1, and Points then returns the internal
			// array again.
			_scaleFactor *= scale;
		}

		public bool IsReady
		{
			get
			{
				return this._points != null && _points.Length > 1;
			}
		}

		public bool IsPartialPart
		{
			get { return _partialPart; }
		}

		public double ScaleFactor { get { return _scaleFactor; } }

		public void Join(PolygonPartF other)
		{
			var union = _range.Union(other.Range);
			if (union.IsEmpty)
			{
				return;
			}
			// Example: if this segment spans 100 to 150 and the other starts at 140, xDiff is 40
			// and myXStop is 50. Only the other segment's points with X above 10 are kept, each
			// shifted by 40.
			int xDiff = (int)(other.Range.Start - Range.Start);

			int myXStop = (int)(Range.Stop - Range.Start);

			// Only points past this segment's end are kept, so overlapping points are not
			// duplicated.
			// Y values of the other segment are converted to this segment's scale factor, as both
			// are stored unscaled.
			double yFactor = other._scaleFactor / _scaleFactor;
			var otherPoints = other._points
				.Where(p => p.X + xDiff > myXStop)
				.Select(p => new PointF(p.X+xDiff,(float)(p.Y * yFactor))).ToArray();


			// join points
			var joined = new PointF[_points.Length + otherPoints.Length];
			_points.CopyTo(joined, 0);
			otherPoints.CopyTo(joined, _points.Length);
			_points = joined;
			_screenRange = _screenRange.Union(other._screenRange);
			_range = union;
			_valueMax = Math.Max(_valueMax, other.ValueMax);
			_valueMin = Math.Min(_valueMin, other.ValueMin);
			// Samples are merged only when this segment already has its own; the other segment's
			// indices are copied unchanged.
			if (_valueSamples != null)
			{
				var jVs = new SampleValueIdx[_valueSamples.Length + other.ValueSamples.Length];
				_valueSamples.CopyTo(jVs, 0);
				other.ValueSamples.CopyTo(jVs, _valueSamples.Length);
				_valueSamples = jVs;
			}

			// Once any joined segment is partial, the result stays partial.
			if (other.IsPartialPart)
				_partialPart = true;
		}

		
		private Range _range;
	}
}
