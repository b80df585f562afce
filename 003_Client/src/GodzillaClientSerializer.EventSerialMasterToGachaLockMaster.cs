/*
 * Converts eight master-data record types to and from the protobuf wire format, with one Write and
 * one Read overload for each record type. Each Write first rejects subclasses, then writes a
 * numbered field header and value for each property. It leaves out integers equal to zero and
 * strings or nullable dates that are null. Each Read loops over incoming field headers and
 * dispatches on the field number. It creates the target object on first need, registers it with
 * the reader, and skips numbers it does not know. The methods share no state beyond the writer or
 * reader passed in, so each Write and its matching Read must agree on every field number and wire
 * type.
 */
using System;
using Ixvorio.GProject.Client.Models;
using Ixvorio.GProject.Client.Models.Gacha;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class GodzillaClientSerializer : TypeModel
{
    /// <summary>
    /// Writes an EventSerialMaster as fields 1 to 5. obj must not be null, because the first step
    /// calls obj.GetType() and would throw a NullReferenceException. Fields are emitted in
    /// ascending number order, which the Read side does not require but which keeps the output
    /// stable.
    /// </summary>
    private static void Write(EventSerialMaster obj, ProtoWriter writer)
    {
        // Only the exact type is accepted. A derived instance would carry members this method does
        // not write, so ThrowUnexpectedSubtype raises an error instead of silently dropping them.
        if (obj.GetType() != typeof(EventSerialMaster))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(EventSerialMaster), obj.GetType());
        }
        long eventSerialMasterId = obj.EventSerialMasterId;
        // A zero id is omitted entirely, and a reader then keeps whatever the target already
        // holds. For example, an id of 150 is written as header byte 0x08 (field 1 shifted left by
        // 3, wire type 0) followed by the varint bytes 0x96 0x01.
        if (eventSerialMasterId != 0L)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoWriter.WriteInt64(eventSerialMasterId, writer);
        }
        string eventName = obj.EventName;
        // Only null is skipped, so an empty string is still written as field 2 with length zero.
        // The header byte is (2 << 3) | 2 = 0x12.
        if (eventName != null)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            ProtoWriter.WriteString(eventName, writer);
        }
        string banner = obj.Banner;
        if (banner != null)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
            ProtoWriter.WriteString(banner, writer);
        }
        // StartTime is nullable and is written only when it has a value. Inside the branch,
        // GetValueOrDefault returns that value.
        DateTime? startTime = obj.StartTime;
        if (startTime != null)
        {
            DateTime value = startTime.GetValueOrDefault();
            // The date is sent as a length-delimited value, so the header uses WireType.String and
            // BclHelpers writes the body. Read must pass the same field to
            // BclHelpers.ReadDateTime.
            ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
            BclHelpers.WriteDateTime(value, writer);
        }
        // The same nullable local is reused for EndTime, and the same rule applies: it is written
        // as field 5 only when it is non-null.
        startTime = obj.EndTime;
        if (startTime != null)
        {
            DateTime value = startTime.GetValueOrDefault();
            ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
            BclHelpers.WriteDateTime(value, writer);
        }
    }

    /// <summary>
    /// Fills obj from the reader, or builds a new EventSerialMaster when obj is null, and returns
    /// the instance used. When an existing object is passed in, fields missing from the stream keep
    /// their current values, so this call also acts as a merge.
    /// </summary>
    private static EventSerialMaster Read(EventSerialMaster obj, ProtoReader reader)
    {
        int field;
        // ReadFieldHeader returns a positive field number for each field and zero or less at the
        // end of the message, which ends the loop. A field that appears twice is simply assigned
        // twice, so the last occurrence wins.
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (field != 1)
            {
                if (field != 2)
                {
                    if (field != 3)
                    {
                        if (field != 4)
                        {
                            if (field != 5)
                            {
                                // An unknown field number still forces the object to be created.
                                // Its payload is then discarded by SkipField, so newer senders can
                                // add fields without breaking this reader.
                                if (obj == null)
                                {
                                    EventSerialMaster created = new EventSerialMaster();
                                    // NoteObject registers the new instance with the reader before
                                    // any value is read into it. This keeps the reader's object
                                    // tracking in step with the object actually being filled.
                                    ProtoReader.NoteObject(created, reader);
                                    obj = created;
                                }
                                reader.SkipField();
                            }
                            else
                            {
                                if (obj == null)
                                {
                                    EventSerialMaster created = new EventSerialMaster();
                                    ProtoReader.NoteObject(created, reader);
                                    obj = created;
                                }
                                // The date read from field 5 is wrapped into a nullable. An absent
                                // field 5 leaves EndTime untouched rather than setting it to null.
                                obj.EndTime = new DateTime?(BclHelpers.ReadDateTime(reader));
                            }
                        }
                        else
                        {
                            if (obj == null)
                            {
                                EventSerialMaster created = new EventSerialMaster();
                                ProtoReader.NoteObject(created, reader);
                                obj = created;
                            }
                            obj.StartTime = new DateTime?(BclHelpers.ReadDateTime(reader));
                        }
                    }
                    else
                    {
                        if (obj == null)
                        {
                            EventSerialMaster created = new EventSerialMaster();
                            ProtoReader.NoteObject(created, reader);
                            obj = created;
                        }
                        string text = reader.ReadString();
                        // The null check means a null result from ReadString never overwrites an
                        // existing Banner. An empty string is still assigned.
                        if (text != null)
                        {
                            obj.Banner = text;
                        }
                    }
                }
                else
                {
                    if (obj == null)
                    {
                        EventSerialMaster created = new EventSerialMaster();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    string text = reader.ReadString();
                    if (text != null)
                    {
                        obj.EventName = text;
                    }
                }
            }
            else
            {
                if (obj == null)
                {
                    EventSerialMaster created = new EventSerialMaster();
                    ProtoReader.NoteObject(created, reader);
                    obj = created;
                }
                // The varint is read as a 64-bit value, matching the WriteInt64 call used for
                // field 1.
                long longValue = reader.ReadInt64();
                obj.EventSerialMasterId = longValue;
            }
        }
        // An empty message never enters the loop body, so this block guarantees a non-null result.
        // For zero fields, the result is a freshly created and registered EventSerialMaster.
        if (obj == null)
        {
            EventSerialMaster created = new EventSerialMaster();
            ProtoReader.NoteObject(created, reader);
            obj = created;
        }
        return obj;
    }

    /// <summary>
    /// Writes an EventSerialRewardMaster as three 64-bit ids in fields 1 to 3 and a comment string
    /// in field 4. The exact-type check and the zero and null skipping rules are the same as for
    /// EventSerialMaster.
    /// </summary>
    private static void Write(EventSerialRewardMaster obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(EventSerialRewardMaster))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(EventSerialRewardMaster), obj.GetType());
        }
        // Field 1 here holds EventId, and EventSerialMasterId moves to field 2. The numbering is
        // per message type, so it does not clash with EventSerialMaster's field 1.
        long eventId = obj.EventId;
        if (eventId != 0L)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoWriter.WriteInt64(eventId, writer);
        }
        long eventSerialMasterId = obj.EventSerialMasterId;
        if (eventSerialMasterId != 0L)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoWriter.WriteInt64(eventSerialMasterId, writer);
        }
        long rewardGroupMasterId = obj.RewardGroupMasterId;
        if (rewardGroupMasterId != 0L)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            ProtoWriter.WriteInt64(rewardGroupMasterId, writer);
        }
        // Comment is written only when non-null, using the length-delimited header (4 << 3) | 2 =
        // 0x22.
        string comment = obj.Comment;
        if (comment != null)
        {
            ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
            ProtoWriter.WriteString(comment, writer);
        }
    }

    /// <summary>
    /// Reads an EventSerialRewardMaster with the same lazy-create, NoteObject and skip pattern,
    /// mapping field numbers 1 to 4 back to EventId, EventSerialMasterId, RewardGroupMasterId and
    /// Comment.
    /// </summary>
    private static EventSerialRewardMaster Read(EventSerialRewardMaster obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (field != 1)
            {
                if (field != 2)
                {
                    if (field != 3)
                    {
                        if (field != 4)
                        {
                            if (obj == null)
                            {
                                EventSerialRewardMaster created = new EventSerialRewardMaster();
                                ProtoReader.NoteObject(created, reader);
                                obj = created;
                            }
                            // Any number above 4, or any other unknown field, is skipped after the
                            // object exists. Unknown data therefore never leaves obj null.
                            reader.SkipField();
                        }
                        else
                        {
                            if (obj == null)
                            {
                                EventSerialRewardMaster created = new EventSerialRewardMaster();
                                ProtoReader.NoteObject(created, reader);
                                obj = created;
                            }
                            string text = reader.ReadString();
                            if (text != null)
                            {
                                // Comment is assigned only for a non-null string, so a null read
                                // keeps the previous text.
                                obj.Comment = text;
                            }
                        }
                    }
                    else
                    {
                        if (obj == null)
                        {
                            EventSerialRewardMaster created = new EventSerialRewardMaster();
                            ProtoReader.NoteObject(created, reader);
                            obj = created;
                        }
                        long longValue = reader.ReadInt64();
                        obj.RewardGroupMasterId = longValue;
                    }
                }
                else
                {
                    if (obj == null)
                    {
                        EventSerialRewardMaster created = new EventSerialRewardMaster();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    long longValue = reader.ReadInt64();
                    obj.EventSerialMasterId = longValue;
                }
            }
            else
            {
                if (obj == null)
                {
                    EventSerialRewardMaster created = new EventSerialRewardMaster();
                    ProtoReader.NoteObject(created, reader);
                    obj = created;
                }
                // Field 1 fills EventId. A stream holding only this field yields an object whose
                // other ids stay at their existing or default values.
                long longValue = reader.ReadInt64();
                obj.EventId = longValue;
            }
        }
        // Ensures the caller always receives an instance, even for a zero-length message.
        if (obj == null)
        {
            EventSerialRewardMaster created = new EventSerialRewardMaster();
            ProtoReader.NoteObject(created, reader);
            obj = created;
        }
        return obj;
    }

    /// <summary>
    /// Writes an EventTrainingMaster in eleven fields. Fields 1 to 6 and 9 to 11 are written only
    /// when non-zero, while the two non-nullable dates in fields 7 and 8 are always written.
    /// </summary>
    private static void Write(EventTrainingMaster obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(EventTrainingMaster))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(EventTrainingMaster), obj.GetType());
        }
        long eventTrainingMasterId = obj.EventTrainingMasterId;
        if (eventTrainingMasterId != 0L)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoWriter.WriteInt64(eventTrainingMasterId, writer);
        }
        // EventType and the rate and hour fields are 32-bit values sent as varints. Per the
        // protobuf encoding, a negative int32 is sign-extended and takes ten bytes on the wire.
        int eventType = obj.EventType;
        if (eventType != 0)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoWriter.WriteInt32(eventType, writer);
        }
        int successRate = obj.SuccessRate;
        if (successRate != 0)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            ProtoWriter.WriteInt32(successRate, writer);
        }
        int superSuccessRate = obj.SuperSuccessRate;
        if (superSuccessRate != 0)
        {
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
            ProtoWriter.WriteInt32(superSuccessRate, writer);
        }
        int expUpRate = obj.ExpUpRate;
        if (expUpRate != 0)
        {
            ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
            ProtoWriter.WriteInt32(expUpRate, writer);
        }
        int superExpUpRate = obj.SuperExpUpRate;
        if (superExpUpRate != 0)
        {
            ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
            ProtoWriter.WriteInt32(superExpUpRate, writer);
        }
        // StartTime has no null or default check, so field 7 appears in every output, even for
        // DateTime's default value. Its header byte is (7 << 3) | 2 = 0x3A.
        DateTime startTime = obj.StartTime;
        ProtoWriter.WriteFieldHeader(7, WireType.String, writer);
        BclHelpers.WriteDateTime(startTime, writer);
        // EndTime is likewise unconditional and is written as field 8.
        DateTime endTime = obj.EndTime;
        ProtoWriter.WriteFieldHeader(8, WireType.String, writer);
        BclHelpers.WriteDateTime(endTime, writer);
        // StartHour of zero is omitted, so a reader cannot tell zero apart from absent and keeps
        // its existing value.
        int startHour = obj.StartHour;
        if (startHour != 0)
        {
            ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer);
            ProtoWriter.WriteInt32(startHour, writer);
        }
        int endHour = obj.EndHour;
        if (endHour != 0)
        {
            ProtoWriter.WriteFieldHeader(10, WireType.Variant, writer);
            ProtoWriter.WriteInt32(endHour, writer);
        }
        // Weekday uses field 11, whose header byte is 11 << 3 = 0x58 with wire type Variant.
        int weekday = obj.Weekday;
        if (weekday != 0)
        {
            ProtoWriter.WriteFieldHeader(11, WireType.Variant, writer);
            ProtoWriter.WriteInt32(weekday, writer);
        }
    }

    /// <summary>
    /// Reads an EventTrainingMaster by testing field numbers 1 through 11 in turn. Each match
    /// creates and registers the object if needed before reading into it, and anything else is
    /// skipped.
    /// </summary>
    private static EventTrainingMaster Read(EventTrainingMaster obj, ProtoReader reader)
    {
        int field;
        // Each header read advances past one field. The loop ends when the reader reports no
        // further field in this message.
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (field != 1)
            {
                if (field != 2)
                {
                    if (field != 3)
                    {
                        if (field != 4)
                        {
                            if (field != 5)
                            {
                                if (field != 6)
                                {
                                    if (field != 7)
                                    {
                                        if (field != 8)
                                        {
                                            if (field != 9)
                                            {
                                                if (field != 10)
                                                {
                                                    if (field != 11)
                                                    {
                                                        // Reaching here means the number matched none of 1
                                                        // to 11, so the payload is skipped once the instance
                                                        // exists.
                                                        if (obj == null)
                                                        {
                                                            EventTrainingMaster created = new EventTrainingMaster();
                                                            ProtoReader.NoteObject(created, reader);
                                                            obj = created;
                                                        }
                                                        reader.SkipField();
                                                    }
                                                    else
                                                    {
                                                        if (obj == null)
                                                        {
                                                            EventTrainingMaster created = new EventTrainingMaster();
                                                            ProtoReader.NoteObject(created, reader);
                                                            obj = created;
                                                        }
                                                        int intValue = reader.ReadInt32();
                                                        // Field 11 sets Weekday. A later duplicate field 11
                                                        // would overwrite this value.
                                                        obj.Weekday = intValue;
                                                    }
                                                }
                                                else
                                                {
                                                    if (obj == null)
                                                    {
                                                        EventTrainingMaster created = new EventTrainingMaster();
                                                        ProtoReader.NoteObject(created, reader);
                                                        obj = created;
                                                    }
                                                    int intValue = reader.ReadInt32();
                                                    obj.EndHour = intValue;
                                                }
                                            }
                                            else
                                            {
                                                if (obj == null)
                                                {
                                                    EventTrainingMaster created = new EventTrainingMaster();
                                                    ProtoReader.NoteObject(created, reader);
                                                    obj = created;
                                                }
                                                int intValue = reader.ReadInt32();
                                                obj.StartHour = intValue;
                                            }
                                        }
                                        else
                                        {
                                            if (obj == null)
                                            {
                                                EventTrainingMaster created = new EventTrainingMaster();
                                                ProtoReader.NoteObject(created, reader);
                                                obj = created;
                                            }
                                            // Field 8 is read back with BclHelpers, which must
                                            // match the length-delimited format that Write
                                            // produced for EndTime.
                                            DateTime dateValue = BclHelpers.ReadDateTime(reader);
                                            obj.EndTime = dateValue;
                                        }
                                    }
                                    else
                                    {
                                        if (obj == null)
                                        {
                                            EventTrainingMaster created = new EventTrainingMaster();
                                            ProtoReader.NoteObject(created, reader);
                                            obj = created;
                                        }
                                        DateTime dateValue = BclHelpers.ReadDateTime(reader);
                                        // Field 7 sets StartTime. Because Write always emits
                                        // fields 7 and 8, a round trip through these two methods
                                        // always overwrites both dates.
                                        obj.StartTime = dateValue;
                                    }
                                }
                                else
                                {
                                    if (obj == null)
                                    {
                                        EventTrainingMaster created = new EventTrainingMaster();
                                        ProtoReader.NoteObject(created, reader);
                                        obj = created;
                                    }
                                    int intValue = reader.ReadInt32();
                                    obj.SuperExpUpRate = intValue;
                                }
                            }
                            else
                            {
                                if (obj == null)
                                {
                                    EventTrainingMaster created = new EventTrainingMaster();
                                    ProtoReader.NoteObject(created, reader);
                                    obj = created;
                                }
                                int intValue = reader.ReadInt32();
                                obj.ExpUpRate = intValue;
                            }
                        }
                        else
                        {
                            if (obj == null)
                            {
                                EventTrainingMaster created = new EventTrainingMaster();
                                ProtoReader.NoteObject(created, reader);
                                obj = created;
                            }
                            int intValue = reader.ReadInt32();
                            obj.SuperSuccessRate = intValue;
                        }
                    }
                    else
                    {
                        if (obj == null)
                        {
                            EventTrainingMaster created = new EventTrainingMaster();
                            ProtoReader.NoteObject(created, reader);
                            obj = created;
                        }
                        int intValue = reader.ReadInt32();
                        obj.SuccessRate = intValue;
                    }
                }
                else
                {
                    if (obj == null)
                    {
                        EventTrainingMaster created = new EventTrainingMaster();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    int intValue = reader.ReadInt32();
                    obj.EventType = intValue;
                }
            }
            else
            {
                if (obj == null)
                {
                    EventTrainingMaster created = new EventTrainingMaster();
                    ProtoReader.NoteObject(created, reader);
                    obj = created;
                }
                long longValue = reader.ReadInt64();
                // Field 1 is read as a 64-bit value, while the other integer fields of this type
                // are read with ReadInt32.
                obj.EventTrainingMasterId = longValue;
            }
        }
        // If the stream held no fields at all, a new EventTrainingMaster is created here so that
        // the return value is never null.
        if (obj == null)
        {
            EventTrainingMaster created = new EventTrainingMaster();
            ProtoReader.NoteObject(created, reader);
            obj = created;
        }
        return obj;
    }

    /// <summary>
    /// Writes a GachaBonusMaster as a 32-bit gacha id in field 1 and a 64-bit reward group id in
    /// field 2. Each is omitted when zero.
    /// </summary>
    private static void Write(GachaBonusMaster obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(GachaBonusMaster))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(GachaBonusMaster), obj.GetType());
        }
        // GachaMasterId is an int and uses WriteInt32, unlike the 64-bit ids elsewhere. Read must
        // use ReadInt32 for this field to keep the widths matched.
        int gachaMasterId = obj.GachaMasterId;
        if (gachaMasterId != 0)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoWriter.WriteInt32(gachaMasterId, writer);
        }
        long rewardGroupMasterId = obj.RewardGroupMasterId;
        if (rewardGroupMasterId != 0L)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoWriter.WriteInt64(rewardGroupMasterId, writer);
        }
    }

    /// <summary>
    /// Reads a GachaBonusMaster, mapping field 1 to GachaMasterId and field 2 to
    /// RewardGroupMasterId. Every other field is skipped.
    /// </summary>
    private static GachaBonusMaster Read(GachaBonusMaster obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (field != 1)
            {
                if (field != 2)
                {
                    if (obj == null)
                    {
                        GachaBonusMaster created = new GachaBonusMaster();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    // Unknown fields are dropped after the instance is created and registered.
                    reader.SkipField();
                }
                else
                {
                    if (obj == null)
                    {
                        GachaBonusMaster created = new GachaBonusMaster();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    long longValue = reader.ReadInt64();
                    obj.RewardGroupMasterId = longValue;
                }
            }
            else
            {
                if (obj == null)
                {
                    GachaBonusMaster created = new GachaBonusMaster();
                    ProtoReader.NoteObject(created, reader);
                    obj = created;
                }
                // Field 1 is read with ReadInt32, matching Write. For example, the bytes 0x08 0x05
                // set GachaMasterId to 5.
                int intValue = reader.ReadInt32();
                obj.GachaMasterId = intValue;
            }
        }
        // Returns a new, registered instance when the message had no fields.
        if (obj == null)
        {
            GachaBonusMaster created = new GachaBonusMaster();
            ProtoReader.NoteObject(created, reader);
            obj = created;
        }
        return obj;
    }

    /// <summary>
    /// Writes a GachaLimitDayMaster as two 32-bit varint fields. A record with both values zero
    /// produces an empty message.
    /// </summary>
    private static void Write(GachaLimitDayMaster obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(GachaLimitDayMaster))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(GachaLimitDayMaster), obj.GetType());
        }
        int gachaMasterId = obj.GachaMasterId;
        if (gachaMasterId != 0)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoWriter.WriteInt32(gachaMasterId, writer);
        }
        // LimitDayCount of zero is not written. Reading an empty message into a fresh object
        // therefore leaves it at the type's default.
        int limitDayCount = obj.LimitDayCount;
        if (limitDayCount != 0)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoWriter.WriteInt32(limitDayCount, writer);
        }
    }

    /// <summary>
    /// Reads a GachaLimitDayMaster with field 1 as GachaMasterId and field 2 as LimitDayCount, both
    /// read as 32-bit values.
    /// </summary>
    private static GachaLimitDayMaster Read(GachaLimitDayMaster obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (field != 1)
            {
                if (field != 2)
                {
                    if (obj == null)
                    {
                        GachaLimitDayMaster created = new GachaLimitDayMaster();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    // Any other field number is skipped, once the instance exists.
                    reader.SkipField();
                }
                else
                {
                    if (obj == null)
                    {
                        GachaLimitDayMaster created = new GachaLimitDayMaster();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    int intValue = reader.ReadInt32();
                    // Field 2 sets LimitDayCount, and repeated occurrences keep the last value.
                    obj.LimitDayCount = intValue;
                }
            }
            else
            {
                if (obj == null)
                {
                    GachaLimitDayMaster created = new GachaLimitDayMaster();
                    ProtoReader.NoteObject(created, reader);
                    obj = created;
                }
                int intValue = reader.ReadInt32();
                obj.GachaMasterId = intValue;
            }
        }
        if (obj == null)
        {
            GachaLimitDayMaster created = new GachaLimitDayMaster();
            ProtoReader.NoteObject(created, reader);
            obj = created;
        }
        return obj;
    }

    /// <summary>
    /// Writes a GachaLimitedOpenMaster: a gacha id in field 1, a Reason string in field 2, and
    /// OpenDay in field 3. Zero integers and a null Reason are omitted.
    /// </summary>
    private static void Write(GachaLimitedOpenMaster obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(GachaLimitedOpenMaster))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(GachaLimitedOpenMaster), obj.GetType());
        }
        int gachaMasterId = obj.GachaMasterId;
        if (gachaMasterId != 0)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoWriter.WriteInt32(gachaMasterId, writer);
        }
        // Only a null Reason is skipped, so an empty reason is still sent as a zero-length string.
        string reason = obj.Reason;
        if (reason != null)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            ProtoWriter.WriteString(reason, writer);
        }
        // OpenDay is a 32-bit varint in field 3, whose header byte is 3 << 3 = 0x18.
        int openDay = obj.OpenDay;
        if (openDay != 0)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            ProtoWriter.WriteInt32(openDay, writer);
        }
    }

    /// <summary>
    /// Reads a GachaLimitedOpenMaster by dispatching fields 1 to 3 and skipping the rest. The
    /// object is created the first time any field, known or unknown, is seen.
    /// </summary>
    private static GachaLimitedOpenMaster Read(GachaLimitedOpenMaster obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (field != 1)
            {
                if (field != 2)
                {
                    if (field != 3)
                    {
                        if (obj == null)
                        {
                            GachaLimitedOpenMaster created = new GachaLimitedOpenMaster();
                            ProtoReader.NoteObject(created, reader);
                            obj = created;
                        }
                        reader.SkipField();
                    }
                    else
                    {
                        if (obj == null)
                        {
                            GachaLimitedOpenMaster created = new GachaLimitedOpenMaster();
                            ProtoReader.NoteObject(created, reader);
                            obj = created;
                        }
                        int intValue = reader.ReadInt32();
                        obj.OpenDay = intValue;
                    }
                }
                else
                {
                    if (obj == null)
                    {
                        GachaLimitedOpenMaster created = new GachaLimitedOpenMaster();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    // The string is read first and assigned only when non-null, so a null result
                    // keeps the existing Reason.
                    string text = reader.ReadString();
                    if (text != null)
                    {
                        obj.Reason = text;
                    }
                }
            }
            else
            {
                if (obj == null)
                {
                    GachaLimitedOpenMaster created = new GachaLimitedOpenMaster();
                    ProtoReader.NoteObject(created, reader);
                    obj = created;
                }
                int intValue = reader.ReadInt32();
                obj.GachaMasterId = intValue;
            }
        }
        if (obj == null)
        {
            GachaLimitedOpenMaster created = new GachaLimitedOpenMaster();
            ProtoReader.NoteObject(created, reader);
            obj = created;
        }
        return obj;
    }

    /// <summary>
    /// Writes a GachaLimitMaster as two 32-bit varint fields: the gacha id and LimitCount. Each is
    /// omitted when zero.
    /// </summary>
    private static void Write(GachaLimitMaster obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(GachaLimitMaster))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(GachaLimitMaster), obj.GetType());
        }
        int gachaMasterId = obj.GachaMasterId;
        if (gachaMasterId != 0)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoWriter.WriteInt32(gachaMasterId, writer);
        }
        // A LimitCount of zero produces no bytes, so only non-zero limits reach the wire.
        int limitCount = obj.LimitCount;
        if (limitCount != 0)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoWriter.WriteInt32(limitCount, writer);
        }
    }

    /// <summary>
    /// Reads a GachaLimitMaster, mapping field 1 to GachaMasterId and field 2 to LimitCount.
    /// </summary>
    private static GachaLimitMaster Read(GachaLimitMaster obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (field != 1)
            {
                if (field != 2)
                {
                    if (obj == null)
                    {
                        GachaLimitMaster created = new GachaLimitMaster();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    // Fields other than 1 and 2 are skipped without being interpreted.
                    reader.SkipField();
                }
                else
                {
                    if (obj == null)
                    {
                        GachaLimitMaster created = new GachaLimitMaster();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    int intValue = reader.ReadInt32();
                    obj.LimitCount = intValue;
                }
            }
            else
            {
                if (obj == null)
                {
                    GachaLimitMaster created = new GachaLimitMaster();
                    ProtoReader.NoteObject(created, reader);
                    obj = created;
                }
                int intValue = reader.ReadInt32();
                obj.GachaMasterId = intValue;
            }
        }
        if (obj == null)
        {
            GachaLimitMaster created = new GachaLimitMaster();
            ProtoReader.NoteObject(created, reader);
            obj = created;
        }
        return obj;
    }

    /// <summary>
    /// Writes a GachaLockMaster as a gacha id in field 1 and LockCount in field 2, both 32-bit
    /// varints omitted when zero. The layout is the same as GachaLimitMaster, but the two types
    /// stay distinct because each Write accepts only its exact type.
    /// </summary>
    private static void Write(GachaLockMaster obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(GachaLockMaster))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(GachaLockMaster), obj.GetType());
        }
        int gachaMasterId = obj.GachaMasterId;
        if (gachaMasterId != 0)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoWriter.WriteInt32(gachaMasterId, writer);
        }
        // LockCount of zero is left out, so a default object serializes to zero bytes.
        int lockCount = obj.LockCount;
        if (lockCount != 0)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoWriter.WriteInt32(lockCount, writer);
        }
    }

    /// <summary>
    /// Reads a GachaLockMaster, filling an existing instance or creating one on the first field.
    /// The instance is registered with NoteObject before any value is assigned.
    /// </summary>
    private static GachaLockMaster Read(GachaLockMaster obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (field != 1)
            {
                if (field != 2)
                {
                    if (obj == null)
                    {
                        GachaLockMaster created = new GachaLockMaster();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    reader.SkipField();
                }
                else
                {
                    if (obj == null)
                    {
                        GachaLockMaster created = new GachaLockMaster();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    int intValue = reader.ReadInt32();
                    obj.LockCount = intValue;
                }
            }
            else
            {
                if (obj == null)
                {
                    GachaLockMaster created = new GachaLockMaster();
                    ProtoReader.NoteObject(created, reader);
                    obj = created;
                }
                // Field 1 is read as a 32-bit value into GachaMasterId, overwriting any earlier
                // value.
                int intValue = reader.ReadInt32();
                obj.GachaMasterId = intValue;
            }
        }
        // For an empty message, a registered GachaLockMaster is created here, so callers always
        // get a non-null result.
        if (obj == null)
        {
            GachaLockMaster created = new GachaLockMaster();
            ProtoReader.NoteObject(created, reader);
            obj = created;
        }
        return obj;
    }
}
