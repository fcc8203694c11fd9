/*
 * Draws the events row of the sleep plot: a red bar for signal artifacts, and on top one icon per
 * device-log event. Each icon is chosen by mapping the marker's EventID property to a green, red
 * or ignored flag. UpdateResultValues caches the device events for the whole time axis, and
 * DrawInTopLayer paints only from that cache, so no icons appear before the first update. Hovering
 * builds a tooltip from the device events within 8 pixels either side of the pointer.
 * AxisMouseMove tracks whether the pointer is inside a 13-pixel square at the axis corner.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using Lorvitor.CommonStyles;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;
using Lorvitor.ParameterLibrary;
using Lorvitor.ScoringEngine.Core;
using Lorvitor.SystemUtilities;

namespace BraneRix.PelmeRel
{
	class ArtifactsView : GroupView
	{
		/// <summary>
		/// Icon category for a device event; NotRelevant events get no icon because DrawInTopLayer
		/// maps only Green and Red to bitmaps.
		/// </summary>
		private enum FlagType
		{
		 Green = 0x00,
		 Red = 0x01,
		 NotRelevant = 0x02
		}

		/// <summary>
		/// Device events over the full axis period, refreshed by UpdateResultValues; null until the
		/// first update.
		/// </summary>
		private IFindResult _results = null;
		private bool _mouseOverDeviceList = false;

		public ArtifactsView(SleepPlotInfo info)
			: base(info)
		{
			AxisLabel = Strings.Events;
			AxisImage = Images.Events_24;
			Visibility = GroupViewVisibility.AlwaysWhenActive;

			PeriodView artifactView = new PeriodView(Info, 4, Colors.Red.EightyPercent, FullTypes.Signal.Artifact, false);
			artifactView.YMargin = 4;
			AddChild(artifactView);
		}

		public override bool AxisMouseMove(Point pt)
		{
			Rectangle rect = LayoutBounds;
			// The comparisons are strict, so a point on the rectangle's edge, or exactly 13 pixels
			// in, counts as outside. Only the move that enters or leaves the square returns false;
			// every other move returns true.
			if ((pt.X > rect.X)
			 && (pt.Y > rect.Y)
			 && (pt.X < rect.X + 13)
			 && (pt.Y < rect.Y + 13))
			{
				if (!_mouseOverDeviceList)
				{
					_mouseOverDeviceList = true;
					return false;
				}
			}
			else if (_mouseOverDeviceList)
			{
				_mouseOverDeviceList = false;
				return false;
			}
			return true;
		}

		public override int Height
		{
			get
			{
				return 32;
			}
		}

		public override void DrawInTopLayer(Graphics canvas)
		{
			base.DrawInTopLayer(canvas);
			if (_results == null)
				return;

			Rectangle r = LayoutBounds;
			Bitmap _Green = Images.Ok_16;
			Bitmap _Red = Images.Warning_16;
			Marker[] events = _results.ToMarkers();
			Dictionary<FlagType, Bitmap> typeToIconMap = new Dictionary<FlagType, Bitmap>();

			typeToIconMap.Add(FlagType.Green, _Green);
			typeToIconMap.Add(FlagType.Red, _Red);

			foreach (KeyValuePair<FlagType, Bitmap> flagTypeWithIcon in typeToIconMap)
			{
				// The flag is computed again for every marker on each icon type's pass, so each
				// marker is parsed twice per draw.
				var markersForCurrentType = events.Where(m => GetFlagTypeFromMarker(m) == flagTypeWithIcon.Key);
				foreach (Marker markerItem in markersForCurrentType)
				{
					int x = (int)Info.TimeAxis.DateToPixel(markerItem.Period.From);
					Bitmap icon = flagTypeWithIcon.Value;
					// Centres the icon vertically in the row and horizontally on the event start,
					// shifted 2 pixels left; the 3-pixel tick drawn at the bottom edge marks the
					// exact time.
					canvas.DrawImage(icon, new Point(x - (icon.Width / 2) - 2, r.Top + (r.Height / 2) - (icon.Height / 2)));

					using (Pen p = new Pen(Colors.Blue.SixtyPercent))
					{
						canvas.DrawLine(p, new PointF(x, r.Bottom - 3), new PointF(x, r.Bottom));
					}
				}
			}
		}

		private FlagType GetFlagTypeFromMarker(Marker marker)
		{
			var propertyBag = PropertyBag.FromMarkerProperties(marker.Properties);
   var deviceEventType = DeviceEventType.Undefined;

   if (propertyBag.ValueExists("EventID"))
			{
				// With no EventID the type stays Undefined and falls through to NotRelevant; a
				// failed parse leaves the enum's zero value.
				Enum.TryParse(propertyBag["EventID"] as string, out deviceEventType);
			}

			return GetFlagType(deviceEventType);
		}

		private FlagType GetFlagType(DeviceEventType type)
		{
			switch (type)
			{
				case DeviceEventType.EnterUnattachedWalk:
				case DeviceEventType.ExitUnattachedWalk:
				case DeviceEventType.CircuitCheck:
				case DeviceEventType.ExitDormLobby:
				case DeviceEventType.NightlyCleaning:
				case DeviceEventType.EnergyFromVisor:
				case DeviceEventType.ExitVisor:
					return FlagType.Green;

				case DeviceEventType.Indigestion:
				case DeviceEventType.Leakage:
				case DeviceEventType.Malfunction:
				case DeviceEventType.Autofunction:
				case DeviceEventType.Lights_Other:
				case DeviceEventType.HousekeepingMove:
				case DeviceEventType.Constipation:
				case DeviceEventType.OutOfLobby:
				case DeviceEventType.DormLobbyRounding:
					return FlagType.Red;

				default:
					return FlagType.NotRelevant;
			}
		}

		public override void MouseMove(Point pt)
		{
			// The search window is 16 pixels wide and centred on the pointer: at x = 100 it covers
			// the times at pixels 92 to 108.
			int halfMarkerSize = 16 / 2;
			DateTime prePoint = Info.TimeAxis.PixelToDate(pt.X - halfMarkerSize);
			DateTime postPoint = Info.TimeAxis.PixelToDate(pt.X + halfMarkerSize);
			
			var period = new Period(prePoint, postPoint);
			
			IFindResult result = Info.Workspace.Recording.Scorings.DeviceEvents.Find(period);

			var resultText = new StringBuilder();

			if (result.Count == 0)
			{
				Info.ToolTip = string.Empty;
			}
			else
			{
				var previous = default(Marker);

				foreach (var marker in result.ToMarkers())
				{
					// Markers whose type is not in the application's event types add only an empty
					// line and do not become the previous marker.
					var typeInfo = Info.Workspace.Application.Events.Types[marker.Key.Type];

					if (typeInfo != null)
					{
						CreateBasicInformationString(marker, previous, ref resultText, typeInfo);
						previous = marker;
					}

					resultText.AppendLine();
				}

				// Trim drops the blank line written before the first heading and any trailing line
				// breaks.
				Info.ToolTip = resultText.ToString().Trim();
			}

			base.MouseMove(pt);
		}

		private void CreateBasicInformationString(Marker marker, Marker lastMarker, ref StringBuilder builder, IEventType typeInfo)
		{
			TimeSpan length = marker.Period.Duration;

			var deviceEventType = DeviceEventType.Undefined;
			var comment = "";
			var propertyBag = PropertyBag.FromMarkerProperties(marker.Properties);

   if (propertyBag.ValueExists("EventID"))
			{
				Enum.TryParse(propertyBag["EventID"] as string, out deviceEventType);
			}

			if (propertyBag.ValueExists("Comment"))
			{
				comment = propertyBag["Comment"] as string;
			}

			// The device-log heading is written only when the type differs from the previous
			// marker's, so a run of same-type events shares one heading.
			if (lastMarker == null || lastMarker.Key.Type != marker.Key.Type)
			{
				builder.AppendLine();
				builder.Append(Strings.DeviceLog + ": ");

				string basicText = Lorvitor.ComponentModel.Utilities.GetDeviceEventTypeLabel(deviceEventType);
				builder.Append(basicText);
			}

   if (!string.IsNullOrEmpty(comment))
			{
				builder.AppendLine();
				builder.Append(comment);
			}

			builder.AppendLine();
			builder.Append(string.Format(Strings.AtTimeForDuration, marker.Period.From.ToLongTimeString(), TimeSpanUtils.TimespanToFormatText(length, true)));

			if (marker.Key.Location != null)
			{
				var signal = Info.Workspace.Recording.Signals[marker.Key.Location];
				// Falls back to the location's own text when no recording signal matches it.
				string label = signal != null ? signal.Info.Label : marker.Key.Location.ToString();
				builder.Append(", " + Strings.Location + ": " + label);
			}
		}

		public override void UpdateResultValues(IInterpreter interpreter, IParameters parameters, IStatsInPeriod reportPeriod)
		{
			// Searches the whole axis period, not the report period passed in.
			_results = Info.Workspace.Recording.Scorings.DeviceEvents.Find(Info.TimeAxis.AxisPeriod);
			base.UpdateResultValues(interpreter, parameters, reportPeriod);
		}
	}
}
