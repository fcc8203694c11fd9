/*
 * Caches, per signal, a date-sorted set of bitmap parts that render either a spectrogram or, when
 * the signal describes its bands, stacked powerband bars. GetBitmap finds the stretches of each
 * session not yet covered and splits them into ten-minute pieces. Each piece is either queued on
 * the shared BitmapFetcher behind an empty placeholder part or rendered at once. When the fetcher
 * finishes, WorkDone copies the image into its placeholder and asks the parent view to redraw if
 * its sheet is visible. Colours live in the 8-bit indexed palette, so a new map repaints ready
 * parts without recomputing pixels.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;
using BraneRix.SignalProcessing;
using BraneRix.UI.Core;
using ColorMap = Lorvitor.ApplicationModel.ColorMap;
using ColorPalette = System.Drawing.Imaging.ColorPalette;

namespace BraneRix.PelmeRel
{
	class BitmapCache: IWorkDone
	{
		private ITimeAxis _timeAxis = null;
		private ValueAxis _valueAxis = null;
		private ISignal _signal = null;
		private SortedList<DateTime, BitmapPart> _parts = null;
		private INotifyAsynchWorkDone _notifyAsyncLoadDone;
		private bool _calculateInBackground = true;
		private Signal3DResultView _parent;
		private BitmapFetcher _fetcher;
		private Color[] _colorMap;
		/// <summary>
		/// Set only when the signal implements IPowerbandDescriptions; a non-null value makes the
		/// fetcher draw powerband bars instead of a spectrogram.
		/// </summary>
		private PowerbandDescription[] _descriptions;
		private string _colorMapLabel;

		public BitmapCache(Signal3DResultView parent, ITimeAxis timeAxis, ValueAxis valueAxis, ISignal signal, BitmapFetcher fetcher)
		{
			_fetcher = fetcher;
			_parent = parent;
			_timeAxis = timeAxis;
			_valueAxis = valueAxis;
			_signal = signal;
			if ((_signal != null) && (signal is IPowerbandDescriptions))
			{
				_descriptions = ((IPowerbandDescriptions) signal).Descriptions;
			}
			else
			{
				_descriptions = null;
			}

			_parts = new SortedList<DateTime, BitmapPart>();
		}

		public void SetColorMap(ColorMap map)
		{
			// 256 entries, one per palette index of the 8-bit bitmaps; Clear then disposes all
			// parts, so the next GetBitmap rebuilds them with the new map.
			_colorMap = map.CreateColorMap(256);
			_colorMapLabel = map.Label;
			Clear();
		}

		public BitmapFetcher Fetcher
		{
			get { return _fetcher; }
		}

		public IList<BitmapPart> GetBitmap(DateTime from, DateTime to)
		{
			// The parent becomes the completion notifier on the first request and stays set after
			// that.
			if (_notifyAsyncLoadDone == null)
			{
				_notifyAsyncLoadDone = _parent;
			}
			return InternalGetBitmap(from, to);
		}

		private IList<BitmapPart> InternalGetBitmap(DateTime from, DateTime to)
		{
			IEnumerable<ISession> sessions = _signal.Sessions.FromTimeRange(from, to, false);
			foreach (ISession session in sessions)
			{
				DateTime s = from > session.StartTime ? from : session.StartTime;
				DateTime e = to < session.StopTime ? to : session.StopTime;

				DateTime currTo = s;
				foreach (BitmapPart part in _parts.Values)
				{
					// Parts are visited in start order, and currTo is extended through each part
					// that covers it. For example, with parts 10:00-10:10 and 10:10-10:20 and s =
					// 10:05, currTo ends at 10:20, so only the rest of the range is requested.
					if ((part.From <= currTo) && (part.To > currTo)) currTo = part.To;
				}

				if (currTo < e)
				{
					SplitUpAndAddParts(session, currTo, e);
				}
			}

			// Returns every cached part, whatever range was asked for.
			return GetCachedParts(from, to);
		}

		private void SplitUpAndAddParts(ISession session, DateTime from, DateTime to)
		{
			DateTime curFrom = from;
			TimeSpan increment = TimeSpan.FromMinutes(10.0);
			while (curFrom < to)
			{
				DateTime currTo = curFrom + increment;
				// For an offline session, the last piece is clipped to the session's stop time.
				if (!session.IsOnline)
				{
					// Do not go beyond the stop time
					currTo = (currTo > session.StopTime) ? session.StopTime : currTo;
				}
				// For an online session, a trailing piece of 10 minutes or less is not created.
				// For example, 10:00 to 10:25 yields pieces at 10:00 and 10:10 only, while an
				// offline session also gets 10:20 to 10:25.
				if (!(to - curFrom > increment) && session.IsOnline)
				{
					break;
				}
				AddPart(session, curFrom, currTo);
				curFrom = curFrom + increment;
			}
		}		

		private void ClearNotReadyParts(DateTime from, DateTime to)
		{
		}

		public bool IsEmpty
		{
			get
			{
				// Empty means no part has finished rendering, even if placeholders are queued.
				foreach (var part in _parts) if (part.Value.IsReady) return false;
				return true;
			}
		}

		private void AddPart(ISession session, DateTime from, DateTime to)
		{
			BitmapCacheWorkItem p = new BitmapCacheWorkItem();
			p.Owner = _parent;
			p.From = from;
			p.To = to;
			p.Session = session;
			p.HighValue = _valueAxis.High;
			p.LowValue = _valueAxis.Low;
			p.Receiver = this;
			p.NotifyDone = _notifyAsyncLoadDone;
			p.Colormap = _colorMap;
			p.Descriptions = _descriptions;

			if (_calculateInBackground)
			{
				// The placeholder is cached at once, so later requests treat its range as covered
				// while the fetcher renders it.
				BitmapPart part = new BitmapPart(from, to);
				AddPart(part);
				p.Parent = part;
				_fetcher.AddWorkItem(p);
			}
			else
			{
				BitmapPart part = CreateSpectrogramBitmap(p.Session, p.From, p.To, p.Colormap, p.LowValue, p.HighValue);
				AddPart(part);
			}
		}

		internal static BitmapPart CreateSpectrogramBitmap(ISession session, DateTime from, DateTime to, Color[] colormap, double lowValue, double highValue)
		{
			if (session == null) return null;
			
			if (from < session.StartTime)
			{
				from = session.StartTime;
			}

			// Scales values so lowValue maps to 0 and highValue to 256, then clamps to 0..255;
			// with low 0 and high 100, a sample of 50 gives index 128.
			double valuesToPixel = 256.0 / (highValue - lowValue);

			long index = session.DateToIndex(from);
			long endIndex = session.DateToIndex(to);
			// Width is the length of the first sample row; height is one scanline per sample index
			// from start to end inclusive.
			int width = session.ReadSamples(index, 1, ReadOptions.Nothing).Length;
			int height = (int) (endIndex - index + 1);
			if ((endIndex > index) && (width > 0))
			{
				Bitmap b = new Bitmap(width, height, PixelFormat.Format8bppIndexed);
				BitmapData data = b.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format8bppIndexed);
				unsafe
				{
					byte* itr = (byte*) data.Scan0;

					for (int h = 0; h < b.Height; ++h)
					{
						double[] samples = session.ReadSamples(index + h, 1, ReadOptions.Nothing);
						for (int i = 0, len = Math.Min(samples.Length, b.Width); i < len; ++i)
						{
							(*itr) = (byte) Math.Max(0.0, Math.Min(255.0, (samples[i] - lowValue) * valuesToPixel));
							++itr;
						}
						// Skips the stride padding beyond the bitmap width to reach the next
						// scanline.
						itr += (data.Stride - b.Width);
					}
				}
				b.UnlockBits(data);
				// The rotation turns sample rows into columns, so time runs left to right and the
				// first value of each row ends up at the bottom.
				b.RotateFlip(RotateFlipType.Rotate270FlipNone);
                SetColorMap(b, colormap);

				return new BitmapPart(b, from, to);
			}

			return null;
		}

		internal static BitmapPart CreatePowerbandBitmap(ISession session, DateTime from, DateTime to, PowerbandDescription[] descriptions)
		{
			if ((session == null) || (descriptions == null) || (descriptions.Length == 0)) return null;

			long index = session.DateToIndex(from);
			long endIndex = session.DateToIndex(to);
			int width = 100;
			// Two 100-pixel scanlines per sample, so after rotation the image is 100 pixels high
			// and twice the sample count wide.
			int height = 2 * (int) (endIndex - index + 1);
			if (endIndex > index)
			{
				Bitmap b = new Bitmap(width, height, PixelFormat.Format8bppIndexed);
				BitmapData data = b.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format8bppIndexed);
				unsafe
				{
					byte* itr = (byte*) data.Scan0;

					for (int sampleIndex = 0; sampleIndex < b.Height / 2; ++sampleIndex)
					{
						double[] samples = session.ReadSamples(index + sampleIndex, 1, ReadOptions.Nothing);
						// Is this buffer big enough to handle all descriptions
						if (descriptions.Length == samples.Length)
						{
							// Draw each description as a relative value, i.e. stretching across the bitmap
							double sum = Maths.Sum((DoubleVector) samples);
							// Move to next scanline and compute a bar for that scanline as well
							for (int h = 0; h < 2; ++h)
							{
								// j counts pixels written on this scanline. Rounded lengths can
								// sum past 100, so writing stops at 100. They can also fall short:
								// three equal bands give 33 each, so 99 pixels.
								int j = 0;
								// for each description, compute the number of pixels the bar should be composed of
								for (int i = 0; i < samples.Length; ++i)
								{
									// the number of pixels which should be colored according to description[i]
									int length = (int) System.Math.Round(100.0 * samples[i] / sum);
									byte descriptionIndex = (byte) i; // Colors match indixes 1-1
									for (int pixelStart = 0; pixelStart < length; ++pixelStart)
									{
										if (j < 100)
										{
											(*itr) = descriptionIndex;
											++itr;
											j++;
										}
									}
								}
								// Advances from however many pixels were written to the start of
								// the next scanline.
								itr += (data.Stride - j);
							}
						}
						else
						{
							// Rows whose sample count differs from the description count are left
							// unwritten.
							itr += 2 * data.Stride;
						}
					}
				}
				b.UnlockBits(data);
				b.RotateFlip(RotateFlipType.Rotate270FlipNone);
				// Palette index i gets description i's fore colour, matching the index written for
				// band i.
				Color[] currColormap = new Color[descriptions.Length];
				for (int i = 0; i < currColormap.Length; ++i)
				{
					currColormap[i] = descriptions[i].ForeColor;
				}

				SetColorMap(b, currColormap);

				return new BitmapPart(b, from, to);
			}

			return null;
		}

		public void AddPart(BitmapPart newPart)
		{
			// Parts are keyed by start time; a part with an existing start time is ignored.
			if ((newPart != null) && (!_parts.ContainsKey(newPart.From)))
			{
				_parts.Add(newPart.From, newPart);
			}
		}

		private IList<BitmapPart> GetCachedParts(DateTime from, DateTime to)
		{
			return _parts.Values;
		}

		public void Clear()
		{
			foreach (KeyValuePair<DateTime, BitmapPart> part in _parts)
			{
				// Disposes every part, including placeholders that are still queued.
				part.Value.Dispose();
			}
			_parts.Clear();
		}

		public DateTime From
		{
			get
			{
				if (_parts.Count == 0)
				{
					// An empty cache reports MinValue for both ends.
					return DateTime.MinValue;
				}
				return _parts.Values[0].From;
			}
		}

		public DateTime To
		{
			get
			{
				if (_parts.Count == 0)
				{
					return DateTime.MinValue;
				}
				return _parts.Values[_parts.Values.Count - 1].To;
			}
		}

		public string ColorMapLabel
		{
			get { return _colorMapLabel; }
		}

		public Color[] Colormap
		{
			get
			{
				return _colorMap;
			}
			set
			{
				// A null map is ignored; only parts already ready get the new palette.
				if (value != null)
				{
					_colorMap = value;

					foreach (var part in _parts)
					{
						if (part.Value.IsReady)
						{
							SetColorMap(part.Value.Bitmap, _colorMap);
						}
					}
				}
			}
		}

		internal static void SetColorMap(Bitmap bitmap, Color[] colormap)
		{
			if ((bitmap != null) && (colormap != null))
			{
				ColorPalette palette = bitmap.Palette;
				// Copies as many entries as both the palette and the map hold.
				for (int i = 0, len = Math.Min(palette.Entries.Length, colormap.Length); i < len; ++i)
				{
					palette.Entries[i] = colormap[i];
				}
				// The palette must be assigned back because Bitmap.Palette returns a copy.
				bitmap.Palette = palette;
			}
		}

		#region IWorkDone Members

		void IWorkDone.WorkDone(object workItem)
		{
			// The pair comes from the fetcher: the rendered part, possibly null, and the queued
			// item whose placeholder receives it.
			Pair<BitmapPart, BitmapCacheWorkItem> p = (Pair<BitmapPart, BitmapCacheWorkItem>)workItem;
			BitmapPart buffer = p.First;
			if (buffer != null)
			{
				p.Second.Parent.CopyFrom(buffer);
				Signal3DResultView r = _parent;
				if ((r.Info.Sheet != null) && (r.Info.Sheet.IsVisible))
				{
					r.Info.RaiseViewNeedsRedraw(r);
				}
			}
		}

		public bool CalculateInBackground
		{
			get
			{
				return _calculateInBackground;
			}
			set
			{
				_calculateInBackground = value;
			}
		}

		#endregion
	}
}
