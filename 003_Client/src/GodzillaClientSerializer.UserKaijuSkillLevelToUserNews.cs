/*
 * Converts a set of client model objects to and from the protocol buffer wire format using
 * hand-coded routines inside a partial protobuf-net TypeModel. Each Write method first rejects
 * subclasses. It then emits the properties in ascending field-number order, leaving out integer
 * fields equal to zero and string fields that are null, while DateTime fields are always written.
 * Each Read method loops over incoming field headers until the reader reports none, creates the
 * target object only when the caller passed null, registers that object with the reader, and skips
 * any field number it does not recognize. Field numbers in a writer must stay in step with the
 * cases that read them back, or data will not round-trip.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;
using Ixvorio.GProject.Client.Models;

/// <summary>
/// Contains model serialization assemblies for fast, memory efficient model serialization
/// </summary>
public sealed partial class GodzillaClientSerializer : ProtoBuf.Meta.TypeModel {

#pragma warning disable 0612
#pragma warning disable 0414
    /// <summary>
    /// Serializes a UserKaijuSkillLevel as ten varint fields numbered 1 to 10. A value of zero
    /// produces no bytes, so an instance whose properties are all zero writes an empty message.
    /// </summary>
    private static void Write(Ixvorio.GProject.Client.Models.UserKaijuSkillLevel obj, ProtoWriter writer) {
        // The exact runtime type is compared, so an instance of a class derived from
        // UserKaijuSkillLevel is handed to ThrowUnexpectedSubtype instead of being written.
        if (obj.GetType() != typeof(Ixvorio.GProject.Client.Models.UserKaijuSkillLevel)) ThrowUnexpectedSubtype(typeof(Ixvorio.GProject.Client.Models.UserKaijuSkillLevel), obj.GetType());
        // On reading, an absent field leaves the property at whatever the object already holds.
        // For example, UserId 0 costs no bytes, while UserId 5 costs one header byte plus one
        // varint byte.
        if (obj.UserId != default(long)) {
            ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            ProtoWriter.WriteInt64(obj.UserId, writer);
        }

        if (obj.UserKaijuId != default(long)) {
            ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
            ProtoWriter.WriteInt64(obj.UserKaijuId, writer);
        }

        // Int32 values go out as plain varints. A negative value such as -1 is sign-extended to 64
        // bits and takes ten bytes, while values from 0 to 127 take one byte.
        if (obj.Skill0 != default(int)) {
            ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
            ProtoWriter.WriteInt32(obj.Skill0, writer);
        }

        if (obj.Skill1 != default(int)) {
            ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
            ProtoWriter.WriteInt32(obj.Skill1, writer);
        }

        if (obj.Skill2 != default(int)) {
            ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);
            ProtoWriter.WriteInt32(obj.Skill2, writer);
        }

        if (obj.Skill3 != default(int)) {
            ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer);
            ProtoWriter.WriteInt32(obj.Skill3, writer);
        }

        if (obj.Skill4 != default(int)) {
            ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, writer);
            ProtoWriter.WriteInt32(obj.Skill4, writer);
        }

        if (obj.LeaderSkill != default(int)) {
            ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, writer);
            ProtoWriter.WriteInt32(obj.LeaderSkill, writer);
        }

        if (obj.CombinationSkill != default(int)) {
            ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.Variant, writer);
            ProtoWriter.WriteInt32(obj.CombinationSkill, writer);
        }

        if (obj.PvpSkill != default(int)) {
            ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.Variant, writer);
            ProtoWriter.WriteInt32(obj.PvpSkill, writer);
        }
    }

    /// <summary>
    /// Fills obj from the reader and returns it. obj may be null, in which case a new instance is
    /// created when first needed. It may also be an existing object, and then only properties whose
    /// fields appear in the stream are overwritten.
    /// </summary>
    private static Ixvorio.GProject.Client.Models.UserKaijuSkillLevel Read(Ixvorio.GProject.Client.Models.UserKaijuSkillLevel obj, ProtoReader reader) {
        int fieldNumber;
        // ReadFieldHeader yields the next field number, and a result of zero or less ends the loop
        // at the end of this message. Fields may arrive in any order, and a field that appears
        // twice simply overwrites the earlier value.
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
            switch (fieldNumber) {
            case 1:
                // The instance is created lazily inside each case and passed to NoteObject at
                // once, so the reader knows about the object before any property is set. The same
                // pattern repeats in every case below.
                if (obj == null) ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.UserKaijuSkillLevel(), reader);
obj.UserId = reader.ReadInt64();
                break;
            case 2:
                if (obj == null) ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.UserKaijuSkillLevel(), reader);
obj.UserKaijuId = reader.ReadInt64();
                break;
            case 3:
                if (obj == null) ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.UserKaijuSkillLevel(), reader);
obj.Skill0 = reader.ReadInt32();
                break;
            case 4:
                if (obj == null) ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.UserKaijuSkillLevel(), reader);
obj.Skill1 = reader.ReadInt32();
                break;
            case 5:
                if (obj == null) ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.UserKaijuSkillLevel(), reader);
obj.Skill2 = reader.ReadInt32();
                break;
            case 6:
                if (obj == null) ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.UserKaijuSkillLevel(), reader);
obj.Skill3 = reader.ReadInt32();
                break;
            case 7:
                if (obj == null) ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.UserKaijuSkillLevel(), reader);
obj.Skill4 = reader.ReadInt32();
                break;
            case 8:
                if (obj == null) ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.UserKaijuSkillLevel(), reader);
obj.LeaderSkill = reader.ReadInt32();
                break;
            case 9:
                if (obj == null) ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.UserKaijuSkillLevel(), reader);
obj.CombinationSkill = reader.ReadInt32();
                break;
            case 10:
                if (obj == null) ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.UserKaijuSkillLevel(), reader);
obj.PvpSkill = reader.ReadInt32();
                break;
			// An unknown field number, for example 11, still forces creation of the object.
			// SkipField then consumes that field's bytes so the loop can move on to the next
			// header.
			default:
				if (obj == null) ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.UserKaijuSkillLevel(), reader);
                reader.SkipField();
                break;
			}
         // When the message contained no fields at all, the loop body never ran, so a default
         // instance is created here. As a result, the method never returns null.
         if (obj == null) ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.UserKaijuSkillLevel(), reader);
return obj;
    }

    /// <summary>
    /// Writes UserKeyWordItem with two optional integer fields and one DateTime.
    /// KeyWordItemMasterId is an int while UserId is a long, so each is compared and written with
    /// its own width.
    /// </summary>
    private static void Write(Ixvorio.GProject.Client.Models.UserKeyWordItem obj, ProtoWriter writer) {
        if (obj.GetType() != typeof(Ixvorio.GProject.Client.Models.UserKeyWordItem)) ThrowUnexpectedSubtype(typeof(Ixvorio.GProject.Client.Models.UserKeyWordItem), obj.GetType());
        if (obj.UserId != default(long)) {
            ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            ProtoWriter.WriteInt64(obj.UserId, writer);
        }

        if (obj.KeyWordItemMasterId != default(int)) {
            ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
            ProtoWriter.WriteInt32(obj.KeyWordItemMasterId, writer);
        }

		// Created is written with no default check, so even a default DateTime produces a header.
		// The String wire type is used because BclHelpers encodes the DateTime as a
		// length-prefixed nested message.
		ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
		ProtoBuf.BclHelpers.WriteDateTime(obj.Created, writer);
    }
    /// <summary>
    /// Mirrors the UserKeyWordItem writer: fields 1 and 2 are varints, and field 3 is the nested
    /// DateTime message.
    /// </summary>
    private static Ixvorio.GProject.Client.Models.UserKeyWordItem Read(Ixvorio.GProject.Client.Models.UserKeyWordItem obj, ProtoReader reader) {
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
            switch (fieldNumber) {
            case 1:
                if (obj == null) ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.UserKeyWordItem(), reader);
obj.UserId = reader.ReadInt64();
                break;
            case 2:
                if (obj == null) ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.UserKeyWordItem(), reader);
obj.KeyWordItemMasterId = reader.ReadInt32();
                break;
            case 3:
                if (obj == null) ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.UserKeyWordItem(), reader);
// ReadDateTime consumes the nested length-prefixed block written by WriteDateTime. The two must
// stay paired, or the bytes that follow will be misread.
obj.Created = ProtoBuf.BclHelpers.ReadDateTime(reader);
                break;
			default:
				if (obj == null) ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.UserKeyWordItem(), reader);
                reader.SkipField();
                break;
			}
         if (obj == null) ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.UserKeyWordItem(), reader);
return obj;
    }

    /// <summary>
    /// Writes UserMission using only varint fields. It has no DateTime or string member, so a
    /// mission whose five properties are all zero serializes to zero bytes.
    /// </summary>
    private static void Write(Ixvorio.GProject.Client.Models.UserMission obj, ProtoWriter writer) {
        if (obj.GetType() != typeof(Ixvorio.GProject.Client.Models.UserMission)) ThrowUnexpectedSubtype(typeof(Ixvorio.GProject.Client.Models.UserMission), obj.GetType());
        if (obj.UserId != default(long)) {
            ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            ProtoWriter.WriteInt64(obj.UserId, writer);
        }

        if (obj.PointMasterId != default(long)) {
            ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
            ProtoWriter.WriteInt64(obj.PointMasterId, writer);
        }

        // CanChallenge is carried as an int, so any non-zero value is written as it is and zero is
        // omitted.
        if (obj.CanChallenge != default(int)) {
            ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
            ProtoWriter.WriteInt32(obj.CanChallenge, writer);
        }

        if (obj.ChallengeCount != default(int)) {
            ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
            ProtoWriter.WriteInt32(obj.ChallengeCount, writer);
        }

        if (obj.ClearCount != default(int)) {
            ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);
            ProtoWriter.WriteInt32(obj.ClearCount, writer);
        }
    }

    /// <summary>
    /// Reads UserMission fields 1 through 5. PointMasterId is read with ReadInt64 to match the long
    /// written by the writer, so the Int64 and Int32 choices must change together on both sides.
    /// </summary>
    private static Ixvorio.GProject.Client.Models.UserMission Read(Ixvorio.GProject.Client.Models.UserMission obj, ProtoReader reader) {
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
            switch (fieldNumber) {
            case 1:
                if (obj == null) ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.UserMission(), reader);
obj.UserId = reader.ReadInt64();
                break;
            case 2:
                if (obj == null) ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.UserMission(), reader);
obj.PointMasterId = reader.ReadInt64();
                break;
            case 3:
                if (obj == null) ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.UserMission(), reader);
obj.CanChallenge = reader.ReadInt32();
                break;
            case 4:
                if (obj == null) ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.UserMission(), reader);
obj.ChallengeCount = reader.ReadInt32();
                break;
            case 5:
                if (obj == null) ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.UserMission(), reader);
obj.ClearCount = reader.ReadInt32();
                break;
			default:
				if (obj == null) ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.UserMission(), reader);
                reader.SkipField();
                break;
			}
         if (obj == null) ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.UserMission(), reader);
return obj;
    }

    /// <summary>
    /// Writes UserMissionContinue: two long ids, the wave number, an optional string, and a
    /// DateTime that is always emitted last as field 5.
    /// </summary>
    private static void Write(Ixvorio.GProject.Client.Models.UserMissionContinue obj, ProtoWriter writer) {
        if (obj.GetType() != typeof(Ixvorio.GProject.Client.Models.UserMissionContinue)) ThrowUnexpectedSubtype(typeof(Ixvorio.GProject.Client.Models.UserMissionContinue), obj.GetType());
        if (obj.UserId != default(long)) {
            ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            ProtoWriter.WriteInt64(obj.UserId, writer);
        }

        if (obj.PointMasterId != default(long)) {
            ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
            ProtoWriter.WriteInt64(obj.PointMasterId, writer);
        }

        if (obj.Wave != default(int)) {
            ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
            ProtoWriter.WriteInt32(obj.Wave, writer);
        }

        // A null MissionContinueData is left out entirely, whereas an empty string is still
        // written as a header plus a zero length.
        if(obj.MissionContinueData != null) {
           ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);
              ProtoWriter.WriteString(obj.MissionContinueData, writer);
        }
		// Because this header is written unconditionally, even the smallest UserMissionContinue
		// message still contains field 5.
		ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, writer);
		ProtoBuf.BclHelpers.WriteDateTime(obj.Created, writer);
    }

    /// <summary>
    /// Reads UserMissionContinue. When field 4 is absent, MissionContinueData keeps whatever value
    /// the object held before reading, which for a freshly created instance is the model's own
    /// initial value.
    /// </summary>
    private static Ixvorio.GProject.Client.Models.UserMissionContinue Read(Ixvorio.GProject.Client.Models.UserMissionContinue obj, ProtoReader reader) {
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
            switch (fieldNumber) {
            case 1:
                if (obj == null) ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.UserMissionContinue(), reader);
obj.UserId = reader.ReadInt64();
                break;
            case 2:
                if (obj == null) ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.UserMissionContinue(), reader);
obj.PointMasterId = reader.ReadInt64();
                break;
            case 3:
                if (obj == null) ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.UserMissionContinue(), reader);
obj.Wave = reader.ReadInt32();
                break;
            case 4:
                if (obj == null) ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.UserMissionContinue(), reader);
// The string is read into a local first and assigned only when it is non-null, so a null result
// never overwrites an existing value on a passed-in object.
var missionContinueDataAux = reader.ReadString();if (missionContinueDataAux != null) obj.MissionContinueData = missionContinueDataAux;
                break;
            case 5:
                if (obj == null) ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.UserMissionContinue(), reader);
obj.Created = ProtoBuf.BclHelpers.ReadDateTime(reader);
                break;
			default:
				if (obj == null) ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.UserMissionContinue(), reader);
                reader.SkipField();
                break;
			}
         if (obj == null) ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.UserMissionContinue(), reader);
return obj;
    }

    /// <summary>
    /// Writes UserMissionData. The string field 3 sits between the two ids and the integer field 4,
    /// which keeps the fields in ascending number order.
    /// </summary>
    private static void Write(Ixvorio.GProject.Client.Models.UserMissionData obj, ProtoWriter writer) {
        if (obj.GetType() != typeof(Ixvorio.GProject.Client.Models.UserMissionData)) ThrowUnexpectedSubtype(typeof(Ixvorio.GProject.Client.Models.UserMissionData), obj.GetType());
        if (obj.UserId != default(long)) {
            ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            ProtoWriter.WriteInt64(obj.UserId, writer);
        }

        if (obj.PointMasterId != default(long)) {
            ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
            ProtoWriter.WriteInt64(obj.PointMasterId, writer);
        }

        if(obj.MissionData != null) {
           ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
              ProtoWriter.WriteString(obj.MissionData, writer);
        }
        // A MissionStatus of zero is omitted, so a reader cannot tell a status explicitly set to 0
        // from one that was never sent.
        if (obj.MissionStatus != default(int)) {
            ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
            ProtoWriter.WriteInt32(obj.MissionStatus, writer);
        }

		ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, writer);
		ProtoBuf.BclHelpers.WriteDateTime(obj.Created, writer);
    }

    /// <summary>
    /// Reads UserMissionData. Field 3 uses the same null-guarded string assignment as
    /// UserMissionContinue, and field 5 uses the paired DateTime reader.
    /// </summary>
    private static Ixvorio.GProject.Client.Models.UserMissionData Read(Ixvorio.GProject.Client.Models.UserMissionData obj, ProtoReader reader) {
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
            switch (fieldNumber) {
            case 1:
                if (obj == null) ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.UserMissionData(), reader);
obj.UserId = reader.ReadInt64();
                break;
            case 2:
                if (obj == null) ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.UserMissionData(), reader);
obj.PointMasterId = reader.ReadInt64();
                break;
            case 3:
                if (obj == null) ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.UserMissionData(), reader);
// Only a non-null string replaces MissionData, so merging into an existing object keeps its
// previous text when the reader yields null.
var missionDataAux = reader.ReadString();if (missionDataAux != null) obj.MissionData = missionDataAux;
                break;
            case 4:
                if (obj == null) ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.UserMissionData(), reader);
obj.MissionStatus = reader.ReadInt32();
                break;
            case 5:
                if (obj == null) ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.UserMissionData(), reader);
obj.Created = ProtoBuf.BclHelpers.ReadDateTime(reader);
                break;
			default:
				if (obj == null) ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.UserMissionData(), reader);
                reader.SkipField();
                break;
			}
         if (obj == null) ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.UserMissionData(), reader);
return obj;
    }

    /// <summary>
    /// Writes UserMissionFriend: the user and friend ids as optional varints, and LimitTime as an
    /// always-present nested DateTime under field 3.
    /// </summary>
    private static void Write(Ixvorio.GProject.Client.Models.UserMissionFriend obj, ProtoWriter writer) {
        if (obj.GetType() != typeof(Ixvorio.GProject.Client.Models.UserMissionFriend)) ThrowUnexpectedSubtype(typeof(Ixvorio.GProject.Client.Models.UserMissionFriend), obj.GetType());
        if (obj.UserId != default(long)) {
            ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            ProtoWriter.WriteInt64(obj.UserId, writer);
        }

        if (obj.FriendUserId != default(long)) {
            ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
            ProtoWriter.WriteInt64(obj.FriendUserId, writer);
        }

		// LimitTime is written even when it holds the default DateTime, so every serialized
		// UserMissionFriend carries field 3.
		ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
		ProtoBuf.BclHelpers.WriteDateTime(obj.LimitTime, writer);
    }

    /// <summary>
    /// Reads UserMissionFriend. Field 3 is decoded with ReadDateTime, so any change to how the
    /// writer encodes LimitTime needs the same change here.
    /// </summary>
    private static Ixvorio.GProject.Client.Models.UserMissionFriend Read(Ixvorio.GProject.Client.Models.UserMissionFriend obj, ProtoReader reader) {
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
            switch (fieldNumber) {
            case 1:
                if (obj == null) ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.UserMissionFriend(), reader);
obj.UserId = reader.ReadInt64();
                break;
            case 2:
                if (obj == null) ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.UserMissionFriend(), reader);
obj.FriendUserId = reader.ReadInt64();
                break;
            case 3:
                if (obj == null) ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.UserMissionFriend(), reader);
obj.LimitTime = ProtoBuf.BclHelpers.ReadDateTime(reader);
                break;
			default:
				if (obj == null) ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.UserMissionFriend(), reader);
                reader.SkipField();
                break;
			}
         if (obj == null) ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.UserMissionFriend(), reader);
return obj;
    }

    /// <summary>
    /// Writes UserModelChange with an optional long, an optional int named Password, and two
    /// DateTime values, Created and Expired. Both DateTime values are always written, in that
    /// order, as fields 3 and 4.
    /// </summary>
    private static void Write(Ixvorio.GProject.Client.Models.UserModelChange obj, ProtoWriter writer) {
        if (obj.GetType() != typeof(Ixvorio.GProject.Client.Models.UserModelChange)) ThrowUnexpectedSubtype(typeof(Ixvorio.GProject.Client.Models.UserModelChange), obj.GetType());
        if (obj.UserId != default(long)) {
            ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            ProtoWriter.WriteInt64(obj.UserId, writer);
        }

        if (obj.Password != default(int)) {
            ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
            ProtoWriter.WriteInt32(obj.Password, writer);
        }

		// Created and Expired each open their own nested message, so each header must come right
		// before its write call. Swapping the field numbers here without swapping the read cases
		// would exchange the two times on read.
		ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
		ProtoBuf.BclHelpers.WriteDateTime(obj.Created, writer);
		ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);
		ProtoBuf.BclHelpers.WriteDateTime(obj.Expired, writer);
    }

    /// <summary>
    /// Reads UserModelChange. Created and Expired are matched by field number rather than by
    /// position, so their order in the stream does not matter.
    /// </summary>
    private static Ixvorio.GProject.Client.Models.UserModelChange Read(Ixvorio.GProject.Client.Models.UserModelChange obj, ProtoReader reader) {
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
            switch (fieldNumber) {
            case 1:
                if (obj == null) ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.UserModelChange(), reader);
obj.UserId = reader.ReadInt64();
                break;
            case 2:
                if (obj == null) ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.UserModelChange(), reader);
obj.Password = reader.ReadInt32();
                break;
            case 3:
                if (obj == null) ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.UserModelChange(), reader);
obj.Created = ProtoBuf.BclHelpers.ReadDateTime(reader);
                break;
            case 4:
                if (obj == null) ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.UserModelChange(), reader);
obj.Expired = ProtoBuf.BclHelpers.ReadDateTime(reader);
                break;
			default:
				if (obj == null) ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.UserModelChange(), reader);
                reader.SkipField();
                break;
			}
         if (obj == null) ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.UserModelChange(), reader);
return obj;
    }

    /// <summary>
    /// Writes UserNews: an optional long UserId, an optional string UserNewsId under field 2, and
    /// an optional Count under field 3. It has no DateTime member, so every field here can be
    /// omitted.
    /// </summary>
    private static void Write(Ixvorio.GProject.Client.Models.UserNews obj, ProtoWriter writer) {
        if (obj.GetType() != typeof(Ixvorio.GProject.Client.Models.UserNews)) ThrowUnexpectedSubtype(typeof(Ixvorio.GProject.Client.Models.UserNews), obj.GetType());
        if (obj.UserId != default(long)) {
            ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            ProtoWriter.WriteInt64(obj.UserId, writer);
        }

        // UserNewsId is a string, so it goes out as a length-prefixed String wire field. It is
        // skipped only when null, not when empty.
        if(obj.UserNewsId != null) {
           ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
              ProtoWriter.WriteString(obj.UserNewsId, writer);
        }
        // A Count of zero is omitted like the other integer fields, so a zero count and a missing
        // count look the same to a reader.
        if (obj.Count != default(int)) {
            ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
            ProtoWriter.WriteInt32(obj.Count, writer);
        }
    }
}
#pragma warning restore 0612
#pragma warning restore 0414
