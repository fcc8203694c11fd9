using Google.Protobuf.Collections;
using Lorvitor.CommonStrings;
using Lorvitor.Contracts.Rpc.Integration.Dalbevik.AnalysisProtocols;
using Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig;
using Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceEvents;
using Lorvitor.Contracts.Rpc.Integration.Dalbevik.Notes;
using Lorvitor.Contracts.Rpc.Integration.Dalbevik.PatientInfo;
using Lorvitor.Contracts.Rpc.Integration.Dalbevik.Recording;
using Lorvitor.Contracts.Rpc.Integration.Dalbevik.Scoring;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Cloud;
using Lorvitor.ComponentModel.Mode;
using Lorvitor.ScoringEngine.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using DataEngineSubjectInfo = BraneRix.DataEngine.SubjectInfo;
using Channel = Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig.Channel;
using ChannelTemplate = Lorvitor.ComponentModel.ChannelTemplate;
using ConfigurationData = Lorvitor.ComponentModel.ConfigurationData;
using DataFormat = Lorvitor.ComponentModel.DataFormat;
using DeviceProfile = Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig.DeviceProfile;
using DeviceEvent = Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceEvents.DeviceEvent;
using AnalysisProtocol = Lorvitor.ComponentModel.AnalysisProtocol;
using IAnalysisProtocol = Lorvitor.ComponentModel.IAnalysisProtocol;
using Reference = Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig.Reference;
using ReferenceTemplate = Lorvitor.ComponentModel.ReferenceTemplate;
using RecordingNote = Lorvitor.ComponentModel.RecordingNote;
using RecordingType = Lorvitor.ComponentModel.RecordingType;
using RecordingTypeEnum = Lorvitor.ComponentModel.RecordingTypeEnum;
using RecordingTemplate = Lorvitor.ComponentModel.RecordingTemplate;
using Room = Lorvitor.ComponentModel.Room;
using RecordingNoteCategory = Lorvitor.ComponentModel.RecordingNoteCategory;
using SourceType = Lorvitor.ComponentModel.SourceType;
using SignalType = Lorvitor.ComponentModel.SignalType;
using SPPTemplate = Lorvitor.ComponentModel.SPPTemplate;
using Period = Lorvitor.ComponentModel.Period;

namespace Lorvitor.RecordingServerCore
{
    public static class LorvitorCloudExtensions
    {
        /// <summary>
        /// The preferred type is found by matching RecordingTypePreference's ID against
        /// RecordingTypes. First throws InvalidOperationException when no entry matches. The
        /// preferred type is converted on its own, so it is a separate object from the equal entry
        /// in the converted list.
        /// </summary>
        public static ConfigurationData ToDomain(this ConfigurationInfo dto)
        {
            var preferredRecordingType = dto.RecordingTypes.First(rt => rt.RecordingTypeId == dto.RecordingTypePreference.RecordingTypeId);
            // The method groups resolve to the DeviceConfig RecordingType overload for the list
            // and to the DeviceProfile overload for the templates.
            return new ConfigurationData()
            {
                PreferredRecordingType = preferredRecordingType.ToDomain(),
                RecordingTypes = dto.RecordingTypes.Select(ToDomain).ToList(),
                RecordingTemplates = dto.AvailableDeviceProfiles.Select(ToDomain).ToList()
            };
        }

        /// <summary>
        /// Gender uses Enum.TryParse on SexAtBirth; any text that does not parse to a GenderType
        /// becomes Unknown. DateOfBirth stays null when the message has no date, and protobuf
        /// Timestamp.ToDateTime yields a UTC DateTime.
        /// </summary>
        public static DataEngineSubjectInfo ToDomain(this PatientInfo info)
        {
            return new DataEngineSubjectInfo
            {
                ID = info.Id,
                FirstName = info.FirstName,
                LastName = info.LastName,
                Gender = Enum.TryParse<GenderType>(info.SexAtBirth, out var gender) ? gender : GenderType.Unknown,
                AgeAtTimeOfRecording = info.AgeAtRecording,
                Height = info.Height,
                Weight = info.Weight,
                DateOfBirth = info.DateOfBirth?.ToDateTime()
            };
        }

