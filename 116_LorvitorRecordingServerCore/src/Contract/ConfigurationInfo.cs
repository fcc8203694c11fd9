/*
 * Immutable contract-side copies of the RPC device configuration messages. Each class mirrors one
 * RPC type and has two constructors: one reads every field from the RPC object, the other takes
 * the values directly. A static From wraps the first constructor. Conversion runs top-down.
 * ConfigurationInfo builds a RecordingTypePreference plus arrays of DeviceProfile, TimeZoneInfo
 * and RecordingType, and each RecordingType builds its own DeviceProfile array. Each DeviceProfile
 * in turn builds Channel, Reference and SPPChannel arrays and a DeviceProfileProperty dictionary.
 * All properties are get-only, so an instance is fixed once built, though lists passed to the
 * value constructors are stored as given.
 */
using RpcChannel = Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig.Channel;
using RpcConfigurationInfo = Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig.ConfigurationInfo;
using RpcDeviceProfile = Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig.DeviceProfile;
using RpcDeviceProfileProperty = Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig.DeviceProfileProperty;
using RpcRecordingType = Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig.RecordingType;
using RpcRecordingTypePreference = Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig.RecordingTypePreference;
using RpcReference = Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig.Reference;
using RpcSppChannel = Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig.SPPChannel;
using RpcTimeZoneInfo = Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig.TimeZoneInfo;
using System.Linq;

namespace Lorvitor.RecordingServerCore.Contract;

/// <summary>
/// Details about the currently existing metadata in SDVHUI.
/// </summary>
public class ConfigurationInfo
{
    /// <summary>
    /// Static factory equivalent to the RPC constructor; unlike a constructor,
    /// ConfigurationInfo.From can be passed as a method group, for example to Select.
    /// </summary>
    public static ConfigurationInfo From(
        RpcConfigurationInfo configurationInfo
    ) => new(configurationInfo);

    /// <summary>
    /// Converts the whole RPC tree eagerly: each nested collection is projected into contract
    /// wrappers and materialized with ToArray. A null argument throws NullReferenceException on the
    /// first member read.
    /// </summary>
    public ConfigurationInfo(RpcConfigurationInfo configurationInfo)
    {
        RecordingId = configurationInfo.RecordingId;
        // The preference is a single wrapped object, not a list. Its constructor reads Notes at
        // once, so a null preference on the RPC side throws here.
        RecordingTypePreference = new(
            configurationInfo.RecordingTypePreference
        );
        // Without ToArray the property would hold a deferred query that reruns the projection,
        // building fresh DeviceProfile objects on every enumeration and reading the RPC message
        // again each time.
        AvailableDeviceProfiles = configurationInfo
            .AvailableDeviceProfiles.Select(profile => new DeviceProfile(
                profile
            ))
            .ToArray();
        AvailableTimezones = configurationInfo
            .AvailableTimezones.Select(x => new TimeZoneInfo(x))
            .ToArray();
        RecordingTypes = configurationInfo
            .RecordingTypes.Select(x => new RecordingType(x))
            .ToArray();
    }

    /// <summary>
    /// Builds an instance without an RPC message. The lists are stored by reference, so a caller
    /// that later changes a List it passed in also changes what this object exposes.
    /// </summary>
    public ConfigurationInfo(
        IReadOnlyList<DeviceProfile> availableDeviceProfiles,
        IReadOnlyList<TimeZoneInfo> availableTimezones,
        string recordingId,
        RecordingTypePreference recordingTypePreference,
        IReadOnlyList<RecordingType> recordingTypes
    )
    {
        AvailableDeviceProfiles = availableDeviceProfiles;
        AvailableTimezones = availableTimezones;
        RecordingId = recordingId;
        RecordingTypePreference = recordingTypePreference;
        RecordingTypes = recordingTypes;
    }

    public IReadOnlyList<DeviceProfile> AvailableDeviceProfiles { get; }
    public IReadOnlyList<TimeZoneInfo> AvailableTimezones { get; }
    public string RecordingId { get; }
    public RecordingTypePreference RecordingTypePreference { get; }
    public IReadOnlyList<RecordingType> RecordingTypes { get; }
}

/// <summary>
/// A timezone a recording could use.
/// </summary>
public class TimeZoneInfo
{
    public static TimeZoneInfo From(
        RpcTimeZoneInfo timeZoneInfo
    ) => new(timeZoneInfo);

    /// <summary>
    /// Within this namespace the name TimeZoneInfo binds to this class rather than
    /// System.TimeZoneInfo, because types in the enclosing namespace take precedence over imported
    /// ones. Code elsewhere that imports both namespaces must qualify the name.
    /// </summary>
    public TimeZoneInfo(RpcTimeZoneInfo timeZoneInfo)
    {
        DisplayName = timeZoneInfo.DisplayName;
        TimezoneId = timeZoneInfo.TimezoneId;
    }

    public TimeZoneInfo(string displayName, string timezoneId)
    {
        DisplayName = displayName;
        TimezoneId = timezoneId;
    }

