using Constants = Lorvitor.ComponentModel.Constants;
using System;
using Lorvitor.ComponentModel;
using Lorvitor.DataManagement;
using log4net;
using System.Threading.Tasks;
using BraneRix.Data.Sqlite;
using System.Linq;
using BraneRix.DataEngine;
using BraneRix.DataEngine.Sqlite;
using System.Threading;

/// <summary>
/// COAP based workspace implementation for <see cref="IScanResult"/> functionality.
/// </summary>
internal sealed class SqliteRecording : ScanResult
{
    /// <summary>
    /// One logger is shared by every recording from this class.
    /// </summary>
    static readonly ILog logger = LogManager.GetLogger(typeof(SqliteRecording));

    public SqliteRecording(IRecordingStorage storage)
        : base(storage)
    {
        // The workspace path is registered at construction so the file belongs to the scan result
        // before any data is loaded.
        var sqliteFilepath = Info.Storage.WorkspacePath;
        AddFile(sqliteFilepath);
    }

    /// <summary>
    /// Workspace implementations are never folder based recordings.
    /// </summary>
    public override bool IsFolderBased { get { return false; } }

    /// <summary>
    /// Workspace merges multiple data sources.
    /// </summary>
    protected override RecordingInfo OnLoadRecordingInfo(IRecordingStorage storage)
    {
        // Need to use a temp workspace if it exists
        // This lets us open the actual file without getting a lock on it
        using (var data = DefaultData.Create(storage.TempWorkspaceExists ? storage.CreateTempWorkspacePath() : storage.WorkspacePath))
        {
            // Any read failure is logged and turned into a null result, so one bad file does not
            // stop a scan.
            try
            {
                CoreRecordingDataWrapper wrapper = new CoreRecordingDataWrapper(data);
                IRecordingInfo info = wrapper.GetRecordingInfo(storage);
                info.SubjectInfo = wrapper.GetSubjectInfo();
                info.DeviceInfo = wrapper.GetDeviceInfo();
                info.TechnicianInfo = wrapper.GetTechnicianInfo();
                info.RecordingType = wrapper.GetRecordingType();
                // The list is copied now because the data connection is closed when the using
                // block ends.
                info.SingleBodySourceInfo = wrapper.GetSingleBodySourcePeriodInfos().ToList();

                // Stack all devices
                foreach (var device in wrapper.GetDeviceInfos().ToList())
                {
                    // Devices are added one at a time on top of the single device set just above.
                    info.AddDevice(device);
                }

                // The cast assumes the wrapper returns a RecordingInfo; a different type throws
                // and is caught below.
                return (RecordingInfo)info;
            }
            catch (Exception e)
            {
                // The error is logged as soft, and the method falls through to return null.
                logger.Error(Lorvitor.CommonStrings.Strings.Events_SoftError_LoadingRecordingData, e);
            }
        }

        // Default
        return null;
    }

    protected override string Type
    {
        get { return Constants.Workspace.DataType; }
    }

    /// <summary>
    /// Load markers from the workspace file.
    /// </summary>
    /// <param name="temporaryScorings">The scoring sets for markers to append to.</param>
    /// <param name="signals">Not used.</param>
    protected override async System.Threading.Tasks.Task OnLoadMarkers(TemporaryScorings temporaryScorings, ISignals signals, CancellationToken cancellationToken)
    {
        try
        {
            var workspacePath = Info.Storage.WorkspacePath;

            // This opens the main workspace file directly, unlike the recording info load, which
            // prefers the temp copy.
            using (var data = DefaultData.Create(workspacePath))
            {
                var reader = new SqliteScoringReader(data);
                // The caller's token is not passed on, so marker loading cannot be cancelled once
                // it starts.
                await temporaryScorings.Load(reader, CancellationToken.None);
            }
        }
        catch (Exception e)
        {
            // Failures are logged and swallowed, so the scoring sets keep whatever had loaded
            // before the error.
            logger.Error(Lorvitor.CommonStrings.Strings.Events_SoftError_LoadingWorkspaceMarkers, e);
        }
    }

    public override bool IsNativeFormat { get { return true; } }
    public override Version Version { get { return new Version(2, 0, 0); } }
}
