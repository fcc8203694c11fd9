/*
 * Holds one biocalibration entry as a protobuf message with six fields: a signal name, a
 * Timestamp, a Duration, a step id, notes and an auto-size flag. The three string fields record
 * presence by staying null until set, and their getters hide that null behind an empty default.
 * The two well-known-type fields are present whenever they are non-null, and the bool counts as
 * present only when true. Writing goes through WriteTo into InternalWriteTo, which CalculateSize
 * must mirror byte for byte. Parsing goes through Parser or MergeFrom into InternalMergeFrom, and
 * tags it does not recognise are kept in _unknownFields so they are written back out unchanged.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Lorvitor.Contracts.Rpc.Integration.Dalbevik.Biocal {

  #region Messages
  /// <summary>
  /// Defines one entry within a course of biocalibration. A course consists of
  /// multiple entries that are used by the PSG gui to display a list view, so
  /// that the scorer can browse the seconds of detected, but not yet exported
  /// signals.
  /// </summary>
  [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
  public sealed class BiocalData : pb::IMessage<BiocalData>, pb::IBufferMessage {
    /// <summary>
    /// Each parse starts from an empty instance made by this factory and then merges the input
    /// bytes into it.
    /// </summary>
    private static readonly pb::MessageParser<BiocalData> _parser = new pb::MessageParser<BiocalData>(() => new BiocalData());
    /// <summary>
    /// Stays null until an unrecognised tag is read, and is carried through cloning, merging,
    /// writing, equality and hashing.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<BiocalData> Parser { get { return _parser; } }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Takes entry 8 of the message list in BiocalReflection's file descriptor, so that index
      // must match where this message sits in that list.
      get { return global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.Biocal.BiocalReflection.Descriptor.MessageTypes[8]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public BiocalData() {
    }

    /// <summary>
    /// Copies the backing fields directly, so an unset string stays null and its Has flag survives
    /// the copy. Timestamp and Duration are cloned so the copy never shares a mutable submessage
    /// with the source.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public BiocalData(BiocalData other) : this() {
      signal_ = other.signal_;
      Timestamp = other.timestamp_ != null ? other.Timestamp.Clone() : null;
      Duration = other.duration_ != null ? other.Duration.Clone() : null;
      stepId_ = other.stepId_;
      notes_ = other.notes_;
      autoSize_ = other.autoSize_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public BiocalData Clone() {
      return new BiocalData(this);
    }

    /// <summary>Field number for the "signal" field.</summary>
    public const int SignalFieldNumber = 1;
    /// <summary>
    /// Returned by the getter while the field is unset, so Signal never yields null.
    /// </summary>
    private static readonly string SignalDefaultValue = "";
    private string signal_;
    /// <summary>
    /// The name of the signal.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Signal {
      get { return signal_ ?? SignalDefaultValue; }
      set {
        // Null is rejected here, so ClearSignal is the only way to unset the field; assigning an
        // empty string counts as set and is still written to the wire.
        signal_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }
    /// <summary>Gets whether the signal field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool HasSignal {
      // Tells an unset field apart from one explicitly set to an empty string, which the Signal
      // getter cannot do.
      get { return signal_ != null; }
    }
    /// <summary>Clears the value of the signal field</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void ClearSignal() {
      signal_ = null;
    }

    /// <summary>Field number for the "timestamp" field.</summary>
    public const int TimestampFieldNumber = 2;
    /// <summary>
    /// Null means absent; there is no Has or Clear member, and assigning null through the setter
    /// removes the field.
    /// </summary>
    private global::Google.Protobuf.WellKnownTypes.Timestamp timestamp_;
    /// <summary>
    /// The timestamp relative to the biocalibration course/recording.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Google.Protobuf.WellKnownTypes.Timestamp Timestamp {
      get { return timestamp_; }
      set {
        timestamp_ = value;
      }
    }

    /// <summary>Field number for the "duration" field.</summary>
    public const int DurationFieldNumber = 3;
    private global::Google.Protobuf.WellKnownTypes.Duration duration_;
    /// <summary>
    /// The length of the signal measured from timestamp
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Google.Protobuf.WellKnownTypes.Duration Duration {
      get { return duration_; }
      set {
        duration_ = value;
      }
    }

    /// <summary>Field number for the "step_id" field.</summary>
    public const int StepIdFieldNumber = 4;
    private static readonly string StepIdDefaultValue = "";
    /// <summary>
    /// Same presence rules as signal_: null means unset, and the getter falls back to
    /// StepIdDefaultValue.
    /// </summary>
    private string stepId_;
    /// <summary>
    /// The step id ties steps from the same calibration sequence together.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string StepId {
      get { return stepId_ ?? StepIdDefaultValue; }
      set {
        stepId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }
    /// <summary>Gets whether the step_id field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool HasStepId {
      get { return stepId_ != null; }
    }
    /// <summary>Clears the value of the step_id field</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void ClearStepId() {
      stepId_ = null;
    }

    /// <summary>Field number for the "notes" field.</summary>
    public const int NotesFieldNumber = 5;
    private static readonly string NotesDefaultValue = "";
    /// <summary>
    /// Same presence rules as signal_: null means unset, and the getter falls back to
    /// NotesDefaultValue.
    /// </summary>
    private string notes_;
    /// <summary>
    /// A user can add notes to the calibration sequence
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Notes {
      get { return notes_ ?? NotesDefaultValue; }
      set {
        notes_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }
    /// <summary>Gets whether the notes field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool HasNotes {
      get { return notes_ != null; }
    }
    /// <summary>Clears the value of the notes field</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void ClearNotes() {
      notes_ = null;
    }

    /// <summary>Field number for the "auto_size" field.</summary>
    public const int AutoSizeFieldNumber = 6;
    /// <summary>
    /// Has no presence tracking, so false is both the default and the unset state, and it is never
    /// serialised.
    /// </summary>
    private bool autoSize_;
    /// <summary>
    /// Flag telling wether this step should be analyzed for automatic sizing.
    /// If true the calibration gui will auto size electrodes with signals that
    /// qualify for automatic sizing.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool AutoSize {
      get { return autoSize_; }
      set {
        autoSize_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as BiocalData);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(BiocalData other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Compares through the getters, so an unset string and one set to an empty string compare
      // equal here.
      if (Signal != other.Signal) return false;
      // object.Equals treats two nulls as equal and a null against a non-null as unequal before
      // calling the Timestamp's own Equals.
      if (!object.Equals(Timestamp, other.Timestamp)) return false;
      if (!object.Equals(Duration, other.Duration)) return false;
      if (StepId != other.StepId) return false;
      if (Notes != other.Notes) return false;
      if (AutoSize != other.AutoSize) return false;
      // Two messages that differ only in unrecognised fields are therefore not equal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each present field; absent fields and a false AutoSize
      // leave the hash unchanged.
      int hash = 1;
      if (HasSignal) hash ^= Signal.GetHashCode();
      if (timestamp_ != null) hash ^= Timestamp.GetHashCode();
      if (duration_ != null) hash ^= Duration.GetHashCode();
      if (HasStepId) hash ^= StepId.GetHashCode();
      if (HasNotes) hash ^= Notes.GetHashCode();
      if (AutoSize != false) hash ^= AutoSize.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString() {
      // Produces the diagnostic JSON form, which is also what the debugger display shows.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (HasSignal) {
        // Each tag is the field number shifted left three bits, ORed with the wire type: 10 is
        // field 1 with wire type 2 (length-delimited), and 18, 26, 34 and 42 follow the same
        // pattern for fields 2 to 5.
        output.WriteRawTag(10);
        output.WriteString(Signal);
      }
      if (timestamp_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(Timestamp);
      }
      if (duration_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(Duration);
      }
      if (HasStepId) {
        output.WriteRawTag(34);
        output.WriteString(StepId);
      }
      if (HasNotes) {
        output.WriteRawTag(42);
        output.WriteString(Notes);
      }
      if (AutoSize != false) {
        // 48 is field 6 shifted left three bits with wire type 0 (varint); only true is written.
        output.WriteRawTag(48);
        output.WriteBool(AutoSize);
      }
      if (_unknownFields != null) {
        // Unrecognised fields go out after the known ones, in the order they were read.
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      // Has to match InternalWriteTo exactly. Each leading 1 is the one-byte tag, which fits
      // because every field number is below 16, and the compute helpers add the length prefix and
      // the payload.
      int size = 0;
      if (HasSignal) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Signal);
      }
      if (timestamp_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Timestamp);
      }
      if (duration_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Duration);
      }
      if (HasStepId) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(StepId);
      }
      if (HasNotes) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Notes);
      }
      if (AutoSize != false) {
        // One byte for tag 48 plus one byte for the bool varint.
        size += 1 + 1;
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(BiocalData other) {
      if (other == null) {
        return;
      }
      // Only fields set in other are copied, so an unset string in other never clears the value
      // here.
      if (other.HasSignal) {
        Signal = other.Signal;
      }
      if (other.timestamp_ != null) {
        // A missing submessage is created empty and then merged field by field, rather than
        // replaced by other's instance, so no reference to other is kept.
        if (timestamp_ == null) {
          Timestamp = new global::Google.Protobuf.WellKnownTypes.Timestamp();
        }
        Timestamp.MergeFrom(other.Timestamp);
      }
      if (other.duration_ != null) {
        if (duration_ == null) {
          Duration = new global::Google.Protobuf.WellKnownTypes.Duration();
        }
        Duration.MergeFrom(other.Duration);
      }
      if (other.HasStepId) {
        StepId = other.StepId;
      }
      if (other.HasNotes) {
        Notes = other.Notes;
      }
      // A false in other cannot reset a true here, because false is indistinguishable from unset.
      if (other.AutoSize != false) {
        AutoSize = other.AutoSize;
      }
      // Appends other's unknown fields to this instance's set, creating the set if needed.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // Merges into the current contents rather than resetting them first; fields read from the
      // stream overwrite or merge with what is already set.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or the current length limit, which ends the
      // loop.
      while ((tag = input.ReadTag()) != 0) {
      // The low three bits hold the wire type, and 4 marks the end of a group; returning leaves
      // that tag for the enclosing group reader to check.
      if ((tag & 7) == 4) {
        // Abort on any end group tag.
        return;
      }
      switch(tag) {
          default:
            // Also catches a known field number arriving with an unexpected wire type, for example
            // field 1 as a varint (tag 8), which is preserved rather than rejected.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // If the field appears more than once, the last occurrence wins.
            Signal = input.ReadString();
            break;
          }
          case 18: {
            // A repeated occurrence is merged into the existing Timestamp instead of replacing it.
            if (timestamp_ == null) {
              Timestamp = new global::Google.Protobuf.WellKnownTypes.Timestamp();
            }
            input.ReadMessage(Timestamp);
            break;
          }
          case 26: {
            // Same merge-on-repeat handling as Timestamp.
            if (duration_ == null) {
              Duration = new global::Google.Protobuf.WellKnownTypes.Duration();
            }
            input.ReadMessage(Duration);
            break;
          }
          case 34: {
            StepId = input.ReadString();
            break;
          }
          case 42: {
            Notes = input.ReadString();
            break;
          }
          case 48: {
            // Any nonzero varint reads as true, and a later occurrence overrides an earlier one.
            AutoSize = input.ReadBool();
            break;
          }
        }
      }
    }

  }
  #endregion

}

#endregion Designer generated code
