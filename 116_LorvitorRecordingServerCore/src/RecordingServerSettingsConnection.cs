/*
 * Reads and writes organization-scoped recording types, device profiles and analysis protocols on
 * a recording server over gRPC. Each public method builds a new client against TargetPath, gets an
 * access token by blocking on GetValidAccessToken, and sends the call through a get or save
 * wrapper. The wrappers run the call through Monitor on a thread-pool task with a 15-second limit.
 * A failed read is logged, raises OnFailedToGetSettings and yields default. A failed write is
 * logged, raises OnFailedToSaveSettings and is rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using log4net;
using Lorvitor.ScoringEngine.Core;
using Lorvitor.Contracts.Rpc.Integration.Dalbevik.AnalysisProtocols;
using Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig;
using Lorvitor.ComponentModel;
using Lorvitor.RecordingServerGrpc;
using RecordingType = Lorvitor.ComponentModel.RecordingType;

namespace Lorvitor.RecordingServerCore
{
	public class RecordingServerSettingsConnection : ConnectionBase, ICloudSettingsProvider
	{
		private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(15);
		private static readonly ILog Logger = LogManager.GetLogger("RecordingServerSettingsConnection");
		private readonly string _organizationId;
		private readonly string _tenantId;

		/// <summary>
		/// Empty strings go to the base constructor as its second and third arguments. The
		/// organization and tenant ids are kept here and sent with the calls.
		/// </summary>
		public RecordingServerSettingsConnection(string uri, string organizationId, string tenantId, string userId) : base(uri, string.Empty, string.Empty, userId)
		{
			_organizationId = organizationId;
			_tenantId = tenantId;
		}
		
		public IEnumerable<RecordingType> GetRecordingTypes()
		{
			var client = new GrpcDeviceConfigurationClient(TargetPath);
			var config = ExecuteGetWrapper(() => client.GetOrganizationConfig(_organizationId, _tenantId, GetTokenBlocking()));
			// A failed or timed-out read leaves config null, so the caller gets an empty list
			// instead of an exception.
			return config == null ? Enumerable.Empty<RecordingType>().ToList() : config.RecordingTypes.Select(type => type.ToDomain()).ToList();
		}

		public void SaveRecordingType(RecordingType recordingType)
		{
			var client = new GrpcDeviceConfigurationClient(TargetPath);
			ExecuteSaveWrapper(() => client.SetOrganizationRecordingType(_organizationId, _tenantId, recordingType.ToProto(), GetTokenBlocking()));
		}

		public void DeleteRecordingType(string recordingTypeId)
		{
			var client = new GrpcDeviceConfigurationClient(TargetPath);
			ExecuteSaveWrapper(() => client.DeleteOrganizationRecordingType(_organizationId, _tenantId, recordingTypeId, GetTokenBlocking()));
		}

		//Device profiles
		public IEnumerable<RecordingTemplate> GetDeviceProfiles()
		{
			var client = new GrpcDeviceConfigurationClient(TargetPath);
			var config = ExecuteGetWrapper(() => client.GetOrganizationConfig(_organizationId, _tenantId, GetTokenBlocking()));
			return config == null
				? Enumerable.Empty<RecordingTemplate>().ToList()
				: config.DeviceProfiles.Select(LorvitorCloudExtensions.ToDomain).ToList();
		}
		
		public void SaveDeviceProfile(RecordingTemplate template)
		{
			var client = new GrpcDeviceConfigurationClient(TargetPath);
			ExecuteSaveWrapper(() => client.SaveOrganizationDeviceProfile(_organizationId, _tenantId, template.ToProto(), GetTokenBlocking()));
		}

		public void DeleteDeviceProfile(RecordingTemplate template)
		{
			// Guid.Parse throws FormatException on a TemplateID that is not a GUID. This happens
			// before the save wrapper runs, so no request is sent and OnFailedToSaveSettings is
			// not raised.
			var profileId = Guid.Parse(template.TemplateID);
			var client = new GrpcDeviceConfigurationClient(TargetPath);
			ExecuteSaveWrapper(() => client.DeleteOrganizationDeviceProfile(_organizationId, _tenantId, profileId, template.Name, GetTokenBlocking()));
		}
		
		public IEnumerable<IAnalysisProtocol> GetAnalysisProtocols()
		{
			var client = new GrpcAnalysisProtocolClient(TargetPath);
			var config = ExecuteGetWrapper(() => client.GetAnalysisProtocols(_organizationId, GetTokenBlocking()));
			return config?.Select(p => p.ToDomain()) ?? Enumerable.Empty<IAnalysisProtocol>();
		}

		private RecordingServerAccessToken GetTokenBlocking()
		{
			// Checks every 10 ms until the token task finishes. If the task faulted, task.Result
			// then throws an AggregateException.
			var task = Task.Run(GetValidAccessToken);
			while (!task.IsCompleted)
			{
				Thread.Sleep(10);
			}
			return task.Result;
		}
		
		private T ExecuteGetWrapper<T>(Func<T> function)
		{
			// For reference types default is null, which the public getters test for.
			T ret = default;
			try {
				ret = ExecuteGetWithTimeout(function);
			} catch (Exception e) {
				Logger.Error($"Exception caught when getting {typeof(T)} from recording server", e);
				OnFailedToGetSettings();
			}
			return ret;
		}

		private void ExecuteSaveWrapper(Action function)
		{
			try {
				ExecuteSaveWithTimeout(function);
			} catch (Exception e) {
				Logger.Error("Exception caught when sending settings to recording server", e);
				OnFailedToSaveSettings();
				// Rethrowing lets callers of the save methods see the failure, while reads swallow
				// it.
				throw;
			}
		}

		private T ExecuteGetWithTimeout<T>(Func<T> function)
		{
			var task = Task.Run(() => Monitor.ExecuteGet(function));
			
			// The task is not cancelled on timeout and keeps running. The TimeoutException reaches
			// the wrapper's catch block.
			if (!task.Wait(Timeout))
				throw new TimeoutException("Timeout when getting getting settings from recording server");
			return task.Result;
		}

		private void ExecuteSaveWithTimeout(Action function)
		{
			var task = Task.Run(() => Monitor.ExecuteSave(function));
			
			if (!task.Wait(Timeout))
				throw new TimeoutException("Timeout when getting sending settings to recording server");
		}
	}	
}