        /// <summary>
        /// Guid.Parse throws FormatException on a malformed RecordingTypeId or layout ID. A missing
        /// layout ID becomes Guid.Empty, and ToProto omits the layout ID again in that case. Every
        /// device-type-to-template pair is copied into DeviceAndTemplateIds.
        /// </summary>
        public static RecordingType ToDomain(this Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig.RecordingType recType)
        {
            if (recType is null)
            {
                throw new ArgumentNullException(nameof(recType));
            }

            RecordingType recordingType = new RecordingType()
            {
                Name = recType.Name,
                AnalysisProtocolId = recType.AnalysisProtocolId,
                Description = recType.Description,
                Id = Guid.Parse(recType.RecordingTypeId),
                IsFromDevice = false,
                Type = ExtensionHelpers.ParseEnumOrDefault<RecordingTypeEnum>(recType.StudyCategoryId),
                WorkspaceLayoutId = (recType.HasWorkspaceLayoutId ? Guid.Parse(recType.WorkspaceLayoutId) : Guid.Empty)
            };

            foreach (KeyValuePair<string, string> pair in recType.DeviceTypeToTemplateId)
            {
                recordingType.DeviceAndTemplateIds.Add(pair.Key, pair.Value);
            }
            return recordingType;
        }

        /// <summary>
        /// Unlike the DeviceConfig overload, this one sets no Id, so Id keeps whatever
        /// RecordingType starts with. It also reads the pairs from DeviceTypeToProfileId instead.
        /// </summary>
        public static RecordingType ToDomain(this ConfiguredRecordingType recType)
        {
            RecordingType recordingType = new RecordingType()
            {
                Name = recType.Name,
                AnalysisProtocolId = recType.AnalysisProtocolId,
                Description = recType.Description,
                IsFromDevice = false,
                Type = ExtensionHelpers.ParseEnumOrDefault<RecordingTypeEnum>(recType.StudyCategoryId),
                WorkspaceLayoutId = (recType.HasWorkspaceLayoutId ? Guid.Parse(recType.WorkspaceLayoutId) : Guid.Empty)
            };

            foreach (KeyValuePair<string, string> pair in recType.DeviceTypeToProfileId)
            {
                recordingType.DeviceAndTemplateIds.Add(pair.Key, pair.Value);
            }
            return recordingType;
        }

        /// <summary>
        /// Channels and SPP channels keep their source order. Each property entry is stored as a
        /// bool, a string or not at all. When both presence flags are set, the string value is
        /// assigned second and so overwrites the bool.
        /// </summary>
        public static RecordingTemplate ToDomain(DeviceProfile profile)
        {
            RecordingTemplate template = new RecordingTemplate()
            {
                Name = profile.Name,
                TemplateID = profile.TemplateId,
                Description = profile.Description,
                DeviceType = profile.DeviceTypeId,
                StudyType = profile.StudyType
            };
            template.Channels.AddRange(profile.Channels.Select(ToDomain));
            template.SPPChannels.AddRange(profile.SppChannels.Select(ToDomain));

            foreach (var entry in profile.Properties)
            {
                if (entry.Value.HasBoolValue)
                {
                    template.Properties[entry.Key] = entry.Value.BoolValue;
                }
                if (entry.Value.HasStringValue)
                {
                    template.Properties[entry.Key] = entry.Value.StringValue;
                }
            }

            foreach (Reference reference in profile.References)
            {
                template.References.Add(ToDomain(reference));
            }
            return template;
        }

        /// <summary>
        /// Copies numeric and flag fields one to one. SourceType and Format text goes through
        /// ParseEnumOrDefault, and the signal type text goes through SignalType.Parse.
        /// </summary>
        private static ChannelTemplate ToDomain(Channel channel)
        {
            return new ChannelTemplate()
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
                SourceType = ExtensionHelpers.ParseEnumOrDefault<SourceType>(channel.SourceType),
                Format = ExtensionHelpers.ParseEnumOrDefault<DataFormat>(channel.Format),
                Type = SignalType.Parse(channel.SignalType)
            };
        }

        /// <summary>
        /// Only the device ID is carried across.
        /// </summary>
        private static SPPTemplate ToDomain(Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig.SPPChannel spp)
        {
            return new SPPTemplate(){DeviceID = spp.DeviceId};
        }

