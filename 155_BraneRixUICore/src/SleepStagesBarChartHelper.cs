/*
 * Draws a bar chart of sleep stages. DrawBlocks fills one bar per found marker, and the bar's
 * height rises with the position of the marker's event type in the selected list. DrawYAxis places
 * labels on the same band spacing, bounds height divided by the type count plus one, so labels
 * line up with the bar tops. GetMarkerTypeIndex turns a type's list position into its height
 * level.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.ComponentModel.UI;
using Lorvitor.SystemUtilities.Extensions;

namespace BraneRix.UI.Core {

	public static class SleepStagesBarChartHelper {

		private const int _axisLabelFontSizePxls = 7;
		private const int _blockCapHeight = 4;

		#region -- draw blocks --

		public static void DrawBlocks(Graphics canvas, RectangleF bounds, ITimeAxis timeAxis, IEventType[] selectedEventTypes, IFindResult results) {
			if (results == null || selectedEventTypes == null || selectedEventTypes.None()) return;
			int count = selectedEventTypes.Length;
			// For example, a height of 120 with 3 types gives bands of 30 pixels.
			double blockHeight = bounds.Height / (count + 1);

			// Subtracting the axis's Low pixel maps the visible start to bounds.X.
			var low = timeAxis.DateToPixel(timeAxis.Low);
			// This caches the index and event type per Classification, so only the first marker of
			// each classification searches the selected list.
			var typeDictionary = new Dictionary<string, BraneRix.ComponentModel.Pair<int, IEventType>>();
			var lastHeight = -1f;

			using (var blockBrush = new SolidBrush(Color.White))
			using (var capBrush = new SolidBrush(Color.White)) {
				foreach (var marker in results.ToMarkers()) {
					var key = marker.Key;
					var type = key.Type;
					var left = timeAxis.DateToPixel(marker.Period.From) + bounds.X - low;
					var right = timeAxis.DateToPixel(marker.Period.To) + bounds.X - low;
					int index;
					IEventType eventType;
					BraneRix.ComponentModel.Pair<int, IEventType> tuple;
					if (typeDictionary.TryGetValue(type.Classification, out tuple)) {
						index = tuple.First;
						eventType = tuple.Second;
					}
					else {
						index = GetMarkerTypeIndex(type, selectedEventTypes);
						eventType = selectedEventTypes.FirstOrDefault(t => t.Type.Equals(type));
						tuple = new BraneRix.ComponentModel.Pair<int, IEventType>(index, eventType);
						typeDictionary.Add(type.Classification, tuple);
					}
					// Markers whose type is not selected, or that lie fully outside the bounds
					// horizontally, are skipped after caching.
					if (eventType == null || right < 0 || left > bounds.Right) continue;

					var h = lastHeight;
					// Height is (index + 1) × band + 2. The brush colours are reloaded only when
					// the height differs from the previous marker's height.
					lastHeight = (float)((index + 1) * blockHeight) + 2;
					if (Math.Abs(lastHeight - h) > 0.5) {
						blockBrush.Color = eventType.Properties.CaptionColor;
						capBrush.Color = eventType.Properties.BackgroundColor;
					}
					// The full bar is filled in the caption colour first, and the background fill
					// below then covers all but a 4-pixel cap at the top.
					canvas.FillRectangle(blockBrush, left, bounds.Bottom - lastHeight, right - left, lastHeight);
					if (lastHeight > _blockCapHeight) {
						var capHeight = lastHeight - _blockCapHeight;
						canvas.FillRectangle(capBrush, left, bounds.Bottom - capHeight, right - left, capHeight);
					}
				}
			}
		}

		#endregion

		#region -- draw axis --

		public static void DrawYAxis(Graphics canvas, Rectangle bounds, IEventType[] types, int fontSize = _axisLabelFontSizePxls) {
			using (var font = new Font("Tahoma", fontSize, GraphicsUnit.Pixel)) {
				if (types == null || types.Length == 0) return;
				int count = types.Length;
				int blockHeight = bounds.Height / (count + 1);
				// Labels are drawn only when each band is at least fontSize pixels tall, otherwise
				// the axis stays blank.
				if (blockHeight >= fontSize) {
					using (var stringFormat = new StringFormat { Alignment = StringAlignment.Far, LineAlignment = StringAlignment.Near })
					using (var brush = new SolidBrush(Color.Black)) {
						var rect = bounds;

						var labels = types.Select(e => e.Properties.ShortLabel).ToList();
						for (int i = 0; i < count; ++i) {
							rect.X = bounds.X;
							rect.Width = bounds.Width - 5;
							// Label i is centred vertically on the boundary i + 1 bands from the
							// top and right-aligned 5 pixels in from the edge.
							rect.Y = bounds.Top + (blockHeight * (i + 1)) - (font.Height / 2);
							rect.Height = font.Height;
							var label = labels[i];
							canvas.DrawString(label, font, brush, rect, stringFormat);
						}
					}
				}
			}
		}
		#endregion

		#region -- private functions --

		/// <summary>
		/// The first listed type gets index Count − 1 and the last gets 0. With 3 types, positions
		/// 0, 1 and 2 give 2, 1 and 0, and a type with no match gives −1.
		/// </summary>
		private static int GetMarkerTypeIndex(MarkerType type, IReadOnlyCollection<IEventType> types) {
			const int clampTo = 2;
			var offset = clampTo;
			foreach (var t in types) {
				if (t.Type.IsTheSameTypeAs(type)) break;
				offset++;
			}
			return types.Count - offset + 1;
		}

		#endregion
	}
}
