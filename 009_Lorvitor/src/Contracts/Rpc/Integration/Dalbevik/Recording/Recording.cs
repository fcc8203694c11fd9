/*
 * Holds one recording record as a Protocol Buffers message: a string id, a status enum, an
 * optional type id with explicit presence, and two nested messages. WriteTo passes control through
 * the library to InternalWriteTo, and MergeFrom(CodedInputStream) passes it through ReadRawMessage
 * to InternalMergeFrom, so the binary format lives only in those two methods. CalculateSize must
 * skip and include exactly the fields that InternalWriteTo does, or the length prefixes of
 * enclosing messages will be wrong. Tags the parser does not recognize are kept in _unknownFields
 * and written back out, so a round trip does not lose them.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Lorvitor.Contracts.Rpc.Integration.Dalbevik.Recording {

  #region Messages
  [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
  public sealed class Recording : pb::IMessage<Recording>, pb::IBufferMessage {
    /// <summary>
    /// One shared parser whose factory gives each parse a fresh empty Recording to fill through
    /// InternalMergeFrom.
    /// </summary>
    private static readonly pb::MessageParser<Recording> _parser = new pb::MessageParser<Recording>(() => new Recording());
    /// <summary>
    /// Stays null until parsing or merging meets an unrecognized tag, so the null checks below mean
    /// no extra bytes to write or count.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<Recording> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // The descriptor sits at index 1 in the message list of the file-level RecordingReflection
      // descriptor, so that list's order must match this type's position.
      get { return global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.Recording.RecordingReflection.Descriptor.MessageTypes[1]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public Recording() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public Recording(Recording other) : this() {
      recordingId_ = other.recordingId_;
      recordingStatus_ = other.recordingStatus_;
      recordingTypeId_ = other.recordingTypeId_;
      devices_ = other.devices_ != null ? other.devices_.Clone() : null;
      recordingType_ = other.recordingType_ != null ? other.recordingType_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public Recording Clone() {
      return new Recording(this);
    }

    /// <summary>Field number for the "RecordingId" field.</summary>
    public const int RecordingIdFieldNumber = 1;
    /// <summary>
    /// An empty string is the default and counts as absent: it is neither written nor hashed, and
    /// it never overwrites a target in MergeFrom.
    /// </summary>
    private string recordingId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string RecordingId {
      get {
        return recordingId_;
      }
      set {
        // Null is rejected with ArgumentNullException, so the getter can never return null.
        recordingId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "RecordingStatus" field.</summary>
    public const int RecordingStatusFieldNumber = 2;
    /// <summary>
    /// Status 0 is the default; a zero status is skipped when writing, hashing and merging.
    /// </summary>
    private global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.Recording.RecordingStatus recordingStatus_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.Recording.RecordingStatus RecordingStatus {
      get {
        return recordingStatus_;
      }
      set {
        recordingStatus_ = value;
      }
    }

    /// <summary>Field number for the "RecordingTypeId" field.</summary>
    public const int RecordingTypeIdFieldNumber = 3;
    private static readonly string RecordingTypeIdDefaultValue = "";
    /// <summary>
    /// Null here means the field was never set, unlike RecordingId, so an explicit empty string can
    /// still be told apart from absence.
    /// </summary>
    private string recordingTypeId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string RecordingTypeId {
      // Callers get "" for an unset field rather than null; use HasRecordingTypeId to learn
      // whether it was set.
      get { return recordingTypeId_ ?? RecordingTypeIdDefaultValue; }
      set {
        recordingTypeId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }
    /// <summary>Gets whether the RecordingTypeId field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool HasRecordingTypeId {
      get { return recordingTypeId_ != null; }
    }
    /// <summary>Clears the value of the RecordingTypeId field</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void ClearRecordingTypeId() {
      // Returns the field to unset, so it is no longer written and HasRecordingTypeId becomes
      // false.
      recordingTypeId_ = null;
    }

    /// <summary>Field number for the "Devices" field.</summary>
    public const int DevicesFieldNumber = 4;
    /// <summary>
    /// Null means the nested message is absent; assigning null through the setter removes it from
    /// the output.
    /// </summary>
    private global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.Recording.Devices devices_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.Recording.Devices Devices {
      get { return devices_; }
      set {
        devices_ = value;
      }
    }

    /// <summary>Field number for the "RecordingType" field.</summary>
    public const int RecordingTypeFieldNumber = 5;
    private global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.Recording.ConfiguredRecordingType recordingType_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.Recording.ConfiguredRecordingType RecordingType {
      get { return recordingType_; }
      set {
        recordingType_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      // Any object that is not a Recording, null included, becomes null through the cast and
      // yields false.
      return Equals(other as Recording);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(Recording other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (RecordingId != other.RecordingId) return false;
      if (RecordingStatus != other.RecordingStatus) return false;
      if (RecordingTypeId != other.RecordingTypeId) return false;
      // object.Equals treats two nulls as equal and otherwise compares the nested messages by
      // value.
      if (!object.Equals(Devices, other.Devices)) return false;
      if (!object.Equals(RecordingType, other.RecordingType)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each field that would be written, so default-valued
      // fields do not change the result.
      int hash = 1;
      if (RecordingId.Length != 0) hash ^= RecordingId.GetHashCode();
      if (RecordingStatus != 0) hash ^= RecordingStatus.GetHashCode();
      if (HasRecordingTypeId) hash ^= RecordingTypeId.GetHashCode();
      if (devices_ != null) hash ^= Devices.GetHashCode();
      if (recordingType_ != null) hash ^= RecordingType.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // Delegates to the library, which calls InternalWriteTo below with a write context.
      output.WriteRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Each tag is (field number << 3) | wire type: 10 = 1<<3|2 (length-delimited string), 16 =
      // 2<<3|0 (varint enum), 26 = 3<<3|2, 34 = 4<<3|2, 42 = 5<<3|2. Fields go out in field-number
      // order.
      if (RecordingId.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(RecordingId);
      }
      if (RecordingStatus != 0) {
        output.WriteRawTag(16);
        output.WriteEnum((int) RecordingStatus);
      }
      if (HasRecordingTypeId) {
        output.WriteRawTag(26);
        output.WriteString(RecordingTypeId);
      }
      if (devices_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(Devices);
      }
      if (recordingType_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(RecordingType);
      }
      if (_unknownFields != null) {
        // Unknown fields are appended after all known fields, as raw tag and value pairs.
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      // Every field number here is below 16, so each tag takes one varint byte, hence the 1 +
      // added before each value size.
      int size = 0;
      if (RecordingId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(RecordingId);
      }
      if (RecordingStatus != 0) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) RecordingStatus);
      }
      if (HasRecordingTypeId) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(RecordingTypeId);
      }
      if (devices_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Devices);
      }
      if (recordingType_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(RecordingType);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(Recording other) {
      // Merging from null leaves this message unchanged.
      if (other == null) {
        return;
      }
      // Only non-default scalars overwrite, so a merge can never reset RecordingId to "" or
      // RecordingStatus to 0.
      if (other.RecordingId.Length != 0) {
        RecordingId = other.RecordingId;
      }
      if (other.RecordingStatus != 0) {
        RecordingStatus = other.RecordingStatus;
      }
      // Presence, not content, decides here: an explicitly set empty RecordingTypeId does
      // overwrite the target.
      if (other.HasRecordingTypeId) {
        RecordingTypeId = other.RecordingTypeId;
      }
      // Nested messages are merged field by field into an existing instance instead of being
      // replaced; an instance is created first when the target has none.
      if (other.devices_ != null) {
        if (devices_ == null) {
          Devices = new global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.Recording.Devices();
        }
        Devices.MergeFrom(other.Devices);
      }
      if (other.recordingType_ != null) {
        if (recordingType_ == null) {
          RecordingType = new global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.Recording.ConfiguredRecordingType();
        }
        RecordingType.MergeFrom(other.RecordingType);
      }
      // Unknown fields from other are added to this message's set, creating one if needed.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // The library drives parsing and calls InternalMergeFrom; fields already set keep their
      // values unless the input overrides them.
      input.ReadRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of input, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
      // Wire type 4 marks the end of a group; returning lets an enclosing group parser take over
      // where this message was embedded in one.
      if ((tag & 7) == 4) {
        // Abort on any end group tag.
        return;
      }
      switch(tag) {
          default:
            // Any unmatched tag, including a known field number with an unexpected wire type, is
            // kept in _unknownFields instead of failing.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // If a scalar field appears more than once, the last value read wins.
            RecordingId = input.ReadString();
            break;
          }
          case 16: {
            // The number read is cast straight to the enum, so values this enum does not define
            // are still kept.
            RecordingStatus = (global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.Recording.RecordingStatus) input.ReadEnum();
            break;
          }
          case 26: {
            RecordingTypeId = input.ReadString();
            break;
          }
          case 34: {
            // Repeated occurrences of a nested message field merge into the same instance instead
            // of replacing it.
            if (devices_ == null) {
              Devices = new global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.Recording.Devices();
            }
            input.ReadMessage(Devices);
            break;
          }
          case 42: {
            if (recordingType_ == null) {
              RecordingType = new global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.Recording.ConfiguredRecordingType();
            }
            input.ReadMessage(RecordingType);
            break;
          }
        }
      }
    }
  }
}
#endregion

#pragma warning restore 1591, 0612, 3021
#endregion Designer generated code
