/*
 * Converts contract types into the domain model. A RecordingType becomes a domain RecordingType or
 * a RecordingTemplate, a DeviceProfile becomes a RecordingTemplate, and Channel, SPPChannel and
 * Reference become their template counterparts. Nested items go through these same converters in
 * list order. Domain fields with no contract counterpart get fixed values such as false, null or
 * zero.
 */
using Lorvitor.ComponentModel;

using System.Linq;

using ReferenceTemplate = Lorvitor.ComponentModel.ReferenceTemplate;

namespace Lorvitor.RecordingServerCore.Contract;

public static partial class ContractExtensions
{
    /// <summary>
    /// Uses only the first device profile whose DeviceTypeId DeviceUtilities.IsRecordingDevice
    /// accepts and ignores the rest. It returns null when the list is empty or nothing matches.
    /// </summary>
    public static RecordingTemplate? ToDomainRecordingTemplate(
        this RecordingType conRec
    )
    {
        var template = conRec.DeviceProfiles.FirstOrDefault(d =>
            DeviceUtilities.IsRecordingDevice(d.DeviceTypeId)
        );

        if (template is null)
        {
            return null;
        }

        var domainRecordingTemplate = new RecordingTemplate
        {
            Name = template.Name,
            TemplateID = template.TemplateId,
            Description = template.Description,
            DeviceType = template.DeviceTypeId,
            StudyType = template.StudyType,
        };
        domainRecordingTemplate.Channels.AddRange(
            template.Channels.Select(ToDomain)
        );
        // Properties are unwrapped to plain values, and a property with neither flag set is
        // skipped. If both flags are set, the string check runs second, so its value replaces the
        // bool under the same key.
        foreach (var t in template.Properties)
        {
            if (t.Value.HasBoolValue)
            {
                domainRecordingTemplate.Properties[t.Key] = t.Value.BoolValue;
            }
            if (t.Value.HasStringValue)
            {
                domainRecordingTemplate.Properties[t.Key] = t.Value.StringValue;
            }
        }
        foreach (var val in template.References)
        {
            domainRecordingTemplate.References.Add(ToDomain(val));
        }

        return domainRecordingTemplate;
    }

    /// <summary>
    /// new Guid throws FormatException when RecordingTypeId is not in a GUID format and
    /// ArgumentNullException when it is null, so a bad id fails the whole conversion.
    /// </summary>
    public static Lorvitor.ComponentModel.RecordingType ToDomain(
        this RecordingType crt
    )
    {
        var domainRecordingType = new Lorvitor.ComponentModel.RecordingType
        {
            AnalysisName = null,
            AnalysisProtocolId = crt.AnalysisProtocolId,
            Description = crt.Description,
            Global = false,
            IsFromDevice = false,
            ReportName = null,
            ReportTemplateId = 0,
            Id = new Guid(crt.RecordingTypeId),
            Name = crt.Name,
        };
        foreach (var idPair in crt.DeviceTypeToProfileId)
        {
            domainRecordingType.DeviceAndTemplateIds.Add(
                idPair.Key,
                idPair.Value
            );
        }
        // Parses StudyCategoryId case-sensitively as a RecordingTypeEnum name or number. A numeric
        // string such as "3" also succeeds even when no member has that value. On failure, Type is
        // simply not assigned.
        if (
            Enum.TryParse(
                crt.StudyCategoryId,
                out RecordingTypeEnum type
            )
        )
        {
            domainRecordingType.Type = type;
        }

        return domainRecordingType;
    }

    public static Lorvitor.ComponentModel.RecordingTemplate ToDomain(
        this DeviceProfile crt
    )
    {
        var recordingTemplate = new Lorvitor.ComponentModel.RecordingTemplate
        {
            Name = crt.Name,
            Description = crt.Description,
            TemplateID = crt.DeviceProfileId,
            StudyType = crt.StudyType,
            DeviceType = crt.DeviceTypeId,
            IsGlobal = false,
            IsFromDevice = false,
            RecordingID = null,
            IsTranslated = false,
            IsTemporary = false,
            Tags = null,
        };
        recordingTemplate.Channels.AddRange(crt.Channels.Select(ToDomain));
        recordingTemplate.SPPChannels.AddRange(
            crt.SppChannels.Select(ToDomain)
        );
        foreach (var t in crt.Properties)
        {
            recordingTemplate.Properties[t.Key] = t.Value;
        }
        foreach (var val in crt.References)
        {
            recordingTemplate.References.Add(ToDomain(val));
        }
        return recordingTemplate;
    }

    /// <summary>
    /// SourceType and Format are parsed from strings by ParseEnumOrDefault; SignalType is passed as
    /// a string to the domain SignalType constructor.
    /// </summary>
    public static Lorvitor.ComponentModel.ChannelTemplate ToDomain(
        this Channel channel
    ) =>
        new Lorvitor.ComponentModel.ChannelTemplate
        {
            Name = channel.Name,
            Label = channel.Label,
            ChannelNumber = channel.ChannelNumber,
            Unit = channel.Unit,
            IsBipolar = channel.IsBipolar,
            IsDC = channel.IsDc,
            IsRespiratory = channel.IsRespiratory,
            ImpedanceCheck = channel.ImpedanceCheck,
            Scale = channel.Scale,
            SamplingRate = channel.SamplingRate,
            Offset = channel.Offset,
            SourceType = channel.SourceType.ParseEnumOrDefault<SourceType>(),
            Format = channel.Format.ParseEnumOrDefault<DataFormat>(),
            Type = new SignalType(channel.SignalType),
        };

    public static Lorvitor.ComponentModel.SPPTemplate ToDomain(
        this SPPChannel channel
    ) =>
        new Lorvitor.ComponentModel.SPPTemplate
        {
            Name = channel.ToString(),
            DeviceID = channel.DeviceId,
        };

    public static ReferenceTemplate ToDomain(this Reference reference)
    {
        var domainReference = new ReferenceTemplate
        {
            Name = reference.Name,
        };

        foreach (var channel in reference.Channels)
            domainReference.Add(channel);

        return domainReference;
    }
}