    public string DisplayName { get; }
    public string TimezoneId { get; }
}

/// <summary>
/// A recording type that a recording could have.
/// </summary>
public class RecordingType
{
    public static RecordingType From(RpcRecordingType recordingType) =>
        new(recordingType);

    public RecordingType(RpcRecordingType recordingType)
    {
        AnalysisProtocolId = recordingType.AnalysisProtocolId;
        Description = recordingType.Description;
        // The Has flags are carried separately from AnalysisProtocolId and WorkspaceLayoutId.
        // Nothing here ties a flag to its value, so both are stored exactly as the RPC object
        // reports them.
        HasAnalysisProtocolId = recordingType.HasAnalysisProtocolId;
        HasWorkspaceLayoutId = recordingType.HasWorkspaceLayoutId;
        Name = recordingType.Name;
        RecordingTypeId = recordingType.RecordingTypeId;
        ShortLabel = recordingType.ShortLabel;
        StudyCategoryId = recordingType.StudyCategoryId;
        WorkspaceLayoutId = recordingType.WorkspaceLayoutId;
        DeviceProfiles = recordingType
            .DeviceProfiles.Select(x => new DeviceProfile(x))
            .ToArray();
        DeviceTypeToProfileId = recordingType.DeviceTypeToTemplateId;
    }

    /// <summary>
    /// Value constructor with the same fields as the RPC constructor; the device profile list and
    /// id map are kept as passed, not copied into arrays.
    /// </summary>
    public RecordingType(
        string analysisProtocolId,
        string description,
        IReadOnlyList<DeviceProfile> deviceProfiles,
        IReadOnlyDictionary<string, string> deviceTypeToProfileId,
        bool hasAnalysisProtocolId,
        bool hasWorkspaceLayoutId,
        string name,
        string recordingTypeId,
        string shortLabel,
        string studyCategoryId,
        string workspaceLayoutId
    )
    {
        AnalysisProtocolId = analysisProtocolId;
        Description = description;
        DeviceProfiles = deviceProfiles;
        DeviceTypeToProfileId = deviceTypeToProfileId;
        HasAnalysisProtocolId = hasAnalysisProtocolId;
        HasWorkspaceLayoutId = hasWorkspaceLayoutId;
        Name = name;
        RecordingTypeId = recordingTypeId;
        ShortLabel = shortLabel;
        StudyCategoryId = studyCategoryId;
        WorkspaceLayoutId = workspaceLayoutId;
    }

    public string AnalysisProtocolId { get; }
    public string Description { get; }
    public IReadOnlyList<DeviceProfile> DeviceProfiles { get; }
    public IReadOnlyDictionary<string, string> DeviceTypeToProfileId { get; }
    public bool HasAnalysisProtocolId { get; }
    public bool HasWorkspaceLayoutId { get; }
    public string Name { get; }
    public string RecordingTypeId { get; }
    public string ShortLabel { get; }
    public string StudyCategoryId { get; }
    public string WorkspaceLayoutId { get; }
}

/// <summary>
/// Pairs a RecordingTypeId with Notes; ConfigurationInfo holds exactly one of these, built from the
/// RPC preference.
/// </summary>
public class RecordingTypePreference
{
    public static RecordingTypePreference From(
        RpcRecordingTypePreference recordingTypePreference
    ) => new(recordingTypePreference);

    public RecordingTypePreference(
        RpcRecordingTypePreference recordingTypePreference
    )
    {
        Notes = recordingTypePreference.Notes;
        RecordingTypeId = recordingTypePreference.RecordingTypeId;
    }

    public RecordingTypePreference(string notes, string recordingTypeId)
    {
        Notes = notes;
        RecordingTypeId = recordingTypeId;
    }

    public string Notes { get; }
    public string RecordingTypeId { get; }
}

public class DeviceProfile
{
    public static DeviceProfile From(RpcDeviceProfile deviceProfile) =>
        new(deviceProfile);

    public DeviceProfile(RpcDeviceProfile deviceProfile)
    {
        Description = deviceProfile.Description;
        DeviceTypeId = deviceProfile.DeviceTypeId;
        Name = deviceProfile.Name;
        StudyType = deviceProfile.StudyType;
        TemplateId = deviceProfile.TemplateId;
        Channels = deviceProfile.Channels.Select(x => new Channel(x)).ToArray();
        Properties = deviceProfile.Properties.ToDictionary(
            x => x.Key,
            x => new DeviceProfileProperty(x.Value)
        );
        References = deviceProfile
            .References.Select(x => new Reference(x))
            .ToArray();
        SppChannels = deviceProfile
            .SppChannels.Select(x => new SPPChannel(x))
            .ToArray();
    }

    public DeviceProfile(
        IReadOnlyList<Channel> channels,
        string description,
        string deviceProfileId,
        string deviceTypeId,
        string name,
        IReadOnlyDictionary<string, DeviceProfileProperty> properties,
        IReadOnlyList<Reference> references,
        IReadOnlyList<SPPChannel> sppChannels,
        string studyType,
        string templateId
    )
    {
        Channels = channels;
        Description = description;
        DeviceProfileId = deviceProfileId;
        DeviceTypeId = deviceTypeId;
        Name = name;
        Properties = properties;
        References = references;
        SppChannels = sppChannels;
        StudyType = studyType;
        TemplateId = templateId;
    }

