/*
 * Defines a protocol buffers message that carries two string identifiers, an optional nested
 * AutomaticAnalysisInfo and a string-keyed map of AutomaticScoringMarker values. Writing goes from
 * WriteTo into InternalWriteTo, and CalculateSize must work out the same byte count beforehand.
 * Parsing goes from the static Parser or MergeFrom(CodedInputStream) into InternalMergeFrom, which
 * dispatches on wire tags. Fields left at their default (empty string, null message, empty map)
 * are skipped on the wire and in hashing. Tags with no matching case are kept in _unknownFields,
 * so they survive a parse-and-write round trip.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Lorvitor.Contracts.Rpc.Integration.Dalbevik.Scoring {
  [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
  public sealed class AutomaticAnalysisUpdateScoringRequest : pb::IMessage<AutomaticAnalysisUpdateScoringRequest>, pb::IBufferMessage {
    /// <summary>
    /// The parser calls this factory to get an empty instance and then merges the input bytes into
    /// it through InternalMergeFrom.
    /// </summary>
    private static readonly pb::MessageParser<AutomaticAnalysisUpdateScoringRequest> _parser = new pb::MessageParser<AutomaticAnalysisUpdateScoringRequest>(() => new AutomaticAnalysisUpdateScoringRequest());
    /// <summary>
    /// Holds wire fields that this class has no case for; it stays null until the first such field
    /// arrives, which is why every use checks for null.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pb::MessageParser<AutomaticAnalysisUpdateScoringRequest> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Looks up the descriptor at position 20 in the message list of the reflection class, so the
      // index depends on the order of messages in the schema.
      get { return global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.Scoring.ScoringReflection.Descriptor.MessageTypes[20]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public AutomaticAnalysisUpdateScoringRequest() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public AutomaticAnalysisUpdateScoringRequest(AutomaticAnalysisUpdateScoringRequest other) : this() {
      recordingId_ = other.recordingId_;
      scoringId_ = other.scoringId_;
      analysisInfo_ = other.analysisInfo_ != null ? other.analysisInfo_.Clone() : null;
      markerUpdates_ = other.markerUpdates_.Clone();
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public AutomaticAnalysisUpdateScoringRequest Clone() {
      return new AutomaticAnalysisUpdateScoringRequest(this);
    }

    /// <summary>Field number for the "recordingId" field.</summary>
    public const int RecordingIdFieldNumber = 1;
    /// <summary>
    /// Defaults to the empty string rather than null; the setter keeps it non-null, so reads of
    /// Length elsewhere need no null check.
    /// </summary>
    private string recordingId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public string RecordingId {
      get { return recordingId_; }
      set {
        // Throws ArgumentNullException for null; assign an empty string to clear the field
        // instead.
        recordingId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "scoringId" field.</summary>
    public const int ScoringIdFieldNumber = 2;
    private string scoringId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public string ScoringId {
      get { return scoringId_; }
      set {
        scoringId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "analysisInfo" field.</summary>
    public const int AnalysisInfoFieldNumber = 3;
    /// <summary>
    /// Null means the field is absent, and the setter accepts null to clear it.
    /// </summary>
    private global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.Scoring.AutomaticAnalysisInfo analysisInfo_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.Scoring.AutomaticAnalysisInfo AnalysisInfo {
      get { return analysisInfo_; }
      set {
        analysisInfo_ = value;
      }
    }

    /// <summary>Field number for the "markerUpdates" field.</summary>
    public const int MarkerUpdatesFieldNumber = 4;
    /// <summary>
    /// Each map entry is encoded as a nested message with the key under tag 10 (field 1,
    /// length-delimited) and the value under tag 18 (field 2); the entry as a whole uses tag 34,
    /// that is field 4 with wire type 2 (4 &lt;&lt; 3 | 2 = 34).
    /// </summary>
    private static readonly pbc::MapField<string, global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.Scoring.AutomaticScoringMarker>.Codec _map_markerUpdates_codec
        = new pbc::MapField<string, global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.Scoring.AutomaticScoringMarker>.Codec(pb::FieldCodec.ForString(10), pb::FieldCodec.ForMessage(18, global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.Scoring.AutomaticScoringMarker.Parser), 34);
    /// <summary>
    /// Readonly with no setter, so callers change the contents in place and the field is never
    /// null.
    /// </summary>
    private readonly pbc::MapField<string, global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.Scoring.AutomaticScoringMarker> markerUpdates_ = new pbc::MapField<string, global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.Scoring.AutomaticScoringMarker>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public pbc::MapField<string, global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.Scoring.AutomaticScoringMarker> MarkerUpdates {
      get { return markerUpdates_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override bool Equals(object other) {
      // The as cast yields null for other types, and the typed overload then reports them as
      // unequal.
      return Equals(other as AutomaticAnalysisUpdateScoringRequest);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool Equals(AutomaticAnalysisUpdateScoringRequest other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (RecordingId != other.RecordingId) return false;
      if (ScoringId != other.ScoringId) return false;
      // object.Equals treats two nulls as equal and otherwise calls the nested message's own
      // Equals.
      if (!object.Equals(AnalysisInfo, other.AnalysisInfo)) return false;
      // The maps are compared by keys and values, not by insertion order.
      if (!MarkerUpdates.Equals(other.MarkerUpdates)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      // Default values add nothing to the hash, so messages that Equals reports as equal also get
      // the same hash.
      if (RecordingId.Length != 0) hash ^= RecordingId.GetHashCode();
      if (ScoringId.Length != 0) hash ^= ScoringId.GetHashCode();
      if (analysisInfo_ != null) hash ^= AnalysisInfo.GetHashCode();
      hash ^= MarkerUpdates.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override string ToString() {
      // Produces JSON text for debugging; the DebuggerDisplay attribute on the class shows this
      // string.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // Hands off to the buffer-based writer, which ends up calling InternalWriteTo below.
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Each tag byte is the field number shifted left three bits plus wire type 2 for
      // length-delimited data: field 1 gives 10, field 2 gives 18 and field 3 gives 26. Fields are
      // written in field-number order and only when they hold a non-default value.
      if (RecordingId.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(RecordingId);
      }
      if (ScoringId.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(ScoringId);
      }
      if (analysisInfo_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(AnalysisInfo);
      }
      // Writes one tag-34 entry per map pair; an empty map writes nothing.
      markerUpdates_.WriteTo(ref output, _map_markerUpdates_codec);
      // Unknown fields are written last, after all the known fields.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int CalculateSize() {
      // The result must match InternalWriteTo byte for byte, because callers use it to size
      // buffers and length prefixes.
      int size = 0;
      if (RecordingId.Length != 0) {
        // One byte for the tag, since field numbers below 16 fit in a single varint byte, plus the
        // length prefix and the UTF-8 bytes; for RecordingId "abc" that is 1 + 1 + 3 = 5.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(RecordingId);
      }
      if (ScoringId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ScoringId);
      }
      if (analysisInfo_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AnalysisInfo);
      }
      size += markerUpdates_.CalculateSize(_map_markerUpdates_codec);
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(AutomaticAnalysisUpdateScoringRequest other) {
      // A null source is ignored rather than rejected.
      if (other == null) {
        return;
      }
      // Only non-empty strings overwrite, so merging a message with an unset RecordingId keeps the
      // current value.
      if (other.RecordingId.Length != 0) {
        RecordingId = other.RecordingId;
      }
      if (other.ScoringId.Length != 0) {
        ScoringId = other.ScoringId;
      }
      if (other.analysisInfo_ != null) {
        // The nested message is merged field by field into the existing one instead of being
        // replaced; if none is present, a new empty instance is created first.
        if (analysisInfo_ == null) {
          AnalysisInfo = new global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.Scoring.AutomaticAnalysisInfo();
        }
        AnalysisInfo.MergeFrom(other.AnalysisInfo);
      }
      // Entries from other are added, and an entry with a matching key replaces the current value
      // for that key.
      markerUpdates_.MergeFrom(other.markerUpdates_);
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // Goes through the parse context, which then calls InternalMergeFrom.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
      // The low three bits of a tag hold the wire type, and 4 is the end-group marker, so
      // returning here leaves that marker for the enclosing reader.
      if ((tag & 7) == 4) {
        // Abort on any end group tag.
        return;
      }
      switch(tag) {
          default:
            // Any tag without a case, including a known field number sent with an unexpected wire
            // type, is stored in _unknownFields instead of causing an error.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // If the field appears more than once in the input, the last value read wins.
            RecordingId = input.ReadString();
            break;
          }
          case 18: {
            ScoringId = input.ReadString();
            break;
          }
          case 26: {
            // Repeated occurrences of field 3 merge into the same instance instead of replacing
            // it, which matches the merge rule in MergeFrom.
            if (analysisInfo_ == null) {
              AnalysisInfo = new global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.Scoring.AutomaticAnalysisInfo();
            }
            input.ReadMessage(AnalysisInfo);
            break;
          }
          case 34: {
            // Reads one entry per tag occurrence and adds it to the map; a later entry with the
            // same key replaces the earlier one.
            markerUpdates_.AddEntriesFrom(ref input, _map_markerUpdates_codec);
            break;
          }
        }
      }
    }
  }

}

#endregion
