// Written for this build (from its callers: 116's DeviceInfoExtensions.ToDomain(Devices) in ExtensionHelpers.cs and
// 009's GrpcRecordingClient, left out). The devices of a recording, a message of the recording server's gRPC contract whose
// protoc output came with no part: plain classes with the fields the callers read; the firmware version is
// optional, so it keeps protobuf's Has* meaning.
using System;
using Google.Protobuf.Collections;

namespace Lorvitor.Contracts.Rpc.Integration.Dalbevik.Recording
{
    public class Devices
    {
        public RepeatedField<DeviceInfo> DeviceInfos { get; } = new RepeatedField<DeviceInfo>();
    }

    public class DeviceInfo
    {
        string _firmwareVersion;
        public string Type { get; set; } = "";
        public string Identifier { get; set; } = "";
        public string FirmwareVersion { get => _firmwareVersion ?? ""; set => _firmwareVersion = value ?? throw new ArgumentNullException(nameof(value)); }
        public bool HasFirmwareVersion => _firmwareVersion != null;
    }
}
