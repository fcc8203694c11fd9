// Written for this build (from its caller: 116's LorvitorCloudExtensions.ToDomain(ConfiguredRecordingType)). The
// recording type configured for a recording, a message of the recording server's gRPC contract whose protoc output
// came with no part: a plain class with the fields the caller reads; the workspace layout id is optional, so it
// keeps protobuf's Has* meaning.
using System;
using Google.Protobuf.Collections;

namespace Lorvitor.Contracts.Rpc.Integration.Dalbevik.Recording
{
    public class ConfiguredRecordingType
    {
        string _workspaceLayoutId;
        public string Name { get; set; } = "";
        public string AnalysisProtocolId { get; set; } = "";
        public string Description { get; set; } = "";
        public string StudyCategoryId { get; set; } = "";
        public string WorkspaceLayoutId { get => _workspaceLayoutId ?? ""; set => _workspaceLayoutId = value ?? throw new ArgumentNullException(nameof(value)); }
        public bool HasWorkspaceLayoutId => _workspaceLayoutId != null;
        public MapField<string, string> DeviceTypeToProfileId { get; } = new MapField<string, string>();
    }
}
