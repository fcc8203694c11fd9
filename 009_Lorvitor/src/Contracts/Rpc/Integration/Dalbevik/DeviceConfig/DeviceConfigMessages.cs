// Written for this build (from its callers: 009's GrpcDeviceConfigurationClient and 116's LorvitorCloudExtensions and
// Contract/ConfigurationInfo.cs).
// The messages and the service client of device_config.proto, whose protoc output came with no part but its
// DeviceConfigReflection and RecordingTypeUpdate (left out: their descriptor's type list needs every message of the
// file as a protoc class). Plain classes with the fields the callers use (names and field order from the
// descriptor in DeviceConfigReflection.cs); optional fields and the oneof keep protobuf's Has*/Clear* meaning.
// The service client's calls go through its CallInvoker; with no contract here they fail with Unavailable.
using System;
using System.Threading;
using Google.Protobuf.Collections;
using Grpc.Core;

namespace Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig
{
    public class DeleteRecordingTypeRequest { public string OrganizationId { get; set; } = ""; public string RecordingTypeId { get; set; } = ""; public string TenantId { get; set; } = ""; }
    public class DeleteRecordingTypeResponse { }
    public class DeleteDeviceProfileRequest { public string OrganizationId { get; set; } = ""; public string DeviceProfileTemplateId { get; set; } = ""; public string TenantId { get; set; } = ""; }
    public class DeleteDeviceProfileResponse { }
    public class GetOrganizationConfigRequest { public string OrganizationId { get; set; } = ""; public string TenantId { get; set; } = ""; }

    public class OrganizationConfig
    {
        public string OrganizationId { get; set; } = "";
        public RepeatedField<RecordingType> RecordingTypes { get; } = new RepeatedField<RecordingType>();
        public RepeatedField<DeviceProfile> DeviceProfiles { get; } = new RepeatedField<DeviceProfile>();
        public string TenantId { get; set; } = "";
    }

    public class SetRecordingTypeRequest { public string OrganizationId { get; set; } = ""; public RecordingTypeUpdate RecordingType { get; set; } public string TenantId { get; set; } = ""; }
    public class SetRecordingTypeResponse { }
    public class SetDeviceProfileRequest { public string OrganizationId { get; set; } = ""; public DeviceProfileUpdate DeviceProfile { get; set; } public string TenantId { get; set; } = ""; }
    public class SetDeviceProfileResponse { }
    public class GetConfigurationInfoRequest { public string RecordingId { get; set; } = ""; }

    public class ConfigurationInfo
    {
        public string RecordingId { get; set; } = "";
        public RecordingTypePreference RecordingTypePreference { get; set; }
        public RepeatedField<RecordingType> RecordingTypes { get; } = new RepeatedField<RecordingType>();
        public RepeatedField<TimeZoneInfo> AvailableTimezones { get; } = new RepeatedField<TimeZoneInfo>();
        public RepeatedField<DeviceProfile> AvailableDeviceProfiles { get; } = new RepeatedField<DeviceProfile>();
    }

    public class TimeZoneInfo { public string TimezoneId { get; set; } = ""; public string DisplayName { get; set; } = ""; }
    public class RecordingTypePreference { public string RecordingTypeId { get; set; } = ""; public string Notes { get; set; } = ""; }

    public class RecordingType
    {
        string _analysisProtocolId;
        string _workspaceLayoutId;
        public string RecordingTypeId { get; set; } = "";
        public string Name { get; set; } = "";
        public string ShortLabel { get; set; } = "";
        public string Description { get; set; } = "";
        public string StudyCategoryId { get; set; } = "";
        public RepeatedField<DeviceProfile> DeviceProfiles { get; } = new RepeatedField<DeviceProfile>();
        public string AnalysisProtocolId { get => _analysisProtocolId ?? ""; set => _analysisProtocolId = value ?? throw new ArgumentNullException(nameof(value)); }
        public bool HasAnalysisProtocolId => _analysisProtocolId != null;
        public string WorkspaceLayoutId { get => _workspaceLayoutId ?? ""; set => _workspaceLayoutId = value ?? throw new ArgumentNullException(nameof(value)); }
        public bool HasWorkspaceLayoutId => _workspaceLayoutId != null;
        public MapField<string, string> DeviceTypeToTemplateId { get; } = new MapField<string, string>();
    }

