/*
 * Converts five master-record types (GachaLockMonsterMaster, GachaMaster, GachaMonsterMaster,
 * GachaRecommendMaster and InitialKaijuMaster) to and from the protobuf wire format using
 * protobuf-net's ProtoWriter and ProtoReader, as one part of the partial GodzillaClientSerializer
 * model. Each type has a Write/Read pair that shares a fixed field-number table. Write emits
 * fields in ascending number, and Read switches on each number it meets, so the two must change
 * together or data lands in the wrong property. Zero integers and null strings are left out, while
 * DateTime fields are always written. Read creates its target lazily, merges into a passed-in
 * instance, skips unknown fields and never returns null.
 */
using System;
using System.Runtime.CompilerServices;
using ProtoBuf;
using ProtoBuf.Meta;
using Ixvorio.GProject.Client.Models.Gacha;
using Ixvorio.GProject.Client.Models;
public sealed partial class GodzillaClientSerializer : TypeModel
{
    /// <summary>
    /// Writes one GachaLockMonsterMaster into dest as a run of tagged fields, with no length prefix
    /// or end marker, so the caller decides how the record is framed. obj must be non-null, because
    /// the first statement calls GetType on it and that throws a NullReferenceException for null.
    /// </summary>
    private static void Write(global::Ixvorio.GProject.Client.Models.Gacha.GachaLockMonsterMaster obj, ProtoBuf.ProtoWriter dest)
    {
        // The exact-type comparison rejects any subclass before anything is written. This method
        // only knows the six fields of the base type, so a derived object's extra data would
        // otherwise be dropped without notice. ThrowUnexpectedSubtype receives both the expected
        // type and the actual type.
        if ((object)obj.GetType() != (object)typeof(global::Ixvorio.GProject.Client.Models.Gacha.GachaLockMonsterMaster)) ThrowUnexpectedSubtype(typeof(global::Ixvorio.GProject.Client.Models.Gacha.GachaLockMonsterMaster), obj.GetType());

        // Scratch locals are typed per CLR type and reused across fields: the int serves fields 1,
        // 2 and 4, the long serves field 3, and the DateTime serves fields 5 and 6.
        int val;
        long val0;
        DateTime val1;

        val = obj.GachaLockMonsterMasterId;
        // A zero value is not written at all. For example, an id of 5 produces the tag byte 0x08
        // (field 1 shifted left by 3, ORed with varint wire type 0) followed by 0x05, while an id
        // of 0 adds no bytes. On read, the property then keeps whatever value the target instance
        // already holds.
        if (val != default(int))
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            ProtoWriter.WriteInt32(val, dest);
        }

        // GachaMasterId is an int in this type and goes out through WriteInt32 as field 2. Read
        // must decode field 2 with ReadInt32 to match.
        val = obj.GachaMasterId;
        if (val != default(int))
        {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt32(val, dest);
        }


