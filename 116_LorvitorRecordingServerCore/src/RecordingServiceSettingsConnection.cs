/*
 * Reads and writes an organization's recording types, device profiles and analysis protocols on
 * the recording service over gRPC. Each public method creates a new client for TargetPath and
 * passes the call to a get or save wrapper. The wrapper runs it through Monitor on a worker task
 * and waits at most 15 seconds. Read failures are logged, call OnFailedToGetSettings and return
 * default, which callers turn into empty lists. Write failures are logged, call
 * OnFailedToSaveSettings and are rethrown.
 */
using log4net;
using Lorvitor.ComponentModel;
using Lorvitor.Contracts.Rpc.Integration.Dalbevik.AnalysisProtocols;
using Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig;
using Lorvitor.RecordingServerGrpc;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;

namespace Lorvitor.RecordingServerCore
{
    /// <summary>
    /// Class for handling the interaction with settings shared with the Recording service
    /// </summary>
    public class RecordingServiceSettingsConnection : ConnectionBase, ICloudSettingsProvider
    {
        /// <summary>
        /// Shared wait limit for every get and save. When it expires a TimeoutException is thrown,
        /// but the worker task is not cancelled and keeps running.
        /// </summary>
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(15);
        private static readonly ILog Logger = LogManager.GetLogger("RecordingServiceSettingsConnection");

        private readonly string _organizationId;

        /// <summary>
        /// The base receives empty strings and null for its other arguments. The organization id is
        /// stored and scopes every remote call.
        /// </summary>
        public RecordingServiceSettingsConnection(string uri, string organizationId) : base(uri, string.Empty, string.Empty, null)
        {
            _organizationId = organizationId;
        }

        public IEnumerable<RecordingType> GetRecordingTypes()
        {
            var client = new GrpcDeviceConfigurationClient(TargetPath);
            // GetTokenBlocking is called inside the lambda, so fetching the token also runs on the
            // worker task and counts toward the timeout.
            var config = ExecuteGetWrapper(() => client.GetOrganizationConfig(_organizationId, GetTokenBlocking()));
            // A null config means the get wrapper caught a failure or timeout. The caller gets an
            // empty list instead of an exception.
            if (config == null) return new List<RecordingType>();

            // ToList materializes the converted types, so the caller does not depend on the proto
            // config object.
            return config.RecordingTypes.Select(LorvitorCloudExtensions.ToDomain).ToList();
        }

        public void SaveRecordingType(RecordingType recordingType)
        {
            var client = new GrpcDeviceConfigurationClient(TargetPath);
            ExecuteSaveWrapper(() => client.SetOrganizationRecordingType(_organizationId, recordingType.ToProto(), GetTokenBlocking()));
        }

        public void DeleteRecordingType(string recordingTypeId)
        {
            var client = new GrpcDeviceConfigurationClient(TargetPath);
            ExecuteSaveWrapper(() => client.DeleteOrganizationRecordingType(_organizationId, recordingTypeId, GetTokenBlocking()));
        }

        public IEnumerable<RecordingTemplate> GetDeviceProfiles()
        {
            var client = new GrpcDeviceConfigurationClient(TargetPath);
            var config = ExecuteGetWrapper(() => client.GetOrganizationConfig(_organizationId, GetTokenBlocking()));
            if (config == null) return new List<RecordingTemplate>();

            return config.DeviceProfiles.Select(LorvitorCloudExtensions.ToDomain).ToList();
        }

        public void SaveDeviceProfile(RecordingTemplate template)
        {
            var client = new GrpcDeviceConfigurationClient(TargetPath);
            ExecuteSaveWrapper(() => client.SaveOrganizationDeviceProfile(_organizationId, template.ToProto(), GetTokenBlocking()));
        }

        public void DeleteDeviceProfile(RecordingTemplate template)
        {
            // Guid.Parse throws FormatException for a non-GUID TemplateID before any remote call.
            // That exception does not go through the save wrapper, so no failed notification is
            // raised.
            var profileId = Guid.Parse(template.TemplateID);
            var client = new GrpcDeviceConfigurationClient(TargetPath);
            ExecuteSaveWrapper(() => client.DeleteOrganizationDeviceProfile(_organizationId, profileId, template.Name, GetTokenBlocking()));
        }

        public IEnumerable<IAnalysisProtocol> GetAnalysisProtocols()
        {
            var client = new GrpcAnalysisProtocolClient(TargetPath);
            var analysisIds = ExecuteGetWrapper(() => client.GetAnalysisProtocols(_organizationId, GetTokenBlocking()));
            if (analysisIds == null) return new List<IAnalysisProtocol>();

            return analysisIds.Select(p => (IAnalysisProtocol)p.ToDomain());
        }

        /// <summary>
        /// Blocking access to get an access token.
        /// </summary>
        private RecordingServerAccessToken GetTokenBlocking()
        {
            // Runs the token fetch on the thread pool and polls every 10 ms until it finishes. If
            // the fetch faults, task.Result throws an AggregateException.
            var task = Task.Run(GetValidAccessToken);
            while (!task.IsCompleted)
            {
                Thread.Sleep(10);
            }

            return task.Result;
        }

        /// <summary>
        /// Gets the setting using the wrapper method which traps and handles grpc exceptions and timeouts.
        /// Triggers the failed event if something goes wrong.
        /// </summary>
        private T ExecuteGetWrapper<T>(Func<T> function)
        {
            // If the call fails this default is returned, which is null for reference types.
            T result = default(T);
            try
            {
                result = ExecuteGetWithTimeout(function);
            }
            catch (Exception e)
            {
                Logger.Error($"Exception caught when getting {typeof(T)} from recording server", e);
                OnFailedToGetSettings();
            }
            return result;
        }
        /// <summary>
        /// Sends the setting using the wrapper method which traps and handles grpc exceptions and timeouts.
        /// Triggers the failed event if something goes wrong.
        /// </summary>
        private void ExecuteSaveWrapper(Action function)
        {
            try
            {
                ExecuteSaveWithTimeout(function);
            }
            catch (Exception e)
            {
                Logger.Error("Exception caught when sending settings to recording server", e);
                OnFailedToSaveSettings();
                // Unlike reads, save and delete failures reach the caller after logging and the
                // notification.
                throw;
            }

        }

        private T ExecuteGetWithTimeout<T>(Func<T> function)
        {
            var task = Task.Run(() => Monitor.ExecuteGet(function));
            // Wait returns false on timeout. If the task faults, Wait throws an
            // AggregateException, which the wrapper catches.
            var result = task.Wait(Timeout);
            if (!result) throw new TimeoutException("Timeout when getting getting settings from recording server");

            return task.Result;
        }

        private void ExecuteSaveWithTimeout(Action function)
        {
            var task = Task.Run(() => Monitor.ExecuteSave(function));
            var result = task.Wait(Timeout);
            // Only the completion is checked; a save has no result to return.
            if (!result) throw new TimeoutException("Timeout when getting sending settings to recording server");
        }
    }
}