    public IReadOnlyList<Channel> Channels { get; }
    public string Description { get; }
    public string DeviceProfileId { get; }
    public string DeviceTypeId { get; }
    public string Name { get; }
    public IReadOnlyDictionary<string, DeviceProfileProperty> Properties { get; }
    public IReadOnlyList<Reference> References { get; }
    public IReadOnlyList<SPPChannel> SppChannels { get; }
    public string StudyType { get; }
    public string TemplateId { get; }
}

public class SPPChannel
{
    public static SPPChannel From(RpcSppChannel sPPChannel) => new(sPPChannel);

    public SPPChannel(RpcSppChannel sPPChannel)
    {
        DeviceId = sPPChannel.DeviceId;
    }

    public SPPChannel(string deviceId)
    {
        DeviceId = deviceId;
    }

    public string DeviceId { get; }
}

public class Reference
{
    public static Reference From(RpcReference reference) => new(reference);

    public Reference(RpcReference reference)
    {
        Channels = reference.Channels;
        Name = reference.Name;
    }

    public Reference(IReadOnlyList<string> channels, string name)
    {
        Channels = channels;
        Name = name;
    }

    public IReadOnlyList<string> Channels { get; }
    public string Name { get; }
}

public class DeviceProfileProperty
{
    public static DeviceProfileProperty From(
        RpcDeviceProfileProperty deviceProfile
    ) => new(deviceProfile);

    public DeviceProfileProperty(RpcDeviceProfileProperty deviceProfile)
    {
        BoolValue = deviceProfile.BoolValue;
        HasBoolValue = deviceProfile.HasBoolValue;
        HasStringValue = deviceProfile.HasStringValue;
        StringValue = deviceProfile.StringValue;
        // The cast keeps the number, not the name. ValueOneofCase therefore must declare None,
        // StringValue and BoolValue as 0, 1 and 2 in the same order as the RPC case enum; for
        // example, an RPC case numbered 2 becomes BoolValue here.
        ValueCase = (ValueOneofCase)deviceProfile.ValueCase;
    }

    public DeviceProfileProperty(
        bool boolValue,
        bool hasBoolValue,
        bool hasStringValue,
        string stringValue,
        ValueOneofCase valueCase
    )
    {
        BoolValue = boolValue;
        HasBoolValue = hasBoolValue;
        HasStringValue = hasStringValue;
        StringValue = stringValue;
        ValueCase = valueCase;
    }

    public bool BoolValue { get; }
    public bool HasBoolValue { get; }
    public bool HasStringValue { get; }
    public string StringValue { get; }
    public ValueOneofCase ValueCase { get; }

    public enum ValueOneofCase
    {
        None,
        StringValue,
        BoolValue,
    }
}

public class Channel
{
    public static Channel From(RpcChannel channel) => new(channel);

    public Channel(RpcChannel channel)
    {
        ChannelNumber = channel.ChannelNumber;
        Format = channel.Format;
        ImpedanceCheck = channel.ImpedanceCheck;
        IsBipolar = channel.IsBipolar;
        IsDc = channel.IsDc;
        IsRespiratory = channel.IsRespiratory;
        Label = channel.Label;
        Name = channel.Name;
        Offset = channel.Offset;
        SamplingRate = channel.SamplingRate;
        Scale = channel.Scale;
        SignalType = channel.SignalType;
        SourceType = channel.SourceType;
        Unit = channel.Unit;
    }

    /// <summary>
    /// Numbers are stored as given with no range checks, so a zero or negative SamplingRate or
    /// Scale passes through unchanged.
    /// </summary>
    public Channel(
        int channelNumber,
        string format,
        bool impedanceCheck,
        bool isBipolar,
        bool isDc,
        bool isRespiratory,
        string label,
        string name,
        double offset,
        double samplingRate,
        double scale,
        string signalType,
        string sourceType,
        string unit

    )
    {
        ChannelNumber = channelNumber;
        Format = format;
        ImpedanceCheck = impedanceCheck;
        IsBipolar = isBipolar;
        IsDc = isDc;
        IsRespiratory = isRespiratory;
        Label = label;
        Name = name;
        Offset = offset;
        SamplingRate = samplingRate;
        Scale = scale;
        SignalType = signalType;
        SourceType = sourceType;
        Unit = unit;
    }

    public int ChannelNumber { get; }
    public string Format { get; }
    public bool ImpedanceCheck { get; }
    public bool IsBipolar { get; }
    public bool IsDc { get; }
    public bool IsRespiratory { get; }
    public string Label { get; }
    public string Name { get; }
    public double Offset { get; }
    public double SamplingRate { get; }
    public double Scale { get; }
    public string SignalType { get; }
    public string SourceType { get; }
    public string Unit { get; }
}
