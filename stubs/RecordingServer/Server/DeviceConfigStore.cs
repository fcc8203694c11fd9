// Part of the recording server's stand-in (see RecordingServer.cs): the device-configuration service.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Grpc.Core;
using Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig;

namespace RecordingServer
{
    /// <summary>
    /// Keeps device configuration in memory, under one lock on the instance, in two maps: one
    /// config per tenant and organization pair, created empty the first time it is looked up, and
    /// each recording's last device configuration, keyed by recording id. Setting a recording type
    /// or device profile rebuilds it from the request. It then replaces the entry with the same
    /// type id or template id, or appends a new one. A recording type takes only those of the
    /// organization's profiles whose template id is among its mapping values when it is set.
    /// Deletes throw NotFound when the id is absent. Describe and GetConfigurationInfo look for
    /// recording types across every organization, and Describe leaves the recording untouched when
    /// no configuration was set for it.
    /// </summary>
    internal class DeviceConfigStore : DeviceConfigService.DeviceConfigServiceBase
    {
        private readonly Dictionary<(string, string), OrganizationConfig> _organizations = new Dictionary<(string, string), OrganizationConfig>();
        private readonly Dictionary<string, DeviceConfiguration> _recordings = new Dictionary<string, DeviceConfiguration>();

        private OrganizationConfig Organization(string tenantId, string organizationId)
        {
            if (!_organizations.TryGetValue((tenantId, organizationId), out var config))
                _organizations[(tenantId, organizationId)] = config = new OrganizationConfig { OrganizationId = organizationId, TenantId = tenantId };
            return config;
        }

        public override Task<OrganizationConfig> GetOrganizationConfig(GetOrganizationConfigRequest request, ServerCallContext context)
        {
            lock (this) return Task.FromResult(Organization(request.TenantId, request.OrganizationId).Clone());
        }

        public override Task<SetRecordingTypeResponse> SetRecordingType(SetRecordingTypeRequest request, ServerCallContext context)
        {
            lock (this)
            {
                var config = Organization(request.TenantId, request.OrganizationId);
                var update = request.RecordingType;
                var type = new RecordingType
                {
                    RecordingTypeId = update.RecordingTypeId, Name = update.Name, ShortLabel = update.ShortLabel,
                    Description = update.Description, StudyCategoryId = update.StudyCategoryId,
                    DeviceTypeToTemplateId = { update.DeviceTypeToTemplateId }
                };
                if (update.HasAnalysisProtocolId) type.AnalysisProtocolId = update.AnalysisProtocolId;
                if (update.HasWorkspaceLayoutId) type.WorkspaceLayoutId = update.WorkspaceLayoutId;
                type.DeviceProfiles.AddRange(config.DeviceProfiles.Where(p => update.DeviceTypeToTemplateId.Values.Contains(p.TemplateId)));
                var index = config.RecordingTypes.ToList().FindIndex(t => t.RecordingTypeId == type.RecordingTypeId);
                if (index >= 0) config.RecordingTypes[index] = type;
                else config.RecordingTypes.Add(type);
                return Task.FromResult(new SetRecordingTypeResponse());
            }
        }

        public override Task<DeleteRecordingTypeResponse> DeleteRecordingType(DeleteRecordingTypeRequest request, ServerCallContext context)
        {
            lock (this)
            {
                var config = Organization(request.TenantId, request.OrganizationId);
                var type = config.RecordingTypes.FirstOrDefault(t => t.RecordingTypeId == request.RecordingTypeId)
                           ?? throw new RpcException(new Status(StatusCode.NotFound, $"No recording type {request.RecordingTypeId}"));
                config.RecordingTypes.Remove(type);
                return Task.FromResult(new DeleteRecordingTypeResponse());
            }
        }