    public class RecordingTypeUpdate
    {
        string _analysisProtocolId;
        string _workspaceLayoutId;
        public string RecordingTypeId { get; set; } = "";
        public string Name { get; set; } = "";
        public string ShortLabel { get; set; } = "";
        public string Description { get; set; } = "";
        public string StudyCategoryId { get; set; } = "";
        public RepeatedField<string> DeviceProfileIds { get; } = new RepeatedField<string>();
        public string AnalysisProtocolId { get => _analysisProtocolId ?? ""; set => _analysisProtocolId = value ?? throw new ArgumentNullException(nameof(value)); }
        public bool HasAnalysisProtocolId => _analysisProtocolId != null;
        public string WorkspaceLayoutId { get => _workspaceLayoutId ?? ""; set => _workspaceLayoutId = value ?? throw new ArgumentNullException(nameof(value)); }
        public bool HasWorkspaceLayoutId => _workspaceLayoutId != null;
        public MapField<string, string> DeviceTypeToTemplateId { get; } = new MapField<string, string>();
    }

    public class DeviceProfile
    {
        public string DeviceProfileId { get; set; } = "";
        public string DeviceTypeId { get; set; } = "";
        public string Name { get; set; } = "";
        public string TemplateId { get; set; } = "";
        public string StudyType { get; set; } = "";
        public string Description { get; set; } = "";
        public MapField<string, DeviceProfileProperty> Properties { get; } = new MapField<string, DeviceProfileProperty>();
        public RepeatedField<Channel> Channels { get; } = new RepeatedField<Channel>();
        public RepeatedField<Reference> References { get; } = new RepeatedField<Reference>();
        public RepeatedField<SPPChannel> SppChannels { get; } = new RepeatedField<SPPChannel>();
    }

    public class DeviceProfileUpdate
    {
        public string DeviceProfileId { get; set; } = "";
        public string DeviceTypeId { get; set; } = "";
        public string Name { get; set; } = "";
        public string TemplateId { get; set; } = "";
        public string StudyType { get; set; } = "";
        public string Description { get; set; } = "";
        public MapField<string, DeviceProfileProperty> Properties { get; } = new MapField<string, DeviceProfileProperty>();
        public RepeatedField<Channel> Channels { get; } = new RepeatedField<Channel>();
        public RepeatedField<Reference> References { get; } = new RepeatedField<Reference>();
        public RepeatedField<SPPChannel> SppChannels { get; } = new RepeatedField<SPPChannel>();
    }

    /// <summary>The oneof "value": setting one case clears the other.</summary>
    public class DeviceProfileProperty
    {
        object _value;
        public string StringValue { get => _value as string ?? ""; set => _value = value ?? throw new ArgumentNullException(nameof(value)); }
        public bool HasStringValue => _value is string;
        public bool BoolValue { get => _value is bool b && b; set => _value = value; }
        public bool HasBoolValue => _value is bool;
        public ValueOneofCase ValueCase => _value is string ? ValueOneofCase.StringValue : _value is bool ? ValueOneofCase.BoolValue : ValueOneofCase.None;
        public enum ValueOneofCase { None = 0, StringValue = 1, BoolValue = 2 }
    }

    public class Channel
    {
        public string Name { get; set; } = "";
        public string Label { get; set; } = "";
        public string SourceType { get; set; } = "";
        public string Unit { get; set; } = "";
        public int ChannelNumber { get; set; }
        public string Format { get; set; } = "";
        public bool IsBipolar { get; set; }
        public bool IsDc { get; set; }
        public bool IsRespiratory { get; set; }
        public bool ImpedanceCheck { get; set; }
        public double Scale { get; set; }
        public double Offset { get; set; }
        public string SignalType { get; set; } = "";
        public double SamplingRate { get; set; }
    }

    public class Reference { public string Name { get; set; } = ""; public RepeatedField<string> Channels { get; } = new RepeatedField<string>(); }
    public class SPPChannel { public string DeviceId { get; set; } = ""; }

    public class DeviceConfiguration
    {
        public string DeviceId { get; set; } = "";
        public string RecordingTypeId { get; set; } = "";
        public string DeviceProfileTemplateId { get; set; } = "";
        public MapField<string, string> ConfigurationFiles { get; } = new MapField<string, string>();
    }

    public class SetConfigurationRequest { public string RecordingId { get; set; } = ""; public DeviceConfiguration DeviceConfiguration { get; set; } }
    public class SetConfigurationResponse { }

