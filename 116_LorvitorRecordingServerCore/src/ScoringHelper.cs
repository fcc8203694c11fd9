/*
 * Turns scoring responses from the RPC layer into domain values: an initial snapshot, a batch of
 * pending changes merged into one ScoringResponse, and a contributor summary. Markers are
 * converted with ToMarker and dropped when that returns null. User-joined and scoring-cleared
 * events are read from each response's oneof item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.Contracts.Rpc.Integration.Dalbevik.Scoring;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Cloud;
using Lorvitor.RecordingServerCore.Oidc;

using OidcLoginService = Lorvitor.RecordingServerCore.SignInService;
namespace Lorvitor.RecordingServerCore
{
    public static class ScoringHelper
    {
        /// <summary>
        /// Returns whether the scoring is finalized (a non-null Finalized), its version or 0 when
        /// there is no scoring, and all convertible markers; a response without Scoring or Markers
        /// yields an empty array.
        /// </summary>
        public static (bool , long , Marker[]) ProcessInitialState(GetScoringResponse response)
        {
            var markers = new List<Marker>();
            if(response.Scoring?.Markers is not null)
            {
                foreach (var sm in response.Scoring.Markers)
                {
                    var m = sm.Value.ToMarker(sm.Key);
                    if(m is not null)
                        markers.Add(m);
                }
            }

            return (response.Scoring?.Finalized is not null, 
                response.Scoring?.Version ?? 0,
                markers.ToArray());
        }

        public static ScoringResponse ProcessPending(List<GetScoringResponse>? pendingScoringChanges)
        {
            // Join and clear events are gathered from the full list before entries without Scoring
            // are filtered out, so they survive even when no marker data is present.
            var userJoined = UserJoinedScoring(pendingScoringChanges);
            var userCleared = UserClearedScoring(pendingScoringChanges);
            if (pendingScoringChanges == null || pendingScoringChanges.All(psc => psc.Scoring == null))
            {
                return new ScoringResponse(Array.Empty<Marker>(), Array.Empty<Marker>(), null, null, userJoined, userCleared);
            }

            // At this point we know we have a recent scoring. 
            pendingScoringChanges = pendingScoringChanges.Where(psc => psc.Scoring != null).ToList();
            // Markers are split by their Deleted flag and concatenated in list order, so a key
            // changed in two responses appears twice, with the later entry last.
            var addOrUpdate = pendingScoringChanges.SelectMany(psc=> 
                psc.Scoring?.Markers.Where(m => !m.Value.Deleted.Value)
                    .Select(sm => sm.Value.ToMarker(sm.Key)).Where(m=>m != null))!;
            var remove = pendingScoringChanges.SelectMany(psc=> 
                psc.Scoring?.Markers.Where(m => m.Value.Deleted.Value)
                    .Select(sm => sm.Value.ToMarker(sm.Key)).Where(m=>m != null))!;
            // take the state from the last element
            var latestScoring = pendingScoringChanges.LastOrDefault()?.Scoring;
            bool? finalized = latestScoring is not null ? latestScoring.Finalized != null : null;
            var version = latestScoring?.Version;
            return new ScoringResponse(addOrUpdate.ToArray(), remove.ToArray(), finalized, version, userJoined, userCleared);
        }

        /// <summary>
        /// Null entries in the list are skipped and a null list gives an empty array;
        /// UserClearedScoring follows the same rules for cleared events.
        /// </summary>
        private static UserJoinedEventArgs[] UserJoinedScoring(List<GetScoringResponse>? scoringResponses)
        {
            var userJoined = new List<UserJoinedEventArgs>();
            if(scoringResponses is null)
                return userJoined.ToArray();
            
            foreach (var response in scoringResponses)
            {
                if (response is not null
                    && response.ItemCase == GetScoringResponse.ItemOneofCase.UserJoined)
                {
                    userJoined.Add(response.UserJoined.ToDomain());
                }
            }

            return userJoined.ToArray();
        }

        private static UserClearedScoringEventArgs[] UserClearedScoring(List<GetScoringResponse>? scoringResponses)
        {
            var usersClearedScoring = new List<UserClearedScoringEventArgs>();
            if(scoringResponses is null)
                return usersClearedScoring.ToArray();
            
            foreach (var response in scoringResponses)
            {
                if (response is not null
                    && response.ItemCase == GetScoringResponse.ItemOneofCase.ScoringCleared)
                {
                    usersClearedScoring.Add(response.ScoringCleared.ToDomain());
                }
            }

            return usersClearedScoring.ToArray();
        }

        internal static (bool IsAnotherUser, List<string>? Contributors, long CreatedMarkerCount, long DeletedMarkerCount,
            long ModifiedMarkerCount, long TotalMarkerCount) ProcessSummary(ScoringSummary response)
        {
            // True only if some contributor's UserId differs from the signed-in user's id; a null
            // Contributors list makes this null, which becomes false below, and an empty list
            // gives false.
            var isAnotherUser =
                response.Contributors?.Any(x => x.UserId != OidcLoginService.UserIdFromClaims);

            var contributors = response.Contributors?.Select(x => x.FullName).ToList();

            return (isAnotherUser ?? false,
                contributors,
                response.CreatedMarkerCount,
                response.DeletedMarkerCount,
                response.ModifiedMarkerCount,
                response.TotalMarkerCount);
        }

    }
}