        public override Task<SetDeviceProfileResponse> SetDeviceProfile(SetDeviceProfileRequest request, ServerCallContext context)
        {
            lock (this)
            {
                var config = Organization(request.TenantId, request.OrganizationId);
                var update = request.DeviceProfile;
                var profile = new DeviceProfile
                {
                    DeviceTypeId = update.DeviceTypeId, Name = update.Name, TemplateId = update.TemplateId, StudyType = update.StudyType,
                    Description = update.Description, Properties = { update.Properties }, Channels = { update.Channels },
                    References = { update.References }, SppChannels = { update.SppChannels }
                };
                var index = config.DeviceProfiles.ToList().FindIndex(p => p.TemplateId == profile.TemplateId);
                if (index >= 0) config.DeviceProfiles[index] = profile;
                else config.DeviceProfiles.Add(profile);
                return Task.FromResult(new SetDeviceProfileResponse());
            }
        }

        public override Task<DeleteDeviceProfileResponse> DeleteDeviceProfile(DeleteDeviceProfileRequest request, ServerCallContext context)
        {
            lock (this)
            {
                var config = Organization(request.TenantId, request.OrganizationId);
                var profile = config.DeviceProfiles.FirstOrDefault(p => p.TemplateId == request.DeviceProfileTemplateId)
                              ?? throw new RpcException(new Status(StatusCode.NotFound, $"No device profile {request.DeviceProfileTemplateId}"));
                config.DeviceProfiles.Remove(profile);
                return Task.FromResult(new DeleteDeviceProfileResponse());
            }
        }

        public override Task<SetConfigurationResponse> SetConfiguration(SetConfigurationRequest request, ServerCallContext context)
        {
            lock (this) _recordings[request.RecordingId] = request.DeviceConfiguration.Clone();
            return Task.FromResult(new SetConfigurationResponse());
        }

        /// <summary>Fills a recording's device and configured recording type from its device configuration.</summary>
        internal void Describe(string recordingId, Lorvitor.Contracts.Rpc.Integration.Dalbevik.Recording.Recording recording)
        {
            lock (this)
            {
                if (!_recordings.TryGetValue(recordingId, out var configuration)) return;
                recording.RecordingTypeId = configuration.RecordingTypeId;
                recording.Devices = new Lorvitor.Contracts.Rpc.Integration.Dalbevik.Recording.Devices();
                if (configuration.DeviceId != "")
                    recording.Devices.DeviceInfos.Add(new Lorvitor.Contracts.Rpc.Integration.Dalbevik.Recording.DeviceInfo { Type = configuration.DeviceId, Identifier = configuration.DeviceId });
                var type = _organizations.Values.SelectMany(o => o.RecordingTypes).FirstOrDefault(t => t.RecordingTypeId == configuration.RecordingTypeId);
                if (type == null) return;
                recording.RecordingType = new Lorvitor.Contracts.Rpc.Integration.Dalbevik.Recording.ConfiguredRecordingType
                {
                    Name = type.Name, Description = type.Description, StudyCategoryId = type.StudyCategoryId,
                    AnalysisProtocolId = type.HasAnalysisProtocolId ? type.AnalysisProtocolId : "", DeviceTypeToProfileId = { type.DeviceTypeToTemplateId }
                };
                if (type.HasWorkspaceLayoutId) recording.RecordingType.WorkspaceLayoutId = type.WorkspaceLayoutId;
            }
        }

        /// <summary>A recording's configuration: its chosen recording type, and every organization's types and profiles.</summary>
        public override Task<ConfigurationInfo> GetConfigurationInfo(GetConfigurationInfoRequest request, ServerCallContext context)
        {
            lock (this)
            {
                var info = new ConfigurationInfo { RecordingId = request.RecordingId };
                if (_recordings.TryGetValue(request.RecordingId, out var configuration))
                    info.RecordingTypePreference = new RecordingTypePreference { RecordingTypeId = configuration.RecordingTypeId };
                info.RecordingTypes.AddRange(_organizations.Values.SelectMany(o => o.RecordingTypes).Select(t => t.Clone()));
                info.AvailableDeviceProfiles.AddRange(_organizations.Values.SelectMany(o => o.DeviceProfiles).Select(p => p.Clone()));
                return Task.FromResult(info);
            }
        }
    }
}
