/*
 * Holds the outcome of merging pending scoring changes: the markers to add or update, the markers
 * to remove, the latest finalized flag and version (null when no scoring was present), and the
 * join and clear events.
 */
using System;
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Cloud;

namespace Lorvitor.RecordingServerCore
{
	public class ScoringResponse
	{
		public Marker[] AddedOrUpdatedMarkers { get; }
		public Marker[] RemovedMarkers { get; }
		public bool? ScoringFinalized { get; }
		public long? ScoringVersion { get; }
		public UserJoinedEventArgs[] UserJoined { get; }
		public UserClearedScoringEventArgs[] UserClearedScoring { get; }

		public ScoringResponse(Marker[] addedOrUpdatedMarkers,
			Marker[] removedMarkers,
			bool? scoringFinalized,
			long? scoringVersion,
			UserJoinedEventArgs[] userJoined,
			UserClearedScoringEventArgs[] userClearedScoring)
		{
			AddedOrUpdatedMarkers = addedOrUpdatedMarkers;
			RemovedMarkers = removedMarkers;
			ScoringFinalized = scoringFinalized;
			ScoringVersion = scoringVersion;
			UserJoined = userJoined;
			UserClearedScoring = userClearedScoring;
		}

		/// <summary>
		/// Produces a tab-separated, multi-line debug summary; a null version prints as 0 and a
		/// null finalized flag prints as an empty value, while both event arrays must be non-null
		/// for Any to run.
		/// </summary>
		public override string ToString()
		{
			return "\n" +
			       $"Version:{"\t"} {ScoringVersion.GetValueOrDefault()}\n" +
			       $"Add or Update:{"\t"}{AddedOrUpdatedMarkers.Length}\n" +
			       $"Remove:{"\t"}{RemovedMarkers.Length}\n" +
			       $"UserJoined:{"\t"}{(UserJoined.Any()?"True":"False")}\n" +
			       $"UserClearScoring:{"\t"}{(UserClearedScoring.Any() ? "True" : "False")}\n" +
			       $"ScoringFinalize:{"\t"}{ScoringFinalized}";
		}
	}
}
