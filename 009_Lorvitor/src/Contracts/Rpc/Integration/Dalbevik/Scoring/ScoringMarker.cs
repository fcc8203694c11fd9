/*
 * Defines a protobuf message with five optional sub-messages (event type, signal, timestamp,
 * duration, deleted), a string-to-string property map and a one-member oneof that holds an
 * analysis id. Reading goes through Parser or MergeFrom(CodedInputStream), which reach
 * InternalMergeFrom and switch on each wire tag. Writing goes through WriteTo into
 * InternalWriteTo, and CalculateSize gives the byte count of that same encoding. Tags the switch
 * does not know are kept in _unknownFields and written back after the known fields, so a
 * parse-and-write round trip keeps them. Clone, Equals, GetHashCode, both merges, writing and
 * sizing each walk the same field set, so a new field has to be added to every one of them.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Lorvitor.Contracts.Rpc.Integration.Dalbevik.Scoring {
    /// <summary>
    /// A scoring marker
    /// </summary>
    [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
    public sealed class ScoringMarker : pb::IMessage<ScoringMarker>
        , pb::IBufferMessage
    {
        /// <summary>
        /// The factory makes an empty instance, which parsing then fills through InternalMergeFrom.
        /// </summary>
        private static readonly pb::MessageParser<ScoringMarker> _parser = new pb::MessageParser<ScoringMarker>(() => new ScoringMarker());
        /// <summary>
        /// Stays null until an unrecognised tag is read or merged in, and every user checks it for
        /// null first.
        /// </summary>
        private pb::UnknownFieldSet _unknownFields;

        public static pb::MessageParser<ScoringMarker> Parser { get { return _parser; } }

        public static pbr::MessageDescriptor Descriptor {
          // Looks up this message's descriptor at position 11 in the message list of
          // ScoringReflection's file descriptor, so that index must match where this message sits
          // in that file.
          get { return global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.Scoring.ScoringReflection.Descriptor.MessageTypes[11]; }
        }
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        public ScoringMarker() {
        }

        /// <summary>
        /// Each non-null sub-message is cloned, so the copy shares no mutable sub-message with the
        /// source. The analysis id is copied only when the oneof is set, and the setter carries the
        /// case over with it.
        /// </summary>
        public ScoringMarker(ScoringMarker other) : this() {
          eventType_ = other.eventType_ != null ? other.eventType_.Clone() : null;
          signal_ = other.signal_ != null ? other.signal_.Clone() : null;
          timestamp_ = other.timestamp_ != null ? other.timestamp_.Clone() : null;
          duration_ = other.duration_ != null ? other.duration_.Clone() : null;
          deleted_ = other.deleted_ != null ? other.deleted_.Clone() : null;
          properties_ = other.properties_.Clone();
          switch (other.MaybeAnalysisIdCase) {
            case MaybeAnalysisIdOneofCase.AnalysisId:
              AnalysisId = other.AnalysisId;
              break;
          }

          // Unknown fields are cloned as well, so bytes kept from parsing survive in the copy.
          _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        public ScoringMarker Clone() {
          return new ScoringMarker(this);
        }

        /// <summary>Field number for the "eventType" field.</summary>
        public const int EventTypeFieldNumber = 1;
        /// <summary>
        /// A null value means the field is absent. The setter accepts null, and writing, sizing,
        /// hashing and merging all skip a null sub-message.
        /// </summary>
        private global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.Scoring.Type eventType_;
        public global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.Scoring.Type EventType {
          get { return eventType_; }
          set {
            eventType_ = value;
          }
        }

        /// <summary>Field number for the "signal" field.</summary>
        public const int SignalFieldNumber = 2;
        private global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.Scoring.Signal signal_;
        public global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.Scoring.Signal Signal {
          get { return signal_; }
          set {
            signal_ = value;
          }
        }

        /// <summary>Field number for the "timestamp" field.</summary>
        public const int TimestampFieldNumber = 3;
        private global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.Scoring.Timestamp timestamp_;
        public global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.Scoring.Timestamp Timestamp {
          get { return timestamp_; }
          set {
            timestamp_ = value;
          }
        }

        /// <summary>Field number for the "duration" field.</summary>
        public const int DurationFieldNumber = 4;
        private global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.Scoring.Duration duration_;
        public global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.Scoring.Duration Duration {
          get { return duration_; }
          set {
            duration_ = value;
          }
        }

        /// <summary>Field number for the "deleted" field.</summary>
        public const int DeletedFieldNumber = 5;
        private global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.Scoring.Deleted deleted_;
        public global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.Scoring.Deleted Deleted {
          get { return deleted_; }
          set {
            deleted_ = value;
          }
        }

        /// <summary>Field number for the "properties" field.</summary>
        public const int PropertiesFieldNumber = 6;
        /// <summary>
        /// Each map entry is written under tag 50 (field 6, length-delimited) as a nested record.
        /// Inside it the key goes under tag 10 and the value under tag 18, and both default to the
        /// empty string.
        /// </summary>
        private static readonly pbc::MapField<string, string>.Codec _map_properties_codec
            = new pbc::MapField<string, string>.Codec(pb::FieldCodec.ForString(10, ""), pb::FieldCodec.ForString(18, ""), 50);
        private readonly pbc::MapField<string, string> properties_ = new pbc::MapField<string, string>();
        public pbc::MapField<string, string> Properties {
          get { return properties_; }
        }

        /// <summary>Field number for the "analysis_id" field.</summary>
        public const int AnalysisIdFieldNumber = 7;
        /// <summary>
        /// The getter returns "" when the oneof is unset, so this property alone cannot tell unset
        /// from empty. Use HasAnalysisId or MaybeAnalysisIdCase for that.
        /// </summary>
        [global::System.ObsoleteAttribute]
        public string AnalysisId {
          get { return HasAnalysisId ? (string) maybeAnalysisId_ : ""; }
          set {
            // CheckNotNull throws on null. Any accepted value, even "", selects the AnalysisId
            // case.
            maybeAnalysisId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            maybeAnalysisIdCase_ = MaybeAnalysisIdOneofCase.AnalysisId;
          }
        }
        /// <summary>Gets whether the "analysis_id" field is set</summary>
        [global::System.ObsoleteAttribute]
        public bool HasAnalysisId {
          get { return maybeAnalysisIdCase_ == MaybeAnalysisIdOneofCase.AnalysisId; }
        }
        /// <summary>Clears the value of the "analysis_id" field</summary>
        [global::System.ObsoleteAttribute]
        public void ClearAnalysisId() {
          // The guard keeps this method from resetting some other oneof case. With only one case
          // defined, it matches whenever anything is set.
          if (HasAnalysisId) {
            ClearMaybeAnalysisId();
          }
        }

        /// <summary>
        /// This boxed storage is shared by every case of the oneof. While the case is AnalysisId it
        /// holds a string, and the getter's cast relies on that.
        /// </summary>
        private object maybeAnalysisId_;
        /// <summary>Enum of possible cases for the "maybe_analysis_id" oneof.</summary>
        public enum MaybeAnalysisIdOneofCase {
          None = 0,
          /// <summary>
          /// The case value equals the field number 7.
          /// </summary>
          AnalysisId = 7,
        }
        private MaybeAnalysisIdOneofCase maybeAnalysisIdCase_ = MaybeAnalysisIdOneofCase.None;
        public MaybeAnalysisIdOneofCase MaybeAnalysisIdCase {
          get { return maybeAnalysisIdCase_; }
        }

        /// <summary>
        /// Resets the case and the stored value together, so HasAnalysisId and the getter stay in
        /// agreement.
        /// </summary>
        public void ClearMaybeAnalysisId() {
          maybeAnalysisIdCase_ = MaybeAnalysisIdOneofCase.None;
          maybeAnalysisId_ = null;
        }

        public override bool Equals(object other) {
          return Equals(other as ScoringMarker);
        }

        public bool Equals(ScoringMarker other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          if (!object.Equals(EventType, other.EventType)) return false;
          if (!object.Equals(Signal, other.Signal)) return false;
          if (!object.Equals(Timestamp, other.Timestamp)) return false;
          if (!object.Equals(Duration, other.Duration)) return false;
          if (!object.Equals(Deleted, other.Deleted)) return false;
          if (!Properties.Equals(other.Properties)) return false;
          // An unset message and one set to "" both read "" here and pass this check. The case
          // comparison on the next line tells them apart.
          if (AnalysisId != other.AnalysisId) return false;
          if (MaybeAnalysisIdCase != other.MaybeAnalysisIdCase) return false;
          return Equals(_unknownFields, other._unknownFields);
        }

        public override int GetHashCode() {
          // XORs the hash of each present field into a seed of 1, and absent sub-messages add
          // nothing. The oneof case value (0 or 7) is mixed in too, so unset and set-to-empty
          // contribute different values.
          int hash = 1;
          if (eventType_ != null) hash ^= EventType.GetHashCode();
          if (signal_ != null) hash ^= Signal.GetHashCode();
          if (timestamp_ != null) hash ^= Timestamp.GetHashCode();
          if (duration_ != null) hash ^= Duration.GetHashCode();
          if (deleted_ != null) hash ^= Deleted.GetHashCode();
          hash ^= Properties.GetHashCode();
          if (HasAnalysisId) hash ^= AnalysisId.GetHashCode();
          hash ^= (int) maybeAnalysisIdCase_;
          if (_unknownFields != null) {
            hash ^= _unknownFields.GetHashCode();
          }
          return hash;
        }

        public override string ToString() {
          // Renders a JSON diagnostic form through JsonFormatter.
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        public void WriteTo(pb::CodedOutputStream output) {
          // WriteRawMessage sends control into InternalWriteTo below.
          output.WriteRawMessage(this);
        }

        /// <summary>
        /// Writes fields in ascending field-number order. Each present sub-message gets a one-byte
        /// tag, which is the field number shifted left three and ORed with wire type 2, so field 3
        /// gives 26. The tag is followed by a length-prefixed body.
        /// </summary>
        void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
          if (eventType_ != null) {
            output.WriteRawTag(10);
            output.WriteMessage(EventType);
          }
          if (signal_ != null) {
            output.WriteRawTag(18);
            output.WriteMessage(Signal);
          }
          if (timestamp_ != null) {
            output.WriteRawTag(26);
            output.WriteMessage(Timestamp);
          }
          if (duration_ != null) {
            output.WriteRawTag(34);
            output.WriteMessage(Duration);
          }
          if (deleted_ != null) {
            output.WriteRawTag(42);
            output.WriteMessage(Deleted);
          }
          // Writes one tag-50 record per map entry, and writes nothing when the map is empty.
          properties_.WriteTo(ref output, _map_properties_codec);
          // Written only when the oneof case is set, so an explicit "" still goes out under tag 58
          // while an unset id does not.
          if (HasAnalysisId) {
            output.WriteRawTag(58);
            output.WriteString(AnalysisId);
          }
          // Preserved unknown fields come last, after all known fields.
          if (_unknownFields != null) {
            _unknownFields.WriteTo(ref output);
          }
        }

        /// <summary>
        /// Mirrors InternalWriteTo. Each present sub-message costs one tag byte, because field
        /// numbers below 16 fit in one varint byte, plus ComputeMessageSize, which covers the
        /// length prefix and the body. A change to one method must be made in the other, or the
        /// computed size and the bytes written will disagree.
        /// </summary>
        public int CalculateSize() {
          int size = 0;
          if (eventType_ != null) {
            size += 1 + pb::CodedOutputStream.ComputeMessageSize(EventType);
          }
          if (signal_ != null) {
            size += 1 + pb::CodedOutputStream.ComputeMessageSize(Signal);
          }
          if (timestamp_ != null) {
            size += 1 + pb::CodedOutputStream.ComputeMessageSize(Timestamp);
          }
          if (duration_ != null) {
            size += 1 + pb::CodedOutputStream.ComputeMessageSize(Duration);
          }
          if (deleted_ != null) {
            size += 1 + pb::CodedOutputStream.ComputeMessageSize(Deleted);
          }
          size += properties_.CalculateSize(_map_properties_codec);
          if (HasAnalysisId) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(AnalysisId);
          }
          if (_unknownFields != null) {
            size += _unknownFields.CalculateSize();
          }
          return size;
        }

        /// <summary>
        /// Merges other into this message, and a null other is ignored. Present sub-messages are
        /// merged recursively into existing ones, with empty ones created first, rather than
        /// replaced. Fields unset in other keep this message's values.
        /// </summary>
        public void MergeFrom(ScoringMarker other) {
          if (other == null) {
            return;
          }
          if (other.eventType_ != null) {
            if (eventType_ == null) {
              EventType = new global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.Scoring.Type();
            }
            EventType.MergeFrom(other.EventType);
          }
          if (other.signal_ != null) {
            if (signal_ == null) {
              Signal = new global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.Scoring.Signal();
            }
            Signal.MergeFrom(other.Signal);
          }
          if (other.timestamp_ != null) {
            if (timestamp_ == null) {
              Timestamp = new global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.Scoring.Timestamp();
            }
            Timestamp.MergeFrom(other.Timestamp);
          }
          if (other.duration_ != null) {
            if (duration_ == null) {
              Duration = new global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.Scoring.Duration();
            }
            Duration.MergeFrom(other.Duration);
          }
          if (other.deleted_ != null) {
            if (deleted_ == null) {
              Deleted = new global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.Scoring.Deleted();
            }
            Deleted.MergeFrom(other.Deleted);
          }
          // Adds other's entries, and on a shared key other's value overwrites this one.
          properties_.MergeFrom(other.properties_);
          // Copied only when other has the case set, so an unset oneof in other leaves this
          // message's case intact.
          switch (other.MaybeAnalysisIdCase) {
            case MaybeAnalysisIdOneofCase.AnalysisId:
              AnalysisId = other.AnalysisId;
              break;
          }

          _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        public void MergeFrom(pb::CodedInputStream input) {
          // ReadRawMessage drives InternalMergeFrom, so parsing into a non-empty instance merges
          // rather than replaces.
          input.ReadRawMessage(this);
        }

        void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
          uint tag;
          // ReadTag returns 0 at end of input, which ends the loop.
          while ((tag = input.ReadTag()) != 0) {
          // The low three bits hold the wire type, and 4 marks an end-group tag. Returning here
          // hands control back to the parser of the enclosing group.
          if ((tag & 7) == 4) {
            // Abort on any end group tag.
            return;
          }
          switch(tag) {
              default:
                // Unrecognised tags, including a known field number with an unexpected wire type,
                // are stored so they can be written back out.
                _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                break;
              // A repeated tag 10 merges into the existing EventType instead of replacing it,
              // which matches MergeFrom(ScoringMarker).
              case 10: {
                if (eventType_ == null) {
                  EventType = new global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.Scoring.Type();
                }
                input.ReadMessage(EventType);
                break;
              }
              case 18: {
                if (signal_ == null) {
                  Signal = new global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.Scoring.Signal();
                }
                input.ReadMessage(Signal);
                break;
              }
              case 26: {
                if (timestamp_ == null) {
                  Timestamp = new global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.Scoring.Timestamp();
                }
                input.ReadMessage(Timestamp);
                break;
              }
              case 34: {
                if (duration_ == null) {
                  Duration = new global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.Scoring.Duration();
                }
                input.ReadMessage(Duration);
                break;
              }
              case 42: {
                if (deleted_ == null) {
                  Deleted = new global::Lorvitor.Contracts.Rpc.Integration.Dalbevik.Scoring.Deleted();
                }
                input.ReadMessage(Deleted);
                break;
              }
              case 50: {
                // Each tag-50 record adds one entry, and a later record with the same key
                // overwrites the earlier value.
                properties_.AddEntriesFrom(ref input, _map_properties_codec);
                break;
              }
              case 58: {
                // Goes through the setter, so the oneof case is selected. A later tag 58
                // overwrites the earlier string.
                AnalysisId = input.ReadString();
                break;
              }
            }
          }
        }
    }
}

#endregion
