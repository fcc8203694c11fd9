// Written from their callers: a marker to and from the scoring contract's markers.
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Google.Protobuf.WellKnownTypes;
using Lorvitor.ComponentModel;
using Lorvitor.Contracts.Rpc.Integration.Dalbevik.Scoring;
using Duration = Lorvitor.Contracts.Rpc.Integration.Dalbevik.Scoring.Duration;
using Timestamp = Lorvitor.Contracts.Rpc.Integration.Dalbevik.Scoring.Timestamp;
using Type = Lorvitor.Contracts.Rpc.Integration.Dalbevik.Scoring.Type;
using Signal = Lorvitor.Contracts.Rpc.Integration.Dalbevik.Scoring.Signal;
using Period = Lorvitor.ComponentModel.Period;

namespace Lorvitor.RecordingServerCore
{
	/// <summary>
	/// Converts markers to and from the scoring contract's messages, and adds or removes the pair
	/// of properties that flag a marker as automatically scored.
	/// </summary>
	internal static class ScoringMarkerExtensions
	{
		// the property Marker.CreatedByAutomaticScorer reads
		const string AutomaticallyScored = "AutomaticallyScored";
		/// <summary>
		/// Key for the name of the analysis, stored next to AutomaticallyScored.
		/// </summary>
		const string AutomaticAnalysis = "AutomaticAnalysis";

		/// <summary>
		/// SpecifyKind relabels the time as UTC without shifting it, because Timestamp.FromDateTime
		/// rejects other kinds. A local 10:00 goes out as 10:00Z.
		/// </summary>
		static Timestamp ToTimestamp(DateTime time) => new Timestamp { Value = Google.Protobuf.WellKnownTypes.Timestamp.FromDateTime(DateTime.SpecifyKind(time, DateTimeKind.Utc)) };

		public static ScoringMarker ToScoringMarker(this Marker marker, bool deleted)
		{
			var result = new ScoringMarker
			{
				EventType = new Type { Value = marker.Key.Type.ToString() }, Signal = new Signal { Value = marker.Key.Location.ToString() },
				Timestamp = ToTimestamp(marker.Period.From), Duration = new Duration { Value = Google.Protobuf.WellKnownTypes.Duration.FromTimeSpan(marker.Period.Duration) },
				Deleted = new Deleted { Value = deleted }
			};
			// Protobuf map fields reject null values, so a null property value is sent as an empty
			// string.
			foreach (var property in marker.Properties) result.Properties[property.Key] = property.Value ?? "";
			return result;
		}

		public static AutomaticScoringMarker ToAutomaticScoringMarker(this Marker marker, bool deleted)
		{
			var scoring = marker.ToScoringMarker(deleted);
			// The wrapper objects are shared with the ScoringMarker, not copied, and the
			// properties are added as a whole map.
			var result = new AutomaticScoringMarker { EventType = scoring.EventType, Signal = scoring.Signal, Timestamp = scoring.Timestamp, Duration = scoring.Duration, Deleted = scoring.Deleted };
			result.Properties.Add(scoring.Properties);
			return result;
		}

		static Marker ToMarker(string id, Type type, Signal signal, Timestamp timestamp, Duration duration, Google.Protobuf.Collections.MapField<string, string> properties)
		{
			// Returns null when the type or timestamp is missing, so every ToMarker caller must
			// handle null. A missing duration becomes zero, and a missing signal is parsed from an
			// empty string.
			if (type == null || timestamp?.Value == null) return null;
			var markerProperties = new MarkerProperties();
			foreach (var property in properties) markerProperties.Add(property.Key, property.Value);
			var period = new Period(timestamp.Value.ToDateTime(), duration?.Value?.ToTimeSpan() ?? TimeSpan.Zero);
			return new Marker(id, period, new MarkerKey(MarkerType.Parse(type.Value), SignalType.Parse(signal?.Value ?? "")), markerProperties);
		}

		/// <summary>
		/// The three message types carry the same fields, so all three overloads go through the
		/// private helper above.
		/// </summary>
		public static Marker ToMarker(this ScoringMarker marker, string id) =>
			ToMarker(id, marker.EventType, marker.Signal, marker.Timestamp, marker.Duration, marker.Properties);

		public static Marker ToMarker(this AutomaticScoringMarker marker, string id) =>
			ToMarker(id, marker.EventType, marker.Signal, marker.Timestamp, marker.Duration, marker.Properties);

		public static Marker ToMarker(this ScoringMarkerReadModel marker, string id) =>
			ToMarker(id, marker.EventType, marker.Signal, marker.Timestamp, marker.Duration, marker.Properties);

		public static void SetAutomaticMarkerProperties(this MarkerProperties properties, string analysis)
		{
			// Both keys are removed before they are added, so a marker scored again carries only
			// the new analysis. The flag is stored as bool.TrueString.
			properties.Remove(AutomaticallyScored);
			properties.Remove(AutomaticAnalysis);
			properties.Add(AutomaticallyScored, bool.TrueString);
			properties.Add(AutomaticAnalysis, analysis);
		}

		public static void RemoveAutomaticMarkerProperties(this MarkerProperties properties)
		{
			properties.Remove(AutomaticallyScored);
			properties.Remove(AutomaticAnalysis);
		}
	}

	internal static class RecordingServerUtilities
	{
		/// <summary>
		/// Uses a new HttpClient for each call and buffers the whole body before writing. A
		/// non-success status throws before the file at path is created or overwritten.
		/// </summary>
		public static async Task DownloadExternalFileAsync(Uri url, string path, CancellationToken cancellationToken)
		{
			using var http = new HttpClient();
			using var response = await http.GetAsync(url, cancellationToken);
			response.EnsureSuccessStatusCode();
			File.WriteAllBytes(path, await response.Content.ReadAsByteArrayAsync());
		}
	}
}
