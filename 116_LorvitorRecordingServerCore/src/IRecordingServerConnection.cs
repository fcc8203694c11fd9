using Lorvitor.ComponentModel;
using Lorvitor.Contracts.Rpc.Integration.Dalbevik.Scoring;
using Lorvitor.RecordingServerCore.Model;
using System.Collections.Generic;
using Period = Lorvitor.ComponentModel.Period;

namespace Lorvitor.RecordingServerCore;

/// <summary>
/// Interface that enables the client to send data to an SDVHUI instance running on a
/// remote PC.
/// </summary>
public interface IRecordingServerConnection
{
    /// <summary>
    /// Notifies a client that markers have been changed by the scorer.
    /// </summary>
    event EventHandler MarkersChanged;

    /// <summary>
    /// Notifies a client that analysis periods have been changed by the scorer.
    /// </summary>
    event EventHandler AnalysisPeriodsChanged;

    /// <summary>
    /// Notifies a client that the scoring has been finalized.
    /// </summary>
    event EventHandler ScoringFinalized;

    /// <summary>
    /// Notifies a client that BioCal events have changed.
    /// </summary>
    event EventHandler BioCalChanged;

    /// <summary>
    /// Notifies a client that either a specific marker(s) could not be uploaded.
    /// </summary>
    event EventHandler<MarkerFailedToUploadEventArgs> MarkersFailedToUpload;

    /// <summary>
    /// Notifies a client that the status of the stream reader has changed.
    /// </summary>
    event EventHandler<StreamReaderStatusChangedEventArgs> StreamStatusChanged;

    /// <summary>
    /// The currently stored list of analysis periods.
    /// </summary>
    /// <remarks>
    /// This property immediately sends a message to a client that the analysis periods have
    /// been changed and updates the AnalysisPeriods array. Note that the default value
    /// created in the constructor is a 0-length array. Analysis periods are NOT
    /// automatically sent to a client on connection establishment. Instead, the client
    /// should query the AnalysisPeriods property to obtain the current value for
    /// synchronization purposes.
    /// </remarks>
    Periods AnalysisPeriods { get; set; }

    /// <summary>
    /// Gets the pending analysis periods.
    /// </summary>
    List<Period> GetPendingAnalysisPeriods();

    /// <summary>
    /// Gets the initial analysis periods from the server.
    /// </summary>
    Task<Periods> GetInitialAnalysisPeriods(CancellationToken cancellationToken);

    /// <summary>
    /// Sets the analysis periods pending list and then uploads the full list.
    /// </summary>
    Task SetAnalysisPeriods(Periods newAnalysisPeriods);

    /// <summary>
    /// Scoring version
    /// </summary>
    /// <remarks>
    /// This property immediately sends a message to a client that the scoring has been
    /// changed and updates the ScoringVersion value. Initially the value is zero and marker
    /// updates are not automatically sent to a client on connection establishment. Instead,
    /// the client should query the ScoringVersion property to obtain the current value for
    /// synchronization purposes.
    /// </remarks>
    long ScoringVersion { get; set; }

    /// <summary>
    /// Gets the pending scoring changes which need to be sent to the desktop.
    /// </summary>
    ScoringResponse GetPendingScoringChanges();

    /// <summary>
    /// Clears all scoring from all sessions.
    /// </summary>
    Task ClearScoringAsync();

    /// <summary>
    /// Merges the scorer's marker collection into the local marker collection.
    /// </summary>
    /// <param name="markerId2ScoringMarkers">
    /// A map from MarkerID to ScoringMarker.
    /// </param>
    /// <remarks>
    /// This method is synchronous from the point of view of a client.
    /// </remarks>
    Task UploadMarkerChanges(
        Dictionary<string, ScoringMarker> markerId2ScoringMarkers
    );

    /// <summary>
    /// Overload for automatically scored markers; analysisInfo describes the analysis that produced
    /// them, and the map is keyed by marker ID like the manual overload.
    /// </summary>
    Task UploadMarkerChanges(
        AutomaticAnalysisInfo analysisInfo,
        Dictionary<string, AutomaticScoringMarker> markerId2AutomaticScoringMarkers
    );

    /// <summary>
    /// Synchronously adds single marker or Deletes marker an "id" which is the same type returned in the OneOf of the <seealso cref="GetPendingBioCalChanges"/>.
    /// </summary>
    Task UploadBioCalChange(
        OneOf.OneOf<Marker, BioCalDeleted> updateOrDeleted
    );

    /// <summary>
    /// Gets the pending changes to the biocal events which need to be sent to the desktop.
    /// </summary>
    /// <returns>OneOf which can indicate a marker that needs to be deleted or updated, or none if none is pending.</returns>
    IEnumerable<OneOf.OneOf<BioCalDeleted, Marker, OneOf.Types.None>> GetPendingBioCalChanges();

    /// <summary>
    /// Invokes the MarkersFailedToUpload EventHandler.
    /// </summary>
    void InvokeMarkersFailedToUpload(MarkerFailedToUploadEventArgs args);

    /// <summary>
    /// This notifies all clients that the scoring between the RS and the desktop are out of sync.
    /// </summary>
    void NotifyScoringIsOutOfSync();

    /// <summary>
    /// Tests the connection to the server.
    /// </summary>
    Task<bool> TestConnection();
}