    public static class DeviceConfigService
    {
        const string ServiceName = "Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig.DeviceConfigService";
        static readonly Method<GetConfigurationInfoRequest, ConfigurationInfo> GetConfigurationInfoMethod = ContractMarshaller.Unary<GetConfigurationInfoRequest, ConfigurationInfo>(ServiceName, "GetConfigurationInfo");
        static readonly Method<SetConfigurationRequest, SetConfigurationResponse> SetConfigurationMethod = ContractMarshaller.Unary<SetConfigurationRequest, SetConfigurationResponse>(ServiceName, "SetConfiguration");
        static readonly Method<SetDeviceProfileRequest, SetDeviceProfileResponse> SetDeviceProfileMethod = ContractMarshaller.Unary<SetDeviceProfileRequest, SetDeviceProfileResponse>(ServiceName, "SetDeviceProfile");
        static readonly Method<DeleteDeviceProfileRequest, DeleteDeviceProfileResponse> DeleteDeviceProfileMethod = ContractMarshaller.Unary<DeleteDeviceProfileRequest, DeleteDeviceProfileResponse>(ServiceName, "DeleteDeviceProfile");
        static readonly Method<SetRecordingTypeRequest, SetRecordingTypeResponse> SetRecordingTypeMethod = ContractMarshaller.Unary<SetRecordingTypeRequest, SetRecordingTypeResponse>(ServiceName, "SetRecordingType");
        static readonly Method<DeleteRecordingTypeRequest, DeleteRecordingTypeResponse> DeleteRecordingTypeMethod = ContractMarshaller.Unary<DeleteRecordingTypeRequest, DeleteRecordingTypeResponse>(ServiceName, "DeleteRecordingType");
        static readonly Method<GetOrganizationConfigRequest, OrganizationConfig> GetOrganizationConfigMethod = ContractMarshaller.Unary<GetOrganizationConfigRequest, OrganizationConfig>(ServiceName, "GetOrganizationConfig");

        public class DeviceConfigServiceClient : ClientBase<DeviceConfigServiceClient>
        {
            public DeviceConfigServiceClient(ChannelBase channel) : base(channel) { }
            public DeviceConfigServiceClient(CallInvoker callInvoker) : base(callInvoker) { }
            protected DeviceConfigServiceClient(ClientBaseConfiguration configuration) : base(configuration) { }
            protected override DeviceConfigServiceClient NewInstance(ClientBaseConfiguration configuration) => new DeviceConfigServiceClient(configuration);

            static CallOptions Options(Metadata headers, DateTime? deadline, CancellationToken cancellationToken) => new CallOptions(headers, deadline, cancellationToken);

            public AsyncUnaryCall<ConfigurationInfo> GetConfigurationInfoAsync(GetConfigurationInfoRequest request, Metadata headers = null, DateTime? deadline = null, CancellationToken cancellationToken = default) =>
                CallInvoker.AsyncUnaryCall(GetConfigurationInfoMethod, null, Options(headers, deadline, cancellationToken), request);
            public AsyncUnaryCall<SetConfigurationResponse> SetConfigurationAsync(SetConfigurationRequest request, Metadata headers = null, DateTime? deadline = null, CancellationToken cancellationToken = default) =>
                CallInvoker.AsyncUnaryCall(SetConfigurationMethod, null, Options(headers, deadline, cancellationToken), request);
            public SetDeviceProfileResponse SetDeviceProfile(SetDeviceProfileRequest request, Metadata headers = null, DateTime? deadline = null, CancellationToken cancellationToken = default) =>
                CallInvoker.BlockingUnaryCall(SetDeviceProfileMethod, null, Options(headers, deadline, cancellationToken), request);
            public DeleteDeviceProfileResponse DeleteDeviceProfile(DeleteDeviceProfileRequest request, Metadata headers = null, DateTime? deadline = null, CancellationToken cancellationToken = default) =>
                CallInvoker.BlockingUnaryCall(DeleteDeviceProfileMethod, null, Options(headers, deadline, cancellationToken), request);
            public SetRecordingTypeResponse SetRecordingType(SetRecordingTypeRequest request, Metadata headers = null, DateTime? deadline = null, CancellationToken cancellationToken = default) =>
                CallInvoker.BlockingUnaryCall(SetRecordingTypeMethod, null, Options(headers, deadline, cancellationToken), request);
            public DeleteRecordingTypeResponse DeleteRecordingType(DeleteRecordingTypeRequest request, Metadata headers = null, DateTime? deadline = null, CancellationToken cancellationToken = default) =>
                CallInvoker.BlockingUnaryCall(DeleteRecordingTypeMethod, null, Options(headers, deadline, cancellationToken), request);
            public OrganizationConfig GetOrganizationConfig(GetOrganizationConfigRequest request, Metadata headers = null, DateTime? deadline = null, CancellationToken cancellationToken = default) =>
                CallInvoker.BlockingUnaryCall(GetOrganizationConfigMethod, null, Options(headers, deadline, cancellationToken), request);
        }
    }
}