        /// <summary>
        /// Channel names are added to the reference template one at a time, in source order.
        /// </summary>
        private static ReferenceTemplate ToDomain(Reference reference)
        {
            ReferenceTemplate template = new ReferenceTemplate() { Name = reference.Name };
            foreach(var r in reference.Channels)
            {
                template.Add(r);
            }
            return template;
        }

        public static IAnalysisProtocol ToDomain(this Lorvitor.Contracts.Rpc.Integration.Dalbevik.AnalysisProtocols.Analysis analysis)
        {
            return new AnalysisProtocol()
            {
                Id = analysis.Id,
                Name = analysis.Name
            };
        }

        /// <summary>
        /// The period starts at the event timestamp and lasts for the event duration. The string
        /// properties go first into a PropertyBag and then into marker properties. The marker and
        /// signal types are parsed from their text names.
        /// </summary>
        public static Marker ToDomain(this DeviceEvent deviceEvent)
        {
            Period period = new Period(deviceEvent.Timestamp.ToDateTime(), deviceEvent.Duration.ToTimeSpan());
            PropertyBag legacyProperties = deviceEvent.Properties.ToDomain();
            return new Marker(period, MarkerType.Parse(deviceEvent.Type), SignalType.Parse(deviceEvent.Signal), legacyProperties.ToMarkerProperties());
        }

        /// <summary>
        /// The creator name is read from CreatedBy, and the contract category is translated by
        /// MapCategory.
        /// </summary>
        public static RecordingNote ToDomain(this NoteReadModel note)
        {
            return new RecordingNote
            {
                Data = note.Data,
                Category = MapCategory(note.Category),
                CreatorName = note.CreatedBy.Name
            };
        }

        /// <summary>
        /// Only Patient, Technician and Interpretation map directly; any other value becomes
        /// Unknown.
        /// </summary>
        private static RecordingNoteCategory MapCategory(NoteCategory protoCategory)
        {
            return protoCategory switch
            {
                NoteCategory.Patient => RecordingNoteCategory.Patient,
                NoteCategory.Technician => RecordingNoteCategory.Technician,
                NoteCategory.Interpretation => RecordingNoteCategory.Interpretation,
                _ => RecordingNoteCategory.Unknown
            };
        }

        /// <summary>
        /// Copies every key and value into a new bag, so an empty map gives an empty bag.
        /// </summary>
        public static PropertyBag ToDomain(this MapField<string, string> map)
        {
            PropertyBag bag = new PropertyBag();
            foreach (var entry in map)
            {
                bag[entry.Key] = entry.Value;
            }

            return bag;
        }

        /// <summary>
        /// When the message has no full name, the shared Strings.AnotherUser text is shown instead.
        /// </summary>
        public static UserJoinedEventArgs ToDomain(this UserJoinedScoring userJoinedScoring)
        {
            return new UserJoinedEventArgs
            {
                UserId = userJoinedScoring.UserId,
                UserName = userJoinedScoring.HasFullName ? userJoinedScoring.FullName : Strings.AnotherUser,
                TimeStamp = userJoinedScoring.Timestamp.ToDateTime()
            };
        }

        /// <summary>
        /// Uses the same full-name fallback as the user-joined conversion; no timestamp is carried.
        /// </summary>
        public static UserClearedScoringEventArgs ToDomain(this ScoringCleared scoringCleared)
        {
            return new UserClearedScoringEventArgs
            {
                UserId = scoringCleared.UserId,
                UserName = scoringCleared.HasFullName ? scoringCleared.FullName : Strings.AnotherUser
            };
        }

        /// <summary>
        /// The Id is written with Guid.ToString's default hyphenated format. StudyCategoryId is the
        /// enum member's name, or its number if the value has no name.
        /// </summary>
        public static RecordingTypeUpdate ToProto(this RecordingType recordingType)
        {
            RecordingTypeUpdate recordingTypeUpdate = new RecordingTypeUpdate()
            {
                AnalysisProtocolId = recordingType.AnalysisProtocolId, 
                Description = recordingType.Description, 
                Name = recordingType.Name,
                RecordingTypeId = recordingType.Id.ToString(), 
                StudyCategoryId = recordingType.Type.ToString()
            };

            if (recordingType.WorkspaceLayoutId != Guid.Empty)
            {
                recordingTypeUpdate.WorkspaceLayoutId = recordingType.WorkspaceLayoutId.ToString();
            }

            foreach (KeyValuePair<string, string> pair in recordingType.DeviceAndTemplateIds)
            {
                recordingTypeUpdate.DeviceTypeToTemplateId.Add(pair.Key, pair.Value);
            }

            return recordingTypeUpdate;
        }

