/*
 * Reads and changes device and organization configuration through the device-config gRPC service.
 * Each method obtains the channel for the stored server URL, creates a service client on it,
 * attaches headers built from the access token, and passes the channel's shutdown token as the
 * cancellation token. Reading a recording's device configuration and saving it are awaited
 * asynchronous calls. The organization-level read and the recording-type and device-profile
 * changes block the calling thread until the server answers.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Grpc.Core;
using Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig;

namespace Lorvitor.RecordingServerGrpc
{
    public class GrpcDeviceConfigurationClient
    {
        private readonly string _serverUrl;

        public GrpcDeviceConfigurationClient(string serverUrl)
        {
            _serverUrl = serverUrl;
        }

        /// <summary>
        /// This is a blocking call, and the organization config returned is the server's response
        /// message itself with no further shaping.
        /// </summary>
        public OrganizationConfig GetOrganizationConfig(string organizationId, string tenantId, RecordingServerAccessToken accessToken)
        {
            var channel = ChannelFactory.GetChannel(_serverUrl);
            var client = new DeviceConfigService.DeviceConfigServiceClient(channel);
            
            var request = new GetOrganizationConfigRequest
            {
                OrganizationId = organizationId,
                TenantId = tenantId
            };
            var metadata = accessToken.GenerateMetadataFromAccessToken();
            
            return client.GetOrganizationConfig(request, headers: metadata, cancellationToken: channel.ShutdownToken);
        }

        /// <summary>
        /// Awaits the asynchronous call and hands back the configuration info the server returns
        /// for the recording.
        /// </summary>
        public async Task<ConfigurationInfo> GetDeviceConfig(string recordingId, RecordingServerAccessToken accessToken)
        {
            var channel = ChannelFactory.GetChannel(_serverUrl);
            var client = new DeviceConfigService.DeviceConfigServiceClient(channel);
            
            var request = new GetConfigurationInfoRequest()
            {
                RecordingId = recordingId
            };
            var metadata = accessToken.GenerateMetadataFromAccessToken();
            
            return await client.GetConfigurationInfoAsync(request, headers: metadata, cancellationToken: channel.ShutdownToken);
        }

        /// <summary>
        /// Save a device configuration permanently for the given recording.
        /// </summary>
        /// <returns>
        /// true when saved successfully.
        /// </returns>
        public async Task<bool> SetDeviceConfig(string recordingId, RecordingServerAccessToken accessToken, string deviceId,
            string recordingTypeId, string deviceProfileId, Dictionary<string, string> configurationFiles)
        {
            var channel = ChannelFactory.GetChannel(_serverUrl);
            var client = new DeviceConfigService.DeviceConfigServiceClient(channel);

            var metadata = accessToken.GenerateMetadataFromAccessToken();
            // The collection initializer adds every dictionary entry to the request's map of
            // configuration files under the same keys. An empty dictionary sends no files.
            var deviceConfig = new DeviceConfiguration
            {
                DeviceId = deviceId,
                RecordingTypeId = recordingTypeId,
                DeviceProfileTemplateId = deviceProfileId,
                ConfigurationFiles = { configurationFiles },
            };

            var req = new SetConfigurationRequest { RecordingId = recordingId, DeviceConfiguration = deviceConfig };
            await client.SetConfigurationAsync(req, headers: metadata,
                cancellationToken: channel.ShutdownToken);
            // Reached only after the awaited call completes. A failed call throws instead, so the
            // method never returns false.
            return true;
        }


        /// <summary>
        /// Blocks until the server acknowledges the recording-type change. The response message is
        /// discarded, so success is signalled only by the absence of an exception.
        /// </summary>
        public void SetOrganizationRecordingType(string organizationId, string tenantId,
            RecordingTypeUpdate recordingTypeUpdate, RecordingServerAccessToken accessToken)
        {
            var channel = ChannelFactory.GetChannel(_serverUrl);
            var client = new DeviceConfigService.DeviceConfigServiceClient(channel);

            var request = new SetRecordingTypeRequest()
            {
                OrganizationId = organizationId,
                TenantId = tenantId,
                RecordingType = recordingTypeUpdate
            };
            var metadata = accessToken.GenerateMetadataFromAccessToken();
            
            client.SetRecordingType(request, headers: metadata, cancellationToken: channel.ShutdownToken);
        }
        
        /// <summary>
        /// Deletes one recording type by ID in the given organization and tenant, blocking until
        /// the server replies.
        /// </summary>
        public void DeleteOrganizationRecordingType(string organizationId, string tenantId, string recordingTypeId, RecordingServerAccessToken accessToken)
        {
            var channel = ChannelFactory.GetChannel(_serverUrl);
            var client = new DeviceConfigService.DeviceConfigServiceClient(channel);

            var request = new DeleteRecordingTypeRequest()
            {
                OrganizationId = organizationId,
                TenantId = tenantId,
                RecordingTypeId = recordingTypeId
            };
            var metadata = accessToken.GenerateMetadataFromAccessToken();
            
            client.DeleteRecordingType(request, headers: metadata, cancellationToken: channel.ShutdownToken);
        }

        /// <summary>
        /// Sends the device-profile update for the organization and tenant as a blocking call whose
        /// response is ignored.
        /// </summary>
        public void SaveOrganizationDeviceProfile(string organizationId, string tenantId,
            DeviceProfileUpdate deviceProfileUpdate, RecordingServerAccessToken accessToken)
        {
            var channel = ChannelFactory.GetChannel(_serverUrl);
            var client = new DeviceConfigService.DeviceConfigServiceClient(channel);

            var request = new SetDeviceProfileRequest
            {
                OrganizationId = organizationId,
                TenantId = tenantId,
                DeviceProfile = deviceProfileUpdate
            };
            var metadata = accessToken.GenerateMetadataFromAccessToken();
            
            client.SetDeviceProfile(request, headers: metadata, cancellationToken: channel.ShutdownToken);
        }

        public void DeleteOrganizationDeviceProfile(string organizationId, string tenantId, Guid profileId,
            string name, RecordingServerAccessToken accessToken)
        {
            var channel = ChannelFactory.GetChannel(_serverUrl);
            var client = new DeviceConfigService.DeviceConfigServiceClient(channel);

            // The profile is identified by its Guid in the default hyphenated string form, for
            // example 3f2504e0-4f89-11d3-9a0c-0305e82c3301.
            var request = new DeleteDeviceProfileRequest()
            {
                OrganizationId = organizationId,
                TenantId = tenantId,
                DeviceProfileTemplateId = profileId.ToString()
            };
            var metadata = accessToken.GenerateMetadataFromAccessToken();
            
            client.DeleteDeviceProfile(request, headers: metadata, cancellationToken: channel.ShutdownToken);
        }
    }
}
