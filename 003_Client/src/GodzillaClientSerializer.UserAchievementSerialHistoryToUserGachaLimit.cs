/*
 * Serializes and deserializes eight plain client model types to and from protobuf with
 * hand-written Write and Read pairs on the shared ProtoWriter and ProtoReader. Each Write rejects
 * subclasses and then emits fields in ascending field-number order. Scalars that are zero and
 * strings that are null are left out, while DateTime members are written every time. Each Read
 * loops over field headers and creates the target object only if the caller passed null.
 * Assignments go onto that object, so fields absent from the stream keep whatever value the object
 * already had. The field numbers in each Write must match the case labels in its Read, or stored
 * data will decode into the wrong members.
 */
using System;
using Ixvorio.GProject.Client.Models;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class GodzillaClientSerializer : TypeModel {

        /// <summary>
        /// Encodes a UserAchievementSerialHistory as fields 1 to 5. The numbers and wire types here
        /// are the format that the Read below expects. Renumbering either side alone breaks
        /// round-tripping of data already written.
        /// </summary>
        private static void Write(UserAchievementSerialHistory value, ProtoWriter dest) {
            // The comparison is on the exact runtime type, so a subclass instance throws rather
            // than being written with only the base members.
            if (value.GetType() != typeof(UserAchievementSerialHistory)) 
                ThrowUnexpectedSubtype(typeof(UserAchievementSerialHistory), value.GetType());
            // Zero is omitted to save bytes. On reading, a missing field leaves the member at its
            // current value: 0 on a fresh object, but unchanged when merging into an existing one.
            // For example, an existing UserId of 5 stays 5 after reading a payload written from
            // UserId 0.
            if (value.UserId != 0L) {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
                ProtoWriter.WriteInt64(value.UserId, dest);
            }
            if (value.AchievementSerialMasterId != 0L) {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
                ProtoWriter.WriteInt64(value.AchievementSerialMasterId, dest);
            }
            // A null serial writes nothing, and an empty string writes a header with zero length.
            // Read therefore gets "" back for an empty string and leaves the member untouched for
            // null.
            if (value.AchievementSerial != null) {
                ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                ProtoWriter.WriteString(value.AchievementSerial, dest);
            }
            if (value.IsRead != 0) {
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
                ProtoWriter.WriteInt32(value.IsRead, dest);
            }
            // Created has no default check, so even DateTime.MinValue is written. BclHelpers
            // encodes it as a nested length-prefixed item, which is why the header uses
            // WireType.String.
            ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
            BclHelpers.WriteDateTime(value.Created, dest);
        }
        /// <summary>
        /// Decodes fields into value, or into a new instance if value is null, and returns that
        /// object. Unknown field numbers are skipped, so payloads carrying extra fields from a
        /// newer writer still decode.
        /// </summary>
        private static UserAchievementSerialHistory Read(UserAchievementSerialHistory value, ProtoReader source) {
            int num;
            // ReadFieldHeader returns 0 or less at the end of the current message, which ends the
            // loop. A field number that appears twice simply overwrites the member again, so the
            // last occurrence wins.
            while((num = source.ReadFieldHeader()) > 0) {
                switch (num) {
                    case 1:
                        // Creation is lazy in every case, and NoteObject registers the new
                        // instance with the reader as soon as it exists, before any member is
                        // assigned.
                        if (value == null)
                            ProtoReader.NoteObject(value = new UserAchievementSerialHistory(), source);
                        value.UserId = source.ReadInt64();
                        break;
                    case 2:
                        if (value == null)
                            ProtoReader.NoteObject(value = new UserAchievementSerialHistory(), source);
                        value.AchievementSerialMasterId = source.ReadInt64();
                        break;
                    case 3:
                        if (value == null)
                            ProtoReader.NoteObject(value = new UserAchievementSerialHistory(), source);
                        // A null result leaves AchievementSerial as it was instead of overwriting
                        // it with null.
                        string replacement = source.ReadString();
                        if (replacement != null)
                            value.AchievementSerial = replacement;
                        break;
                    case 4:
                        if (value == null)
                            ProtoReader.NoteObject(value = new UserAchievementSerialHistory(), source);
                        value.IsRead = source.ReadInt32();
                        break;
                    case 5:
                        if (value == null)
                            ProtoReader.NoteObject(value = new UserAchievementSerialHistory(), source);
                        value.Created = BclHelpers.ReadDateTime(source);
                        break;
                    // Even a stream made only of unknown fields still yields an object, because
                    // the instance is created before SkipField consumes the field.
                    default:
                        if (value == null)
                            ProtoReader.NoteObject(value = new UserAchievementSerialHistory(), source);
                        source.SkipField();
                        break;
                }
            }
            // This covers an empty message, where the loop body never runs, so Read never returns
            // null.
            if (value == null)
                ProtoReader.NoteObject(value = new UserAchievementSerialHistory(), source);
            return value;
        }
        
        /// <summary>
        /// Writes a UserActionLog as fields 1 to 7. Fields 3 to 6 are optional strings, and field
        /// 7, Timestamp, is always present.
        /// </summary>
        private static void Write(UserActionLog value, ProtoWriter dest) {
            if (value.GetType() != typeof(UserActionLog)) 
                ThrowUnexpectedSubtype(typeof(UserActionLog), value.GetType());
            // WriteInt32 under WireType.Variant is plain varint encoding, so a negative id such as
            // -1 takes ten bytes on the wire, while small positive ids take one or two.
            if (value.UserActionLogId != 0) {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
                ProtoWriter.WriteInt32(value.UserActionLogId, dest);
            }
            if (value.UserId != 0L) {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
                ProtoWriter.WriteInt64(value.UserId, dest);
            }
            if (value.PageName != null) {
                ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                ProtoWriter.WriteString(value.PageName, dest);
            }
            if (value.Level != null) {
                ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
                ProtoWriter.WriteString(value.Level, dest);
            }
            if (value.Action != null) {
                ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
                ProtoWriter.WriteString(value.Action, dest);
            }
            if (value.Param != null) {
                ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
                ProtoWriter.WriteString(value.Param, dest);
            }
            // Timestamp is written unconditionally, so every encoded UserActionLog is at least as
            // long as this one field.
            ProtoWriter.WriteFieldHeader(7, WireType.String, dest);
            BclHelpers.WriteDateTime(value.Timestamp, dest);
        }
        /// <summary>
        /// Merges fields 1 to 7 into value, creating the object on the first header if needed, and
        /// skips any other field number.
        /// </summary>
        private static UserActionLog Read(UserActionLog value, ProtoReader source) {
            int num;
            while((num = source.ReadFieldHeader()) > 0) {
                switch (num) {
                    case 1:
                        if (value == null)
                            ProtoReader.NoteObject(value = new UserActionLog(), source);
                        value.UserActionLogId = source.ReadInt32();
                        break;
                    case 2:
                        if (value == null)
                            ProtoReader.NoteObject(value = new UserActionLog(), source);
                        value.UserId = source.ReadInt64();
                        break;
                    case 3:
                        if (value == null)
                            ProtoReader.NoteObject(value = new UserActionLog(), source);
                        // The local replacement is declared in case 3 and reused by cases 4 to 6,
                        // because switch sections share one scope. Each string is assigned only
                        // when the read result is non-null.
                        string replacement = source.ReadString();
                        if (replacement != null)
                            value.PageName = replacement;
                        break;
                    case 4:
                        if (value == null)
                            ProtoReader.NoteObject(value = new UserActionLog(), source);
                        replacement = source.ReadString();
                        if (replacement != null)
                            value.Level = replacement;
                        break;
                    case 5:
                        if (value == null)
                            ProtoReader.NoteObject(value = new UserActionLog(), source);
                        replacement = source.ReadString();
                        if (replacement != null)
                            value.Action = replacement;
                        break;
                    case 6:
                        if (value == null)
                            ProtoReader.NoteObject(value = new UserActionLog(), source);
                        replacement = source.ReadString();
                        if (replacement != null)
                            value.Param = replacement;
                        break;
                    case 7:
                        if (value == null)
                            ProtoReader.NoteObject(value = new UserActionLog(), source);
                        value.Timestamp = BclHelpers.ReadDateTime(source);
                        break;
                    default:
                        if (value == null)
                            ProtoReader.NoteObject(value = new UserActionLog(), source);
                        source.SkipField();
                        break;
                }
            }
            // A zero-length message still returns a fresh UserActionLog with default members.
            if (value == null)
                ProtoReader.NoteObject(value = new UserActionLog(), source);
            return value;
        }
        
        /// <summary>
        /// Encodes a UserBirthday. Birthday is a nullable int, so "no value" and "zero" are
        /// distinct states on the wire.
        /// </summary>
        private static void Write(UserBirthday value, ProtoWriter dest) {
            if (value.GetType() != typeof(UserBirthday)) 
                ThrowUnexpectedSubtype(typeof(UserBirthday), value.GetType());
            if (value.UserId != 0L) {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
                ProtoWriter.WriteInt64(value.UserId, dest);
            }
            // The test is for presence, not for zero. Birthday = 0 writes field 2 with value 0,
            // while Birthday = null writes nothing, so a round trip keeps null and 0 apart.
            if (value.Birthday != null) {
                // GetValueOrDefault is safe here because the null case was excluded just above.
                // The result is the stored int.
                int num = value.Birthday.GetValueOrDefault();
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
                ProtoWriter.WriteInt32(num, dest);
            }
        }
        /// <summary>
        /// Decodes a UserBirthday, reading field 2 back into the nullable member.
        /// </summary>
        private static UserBirthday Read(UserBirthday value, ProtoReader source) {
            int num;
            while((num = source.ReadFieldHeader()) > 0) {
                switch (num) {
                    case 1:
                        if (value == null)
                            ProtoReader.NoteObject(value = new UserBirthday(), source);
                        value.UserId = source.ReadInt64();
                        break;
                    case 2:
                        if (value == null)
                            ProtoReader.NoteObject(value = new UserBirthday(), source);
                        // Any field 2 present, including one carrying 0, sets Birthday to a value.
                        // A new object read from a payload without field 2 keeps Birthday null.
                        value.Birthday = (int?) source.ReadInt32();
                        break;
                    default:
                        if (value == null)
                            ProtoReader.NoteObject(value = new UserBirthday(), source);
                        source.SkipField();
                        break;
                }
            }
            if (value == null)
                ProtoReader.NoteObject(value = new UserBirthday(), source);
            return value;
        }
        
        /// <summary>
        /// Encodes a UserComment with three 64-bit ids, an optional body string, and an
        /// always-written Created timestamp.
        /// </summary>
        private static void Write(UserComment value, ProtoWriter dest) {
            if (value.GetType() != typeof(UserComment)) 
                ThrowUnexpectedSubtype(typeof(UserComment), value.GetType());
            if (value.UserId != 0L) {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
                ProtoWriter.WriteInt64(value.UserId, dest);
            }
            if (value.CommentId != 0L) {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
                ProtoWriter.WriteInt64(value.CommentId, dest);
            }
            if (value.CommentUserId != 0L) {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
                ProtoWriter.WriteInt64(value.CommentUserId, dest);
            }
            if (value.Body != null) {
                ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
                ProtoWriter.WriteString(value.Body, dest);
            }
            // As with the other DateTime members, Created goes out even when it holds the default
            // DateTime.
            ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
            BclHelpers.WriteDateTime(value.Created, dest);
        }
        /// <summary>
        /// Decodes a UserComment. Field 4 uses the null-guarded string assignment, and fields 1 to
        /// 3 are read as 64-bit varints to match the writer.
        /// </summary>
        private static UserComment Read(UserComment value, ProtoReader source) {
            int num;
            while((num = source.ReadFieldHeader()) > 0) {
                switch (num) {
                    case 1:
                        if (value == null)
                            ProtoReader.NoteObject(value = new UserComment(), source);
                        value.UserId = source.ReadInt64();
                        break;
                    case 2:
                        if (value == null)
                            ProtoReader.NoteObject(value = new UserComment(), source);
                        value.CommentId = source.ReadInt64();
                        break;
                    case 3:
                        if (value == null)
                            ProtoReader.NoteObject(value = new UserComment(), source);
                        value.CommentUserId = source.ReadInt64();
                        break;
                    case 4:
                        if (value == null)
                            ProtoReader.NoteObject(value = new UserComment(), source);
                        string replacement = source.ReadString();
                        if (replacement != null)
                            value.Body = replacement;
                        break;
                    case 5:
                        if (value == null)
                            ProtoReader.NoteObject(value = new UserComment(), source);
                        value.Created = BclHelpers.ReadDateTime(source);
                        break;
                    default:
                        if (value == null)
                            ProtoReader.NoteObject(value = new UserComment(), source);
                        source.SkipField();
                        break;
                }
            }
            if (value == null)
                ProtoReader.NoteObject(value = new UserComment(), source);
            return value;
        }
        
        /// <summary>
        /// Encodes a UserCounter with seven integer fields and no DateTime. A counter whose members
        /// are all zero therefore produces an empty message, which Read turns back into a default
        /// UserCounter.
        /// </summary>
        private static void Write(UserCounter value, ProtoWriter dest) {
            if (value.GetType() != typeof(UserCounter)) 
                ThrowUnexpectedSubtype(typeof(UserCounter), value.GetType());
            if (value.UserId != 0L) {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
                ProtoWriter.WriteInt64(value.UserId, dest);
            }
            if (value.HelpCount != 0) {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
                ProtoWriter.WriteInt32(value.HelpCount, dest);
            }
            if (value.CommentCount != 0) {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
                ProtoWriter.WriteInt32(value.CommentCount, dest);
            }
            if (value.RequestCount != 0) {
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
                ProtoWriter.WriteInt32(value.RequestCount, dest);
            }
            if (value.HelloCount != 0) {
                ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
                ProtoWriter.WriteInt32(value.HelloCount, dest);
            }
            if (value.PvpWinCount != 0) {
                ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
                ProtoWriter.WriteInt32(value.PvpWinCount, dest);
            }
            if (value.PvpLoseCount != 0) {
                ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest);
                ProtoWriter.WriteInt32(value.PvpLoseCount, dest);
            }
        }
        /// <summary>
        /// Decodes a UserCounter. Each counter read with ReadInt32 replaces the member, and counts
        /// are not accumulated across repeated fields.
        /// </summary>
        private static UserCounter Read(UserCounter value, ProtoReader source) {
            int num;
            while((num = source.ReadFieldHeader()) > 0) {
                switch (num) {
                    case 1:
                        if (value == null)
                            ProtoReader.NoteObject(value = new UserCounter(), source);
                        value.UserId = source.ReadInt64();
                        break;
                    case 2:
                        if (value == null)
                            ProtoReader.NoteObject(value = new UserCounter(), source);
                        value.HelpCount = source.ReadInt32();
                        break;
                    case 3:
                        if (value == null)
                            ProtoReader.NoteObject(value = new UserCounter(), source);
                        value.CommentCount = source.ReadInt32();
                        break;
                    case 4:
                        if (value == null)
                            ProtoReader.NoteObject(value = new UserCounter(), source);
                        value.RequestCount = source.ReadInt32();
                        break;
                    case 5:
                        if (value == null)
                            ProtoReader.NoteObject(value = new UserCounter(), source);
                        value.HelloCount = source.ReadInt32();
                        break;
                    case 6:
                        if (value == null)
                            ProtoReader.NoteObject(value = new UserCounter(), source);
                        value.PvpWinCount = source.ReadInt32();
                        break;
                    case 7:
                        if (value == null)
                            ProtoReader.NoteObject(value = new UserCounter(), source);
                        value.PvpLoseCount = source.ReadInt32();
                        break;
                    default:
                        if (value == null)
                            ProtoReader.NoteObject(value = new UserCounter(), source);
                        source.SkipField();
                        break;
                }
            }
            if (value == null)
                ProtoReader.NoteObject(value = new UserCounter(), source);
            return value;
        }
        
        /// <summary>
        /// Encodes a UserDestroyModeTutorial as a UserId plus a Created timestamp. Because Created
        /// is unconditional, the message is never empty even when UserId is 0.
        /// </summary>
        private static void Write(UserDestroyModeTutorial value, ProtoWriter dest) {
            if (value.GetType() != typeof(UserDestroyModeTutorial)) 
                ThrowUnexpectedSubtype(typeof(UserDestroyModeTutorial), value.GetType());
            if (value.UserId != 0L) {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
                ProtoWriter.WriteInt64(value.UserId, dest);
            }
            // Field 2 is always emitted, and Read restores it with BclHelpers.ReadDateTime.
            ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
            BclHelpers.WriteDateTime(value.Created, dest);
        }
        /// <summary>
        /// Decodes a UserDestroyModeTutorial. Only fields 1 and 2 are recognized, and every other
        /// field number is skipped.
        /// </summary>
        private static UserDestroyModeTutorial Read(UserDestroyModeTutorial value, ProtoReader source) {
            int num;
            while((num = source.ReadFieldHeader()) > 0) {
                switch (num) {
                    case 1:
                        if (value == null)
                            ProtoReader.NoteObject(value = new UserDestroyModeTutorial(), source);
                        value.UserId = source.ReadInt64();
                        break;
                    case 2:
                        if (value == null)
                            ProtoReader.NoteObject(value = new UserDestroyModeTutorial(), source);
                        value.Created = BclHelpers.ReadDateTime(source);
                        break;
                    default:
                        if (value == null)
                            ProtoReader.NoteObject(value = new UserDestroyModeTutorial(), source);
                        source.SkipField();
                        break;
                }
            }
            if (value == null)
                ProtoReader.NoteObject(value = new UserDestroyModeTutorial(), source);
            return value;
        }
        
        /// <summary>
        /// Encodes a UserFriend as two user ids, a Status integer and an Updated timestamp.
        /// </summary>
        private static void Write(UserFriend value, ProtoWriter dest) {
            if (value.GetType() != typeof(UserFriend)) 
                ThrowUnexpectedSubtype(typeof(UserFriend), value.GetType());
            if (value.UserId != 0L) {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
                ProtoWriter.WriteInt64(value.UserId, dest);
            }
            if (value.FriendUserId != 0L) {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
                ProtoWriter.WriteInt64(value.FriendUserId, dest);
            }
            if (value.Status != 0) {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
                ProtoWriter.WriteInt32(value.Status, dest);
            }
            // Updated is always written, so a friend record with both ids and status at zero still
            // round-trips its timestamp.
            ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
            BclHelpers.WriteDateTime(value.Updated, dest);
        }
        /// <summary>
        /// Decodes a UserFriend. Status is read as a 32-bit varint, matching the WriteInt32 used in
        /// Write.
        /// </summary>
        private static UserFriend Read(UserFriend value, ProtoReader source) {
            int num;
            while((num = source.ReadFieldHeader()) > 0) {
                switch (num) {
                    case 1:
                        if (value == null)
                            ProtoReader.NoteObject(value = new UserFriend(), source);
                        value.UserId = source.ReadInt64();
                        break;
                    case 2:
                        if (value == null)
                            ProtoReader.NoteObject(value = new UserFriend(), source);
                        value.FriendUserId = source.ReadInt64();
                        break;
                    case 3:
                        if (value == null)
                            ProtoReader.NoteObject(value = new UserFriend(), source);
                        value.Status = source.ReadInt32();
                        break;
                    case 4:
                        if (value == null)
                            ProtoReader.NoteObject(value = new UserFriend(), source);
                        value.Updated = BclHelpers.ReadDateTime(source);
                        break;
                    default:
                        if (value == null)
                            ProtoReader.NoteObject(value = new UserFriend(), source);
                        source.SkipField();
                        break;
                }
            }
            if (value == null)
                ProtoReader.NoteObject(value = new UserFriend(), source);
            return value;
        }
        
        /// <summary>
        /// Encodes a UserGachaLimit as a 64-bit UserId, a 32-bit GachaMasterId and a 32-bit Count,
        /// each omitted when zero.
        /// </summary>
        private static void Write(UserGachaLimit value, ProtoWriter dest) {
            if (value.GetType() != typeof(UserGachaLimit)) 
                ThrowUnexpectedSubtype(typeof(UserGachaLimit), value.GetType());
            if (value.UserId != 0L) {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
                ProtoWriter.WriteInt64(value.UserId, dest);
            }
            if (value.GachaMasterId != 0) {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
                ProtoWriter.WriteInt32(value.GachaMasterId, dest);
            }
            // A Count of 0 writes nothing. Reading into a fresh object still gives 0, but merging
            // into an object whose Count is, say, 3 leaves it at 3.
            if (value.Count != 0) {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
                ProtoWriter.WriteInt32(value.Count, dest);
            }
        }
        /// <summary>
        /// Decodes a UserGachaLimit, with the same lazy creation, skipping of unknown fields and
        /// last-write-wins behavior as the other readers here.
        /// </summary>
        private static UserGachaLimit Read(UserGachaLimit value, ProtoReader source) {
            int num;
            while((num = source.ReadFieldHeader()) > 0) {
                switch (num) {
                    case 1:
                        if (value == null)
                            ProtoReader.NoteObject(value = new UserGachaLimit(), source);
                        value.UserId = source.ReadInt64();
                        break;
                    case 2:
                        if (value == null)
                            ProtoReader.NoteObject(value = new UserGachaLimit(), source);
                        value.GachaMasterId = source.ReadInt32();
                        break;
                    case 3:
                        if (value == null)
                            ProtoReader.NoteObject(value = new UserGachaLimit(), source);
                        value.Count = source.ReadInt32();
                        break;
                    default:
                        if (value == null)
                            ProtoReader.NoteObject(value = new UserGachaLimit(), source);
                        source.SkipField();
                        break;
                }
            }
            // An empty payload ends the loop at once, and this line still returns a new
            // UserGachaLimit with all members zero.
            if (value == null)
                ProtoReader.NoteObject(value = new UserGachaLimit(), source);
            return value;
        }
}
