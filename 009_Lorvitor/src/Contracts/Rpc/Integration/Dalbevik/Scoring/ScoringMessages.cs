// Written for this build (from its callers: 116's LorvitorCloudExtensions). Three messages of scoring.proto, whose
// protoc output came with no part but ScoringReflection and a few messages (left out: the descriptor's type list
// needs every message of the file as a protoc class): plain classes with the fields named in ScoringReflection's
// type list (only those the caller reads); FullName is optional there, so it keeps protobuf's Has* meaning.
using System;
using Google.Protobuf.WellKnownTypes;

namespace Lorvitor.Contracts.Rpc.Integration.Dalbevik.Scoring
{
    public class UserJoinedScoring
    {
        string _fullName;
        public string UserId { get; set; } = "";
        public Timestamp Timestamp { get; set; }
        public string FullName { get => _fullName ?? ""; set => _fullName = value ?? throw new ArgumentNullException(nameof(value)); }
        public bool HasFullName => _fullName != null;
    }

    public class ScoringCleared
    {
        string _fullName;
        public string UserId { get; set; } = "";
        public string FullName { get => _fullName ?? ""; set => _fullName = value ?? throw new ArgumentNullException(nameof(value)); }
        public bool HasFullName => _fullName != null;
    }

    public class AutomaticAnalysisInfo { public string Name { get; set; } = ""; public string Version { get; set; } = ""; }
}
