/*
 * Defines a message object holding changes to a recording type and converts it to and from the
 * Protocol Buffers binary format. Five plain string fields use proto3 rules: an empty string
 * counts as unset and is never written. Two string fields track presence by keeping null until
 * assigned. A repeated list of ids and a string-to-string map are also carried. Parsing, merging,
 * size calculation and writing all follow the same field numbers and tags, so a change to one
 * field must be made in each of these methods together. Warning 0612 is the compiler warning for
 * using a member marked Obsolete, which DeviceProfileIds is.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig {

  #region Messages
  /// <summary>
  /// The debugger shows an instance through ToString, which gives the JSON diagnostic form rather
  /// than the type name.
  /// </summary>
  [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
  public sealed class RecordingTypeUpdate : pb::IMessage<RecordingTypeUpdate>, pb::IBufferMessage {
    /// <summary>
    /// Each parse starts from a fresh empty instance made by this factory and fills it through
    /// MergeFrom, so missing fields keep their defaults.
    /// </summary>
    private static readonly pb::MessageParser<RecordingTypeUpdate> _parser = new pb::MessageParser<RecordingTypeUpdate>(() => new RecordingTypeUpdate());
    private pb::UnknownFieldSet _unknownFields;
    /// <summary>
    /// Tag 50 is field 6 with wire type 2 (6 &lt;&lt; 3 | 2). String elements are not packed, so
    /// each list element is written with its own tag 50.
    /// </summary>
    private static readonly pb::FieldCodec<string> _repeated_deviceProfileIds_codec
        = pb::FieldCodec.ForString(50);
    /// <summary>
    /// Each map entry is written as a nested message under tag 74 (field 9, wire type 2), with the
    /// key under tag 10 and the value under tag 18. Both key and value default to an empty string.
    /// </summary>
    private static readonly pb::Collections.MapField<string, string>.Codec _map_deviceTypeToTemplateId_codec
        = new pb::Collections.MapField<string, string>.Codec(pb::FieldCodec.ForString(10, ""), pb::FieldCodec.ForString(18, ""), 74);

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<RecordingTypeUpdate> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // The index 15 must match this message's position among the message types of the descriptor
      // file; reordering messages there would return the wrong descriptor.
      get { return global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig.DeviceConfigReflection.Descriptor.MessageTypes[15]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public RecordingTypeUpdate() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public RecordingTypeUpdate(RecordingTypeUpdate other) : this() {
      // Strings are immutable, so copying references is enough. Copying the raw presence fields
      // rather than their getters keeps an unset (null) value unset in the copy.
      recordingTypeId_ = other.recordingTypeId_;
      name_ = other.name_;
      shortLabel_ = other.shortLabel_;
      description_ = other.description_;
      studyCategoryId_ = other.studyCategoryId_;
      // The list and the map are cloned, so adding to the copy's collections leaves the source
      // unchanged.
      deviceProfileIds_ = other.deviceProfileIds_.Clone();
      analysisProtocolId_ = other.analysisProtocolId_;
      workspaceLayoutId_ = other.workspaceLayoutId_;
      deviceTypeToTemplateId_ = other.deviceTypeToTemplateId_.Clone();
      // Unrecognized fields read from the wire are carried over, so a copy re-serializes to the
      // same bytes as the original.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public RecordingTypeUpdate Clone() {
      return new RecordingTypeUpdate(this);
    }

    /// <summary>Field number for the "recording_type_id" field.</summary>
    public const int RecordingTypeIdFieldNumber = 1;
    /// <summary>
    /// Starts as an empty string rather than null. Getters of these plain fields therefore never
    /// return null, and the Length checks further down need no null test.
    /// </summary>
    private string recordingTypeId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string RecordingTypeId {
      get { return recordingTypeId_; }
      set {
        // Assigning null throws ArgumentNullException. To reset the field, assign an empty string,
        // which is the value that is then left out when serializing.
        recordingTypeId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "name" field.</summary>
    public const int NameFieldNumber = 2;
    private string name_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Name {
      get { return name_; }
      set {
        name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "short_label" field.</summary>
    public const int ShortLabelFieldNumber = 3;
    private string shortLabel_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string ShortLabel {
      get { return shortLabel_; }
      set {
        shortLabel_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "description" field.</summary>
    public const int DescriptionFieldNumber = 4;
    private string description_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Description {
      get { return description_; }
      set {
        description_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "study_category_id" field.</summary>
    public const int StudyCategoryIdFieldNumber = 5;
    private string studyCategoryId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string StudyCategoryId {
      get { return studyCategoryId_; }
      set {
        studyCategoryId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "device_profile_ids" field.</summary>
    public const int DeviceProfileIdsFieldNumber = 6;
    /// <summary>
    /// There is no setter, and the field is readonly, so callers change the list in place (Add,
    /// Clear). Every instance owns its own list.
    /// </summary>
    private readonly pbc::RepeatedField<string> deviceProfileIds_ = new pbc::RepeatedField<string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    [global::System.Obsolete]
    public pbc::RepeatedField<string> DeviceProfileIds {
      get { return deviceProfileIds_; }
    }

    /// <summary>Field number for the "analysis_protocol_id" field.</summary>
    public const int AnalysisProtocolIdFieldNumber = 7;
    private static readonly string AnalysisProtocolIdDefaultValue = "";

    /// <summary>
    /// Null here means "not set". Unlike the fields above, an explicitly assigned empty string
    /// still counts as set and is serialized.
    /// </summary>
    private string analysisProtocolId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string AnalysisProtocolId {
      // Reads of an unset field return an empty string, so callers who need to tell unset from
      // empty must use HasAnalysisProtocolId.
      get { return analysisProtocolId_ ?? AnalysisProtocolIdDefaultValue; }
      set {
        analysisProtocolId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }
    /// <summary>Gets whether the "analysis_protocol_id" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool HasAnalysisProtocolId {
      // True after any assignment, including an empty string, until ClearAnalysisProtocolId is
      // called.
      get { return analysisProtocolId_ != null; }
    }
    /// <summary>Clears the value of the "analysis_protocol_id" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void ClearAnalysisProtocolId() {
      // Returns the field to the unset state, so it is left out of WriteTo and CalculateSize and
      // ignored by MergeFrom on other instances.
      analysisProtocolId_ = null;
    }

    /// <summary>Field number for the "workspace_layout_id" field.</summary>
    public const int WorkspaceLayoutIdFieldNumber = 8;
    private static readonly string WorkspaceLayoutIdDefaultValue = "";

    private string workspaceLayoutId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string WorkspaceLayoutId {
      get { return workspaceLayoutId_ ?? WorkspaceLayoutIdDefaultValue; }
      set {
        workspaceLayoutId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }
    /// <summary>Gets whether the "workspace_layout_id" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool HasWorkspaceLayoutId {
      get { return workspaceLayoutId_ != null; }
    }
    /// <summary>Clears the value of the "workspace_layout_id" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void ClearWorkspaceLayoutId() {
      workspaceLayoutId_ = null;
    }

    /// <summary>Field number for the "device_type_to_template_id" field.</summary>
    public const int DeviceTypeToTemplateIdFieldNumber = 9;
    /// <summary>
    /// The map is readonly and exposed without a setter; entries are edited in place through the
    /// indexer or Add.
    /// </summary>
    private readonly pbc::MapField<string, string> deviceTypeToTemplateId_ = new pbc::MapField<string, string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::MapField<string, string> DeviceTypeToTemplateId {
      get { return deviceTypeToTemplateId_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as RecordingTypeUpdate);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(RecordingTypeUpdate other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Fields are compared through their getters, so string comparison is ordinal by value.
      if (RecordingTypeId != other.RecordingTypeId) return false;
      if (Name != other.Name) return false;
      if (ShortLabel != other.ShortLabel) return false;
      if (Description != other.Description) return false;
      if (StudyCategoryId != other.StudyCategoryId) return false;
      // The repeated field compares element by element in order, so ["a","b"] and ["b","a"] are
      // unequal.
      if(!deviceProfileIds_.Equals(other.deviceProfileIds_)) return false;
      if (AnalysisProtocolId != other.AnalysisProtocolId) return false;
      if (WorkspaceLayoutId != other.WorkspaceLayoutId) return false;
      if (!DeviceTypeToTemplateId.Equals(other.DeviceTypeToTemplateId)) return false;
      // Unknown fields take part in equality, so two messages that differ only in unrecognized
      // wire data compare unequal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      // Values are combined with XOR starting from 1. Empty plain strings are skipped, which
      // matches the wire form in which they are also absent.
      int hash = 1;
      if (RecordingTypeId.Length != 0) hash ^= RecordingTypeId.GetHashCode();
      if (Name.Length != 0) hash ^= Name.GetHashCode();
      if (ShortLabel.Length != 0) hash ^= ShortLabel.GetHashCode();
      if (Description.Length != 0) hash ^= Description.GetHashCode();
      if (StudyCategoryId.Length != 0) hash ^= StudyCategoryId.GetHashCode();
      hash ^= deviceProfileIds_.GetHashCode();
      // Presence-tracked fields contribute only when set, mirroring how InternalWriteTo decides
      // whether to write them.
      if (HasAnalysisProtocolId) hash ^= AnalysisProtocolId.GetHashCode();
      if (HasWorkspaceLayoutId) hash ^= WorkspaceLayoutId.GetHashCode();
      hash ^= DeviceTypeToTemplateId.GetHashCode();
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
      // WriteRawMessage reaches InternalWriteTo below through the IBufferMessage interface, so the
      // actual field writing happens there.
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Fields are written in field-number order. Each tag is field number << 3 | 2
      // (length-delimited): for example, 10 is field 1 and 18 is field 2. Empty strings are
      // skipped entirely.
      if (RecordingTypeId.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(RecordingTypeId);
      }
      if (Name.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(Name);
      }
      if (ShortLabel.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(ShortLabel);
      }
      if (Description.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(Description);
      }
      if (StudyCategoryId.Length != 0) {
        output.WriteRawTag(42);
        output.WriteString(StudyCategoryId);
      }
      // The codec writes one tag-50 record per element. An empty list writes nothing.
      deviceProfileIds_.WriteTo(ref output, _repeated_deviceProfileIds_codec);
      // Presence decides here rather than length, so an explicitly set empty string is written as
      // tag 58 followed by a zero length.
      if (HasAnalysisProtocolId) {
        output.WriteRawTag(58);
        output.WriteString(AnalysisProtocolId);
      }
      if (HasWorkspaceLayoutId) {
        output.WriteRawTag(66);
        output.WriteString(WorkspaceLayoutId);
      }
      // Each map pair becomes one tag-74 entry message. Entry order follows the map's own
      // enumeration order.
      deviceTypeToTemplateId_.WriteTo(ref output, _map_deviceTypeToTemplateId_codec);
      // Unknown fields are written back after the known ones, so data from fields this type does
      // not recognize survives a read-then-write round trip.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      if (RecordingTypeId.Length != 0) {
        // The leading 1 is the tag byte, since every field number here is at most 15 and fits in
        // one byte. ComputeStringSize adds the length prefix and the UTF-8 bytes. For example,
        // Name "abc" adds 1 + (1 + 3) = 5.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(RecordingTypeId);
      }
      if (Name.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Name);
      }
      if (ShortLabel.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ShortLabel);
      }
      if (Description.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Description);
      }
      if (StudyCategoryId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(StudyCategoryId);
      }
      // Counts one tag byte, one length prefix and the bytes for every element of the list.
      size += deviceProfileIds_.CalculateSize(_repeated_deviceProfileIds_codec);
      if (HasAnalysisProtocolId) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(AnalysisProtocolId);
      }
      if (HasWorkspaceLayoutId) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(WorkspaceLayoutId);
      }
      // Adds each entry's tag, length prefix and the encoded key and value inside it.
      size += deviceTypeToTemplateId_.CalculateSize(_map_deviceTypeToTemplateId_codec);
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(RecordingTypeUpdate other) {
      // Merging null is a no-op rather than an error.
      if (other == null) {
        return;
      }
      // Only non-empty values overwrite, so merging cannot clear a plain field back to an empty
      // string. For example, merging Name "" into Name "x" keeps "x".
      if (other.RecordingTypeId.Length != 0) {
        RecordingTypeId = other.RecordingTypeId;
      }
      if (other.Name.Length != 0) {
        Name = other.Name;
      }
      if (other.ShortLabel.Length != 0) {
        ShortLabel = other.ShortLabel;
      }
      if (other.Description.Length != 0) {
        Description = other.Description;
      }
      if (other.StudyCategoryId.Length != 0) {
        StudyCategoryId = other.StudyCategoryId;
      }
      // Elements are appended, not replaced or deduplicated. For example, ["a"] merged with
      // ["a","b"] gives ["a","a","b"].
      deviceProfileIds_.Add(other.deviceProfileIds_);
      // Presence fields are copied whenever set in the source, even when empty, so the target
      // becomes set as well.
      if (other.HasAnalysisProtocolId) {
        AnalysisProtocolId = other.AnalysisProtocolId;
      }
      if (other.HasWorkspaceLayoutId) {
        WorkspaceLayoutId = other.WorkspaceLayoutId;
      }
      // Keys already present in this map take the value from the other map; all other keys are
      // added.
      deviceTypeToTemplateId_.MergeFrom(other.deviceTypeToTemplateId_);
      // The merged unknown-field set is reassigned, because the helper may return a new set when
      // this instance had none.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // A tag of 0 marks the end of the input or of the enclosing length-limited message, ending
      // the loop.
      while ((tag = input.ReadTag()) != 0) {
      // Wire type 4 is an end-group marker. Returning here, without consuming anything further,
      // leaves the enclosing parser to handle the group close.
      if ((tag & 7) == 4) {
        // Abort on any end group tag.
        return;
      }
      switch(tag) {
          default:
            // Unrecognized tags, including known field numbers that arrive with an unexpected wire
            // type, are kept as unknown fields rather than dropped.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // Each string is assigned through its setter. When a field number repeats in the
            // input, the last value read wins.
            RecordingTypeId = input.ReadString();
            break;
          }
          case 18: {
            Name = input.ReadString();
            break;
          }
          case 26: {
            ShortLabel = input.ReadString();
            break;
          }
          case 34: {
            Description = input.ReadString();
            break;
          }
          case 42: {
            StudyCategoryId = input.ReadString();
            break;
          }
          case 50: {
            // Each occurrence of tag 50 appends to the list, so elements spread across the input
            // accumulate in order.
            deviceProfileIds_.AddEntriesFrom(ref input, _repeated_deviceProfileIds_codec);
            break;
          }
          case 58: {
            AnalysisProtocolId = input.ReadString();
            break;
          }
          case 66: {
            WorkspaceLayoutId = input.ReadString();
            break;
          }
          case 74: {
            // Reads one entry message and adds its key and value to the map, with defaults for any
            // key or value missing inside the entry.
            deviceTypeToTemplateId_.AddEntriesFrom(ref input, _map_deviceTypeToTemplateId_codec);
            break;
          }
        }
      }
    }
  }

  #endregion

}

#endregion Designer generated code
