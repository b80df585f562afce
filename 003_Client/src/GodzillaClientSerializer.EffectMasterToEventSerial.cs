/*
 * Converts several client model types to and from the protobuf wire format through static Read and
 * Write overloads on the serializer, one pair of routines per model type. Each Write first rejects
 * any object whose runtime type is not exactly the declared model. It then emits fields in
 * ascending field-number order, leaving out zero numbers, null strings and null nullable dates;
 * the one exception is EventMissionMaster, whose two plain dates are always written. Each Read
 * walks field headers until none remain, creates its target on first need and registers it with
 * the reader, assigns known fields and skips the rest. Field numbers and integer widths in a Write
 * must match the cases of the corresponding Read for values to survive a round trip.
 */
using System;
using ProtoBuf;

public sealed partial class GodzillaClientSerializer : ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Decodes an EffectMaster and returns it. When obj is non-null it is filled in place, so any
    /// field missing from the stream keeps the value it already had; when obj is null a new
    /// instance is built. Field 1 is a 64-bit id. Fields 2, 5 and 8 fill EffectFileName0 to 2,
    /// fields 3, 6 and 9 fill EffectPointName0 to 2, and fields 4, 7 and 10 fill the nullable
    /// EffectTimming0 to 2. Field 11 fills CharacterAnimationName and field 12 fills SeFileName.
    /// </summary>
    private static Ixvorio.GProject.Client.Models.EffectMaster Read(Ixvorio.GProject.Client.Models.EffectMaster obj, ProtoBuf.ProtoReader reader)
    {
        int num;
        // ReadFieldHeader returns the field number taken from each tag, and a result of zero or
        // less ends this message. For example, a tag byte of 8 (field 1, varint) selects case 1,
        // and a tag byte of 18 (field 2, length-delimited) selects case 2.
        while ((num = reader.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                {
                    // The object is created on the first field seen and passed to NoteObject
                    // before its value is read, which ties this instance to the message being
                    // decoded. Every case repeats the check because fields may arrive in any
                    // order.
                    if (obj == null)
                        ProtoBuf.ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.EffectMaster(), reader);
                    // If field 1 appears twice in one message, the second value overwrites the
                    // first; the same last-one-wins rule applies to every case in these readers.
                    long longValue = reader.ReadInt64();
                    obj.EffectMasterId = longValue;
                    break;
                }
                case 2:
                {
                    if (obj == null)
                        ProtoBuf.ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.EffectMaster(), reader);
                    string text = reader.ReadString();
                    // A null result leaves the existing file name untouched rather than clearing
                    // it. An empty string is not null, so it is assigned.
                    if (text != null)
                        obj.EffectFileName0 = text;
                    break;
                }
                case 3:
                {
                    if (obj == null)
                        ProtoBuf.ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.EffectMaster(), reader);
                    string text = reader.ReadString();
                    if (text != null)
                        obj.EffectPointName0 = text;
                    break;
                }
                case 4:
                {
                    if (obj == null)
                        ProtoBuf.ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.EffectMaster(), reader);
                    // Whenever field 4 is present, EffectTimming0 receives a value, even if the
                    // encoded number is 0. Only an absent field leaves the property as it was, so
                    // 0 and "no value" are distinguishable.
                    int? timing = new int?(reader.ReadInt32());
                    obj.EffectTimming0 = timing;
                    break;
                }
                case 5:
                {
                    if (obj == null)
                        ProtoBuf.ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.EffectMaster(), reader);
                    string text = reader.ReadString();
                    if (text != null)
                        obj.EffectFileName1 = text;
                    break;
                }
                case 6:
                {
                    if (obj == null)
                        ProtoBuf.ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.EffectMaster(), reader);
                    string text = reader.ReadString();
                    if (text != null)
                        obj.EffectPointName1 = text;
                    break;
                }
                case 7:
                {
                    if (obj == null)
                        ProtoBuf.ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.EffectMaster(), reader);
                    // Second timing slot. It is decoded exactly like field 4, but from field 7.
                    int? timing = new int?(reader.ReadInt32());
                    obj.EffectTimming1 = timing;
                    break;
                }
                case 8:
                {
                    if (obj == null)
                        ProtoBuf.ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.EffectMaster(), reader);
                    string text = reader.ReadString();
                    if (text != null)
                        obj.EffectFileName2 = text;
                    break;
                }
                case 9:
                {
                    if (obj == null)
                        ProtoBuf.ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.EffectMaster(), reader);
                    string text = reader.ReadString();
                    if (text != null)
                        obj.EffectPointName2 = text;
                    break;
                }
                case 10:
                {
                    if (obj == null)
                        ProtoBuf.ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.EffectMaster(), reader);
                    // Third timing slot, read from field 10. Like fields 4 and 7, it gains a value
                    // whenever the field is present.
                    int? timing = new int?(reader.ReadInt32());
                    obj.EffectTimming2 = timing;
                    break;
                }
                case 11:
                {
                    if (obj == null)
                        ProtoBuf.ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.EffectMaster(), reader);
                    string text = reader.ReadString();
                    if (text != null)
                        obj.CharacterAnimationName = text;
                    break;
                }
                case 12:
                {
                    if (obj == null)
                        ProtoBuf.ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.EffectMaster(), reader);
                    // Field 12 is the last known field for this type; any higher number falls
                    // through to the default case.
                    string text = reader.ReadString();
                    if (text != null)
                        obj.SeFileName = text;
                    break;
                }
                // Unrecognised field numbers are still handled. The object is created first, so a
                // message holding only unknown fields still yields an instance. SkipField then
                // consumes the value according to the wire type in its header, so decoding
                // continues with the next field.
                default:
                {
                    if (obj == null)
                        ProtoBuf.ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.EffectMaster(), reader);
                    reader.SkipField();
                    break;
                }
            }
        }
        // A message with no fields at all exits the loop at once. This check still produces and
        // registers an instance, so the method does not return null when it was called with null.
        if (obj == null)
            ProtoBuf.ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.EffectMaster(), reader);
        return obj;
    }

    /// <summary>
    /// Writes EnemyMaster fields 1 to 12 in ascending order, each only when its value is non-zero,
    /// so an object whose numbers are all zero produces no bytes. The EnemyMaster Read below uses
    /// the same numbers and widths. A zero written this way only reads back as zero if the freshly
    /// constructed object also holds zero.
    /// </summary>
    private static void Write(Ixvorio.GProject.Client.Models.EnemyMaster obj, ProtoBuf.ProtoWriter writer)
    {
        // The routine accepts only an exact EnemyMaster. A subclass instance causes
        // ThrowUnexpectedSubtype, because only EnemyMaster's own properties would be written.
        if (obj.GetType() != typeof(Ixvorio.GProject.Client.Models.EnemyMaster))
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Ixvorio.GProject.Client.Models.EnemyMaster), obj.GetType());
        {
            long longValue = obj.EnemyMasterId;
            // Zero counts as the default and is omitted, while negative values such as -1 are
            // non-zero and are written. The tag for field 1 with Variant is the byte 8, followed
            // by the value as a varint; for example, 300 takes two bytes.
            if (longValue != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt64(longValue, writer);
            }
        }
        {
            long longValue = obj.EnemyGroupId;
            if (longValue != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt64(longValue, writer);
            }
        }
        {
            long longValue = obj.KaijuMasterId;
            if (longValue != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt64(longValue, writer);
            }
        }
        {
            // Level is the first 32-bit field. It is written with WriteInt32, matching ReadInt32
            // in case 4 of the reader.
            int intValue = obj.Level;
            if (intValue != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(intValue, writer);
            }
        }
        {
            // CharacterMasterId returns to 64-bit, so field 5 pairs WriteInt64 with ReadInt64 in
            // the reader.
            long longValue = obj.CharacterMasterId;
            if (longValue != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt64(longValue, writer);
            }
        }
        {
            int intValue = obj.Weight;
            if (intValue != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(intValue, writer);
            }
        }
        {
            int intValue = obj.GoldPointWeight;
            if (intValue != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(intValue, writer);
            }
        }
        {
            int intValue = obj.StWeight;
            if (intValue != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(intValue, writer);
            }
        }
        {
            // IsBoss is an int, so any non-zero value is sent unchanged and comes back as the same
            // number. Zero is omitted, like every other int here.
            int intValue = obj.IsBoss;
            if (intValue != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(intValue, writer);
            }
        }
        {
            int intValue = obj.TargettingType;
            if (intValue != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(intValue, writer);
            }
        }
        {
            int intValue = obj.ExpMonster;
            if (intValue != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(11, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(intValue, writer);
            }
        }
        {
            // MoneyPoint closes the message at field 12. Nothing marks the end of the message
            // here, because the caller frames each message.
            int intValue = obj.MoneyPoint;
            if (intValue != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(12, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(intValue, writer);
            }
        }
    }

    /// <summary>
    /// Decodes an EnemyMaster using the same lazy creation and skip pattern as the EffectMaster
    /// reader. Fields 1, 2, 3 and 5 are read as 64-bit and the rest as 32-bit, matching the Write
    /// above field for field.
    /// </summary>
    private static Ixvorio.GProject.Client.Models.EnemyMaster Read(Ixvorio.GProject.Client.Models.EnemyMaster obj, ProtoBuf.ProtoReader reader)
    {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                {
                    if (obj == null)
                        ProtoBuf.ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.EnemyMaster(), reader);
                    long longValue = reader.ReadInt64();
                    obj.EnemyMasterId = longValue;
                    break;
                }
                case 2:
                {
                    if (obj == null)
                        ProtoBuf.ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.EnemyMaster(), reader);
                    long longValue = reader.ReadInt64();
                    obj.EnemyGroupId = longValue;
                    break;
                }
                case 3:
                {
                    if (obj == null)
                        ProtoBuf.ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.EnemyMaster(), reader);
                    // KaijuMasterId comes from field 3 as a 64-bit value, matching the writer's
                    // WriteInt64 for the same field.
                    long longValue = reader.ReadInt64();
                    obj.KaijuMasterId = longValue;
                    break;
                }
                case 4:
                {
                    if (obj == null)
                        ProtoBuf.ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.EnemyMaster(), reader);
                    int intValue = reader.ReadInt32();
                    obj.Level = intValue;
                    break;
                }
                case 5:
                {
                    if (obj == null)
                        ProtoBuf.ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.EnemyMaster(), reader);
                    long longValue = reader.ReadInt64();
                    obj.CharacterMasterId = longValue;
                    break;
                }
                case 6:
                {
                    if (obj == null)
                        ProtoBuf.ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.EnemyMaster(), reader);
                    int intValue = reader.ReadInt32();
                    obj.Weight = intValue;
                    break;
                }
                case 7:
                {
                    if (obj == null)
                        ProtoBuf.ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.EnemyMaster(), reader);
                    int intValue = reader.ReadInt32();
                    obj.GoldPointWeight = intValue;
                    break;
                }
                case 8:
                {
                    if (obj == null)
                        ProtoBuf.ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.EnemyMaster(), reader);
                    int intValue = reader.ReadInt32();
                    obj.StWeight = intValue;
                    break;
                }
                case 9:
                {
                    if (obj == null)
                        ProtoBuf.ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.EnemyMaster(), reader);
                    // Field 9 is stored as a plain int, so the reader does not turn it into a
                    // boolean.
                    int intValue = reader.ReadInt32();
                    obj.IsBoss = intValue;
                    break;
                }
                case 10:
                {
                    if (obj == null)
                        ProtoBuf.ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.EnemyMaster(), reader);
                    int intValue = reader.ReadInt32();
                    obj.TargettingType = intValue;
                    break;
                }
                case 11:
                {
                    if (obj == null)
                        ProtoBuf.ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.EnemyMaster(), reader);
                    int intValue = reader.ReadInt32();
                    obj.ExpMonster = intValue;
                    break;
                }
                case 12:
                {
                    if (obj == null)
                        ProtoBuf.ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.EnemyMaster(), reader);
                    int intValue = reader.ReadInt32();
                    obj.MoneyPoint = intValue;
                    break;
                }
                // Fields beyond 12 are skipped after the object exists, so extra data does not
                // stop the decode.
                default:
                {
                    if (obj == null)
                        ProtoBuf.ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.EnemyMaster(), reader);
                    reader.SkipField();
                    break;
                }
            }
        }
        // An empty EnemyMaster message still returns a new, registered instance when obj was null.
        if (obj == null)
            ProtoBuf.ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.EnemyMaster(), reader);
        return obj;
    }

    /// <summary>
    /// Writes an EventKeywordMaster: three 64-bit ids as varints in fields 1 to 3, three strings in
    /// fields 4 to 6, and optional start and end dates in fields 7 and 8. Each field is written
    /// only when non-zero or non-null.
    /// </summary>
    private static void Write(Ixvorio.GProject.Client.Models.EventKeywordMaster obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(Ixvorio.GProject.Client.Models.EventKeywordMaster))
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Ixvorio.GProject.Client.Models.EventKeywordMaster), obj.GetType());
        // dateValue is shared by both date blocks below. It is assigned only inside a block that
        // also writes it, so no stale date is sent.
        System.DateTime dateValue;
        {
            long longValue = obj.EventKeywordMasterId;
            if (longValue != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt64(longValue, writer);
            }
        }
        {
            long longValue = obj.KeyWordItemMasterId;
            if (longValue != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt64(longValue, writer);
            }
        }
        {
            long longValue = obj.RewardGroupMasterId;
            if (longValue != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt64(longValue, writer);
            }
        }
        {
            string text = obj.EventName;
            // Null strings are omitted, but an empty string is written as a header plus a zero
            // length, so the reader assigns an empty string rather than skipping it. Field 4 with
            // the String wire type gives the tag byte 34.
            if(text != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(text, writer);
            }
        }
        {
            string text = obj.Description;
            if(text != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(text, writer);
            }
        }
        {
            string text = obj.Banner;
            if(text != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(text, writer);
            }
        }
        {
            System.DateTime? nullableDate = obj.StartTime;
            // A null StartTime writes nothing, so the reader leaves StartTime as it was. When a
            // date is present, the header declares it length-delimited, and WriteDateTime writes
            // the date under that wire type.
            if (nullableDate != null)
            {
                // GetValueOrDefault returns the held date here, because the null check above has
                // already passed.
                dateValue = nullableDate.GetValueOrDefault();
                ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.String, writer);
                ProtoBuf.BclHelpers.WriteDateTime(dateValue, writer);
            }
        }
        {
            // EndTime follows the same rule as StartTime, in field 8. Either date can be present
            // without the other.
            System.DateTime? nullableDate = obj.EndTime;
            if (nullableDate != null)
            {
                dateValue = nullableDate.GetValueOrDefault();
                ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.String, writer);
                ProtoBuf.BclHelpers.WriteDateTime(dateValue, writer);
            }
        }
    }

    /// <summary>
    /// Decodes an EventKeywordMaster using the same lazy creation pattern. Fields 7 and 8 wrap the
    /// decoded DateTime in a nullable, so a present date always sets a value and an absent one
    /// leaves the property unchanged.
    /// </summary>
    private static Ixvorio.GProject.Client.Models.EventKeywordMaster Read(Ixvorio.GProject.Client.Models.EventKeywordMaster obj, ProtoBuf.ProtoReader reader)
    {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                {
                    if (obj == null)
                        ProtoBuf.ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.EventKeywordMaster(), reader);
                    long longValue = reader.ReadInt64();
                    obj.EventKeywordMasterId = longValue;
                    break;
                }
                case 2:
                {
                    if (obj == null)
                        ProtoBuf.ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.EventKeywordMaster(), reader);
                    // Field 2 fills KeyWordItemMasterId from a 64-bit varint, matching the
                    // writer's WriteInt64.
                    long longValue = reader.ReadInt64();
                    obj.KeyWordItemMasterId = longValue;
                    break;
                }
                case 3:
                {
                    if (obj == null)
                        ProtoBuf.ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.EventKeywordMaster(), reader);
                    long longValue = reader.ReadInt64();
                    obj.RewardGroupMasterId = longValue;
                    break;
                }
                case 4:
                {
                    if (obj == null)
                        ProtoBuf.ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.EventKeywordMaster(), reader);
                    string text = reader.ReadString();
                    if (text != null)
                        obj.EventName = text;
                    break;
                }
                case 5:
                {
                    if (obj == null)
                        ProtoBuf.ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.EventKeywordMaster(), reader);
                    // As with every string case here, a null result keeps the earlier Description,
                    // and an empty string is assigned.
                    string text = reader.ReadString();
                    if (text != null)
                        obj.Description = text;
                    break;
                }
                case 6:
                {
                    if (obj == null)
                        ProtoBuf.ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.EventKeywordMaster(), reader);
                    string text = reader.ReadString();
                    if (text != null)
                        obj.Banner = text;
                    break;
                }
                case 7:
                {
                    if (obj == null)
                        ProtoBuf.ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.EventKeywordMaster(), reader);
                    // ReadDateTime consumes the length-delimited date that WriteDateTime produced
                    // for field 7. The writer's wire type and this read must agree, or the date
                    // bytes will be misread.
                    System.DateTime? nullableDate = new System.DateTime?(ProtoBuf.BclHelpers.ReadDateTime(reader));
                    obj.StartTime = nullableDate;
                    break;
                }
                case 8:
                {
                    if (obj == null)
                        ProtoBuf.ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.EventKeywordMaster(), reader);
                    // EndTime is decoded the same way as StartTime, from field 8.
                    System.DateTime? nullableDate = new System.DateTime?(ProtoBuf.BclHelpers.ReadDateTime(reader));
                    obj.EndTime = nullableDate;
                    break;
                }
                default:
                {
                    if (obj == null)
                        ProtoBuf.ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.EventKeywordMaster(), reader);
                    reader.SkipField();
                    break;
                }
            }
        }
        if (obj == null)
            ProtoBuf.ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.EventKeywordMaster(), reader);
        return obj;
    }

    /// <summary>
    /// Writes an EventMissionMaster. Unlike in the keyword writer, StartTime and EndTime are plain
    /// DateTime values with no presence check, so fields 3 and 4 appear in every output, even when
    /// a date holds DateTime's default. The ids and ints still follow the skip-if-zero rule.
    /// </summary>
    private static void Write(Ixvorio.GProject.Client.Models.EventMissionMaster obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(Ixvorio.GProject.Client.Models.EventMissionMaster))
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Ixvorio.GProject.Client.Models.EventMissionMaster), obj.GetType());
        System.DateTime dateValue;
        {
            long longValue = obj.EventMissionMasterId;
            if (longValue != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt64(longValue, writer);
            }
        }
        {
            long longValue = obj.PointMasterId;
            if (longValue != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt64(longValue, writer);
            }
        }
        // These unconditional date writes sit between fields 2 and 5, which keeps the output in
        // ascending field-number order. A stream from this writer therefore always sets both dates
        // on read.
        dateValue = obj.StartTime;
        ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
        ProtoBuf.BclHelpers.WriteDateTime(dateValue, writer);
        dateValue = obj.EndTime;
        ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);
        ProtoBuf.BclHelpers.WriteDateTime(dateValue, writer);
        {
            // Weekday, EventType and Param are written only when non-zero. For example, a Weekday
            // of 0 is never sent and reads back as whatever the new object holds.
            int intValue = obj.Weekday;
            if (intValue != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(intValue, writer);
            }
        }
        {
            int intValue = obj.EventType;
            if (intValue != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(intValue, writer);
            }
        }
        {
            int intValue = obj.Param;
            if (intValue != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(intValue, writer);
            }
        }
    }

    /// <summary>
    /// Decodes an EventMissionMaster. Fields 3 and 4 are assigned directly as DateTime values.
    /// Every other case mirrors the Write above in field number and integer width, and unknown
    /// fields are skipped.
    /// </summary>
    private static Ixvorio.GProject.Client.Models.EventMissionMaster Read(Ixvorio.GProject.Client.Models.EventMissionMaster obj, ProtoBuf.ProtoReader reader)
    {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                {
                    if (obj == null)
                        ProtoBuf.ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.EventMissionMaster(), reader);
                    long longValue = reader.ReadInt64();
                    obj.EventMissionMasterId = longValue;
                    break;
                }
                case 2:
                {
                    if (obj == null)
                        ProtoBuf.ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.EventMissionMaster(), reader);
                    long longValue = reader.ReadInt64();
                    obj.PointMasterId = longValue;
                    break;
                }
                case 3:
                {
                    if (obj == null)
                        ProtoBuf.ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.EventMissionMaster(), reader);
                    // The date is read as a length-delimited value, which matches the String wire
                    // type the writer declares for field 3.
                    System.DateTime dateValue = ProtoBuf.BclHelpers.ReadDateTime(reader);
                    obj.StartTime = dateValue;
                    break;
                }
                case 4:
                {
                    if (obj == null)
                        ProtoBuf.ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.EventMissionMaster(), reader);
                    System.DateTime dateValue = ProtoBuf.BclHelpers.ReadDateTime(reader);
                    obj.EndTime = dateValue;
                    break;
                }
                case 5:
                {
                    if (obj == null)
                        ProtoBuf.ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.EventMissionMaster(), reader);
                    // Field 5 is read as 32-bit to match WriteInt32 for Weekday.
                    int intValue = reader.ReadInt32();
                    obj.Weekday = intValue;
                    break;
                }
                case 6:
                {
                    if (obj == null)
                        ProtoBuf.ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.EventMissionMaster(), reader);
                    int intValue = reader.ReadInt32();
                    obj.EventType = intValue;
                    break;
                }
                case 7:
                {
                    if (obj == null)
                        ProtoBuf.ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.EventMissionMaster(), reader);
                    int intValue = reader.ReadInt32();
                    obj.Param = intValue;
                    break;
                }
                default:
                {
                    if (obj == null)
                        ProtoBuf.ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.EventMissionMaster(), reader);
                    reader.SkipField();
                    break;
                }
            }
        }
        if (obj == null)
            ProtoBuf.ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.EventMissionMaster(), reader);
        return obj;
    }

    /// <summary>
    /// Writes an EventSerial: three 64-bit ids in fields 1 to 3 and ReceivedTime as a 32-bit varint
    /// in field 4, each only when non-zero. ReceivedTime is an int, so it travels as a plain
    /// integer, not as a date. For example, with UserEventSerialId 5, EventId 0, UserId 7 and
    /// ReceivedTime 0, the output is tag 8, value 5, tag 24, value 7, which is four bytes in total.
    /// </summary>
    private static void Write(Ixvorio.GProject.Client.Models.EventSerial obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(Ixvorio.GProject.Client.Models.EventSerial))
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Ixvorio.GProject.Client.Models.EventSerial), obj.GetType());
        {
            long longValue = obj.UserEventSerialId;
            if (longValue != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt64(longValue, writer);
            }
        }
        {
            long longValue = obj.EventId;
            if (longValue != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt64(longValue, writer);
            }
        }
        {
            long longValue = obj.UserId;
            if (longValue != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt64(longValue, writer);
            }
        }
        {
            int intValue = obj.ReceivedTime;
            if (intValue != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(intValue, writer);
            }
        }
    }

    /// <summary>
    /// Decodes an EventSerial using the same lazy creation pattern. A message carrying only field 4
    /// still produces an instance with ReceivedTime set and the ids left as constructed. Field 4 is
    /// read with ReadInt32 to match the writer.
    /// </summary>
    private static Ixvorio.GProject.Client.Models.EventSerial Read(Ixvorio.GProject.Client.Models.EventSerial obj, ProtoBuf.ProtoReader reader)
    {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                {
                    if (obj == null)
                        ProtoBuf.ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.EventSerial(), reader);
                    long longValue = reader.ReadInt64();
                    obj.UserEventSerialId = longValue;
                    break;
                }
                case 2:
                {
                    if (obj == null)
                        ProtoBuf.ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.EventSerial(), reader);
                    long longValue = reader.ReadInt64();
                    obj.EventId = longValue;
                    break;
                }
                case 3:
                {
                    if (obj == null)
                        ProtoBuf.ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.EventSerial(), reader);
                    long longValue = reader.ReadInt64();
                    obj.UserId = longValue;
                    break;
                }
                case 4:
                {
                    if (obj == null)
                        ProtoBuf.ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.EventSerial(), reader);
                    // A ReceivedTime of 0 never reaches this case from this writer, because zero
                    // is omitted; the property then keeps its constructed value.
                    int intValue = reader.ReadInt32();
                    obj.ReceivedTime = intValue;
                    break;
                }
                default:
                {
                    // Unknown fields are skipped after creation, as in the other readers, so an
                    // EventSerial is still returned.
                    if (obj == null)
                        ProtoBuf.ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.EventSerial(), reader);
                    reader.SkipField();
                    break;
                }
            }
        }
        // An empty EventSerial message yields a new, registered instance when obj was null, so the
        // result is not null in that case.
        if (obj == null)
            ProtoBuf.ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.EventSerial(), reader);
        return obj;
    }
}