        /// <summary>
        /// Builds the update message field by field, then copies properties, channels, SPP channels
        /// and references in template order.
        /// </summary>
        public static DeviceProfileUpdate ToProto(this RecordingTemplate template)
        {
            DeviceProfileUpdate profile = new DeviceProfileUpdate()
            {
                TemplateId = template.TemplateID,
                DeviceTypeId = template.DeviceType,
                Name = template.Name,
                StudyType = template.StudyType,
                Description = template.Description
            };

            foreach (var key in template.Properties.Keys)
            {
                // Only bool and string values are sent. A null or any other type matches neither
                // case, and that key is skipped.
                switch (template.Properties[key])
                {
                    case bool b:
                        profile.Properties.Add(key, new DeviceProfileProperty { BoolValue = b });
                        continue;
                    case string s:
                        profile.Properties.Add(key, new DeviceProfileProperty { StringValue = s });
                        continue;
                }
            }

            foreach (ChannelTemplate channel in template.Channels)
            {
                profile.Channels.Add(ToProto(channel));
            }

            foreach (SPPTemplate spp in template.SPPChannels)
            {
                profile.SppChannels.Add(ToProto(spp));
            }

            foreach (ReferenceTemplate reference in template.References)
            {
                profile.References.Add(ToProto(reference));
            }

            return profile;
        }

        public static Channel ToProto(ChannelTemplate channelTemplate)
        {
            return new Channel()
            {
                Name = channelTemplate.Name,
                Label = channelTemplate.Label,
                ChannelNumber = channelTemplate.ChannelNumber,
                Unit = channelTemplate.Unit,
                IsBipolar = channelTemplate.IsBipolar,
                IsDc = channelTemplate.IsDC,
                IsRespiratory = channelTemplate.IsRespiratory,
                ImpedanceCheck = channelTemplate.ImpedanceCheck,
                Scale = channelTemplate.Scale,
                SamplingRate = channelTemplate.SamplingRate,
                Offset = channelTemplate.Offset,
                SourceType = channelTemplate.SourceType.ToString(),
                Format = channelTemplate.Format.ToString(),
                SignalType = channelTemplate.Type.ToString()
            };
        }

        public static Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig.SPPChannel ToProto(SPPTemplate sppTemplate)
        {
            return new Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig.SPPChannel()
            {
                DeviceId = sppTemplate.DeviceID
            };
        }

        /// <summary>
        /// Channel names are copied in the template's order.
        /// </summary>
        public static Reference ToProto(ReferenceTemplate referenceTemplate)
        {
            Reference reference = new Reference()
            {
                Name = referenceTemplate.Name,
            };

            foreach (string channel in referenceTemplate.Channels)
            {
                reference.Channels.Add(channel);
            }

            return reference;
        }

        public static Analysis ToProto(IAnalysisProtocol analysis)
        {
            return new Analysis()
            {
                Id = analysis.Id,
                Name = analysis.Name
            };
        }

        /// <summary>
        /// Maps the protocol name and its version string into the analysis info message.
        /// </summary>
        public static AutomaticAnalysisInfo ToProto(this AnalysisProtocolMetadata analysisProtocolMetadata)
        {
            return new AutomaticAnalysisInfo()
            {
                Name = analysisProtocolMetadata.ProtocolName,
                Version = analysisProtocolMetadata.VersionString
            };
        }
    }

    /// <summary>
    /// A MarkerContainer whose added and removed sets are cloud event containers, so marker lookups
    /// by ID in those sets go through their dictionaries.
    /// </summary>
    public class LorvitorCloudMarkerContainer : MarkerContainer
    {
        protected override void InitializeContent()
        {
            _added = new LorvitorCloudEventContainer();
            _removed = new LorvitorCloudEventContainer();
        }
    }
}