        // KaijuMasterId is a long, so it uses WriteInt64. Read decodes field 3 with ReadInt64,
        // which keeps the full 64-bit range.
        val0 = obj.KaijuMasterId;
        if (val0 != default(long))
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
            ProtoWriter.WriteInt64(val0, dest);
        }

        // Weight follows the same zero-skip rule, so on the wire a weight of 0 cannot be told
        // apart from a missing weight.
        val = obj.Weight;
        if (val != default(int))
        {
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
            ProtoWriter.WriteInt32(val, dest);
        }


        // The DateTime fields have no default check, so StartTime and EndTime are written on every
        // call, including when they hold DateTime.MinValue.
        val1 = obj.StartTime;

        // WireType.String marks a length-delimited field. BclHelpers.WriteDateTime fills it with
        // protobuf-net's nested encoding of the time rather than a plain varint, so Read must
        // decode it with BclHelpers.ReadDateTime.
        ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
        BclHelpers.WriteDateTime(val1, dest);


        val1 = obj.EndTime;

        ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
        BclHelpers.WriteDateTime(val1, dest);
    }
    /// <summary>
    /// Reads one GachaLockMonsterMaster from source. A non-null obj is filled in place; otherwise a
    /// new instance is created. Properties whose field is absent from the stream keep their current
    /// values. If a field number appears more than once, the last value read wins, because each
    /// case simply assigns.
    /// </summary>
    private static global::Ixvorio.GProject.Client.Models.Gacha.GachaLockMonsterMaster Read(global::Ixvorio.GProject.Client.Models.Gacha.GachaLockMonsterMaster obj, ProtoBuf.ProtoReader source)
    {
        // ReadFieldHeader moves to the next tag and returns its field number, or 0 once the
        // current message has no more fields, which ends the loop. Fields may arrive in any order,
        // because each one is dispatched by its number.
        while (source.ReadFieldHeader() > 0)
        {
            int val;
            long val0;
            DateTime val1;


            switch (source.FieldNumber)
            {
                case 1:
                    // The instance is created on first use and handed to NoteObject before any
                    // property is set, so the reader has it on record as the object being built.
                    // Each case repeats this block so that obj is non-null before the assignment
                    // that follows.
                    if (obj == null)
                    {
                        var __newobj = new global::Ixvorio.GProject.Client.Models.Gacha.GachaLockMonsterMaster();
                        ProtoReader.NoteObject(__newobj, source);
                        obj = __newobj;
                    }

                    // Field 1 is read as an Int32 to match the WriteInt32 used for it in Write.
                    val = source.ReadInt32();

                    obj.GachaLockMonsterMasterId = val;
                    break;
                case 2:
                    if (obj == null)
                    {
                        var __newobj = new global::Ixvorio.GProject.Client.Models.Gacha.GachaLockMonsterMaster();
                        ProtoReader.NoteObject(__newobj, source);
                        obj = __newobj;
                    }

                    val = source.ReadInt32();

                    obj.GachaMasterId = val;
                    break;
                case 3:
                    if (obj == null)
                    {
                        var __newobj = new global::Ixvorio.GProject.Client.Models.Gacha.GachaLockMonsterMaster();
                        ProtoReader.NoteObject(__newobj, source);
                        obj = __newobj;
                    }

                    val0 = source.ReadInt64();

                    obj.KaijuMasterId = val0;
                    break;
                case 4:
                    if (obj == null)
                    {
                        var __newobj = new global::Ixvorio.GProject.Client.Models.Gacha.GachaLockMonsterMaster();
                        ProtoReader.NoteObject(__newobj, source);
                        obj = __newobj;
                    }

                    val = source.ReadInt32();

                    obj.Weight = val;
                    break;
                case 5:
                    if (obj == null)
                    {
                        var __newobj = new global::Ixvorio.GProject.Client.Models.Gacha.GachaLockMonsterMaster();
                        ProtoReader.NoteObject(__newobj, source);
                        obj = __newobj;
                    }

                    // StartTime is decoded from the length-delimited nested encoding that
                    // BclHelpers.WriteDateTime produced in Write.
                    val1 = BclHelpers.ReadDateTime(source);

                    obj.StartTime = val1;
                    break;
                case 6:
                    if (obj == null)
                    {
                        var __newobj = new global::Ixvorio.GProject.Client.Models.Gacha.GachaLockMonsterMaster();
                        ProtoReader.NoteObject(__newobj, source);
                        obj = __newobj;
                    }

                    val1 = BclHelpers.ReadDateTime(source);

                    obj.EndTime = val1;
                    break;
                // Unknown field numbers are consumed with SkipField so that reading resumes at the
                // next tag instead of failing. The object is still created here, so a message that
                // holds only unrecognised fields yields an instance whose properties keep their
                // constructor values.
                default:
                    if (obj == null)
                    {
                        var __newobj = new global::Ixvorio.GProject.Client.Models.Gacha.GachaLockMonsterMaster();
                        ProtoReader.NoteObject(__newobj, source);
                        obj = __newobj;
                    }

                    source.SkipField();
                    break;
            }
        }

        // Handles an empty message: if no field header was read, the loop body never ran and obj
        // may still be null. Creating the instance here means every call returns an object.
        if (obj == null)
        {
            var __newobj = new global::Ixvorio.GProject.Client.Models.Gacha.GachaLockMonsterMaster();
            ProtoReader.NoteObject(__newobj, source);
            obj = __newobj;
        }

        return obj;
    }

    /// <summary>
    /// Writes a GachaMaster with eighteen fields: eight ints, seven strings, one long and two
    /// DateTimes. The same rules apply as for the other types: obj must be exactly GachaMaster,
    /// zero integers and null strings are omitted, and the two times are always written.
    /// </summary>
    private static void Write(global::Ixvorio.GProject.Client.Models.Gacha.GachaMaster obj, ProtoBuf.ProtoWriter dest)
    {
        // The same exact-type guard applies, so a subclass of GachaMaster is rejected before any
        // bytes are written.
        if ((object)obj.GetType() != (object)typeof(global::Ixvorio.GProject.Client.Models.Gacha.GachaMaster)) ThrowUnexpectedSubtype(typeof(global::Ixvorio.GProject.Client.Models.Gacha.GachaMaster), obj.GetType());

        // Four scratch locals cover the four CLR types this record uses. val0 holds each of the
        // seven strings in turn.
        int val;
        string val0;
        DateTime val1;
        long val2;

        val = obj.GachaMasterId;
        if (val != default(int))
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            ProtoWriter.WriteInt32(val, dest);
        }

        val = obj.GachaType;
        if (val != default(int))
        {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt32(val, dest);
        }

        val = obj.GachaTabType;
        if (val != default(int))
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
            ProtoWriter.WriteInt32(val, dest);
        }


        // A string is skipped only when it is null. An empty string is not null, so it is written
        // as field 4 with a length of 0, and on read it is assigned rather than left unchanged.
        val0 = obj.ApiMethod;
        if (val0 != null)
        {
            ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
            ProtoWriter.WriteString(val0, dest);
        }

        val0 = obj.GachaName;
        if (val0 != null)
        {
            ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
            ProtoWriter.WriteString(val0, dest);
        }


        // StartTime and EndTime, which are fields 6 and 7 here, are written unconditionally, as in
        // the other types.
        val1 = obj.StartTime;

        ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
        BclHelpers.WriteDateTime(val1, dest);


        val1 = obj.EndTime;

        ProtoWriter.WriteFieldHeader(7, WireType.String, dest);
        BclHelpers.WriteDateTime(val1, dest);


        // ItemMasterId is the only long in this type, so it gets its own local, val2, and is
        // written with WriteInt64 as field 8.
        val2 = obj.ItemMasterId;
        if (val2 != default(long))
        {
            ProtoWriter.WriteFieldHeader(8, WireType.Variant, dest);
            ProtoWriter.WriteInt64(val2, dest);
        }

        val = obj.Price;
        if (val != default(int))
        {
            ProtoWriter.WriteFieldHeader(9, WireType.Variant, dest);
            ProtoWriter.WriteInt32(val, dest);
        }

        // IsVariable is held as an int, not a bool. Any non-zero value is written as it stands and
        // comes back unchanged, while 0 is omitted.
        val = obj.IsVariable;
        if (val != default(int))
        {
            ProtoWriter.WriteFieldHeader(10, WireType.Variant, dest);
            ProtoWriter.WriteInt32(val, dest);
        }

        val = obj.RollCount;
        if (val != default(int))
        {
            ProtoWriter.WriteFieldHeader(11, WireType.Variant, dest);
            ProtoWriter.WriteInt32(val, dest);
        }


        val0 = obj.ImgPath01;
        if (val0 != null)
        {
            ProtoWriter.WriteFieldHeader(12, WireType.String, dest);
            ProtoWriter.WriteString(val0, dest);
        }

        val0 = obj.ImgPath02;
        if (val0 != null)
        {
            ProtoWriter.WriteFieldHeader(13, WireType.String, dest);
            ProtoWriter.WriteString(val0, dest);
        }

        val0 = obj.TextShort;
        if (val0 != null)
        {
            ProtoWriter.WriteFieldHeader(14, WireType.String, dest);
            ProtoWriter.WriteString(val0, dest);
        }

        val0 = obj.TextLong;
        if (val0 != null)
        {
            ProtoWriter.WriteFieldHeader(15, WireType.String, dest);
            ProtoWriter.WriteString(val0, dest);
        }

        val = obj.SortId;
        if (val != default(int))
        {
            ProtoWriter.WriteFieldHeader(16, WireType.Variant, dest);
            ProtoWriter.WriteInt32(val, dest);
        }

        val = obj.EffectType;
        if (val != default(int))
        {
            ProtoWriter.WriteFieldHeader(17, WireType.Variant, dest);
            ProtoWriter.WriteInt32(val, dest);
        }


        // ImgPath03 is field 18, numbered after EffectType rather than next to ImgPath01 and
        // ImgPath02. The field numbers, not the order of the properties, decide how each value is
        // identified on the wire.
        val0 = obj.ImgPath03;
        if (val0 != null)
        {
            ProtoWriter.WriteFieldHeader(18, WireType.String, dest);
            ProtoWriter.WriteString(val0, dest);
        }
    }
    /// <summary>
    /// Reads a GachaMaster by dispatching fields 1 to 18 into their properties. The cases differ
    /// only in the reader call: ReadInt32, ReadInt64, ReadString or BclHelpers.ReadDateTime. Each
    /// call must match the writer used for that field number in Write above.
    /// </summary>
    private static global::Ixvorio.GProject.Client.Models.Gacha.GachaMaster Read(global::Ixvorio.GProject.Client.Models.Gacha.GachaMaster obj, ProtoBuf.ProtoReader source)
    {
        while (source.ReadFieldHeader() > 0)
        {
            int val;
            string val0;
            DateTime val1;
            long val2;


            switch (source.FieldNumber)
            {
                case 1:
                    if (obj == null)
                    {
                        var __newobj = new global::Ixvorio.GProject.Client.Models.Gacha.GachaMaster();
                        ProtoReader.NoteObject(__newobj, source);
                        obj = __newobj;
                    }

                    val = source.ReadInt32();

                    obj.GachaMasterId = val;
                    break;
                case 2:
                    if (obj == null)
                    {
                        var __newobj = new global::Ixvorio.GProject.Client.Models.Gacha.GachaMaster();
                        ProtoReader.NoteObject(__newobj, source);
                        obj = __newobj;
                    }

                    val = source.ReadInt32();

                    obj.GachaType = val;
                    break;
                case 3:
                    if (obj == null)
                    {
                        var __newobj = new global::Ixvorio.GProject.Client.Models.Gacha.GachaMaster();
                        ProtoReader.NoteObject(__newobj, source);
                        obj = __newobj;
                    }

                    val = source.ReadInt32();

                    obj.GachaTabType = val;
                    break;
                case 4:
                    if (obj == null)
                    {
                        var __newobj = new global::Ixvorio.GProject.Client.Models.Gacha.GachaMaster();
                        ProtoReader.NoteObject(__newobj, source);
                        obj = __newobj;
                    }

                    // The property is assigned only when ReadString returns a non-null result, so
                    // a null from the reader leaves any existing ApiMethod value in place. The
                    // string fields 5 and 12 to 15 use the same check.
                    val0 = source.ReadString();

                    if (val0 != null)
                    {
                        obj.ApiMethod = val0;
                    }
                    break;
                case 5:
                    if (obj == null)
                    {
                        var __newobj = new global::Ixvorio.GProject.Client.Models.Gacha.GachaMaster();
                        ProtoReader.NoteObject(__newobj, source);
                        obj = __newobj;
                    }

                    val0 = source.ReadString();

                    if (val0 != null)
                    {
                        obj.GachaName = val0;
                    }
                    break;
                case 6:
                    if (obj == null)
                    {
                        var __newobj = new global::Ixvorio.GProject.Client.Models.Gacha.GachaMaster();
                        ProtoReader.NoteObject(__newobj, source);
                        obj = __newobj;
                    }

                    // Field 6 is StartTime here, whereas in GachaLockMonsterMaster field 5 is
                    // StartTime. Each Read method has its own number table.
                    val1 = BclHelpers.ReadDateTime(source);

                    obj.StartTime = val1;
                    break;
                case 7:
                    if (obj == null)
                    {
                        var __newobj = new global::Ixvorio.GProject.Client.Models.Gacha.GachaMaster();
                        ProtoReader.NoteObject(__newobj, source);
                        obj = __newobj;
                    }

                    val1 = BclHelpers.ReadDateTime(source);

                    obj.EndTime = val1;
                    break;
                case 8:
                    if (obj == null)
                    {
                        var __newobj = new global::Ixvorio.GProject.Client.Models.Gacha.GachaMaster();
                        ProtoReader.NoteObject(__newobj, source);
                        obj = __newobj;
                    }

                    // Field 8 is read with ReadInt64 to match the WriteInt64 used for
                    // ItemMasterId.
                    val2 = source.ReadInt64();

                    obj.ItemMasterId = val2;
                    break;
                case 9:
                    if (obj == null)
                    {
                        var __newobj = new global::Ixvorio.GProject.Client.Models.Gacha.GachaMaster();
                        ProtoReader.NoteObject(__newobj, source);
                        obj = __newobj;
                    }

                    val = source.ReadInt32();

                    obj.Price = val;
                    break;
                case 10:
                    if (obj == null)
                    {
                        var __newobj = new global::Ixvorio.GProject.Client.Models.Gacha.GachaMaster();
                        ProtoReader.NoteObject(__newobj, source);
                        obj = __newobj;
                    }

                    val = source.ReadInt32();

                    obj.IsVariable = val;
                    break;
                case 11:
                    if (obj == null)
                    {
                        var __newobj = new global::Ixvorio.GProject.Client.Models.Gacha.GachaMaster();
                        ProtoReader.NoteObject(__newobj, source);
                        obj = __newobj;
                    }

                    val = source.ReadInt32();

                    obj.RollCount = val;
                    break;
                case 12:
                    if (obj == null)
                    {
                        var __newobj = new global::Ixvorio.GProject.Client.Models.Gacha.GachaMaster();
                        ProtoReader.NoteObject(__newobj, source);
                        obj = __newobj;
                    }

                    val0 = source.ReadString();

                    if (val0 != null)
                    {
                        obj.ImgPath01 = val0;
                    }
                    break;
                case 13:
                    if (obj == null)
                    {
                        var __newobj = new global::Ixvorio.GProject.Client.Models.Gacha.GachaMaster();
                        ProtoReader.NoteObject(__newobj, source);
                        obj = __newobj;
                    }

                    val0 = source.ReadString();

                    if (val0 != null)
                    {
                        obj.ImgPath02 = val0;
                    }
                    break;
                case 14:
                    if (obj == null)
                    {
                        var __newobj = new global::Ixvorio.GProject.Client.Models.Gacha.GachaMaster();
                        ProtoReader.NoteObject(__newobj, source);
                        obj = __newobj;
                    }

                    val0 = source.ReadString();

                    if (val0 != null)
                    {
                        obj.TextShort = val0;
                    }
                    break;
                case 15:
                    if (obj == null)
                    {
                        var __newobj = new global::Ixvorio.GProject.Client.Models.Gacha.GachaMaster();
                        ProtoReader.NoteObject(__newobj, source);
                        obj = __newobj;
                    }

                    val0 = source.ReadString();

                    if (val0 != null)
                    {
                        obj.TextLong = val0;
                    }
                    break;
                case 16:
                    if (obj == null)
                    {
                        var __newobj = new global::Ixvorio.GProject.Client.Models.Gacha.GachaMaster();
                        ProtoReader.NoteObject(__newobj, source);
                        obj = __newobj;
                    }

                    val = source.ReadInt32();

                    obj.SortId = val;
                    break;
                case 17:
                    if (obj == null)
                    {
                        var __newobj = new global::Ixvorio.GProject.Client.Models.Gacha.GachaMaster();
                        ProtoReader.NoteObject(__newobj, source);
                        obj = __newobj;
                    }

                    val = source.ReadInt32();

                    obj.EffectType = val;
                    break;
                case 18:
                    if (obj == null)
                    {
                        var __newobj = new global::Ixvorio.GProject.Client.Models.Gacha.GachaMaster();
                        ProtoReader.NoteObject(__newobj, source);
                        obj = __newobj;
                    }

                    // Field 18 is the last known number. Anything higher falls through to the
                    // default branch and is skipped.
                    val0 = source.ReadString();

                    if (val0 != null)
                    {
                        obj.ImgPath03 = val0;
                    }
                    break;
                // Unknown fields are skipped after making sure an instance exists, the same as in
                // the other Read methods.
                default:
                    if (obj == null)
                    {
                        var __newobj = new global::Ixvorio.GProject.Client.Models.Gacha.GachaMaster();
                        ProtoReader.NoteObject(__newobj, source);
                        obj = __newobj;
                    }

                    source.SkipField();
                    break;
            }
        }

        // Guarantees a non-null result for a GachaMaster message that carried no fields.
        if (obj == null)
        {
            var __newobj = new global::Ixvorio.GProject.Client.Models.Gacha.GachaMaster();
            ProtoReader.NoteObject(__newobj, source);
            obj = __newobj;
        }

        return obj;
    }

    /// <summary>
    /// Writes a GachaMonsterMaster. Its field table matches GachaLockMonsterMaster number for
    /// number and type for type: an int id, an int GachaMasterId, a long KaijuMasterId, an int
    /// Weight, and two times. Bytes from either type therefore decode field-for-field as the other,
    /// while the exact-type check still limits this method to its own class.
    /// </summary>
    private static void Write(global::Ixvorio.GProject.Client.Models.Gacha.GachaMonsterMaster obj, ProtoBuf.ProtoWriter dest)
    {
        if ((object)obj.GetType() != (object)typeof(global::Ixvorio.GProject.Client.Models.Gacha.GachaMonsterMaster)) ThrowUnexpectedSubtype(typeof(global::Ixvorio.GProject.Client.Models.Gacha.GachaMonsterMaster), obj.GetType());

        int val;
        long val0;
        DateTime val1;

        val = obj.GachaMonsterMasterId;
        if (val != default(int))
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            ProtoWriter.WriteInt32(val, dest);
        }

        val = obj.GachaMasterId;
        if (val != default(int))
        {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt32(val, dest);
        }


        // A zero KaijuMasterId is omitted, the same as the int fields; only a non-zero long is
        // written as a varint under field 3.
        val0 = obj.KaijuMasterId;
        if (val0 != default(long))
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
            ProtoWriter.WriteInt64(val0, dest);
        }

        val = obj.Weight;
        if (val != default(int))
        {
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
            ProtoWriter.WriteInt32(val, dest);
        }


        // Both times are always written, so every serialized GachaMonsterMaster carries at least
        // fields 5 and 6.
        val1 = obj.StartTime;

        ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
        BclHelpers.WriteDateTime(val1, dest);


        val1 = obj.EndTime;

        ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
        BclHelpers.WriteDateTime(val1, dest);
    }
    /// <summary>
    /// Reads a GachaMonsterMaster with the same lazy creation, merge and skip behaviour as
    /// GachaLockMonsterMaster. Fields 1 to 6 map to the matching properties.
    /// </summary>
    private static global::Ixvorio.GProject.Client.Models.Gacha.GachaMonsterMaster Read(global::Ixvorio.GProject.Client.Models.Gacha.GachaMonsterMaster obj, ProtoBuf.ProtoReader source)
    {
        while (source.ReadFieldHeader() > 0)
        {
            int val;
            long val0;
            DateTime val1;


            switch (source.FieldNumber)
            {
                case 1:
                    if (obj == null)
                    {
                        var __newobj = new global::Ixvorio.GProject.Client.Models.Gacha.GachaMonsterMaster();
                        ProtoReader.NoteObject(__newobj, source);
                        obj = __newobj;
                    }

                    val = source.ReadInt32();

                    obj.GachaMonsterMasterId = val;
                    break;
                case 2:
                    if (obj == null)
                    {
                        var __newobj = new global::Ixvorio.GProject.Client.Models.Gacha.GachaMonsterMaster();
                        ProtoReader.NoteObject(__newobj, source);
                        obj = __newobj;
                    }

                    val = source.ReadInt32();

                    obj.GachaMasterId = val;
                    break;
                case 3:
                    if (obj == null)
                    {
                        var __newobj = new global::Ixvorio.GProject.Client.Models.Gacha.GachaMonsterMaster();
                        ProtoReader.NoteObject(__newobj, source);
                        obj = __newobj;
                    }

                    // Field 3 is read with ReadInt64 to match the long written in Write.
                    val0 = source.ReadInt64();

                    obj.KaijuMasterId = val0;
                    break;
                case 4:
                    if (obj == null)
                    {
                        var __newobj = new global::Ixvorio.GProject.Client.Models.Gacha.GachaMonsterMaster();
                        ProtoReader.NoteObject(__newobj, source);
                        obj = __newobj;
                    }

                    val = source.ReadInt32();

                    obj.Weight = val;
                    break;
                case 5:
                    if (obj == null)
                    {
                        var __newobj = new global::Ixvorio.GProject.Client.Models.Gacha.GachaMonsterMaster();
                        ProtoReader.NoteObject(__newobj, source);
                        obj = __newobj;
                    }

                    val1 = BclHelpers.ReadDateTime(source);

                    obj.StartTime = val1;
                    break;
                case 6:
                    if (obj == null)
                    {
                        var __newobj = new global::Ixvorio.GProject.Client.Models.Gacha.GachaMonsterMaster();
                        ProtoReader.NoteObject(__newobj, source);
                        obj = __newobj;
                    }

                    val1 = BclHelpers.ReadDateTime(source);

                    // EndTime is the last known field. A message that stops after field 5 leaves
                    // EndTime at the instance's existing value.
                    obj.EndTime = val1;
                    break;
                default:
                    if (obj == null)
                    {
                        var __newobj = new global::Ixvorio.GProject.Client.Models.Gacha.GachaMonsterMaster();
                        ProtoReader.NoteObject(__newobj, source);
                        obj = __newobj;
                    }

                    source.SkipField();
                    break;
            }
        }

        if (obj == null)
        {
            var __newobj = new global::Ixvorio.GProject.Client.Models.Gacha.GachaMonsterMaster();
            ProtoReader.NoteObject(__newobj, source);
            obj = __newobj;
        }

        return obj;
    }

    /// <summary>
    /// Writes a GachaRecommendMaster. Unlike the other types, its id and GachaMasterId are longs
    /// and it has no DateTime fields. A record whose four values are all zero therefore writes no
    /// bytes at all.
    /// </summary>
    private static void Write(global::Ixvorio.GProject.Client.Models.Gacha.GachaRecommendMaster obj, ProtoBuf.ProtoWriter dest)
    {
        if ((object)obj.GetType() != (object)typeof(global::Ixvorio.GProject.Client.Models.Gacha.GachaRecommendMaster)) ThrowUnexpectedSubtype(typeof(global::Ixvorio.GProject.Client.Models.Gacha.GachaRecommendMaster), obj.GetType());

        int val;
        long val0;

        // The record's own id is field 1, written with WriteInt64 and only when it is non-zero.
        val0 = obj.GachaRecommendMasterId;
        if (val0 != default(long))
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            ProtoWriter.WriteInt64(val0, dest);
        }

        val = obj.RecommendType;
        if (val != default(int))
        {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt32(val, dest);
        }


        // In this type GachaMasterId is a long written with WriteInt64, while GachaMaster and the
        // monster records hold an int under the same property name. Read below uses ReadInt64 for
        // field 3 to match.
        val0 = obj.GachaMasterId;
        if (val0 != default(long))
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
            ProtoWriter.WriteInt64(val0, dest);
        }


        val0 = obj.KaijuMasterId;
        if (val0 != default(long))
        {
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
            ProtoWriter.WriteInt64(val0, dest);
        }
    }
    /// <summary>
    /// Reads a GachaRecommendMaster. Every field is optional on the wire, so a zero-length message
    /// returns a fresh instance from the check after the loop.
    /// </summary>
    private static global::Ixvorio.GProject.Client.Models.Gacha.GachaRecommendMaster Read(global::Ixvorio.GProject.Client.Models.Gacha.GachaRecommendMaster obj, ProtoBuf.ProtoReader source)
    {
        while (source.ReadFieldHeader() > 0)
        {
            int val;
            long val0;


            switch (source.FieldNumber)
            {
                case 1:
                    if (obj == null)
                    {
                        var __newobj = new global::Ixvorio.GProject.Client.Models.Gacha.GachaRecommendMaster();
                        ProtoReader.NoteObject(__newobj, source);
                        obj = __newobj;
                    }

                    val0 = source.ReadInt64();

                    obj.GachaRecommendMasterId = val0;
                    break;
                case 2:
                    if (obj == null)
                    {
                        var __newobj = new global::Ixvorio.GProject.Client.Models.Gacha.GachaRecommendMaster();
                        ProtoReader.NoteObject(__newobj, source);
                        obj = __newobj;
                    }

                    // RecommendType is the only int in this record and is read with ReadInt32.
                    val = source.ReadInt32();

                    obj.RecommendType = val;
                    break;
                case 3:
                    if (obj == null)
                    {
                        var __newobj = new global::Ixvorio.GProject.Client.Models.Gacha.GachaRecommendMaster();
                        ProtoReader.NoteObject(__newobj, source);
                        obj = __newobj;
                    }

                    val0 = source.ReadInt64();

                    obj.GachaMasterId = val0;
                    break;
                case 4:
                    if (obj == null)
                    {
                        var __newobj = new global::Ixvorio.GProject.Client.Models.Gacha.GachaRecommendMaster();
                        ProtoReader.NoteObject(__newobj, source);
                        obj = __newobj;
                    }

                    // KaijuMasterId is field 4 here, whereas the monster records store it as field
                    // 3.
                    val0 = source.ReadInt64();

                    obj.KaijuMasterId = val0;
                    break;
                default:
                    if (obj == null)
                    {
                        var __newobj = new global::Ixvorio.GProject.Client.Models.Gacha.GachaRecommendMaster();
                        ProtoReader.NoteObject(__newobj, source);
                        obj = __newobj;
                    }

                    source.SkipField();
                    break;
            }
        }

        if (obj == null)
        {
            var __newobj = new global::Ixvorio.GProject.Client.Models.Gacha.GachaRecommendMaster();
            ProtoReader.NoteObject(__newobj, source);
            obj = __newobj;
        }

        return obj;
    }

    /// <summary>
    /// Writes an InitialKaijuMaster, which has a single long field, KaijuMasterId. A zero id
    /// produces empty output.
    /// </summary>
    private static void Write(global::Ixvorio.GProject.Client.Models.InitialKaijuMaster obj, ProtoBuf.ProtoWriter dest)
    {
        if ((object)obj.GetType() != (object)typeof(global::Ixvorio.GProject.Client.Models.InitialKaijuMaster)) ThrowUnexpectedSubtype(typeof(global::Ixvorio.GProject.Client.Models.InitialKaijuMaster), obj.GetType());

        long val;

        // For example, KaijuMasterId 300 is written as tag 0x08, then the varint 0xAC 0x02. The
        // low seven bits of 300 give 0x2C, which becomes 0xAC once the continuation bit is set,
        // and the remaining bits give 0x02.
        val = obj.KaijuMasterId;
        if (val != default(long))
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            ProtoWriter.WriteInt64(val, dest);
        }
    }
    /// <summary>
    /// Reads an InitialKaijuMaster. Only field 1 is recognised, and any other field number is
    /// skipped.
    /// </summary>
    private static global::Ixvorio.GProject.Client.Models.InitialKaijuMaster Read(global::Ixvorio.GProject.Client.Models.InitialKaijuMaster obj, ProtoBuf.ProtoReader source)
    {
        while (source.ReadFieldHeader() > 0)
        {
            long val;


            switch (source.FieldNumber)
            {
                case 1:
                    if (obj == null)
                    {
                        var __newobj = new global::Ixvorio.GProject.Client.Models.InitialKaijuMaster();
                        ProtoReader.NoteObject(__newobj, source);
                        obj = __newobj;
                    }

                    // ReadInt64 matches the WriteInt64 used for field 1.
                    val = source.ReadInt64();

                    obj.KaijuMasterId = val;
                    break;
                default:
                    if (obj == null)
                    {
                        var __newobj = new global::Ixvorio.GProject.Client.Models.InitialKaijuMaster();
                        ProtoReader.NoteObject(__newobj, source);
                        obj = __newobj;
                    }

                    // A field other than 1 is skipped. If obj was null, an instance is created
                    // first, so the method still returns an object.
                    source.SkipField();
                    break;
            }
        }

        // With an empty message, this creates the only instance the method returns, and its
        // KaijuMasterId is whatever the constructor sets.
        if (obj == null)
        {
            var __newobj = new global::Ixvorio.GProject.Client.Models.InitialKaijuMaster();
            ProtoReader.NoteObject(__newobj, source);
            obj = __newobj;
        }

        return obj;
    }
}
