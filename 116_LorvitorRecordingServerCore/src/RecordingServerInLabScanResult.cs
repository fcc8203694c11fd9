/*
 * Presents a recording folder from a recording server as a scan result: the constructor collects
 * the folder's .ndf files and hands them, with a storage over the folder's "Data" location, to
 * Init. Subject details come from the server connection, with notes merged in from the workspace
 * database when that file exists. Recording details and markers are read from the same workspace
 * database. Errors inside the loaders are logged, and a default or null result is returned.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BraneRix.Data.Sqlite;
using log4net;
using BraneRix.DataEngine;
using BraneRix.DataEngine.Sqlite;
using Lorvitor.ComponentModel;
using Lorvitor.DataManagement;
using Lorvitor.PriraRa;

namespace Lorvitor.RecordingServerCore;

public class RecordingServerInLabScanResult : LorvitorScanResult
{
    private static readonly ILog Logger = LogManager.GetLogger(typeof(RecordingServerInLabScanResult));
    private readonly RecordingServerConnection _connection;
    private readonly string _recordingPath;

    public RecordingServerInLabScanResult(RecordingServerConnection connection, string recordingPath)
    {
        _connection = connection;
        _recordingPath = recordingPath;
        
        var storage = new RecordingStorage(_recordingPath, "Data");
        // Only the top level of the folder is searched, so .ndf files in subfolders are not
        // included.
        var recordingFiles = Directory.GetFiles(_recordingPath, "*.ndf");
        Init(recordingFiles, storage, false);
    }
    
    public override Version Version => new(1, 0, 0);
    public override bool HasALocalDatabase => false;

    protected override async Task<SubjectInfo> OnLoadSubjectInfo()
    {
        // If the server call throws, this empty instance is what gets returned.
        var subjectInfo = new SubjectInfo();
        try
        {
            subjectInfo = await _connection.GetPatientInfoAsync();
            PopulateSubjectInfoWithNotes(subjectInfo);
        }
        catch (Exception ex)
        {
            Logger.Error("Exception caught when loading subject info", ex);
        }
        return subjectInfo;
    }
    
    private void PopulateSubjectInfoWithNotes(SubjectInfo subjectInfo)
    {
        // With no workspace file on disk, the merge is skipped and the server's subject info is
        // returned unchanged.
        if (Info?.Storage?.WorkspacePath == null || !File.Exists(Info.Storage.WorkspacePath))
        {
            return;
        }
        
        // Opening the database sits outside the try, so a failure here reaches the caller, whose
        // catch logs it.
        using var data = DefaultData.Create(Info.Storage.WorkspacePath);
        try
        {
            var recordingAccess = new CoreRecordingDataWrapper(data);
            var subjectInfoFromDb = recordingAccess.GetSubjectInfo();
            if (subjectInfoFromDb != null)
            {
                // Only Notes is copied from the database; every other field keeps the server's
                // value.
                subjectInfo.Notes = subjectInfoFromDb.Notes;
            }
        }
        catch (Exception ex)
        {
            Logger.Error("Failed to populate subject info with notes stored in database", ex);
        }
    }

    protected override RecordingInfo OnLoadRecordingInfo(IRecordingStorage storage)
    {
        // This open is outside the try, so a failure here propagates instead of returning null.
        using var data = DefaultData.Create(storage.WorkspacePath);

        try
        {
            var recordingAccess = new CoreRecordingDataWrapper(data);
            var recordingInfo = recordingAccess.GetRecordingInfo(storage);
            recordingInfo.DeviceInfo = recordingAccess.GetDeviceInfo();
            recordingInfo.TechnicianInfo = recordingAccess.GetTechnicianInfo();
            recordingInfo.RecordingType = recordingAccess.GetRecordingType();
            // Each device is added in the order the database returns it.
            var devices = recordingAccess.GetDeviceInfos().ToList();
            foreach (var deviceInfo in devices)
            {
                recordingInfo.AddDevice(deviceInfo);
            }

            return (RecordingInfo)recordingInfo;
        }
        catch (Exception ex)
        {
            Logger.Error("Failed to set recording properties", ex);
        }
        
        // Reached only after a logged exception, so null means the recording info could not be
        // read.
        return null;
    }

    protected override async Task OnLoadMarkers(TemporaryScorings scorings, ISignals signals,
        CancellationToken cancellationToken)
    {
        try
        {
            var workspacePath = Info.Storage.WorkspacePath;
            // The using declaration keeps the database open until the awaited load finishes.
            using var data = DefaultData.Create(workspacePath);
            var scoringReader = new SqliteScoringReader(data);
            await scorings.Load(scoringReader, CancellationToken.None);
        }
        catch (Exception ex)
        {
            Logger.Error("Caught Exception while loading marker", ex);
        }
    }

    public override RecordingTemplate GetRecordingTemplate()
    {
        return null;
    }
}
