/*
 * Converts a group of client model records to and from the protobuf wire format, using
 * protobuf-net's low-level ProtoWriter and ProtoReader as part of the GodzillaClientSerializer
 * type model. Each Write method first checks that the object is exactly the declared type. It then
 * emits only members that hold a non-default value (non-zero numbers, non-null strings, nullables
 * with a value), each under a fixed field number and wire type. Each Read method loops over field
 * headers until the current message ends, creating its object only when first needed and
 * registering it with the reader. It assigns each known field number to a property and skips every
 * other field. A writer and reader for the same type must agree on field numbers and wire types,
 * or round trips misread or drop values.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
public sealed partial class GodzillaClientSerializer : TypeModel
{
    /// <summary>
    /// Fills a KeyWordItemMaster from the reader. When an instance is passed in, it merges into it:
    /// fields present in the stream overwrite properties, and absent ones keep their current
    /// values. When instance is null it creates a new object. Field 1 is read as an int32 id, field
    /// 2 as an int64 reward group id, and fields 3 and 4 as strings. A non-null object is returned
    /// even for an empty message.
    /// </summary>
    private static global::Ixvorio.GProject.Client.Models.KeyWordItemMaster Read(global::Ixvorio.GProject.Client.Models.KeyWordItemMaster instance, ProtoReader source)
    {
        int field;
        // ReadFieldHeader returns the next field number, and a result of zero or less ends the
        // loop when this message is exhausted. If a field number appears twice, each case simply
        // assigns again, so the last occurrence in the stream wins.
        while ((field = source.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                    // The object is created lazily inside every case, so it exists no matter which
                    // field arrives first. Without this check, the property assignment below would
                    // throw on a null instance.
                    if (instance == null)
                    {
                        global::Ixvorio.GProject.Client.Models.KeyWordItemMaster local_0;
                        local_0 = new global::Ixvorio.GProject.Client.Models.KeyWordItemMaster();
                        // NoteObject registers the new object with the reader right after
                        // construction and before any field is assigned. This lets the reader's
                        // object tracking see the instance while it is still being filled.
                        ProtoReader.NoteObject(local_0, source);
                        instance = local_0;
                    }

                    int _KeyWordItemMasterId5;
                    // KeyWordItemMasterId is decoded as a 32-bit varint, while RewardGroupMasterId
                    // in case 2 is 64-bit. Each read call has to stay paired with the matching
                    // write call for that field, or values are misinterpreted.
                    _KeyWordItemMasterId5 = source.ReadInt32();
                    instance.KeyWordItemMasterId = _KeyWordItemMasterId5;
                    break;
                case 2:
                    if (instance == null)
                    {
                        global::Ixvorio.GProject.Client.Models.KeyWordItemMaster local_1;
                        local_1 = new global::Ixvorio.GProject.Client.Models.KeyWordItemMaster();
                        ProtoReader.NoteObject(local_1, source);
                        instance = local_1;
                    }

                    long _RewardGroupMasterId6;
                    _RewardGroupMasterId6 = source.ReadInt64();
                    instance.RewardGroupMasterId = _RewardGroupMasterId6;
                    break;
                case 3:
                    if (instance == null)
                    {
                        global::Ixvorio.GProject.Client.Models.KeyWordItemMaster local_2;
                        local_2 = new global::Ixvorio.GProject.Client.Models.KeyWordItemMaster();
                        ProtoReader.NoteObject(local_2, source);
                        instance = local_2;
                    }

                    string _KeyWord7;
                    _KeyWord7 = source.ReadString();
                    // A null result skips the assignment, so a merged instance keeps its existing
                    // KeyWord unless the stream carries an actual string. An empty string on the
                    // wire is still assigned.
                    if (_KeyWord7 != null)
                    {
                        instance.KeyWord = _KeyWord7;
                    }

                    break;
                case 4:
                    if (instance == null)
                    {
                        global::Ixvorio.GProject.Client.Models.KeyWordItemMaster local_3;
                        local_3 = new global::Ixvorio.GProject.Client.Models.KeyWordItemMaster();
                        ProtoReader.NoteObject(local_3, source);
                        instance = local_3;
                    }

                    string _KeyWordPattern8;
                    _KeyWordPattern8 = source.ReadString();
                    // Same null guard as KeyWord: KeyWordPattern is replaced only by a non-null
                    // string read from field 4.
                    if (_KeyWordPattern8 != null)
                    {
                        instance.KeyWordPattern = _KeyWordPattern8;
                    }

                    break;
                // Unknown field numbers, such as fields from a newer schema, are consumed with
                // SkipField so the reader stays aligned on the next header. The object is still
                // created first, so a message holding only unknown fields still yields an
                // instance.
                default:
                    if (instance == null)
                    {
                        global::Ixvorio.GProject.Client.Models.KeyWordItemMaster local_4;
                        local_4 = new global::Ixvorio.GProject.Client.Models.KeyWordItemMaster();
                        ProtoReader.NoteObject(local_4, source);
                        instance = local_4;
                    }

                    source.SkipField();
                    break;
            }
        }
        // Reached when the message carried no fields and no instance was passed in. An empty
        // message therefore produces a fresh default object instead of null.
        if (instance == null)
        {
            global::Ixvorio.GProject.Client.Models.KeyWordItemMaster local_5;
            local_5 = new global::Ixvorio.GProject.Client.Models.KeyWordItemMaster();
            ProtoReader.NoteObject(local_5, source);
            instance = local_5;
        }

        return instance;
    }

    /// <summary>
    /// Writes a LockOrderMaster as up to three fields: 1 Db and 2 Table as length-delimited
    /// strings, and 3 LockOrder as a varint. Each field is emitted only when it has content.
    /// </summary>
    private static void Write(global::Ixvorio.GProject.Client.Models.LockOrderMaster instance, ProtoWriter dest)
    {
        // Only the exact declared type is accepted. An instance of a subclass goes to
        // ThrowUnexpectedSubtype, because this method writes only the three listed members and
        // would silently lose anything a subtype adds. A null instance fails on GetType before
        // this comparison.
        if (instance.GetType() != typeof(global::Ixvorio.GProject.Client.Models.LockOrderMaster))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(global::Ixvorio.GProject.Client.Models.LockOrderMaster), instance.GetType());
        }

        string _Db9 = instance.Db;
        // A null Db is omitted entirely, so the reader leaves that property at its default or
        // merged value. An empty string is still written, as header byte 0x0A (field 1 shifted
        // left three bits, plus wire type 2) followed by length 0.
        if (_Db9 != null)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
            ProtoWriter.WriteString(_Db9, dest);
        }

        string _Table10 = instance.Table;
        if (_Table10 != null)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
            ProtoWriter.WriteString(_Table10, dest);
        }

        // LockOrder is nullable, so presence rather than zero decides whether it is written. A
        // LockOrder of 0 with HasValue writes header 0x18 (field 3, varint) and byte 0x00, while
        // null writes nothing at all.
        int? _LockOrder11 = instance.LockOrder;
        int? val11 = _LockOrder11;
        if (val11.HasValue)
        {
            int _LockOrder12 = val11.GetValueOrDefault();
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
            // A negative LockOrder, for example -1, is written as a sign-extended varint under the
            // standard protobuf int32 rule, which takes ten bytes on the wire.
            ProtoWriter.WriteInt32(_LockOrder12, dest);
        }
    }

    /// <summary>
    /// Mirrors the LockOrderMaster writer: field 1 goes to Db, 2 to Table, 3 to LockOrder, and
    /// anything else is skipped. It merges into a passed instance or creates one, and never returns
    /// null.
    /// </summary>
    private static global::Ixvorio.GProject.Client.Models.LockOrderMaster Read(global::Ixvorio.GProject.Client.Models.LockOrderMaster instance, ProtoReader source)
    {
        int field;
        while ((field = source.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                    if (instance == null)
                    {
                        global::Ixvorio.GProject.Client.Models.LockOrderMaster local_0;
                        local_0 = new global::Ixvorio.GProject.Client.Models.LockOrderMaster();
                        ProtoReader.NoteObject(local_0, source);
                        instance = local_0;
                    }

                    string _Db13;
                    _Db13 = source.ReadString();
                    // The null guard keeps an existing Db on a merged instance unless a string is
                    // actually read.
                    if (_Db13 != null)
                    {
                        instance.Db = _Db13;
                    }

                    break;
                case 2:
                    if (instance == null)
                    {
                        global::Ixvorio.GProject.Client.Models.LockOrderMaster local_1;
                        local_1 = new global::Ixvorio.GProject.Client.Models.LockOrderMaster();
                        ProtoReader.NoteObject(local_1, source);
                        instance = local_1;
                    }

                    string _Table14;
                    _Table14 = source.ReadString();
                    if (_Table14 != null)
                    {
                        instance.Table = _Table14;
                    }

                    break;
                case 3:
                    if (instance == null)
                    {
                        global::Ixvorio.GProject.Client.Models.LockOrderMaster local_2;
                        local_2 = new global::Ixvorio.GProject.Client.Models.LockOrderMaster();
                        ProtoReader.NoteObject(local_2, source);
                        instance = local_2;
                    }

                    int? _LockOrder15;
                    // ReadInt32 gives a plain int that converts implicitly to int?, so once field
                    // 3 is present LockOrder always has a value, including 0. When field 3 is
                    // absent, the property keeps whatever the constructed or passed-in object
                    // already held.
                    _LockOrder15 = source.ReadInt32();
                    instance.LockOrder = _LockOrder15;
                    break;
                default:
                    if (instance == null)
                    {
                        global::Ixvorio.GProject.Client.Models.LockOrderMaster local_3;
                        local_3 = new global::Ixvorio.GProject.Client.Models.LockOrderMaster();
                        ProtoReader.NoteObject(local_3, source);
                        instance = local_3;
                    }

                    source.SkipField();
                    break;
            }
        }
        if (instance == null)
        {
            global::Ixvorio.GProject.Client.Models.LockOrderMaster local_4;
            local_4 = new global::Ixvorio.GProject.Client.Models.LockOrderMaster();
            ProtoReader.NoteObject(local_4, source);
            instance = local_4;
        }

        return instance;
    }

    /// <summary>
    /// Writes a LoginBonusBeginnerMaster as two int64 varints, Day under field 1 and
    /// RewardGroupMasterId under field 2. Because zero is omitted, a Day of 0 cannot be told apart
    /// on the wire from a missing Day.
    /// </summary>
    private static void Write(global::Ixvorio.GProject.Client.Models.LoginBonusBeginnerMaster instance, ProtoWriter dest)
    {
        if (instance.GetType() != typeof(global::Ixvorio.GProject.Client.Models.LoginBonusBeginnerMaster))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(global::Ixvorio.GProject.Client.Models.LoginBonusBeginnerMaster), instance.GetType());
        }

        long _Day16 = instance.Day;
        // Worked example: Day = 3 emits header 0x08 then byte 0x03, two bytes in all. Day = 0
        // emits nothing, and Read then leaves Day at the instance's existing value.
        if (_Day16 != 0L)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            ProtoWriter.WriteInt64(_Day16, dest);
        }

        long _RewardGroupMasterId17 = instance.RewardGroupMasterId;
        if (_RewardGroupMasterId17 != 0L)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt64(_RewardGroupMasterId17, dest);
        }
    }

    /// <summary>
    /// Reads fields 1 and 2 as int64 into Day and RewardGroupMasterId, skipping any other field
    /// number. It creates the object on the first field or after an empty message.
    /// </summary>
    private static global::Ixvorio.GProject.Client.Models.LoginBonusBeginnerMaster Read(global::Ixvorio.GProject.Client.Models.LoginBonusBeginnerMaster instance, ProtoReader source)
    {
        int field;
        while ((field = source.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                    if (instance == null)
                    {
                        global::Ixvorio.GProject.Client.Models.LoginBonusBeginnerMaster local_0;
                        local_0 = new global::Ixvorio.GProject.Client.Models.LoginBonusBeginnerMaster();
                        ProtoReader.NoteObject(local_0, source);
                        instance = local_0;
                    }

                    long _Day18;
                    // ReadInt64 pairs with WriteInt64 in the writer above; both sides treat Day as
                    // a 64-bit varint.
                    _Day18 = source.ReadInt64();
                    instance.Day = _Day18;
                    break;
                case 2:
                    if (instance == null)
                    {
                        global::Ixvorio.GProject.Client.Models.LoginBonusBeginnerMaster local_1;
                        local_1 = new global::Ixvorio.GProject.Client.Models.LoginBonusBeginnerMaster();
                        ProtoReader.NoteObject(local_1, source);
                        instance = local_1;
                    }

                    long _RewardGroupMasterId19;
                    _RewardGroupMasterId19 = source.ReadInt64();
                    instance.RewardGroupMasterId = _RewardGroupMasterId19;
                    break;
                default:
                    if (instance == null)
                    {
                        global::Ixvorio.GProject.Client.Models.LoginBonusBeginnerMaster local_2;
                        local_2 = new global::Ixvorio.GProject.Client.Models.LoginBonusBeginnerMaster();
                        ProtoReader.NoteObject(local_2, source);
                        instance = local_2;
                    }

                    source.SkipField();
                    break;
            }
        }
        if (instance == null)
        {
            global::Ixvorio.GProject.Client.Models.LoginBonusBeginnerMaster local_3;
            local_3 = new global::Ixvorio.GProject.Client.Models.LoginBonusBeginnerMaster();
            ProtoReader.NoteObject(local_3, source);
            instance = local_3;
        }

        return instance;
    }

    /// <summary>
    /// Writes a LoginBonusElapseMaster with the same layout as the beginner bonus: Day under field
    /// 1 and RewardGroupMasterId under field 2, both int64 varints omitted at zero. Since the two
    /// layouts match field for field, bytes written for one type decode under the other's reader
    /// without any error.
    /// </summary>
    private static void Write(global::Ixvorio.GProject.Client.Models.LoginBonusElapseMaster instance, ProtoWriter dest)
    {
        if (instance.GetType() != typeof(global::Ixvorio.GProject.Client.Models.LoginBonusElapseMaster))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(global::Ixvorio.GProject.Client.Models.LoginBonusElapseMaster), instance.GetType());
        }

        long _Day20 = instance.Day;
        if (_Day20 != 0L)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            ProtoWriter.WriteInt64(_Day20, dest);
        }

        // Same zero rule as Day: a RewardGroupMasterId of 0 produces no bytes, and 0 is read back
        // only if the receiving object already had it.
        long _RewardGroupMasterId21 = instance.RewardGroupMasterId;
        if (_RewardGroupMasterId21 != 0L)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt64(_RewardGroupMasterId21, dest);
        }
    }

    /// <summary>
    /// Reads Day from field 1 and RewardGroupMasterId from field 2 as int64. All other fields are
    /// skipped, and a non-null object is always returned.
    /// </summary>
    private static global::Ixvorio.GProject.Client.Models.LoginBonusElapseMaster Read(global::Ixvorio.GProject.Client.Models.LoginBonusElapseMaster instance, ProtoReader source)
    {
        int field;
        while ((field = source.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                    if (instance == null)
                    {
                        global::Ixvorio.GProject.Client.Models.LoginBonusElapseMaster local_0;
                        local_0 = new global::Ixvorio.GProject.Client.Models.LoginBonusElapseMaster();
                        ProtoReader.NoteObject(local_0, source);
                        instance = local_0;
                    }

                    long _Day22;
                    _Day22 = source.ReadInt64();
                    instance.Day = _Day22;
                    break;
                case 2:
                    if (instance == null)
                    {
                        global::Ixvorio.GProject.Client.Models.LoginBonusElapseMaster local_1;
                        local_1 = new global::Ixvorio.GProject.Client.Models.LoginBonusElapseMaster();
                        ProtoReader.NoteObject(local_1, source);
                        instance = local_1;
                    }

                    long _RewardGroupMasterId23;
                    _RewardGroupMasterId23 = source.ReadInt64();
                    instance.RewardGroupMasterId = _RewardGroupMasterId23;
                    break;
                default:
                    if (instance == null)
                    {
                        global::Ixvorio.GProject.Client.Models.LoginBonusElapseMaster local_2;
                        local_2 = new global::Ixvorio.GProject.Client.Models.LoginBonusElapseMaster();
                        ProtoReader.NoteObject(local_2, source);
                        instance = local_2;
                    }

                    source.SkipField();
                    break;
            }
        }
        if (instance == null)
        {
            global::Ixvorio.GProject.Client.Models.LoginBonusElapseMaster local_3;
            local_3 = new global::Ixvorio.GProject.Client.Models.LoginBonusElapseMaster();
            ProtoReader.NoteObject(local_3, source);
            instance = local_3;
        }

        return instance;
    }

    /// <summary>
    /// Writes a LoginBonusMaster as five fields in order. Fields 1, 2 and 4 are int64 ids, field 3
    /// is Days as an int32 varint, and field 5 is DayComment as a length-delimited string. Zero
    /// numbers and a null comment are left out.
    /// </summary>
    private static void Write(global::Ixvorio.GProject.Client.Models.LoginBonusMaster instance, ProtoWriter dest)
    {
        if (instance.GetType() != typeof(global::Ixvorio.GProject.Client.Models.LoginBonusMaster))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(global::Ixvorio.GProject.Client.Models.LoginBonusMaster), instance.GetType());
        }

        long _LoginBonusMasterId24 = instance.LoginBonusMasterId;
        if (_LoginBonusMasterId24 != 0L)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            ProtoWriter.WriteInt64(_LoginBonusMasterId24, dest);
        }

        long _LoginBonusScheduleMasterId25 = instance.LoginBonusScheduleMasterId;
        if (_LoginBonusScheduleMasterId25 != 0L)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt64(_LoginBonusScheduleMasterId25, dest);
        }

        int _Days26 = instance.Days;
        // Days is an int, so it is compared with 0 rather than 0L and written with WriteInt32.
        // Case 3 in the reader uses ReadInt32 to match; changing one side alone would break the
        // pairing.
        if (_Days26 != 0)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
            ProtoWriter.WriteInt32(_Days26, dest);
        }

        long _RewardGroupMasterId27 = instance.RewardGroupMasterId;
        if (_RewardGroupMasterId27 != 0L)
        {
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
            ProtoWriter.WriteInt64(_RewardGroupMasterId27, dest);
        }

        string _DayComment28 = instance.DayComment;
        // DayComment is written only when non-null; an empty comment still produces header 0x2A
        // (field 5, wire type 2) and a zero length.
        if (_DayComment28 != null)
        {
            ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
            ProtoWriter.WriteString(_DayComment28, dest);
        }
    }

    /// <summary>
    /// Reads the five LoginBonusMaster fields by number into their properties, with the int32/int64
    /// split matching the writer. Unknown fields are skipped, and absent ones leave the instance's
    /// values untouched.
    /// </summary>
    private static global::Ixvorio.GProject.Client.Models.LoginBonusMaster Read(global::Ixvorio.GProject.Client.Models.LoginBonusMaster instance, ProtoReader source)
    {
        int field;
        while ((field = source.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                    if (instance == null)
                    {
                        global::Ixvorio.GProject.Client.Models.LoginBonusMaster local_0;
                        local_0 = new global::Ixvorio.GProject.Client.Models.LoginBonusMaster();
                        ProtoReader.NoteObject(local_0, source);
                        instance = local_0;
                    }

                    long _LoginBonusMasterId29;
                    _LoginBonusMasterId29 = source.ReadInt64();
                    instance.LoginBonusMasterId = _LoginBonusMasterId29;
                    break;
                case 2:
                    if (instance == null)
                    {
                        global::Ixvorio.GProject.Client.Models.LoginBonusMaster local_1;
                        local_1 = new global::Ixvorio.GProject.Client.Models.LoginBonusMaster();
                        ProtoReader.NoteObject(local_1, source);
                        instance = local_1;
                    }

                    long _LoginBonusScheduleMasterId30;
                    _LoginBonusScheduleMasterId30 = source.ReadInt64();
                    instance.LoginBonusScheduleMasterId = _LoginBonusScheduleMasterId30;
                    break;
                case 3:
                    if (instance == null)
                    {
                        global::Ixvorio.GProject.Client.Models.LoginBonusMaster local_2;
                        local_2 = new global::Ixvorio.GProject.Client.Models.LoginBonusMaster();
                        ProtoReader.NoteObject(local_2, source);
                        instance = local_2;
                    }

                    int _Days31;
                    // The only 32-bit member of this type; the other three numeric fields are read
                    // with ReadInt64.
                    _Days31 = source.ReadInt32();
                    instance.Days = _Days31;
                    break;
                case 4:
                    if (instance == null)
                    {
                        global::Ixvorio.GProject.Client.Models.LoginBonusMaster local_3;
                        local_3 = new global::Ixvorio.GProject.Client.Models.LoginBonusMaster();
                        ProtoReader.NoteObject(local_3, source);
                        instance = local_3;
                    }

                    long _RewardGroupMasterId32;
                    _RewardGroupMasterId32 = source.ReadInt64();
                    instance.RewardGroupMasterId = _RewardGroupMasterId32;
                    break;
                case 5:
                    if (instance == null)
                    {
                        global::Ixvorio.GProject.Client.Models.LoginBonusMaster local_4;
                        local_4 = new global::Ixvorio.GProject.Client.Models.LoginBonusMaster();
                        ProtoReader.NoteObject(local_4, source);
                        instance = local_4;
                    }

                    string _DayComment33;
                    _DayComment33 = source.ReadString();
                    // A non-null comment replaces DayComment; otherwise a merged instance keeps
                    // its previous comment.
                    if (_DayComment33 != null)
                    {
                        instance.DayComment = _DayComment33;
                    }

                    break;
                default:
                    if (instance == null)
                    {
                        global::Ixvorio.GProject.Client.Models.LoginBonusMaster local_5;
                        local_5 = new global::Ixvorio.GProject.Client.Models.LoginBonusMaster();
                        ProtoReader.NoteObject(local_5, source);
                        instance = local_5;
                    }

                    source.SkipField();
                    break;
            }
        }
        if (instance == null)
        {
            global::Ixvorio.GProject.Client.Models.LoginBonusMaster local_6;
            local_6 = new global::Ixvorio.GProject.Client.Models.LoginBonusMaster();
            ProtoReader.NoteObject(local_6, source);
            instance = local_6;
        }

        return instance;
    }

    /// <summary>
    /// Writes a LoginBonusScheduleMaster: two int64 ids under fields 1 and 2, StartTime and EndTime
    /// under fields 3 and 4 when they have values, and OverDaysComment under field 5 when non-null.
    /// </summary>
    private static void Write(global::Ixvorio.GProject.Client.Models.LoginBonusScheduleMaster instance, ProtoWriter dest)
    {
        if (instance.GetType() != typeof(global::Ixvorio.GProject.Client.Models.LoginBonusScheduleMaster))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(global::Ixvorio.GProject.Client.Models.LoginBonusScheduleMaster), instance.GetType());
        }

        long _LoginBonusScheduleMasterId34 = instance.LoginBonusScheduleMasterId;
        if (_LoginBonusScheduleMasterId34 != 0L)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            ProtoWriter.WriteInt64(_LoginBonusScheduleMasterId34, dest);
        }

        long _RewardGroupMasterId35 = instance.RewardGroupMasterId;
        if (_RewardGroupMasterId35 != 0L)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt64(_RewardGroupMasterId35, dest);
        }

        // A DateTime is not a single varint here. BclHelpers.WriteDateTime writes it as a
        // length-delimited nested message, hence the header uses WireType.String. The reader must
        // decode fields 3 and 4 with BclHelpers.ReadDateTime to consume the same bytes.
        DateTime? _StartTime36 = instance.StartTime;
        DateTime? val36 = _StartTime36;
        if (val36.HasValue)
        {
            DateTime _StartTime37 = val36.GetValueOrDefault();
            ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
            BclHelpers.WriteDateTime(_StartTime37, dest);
        }

        // The locals named after StartTime are reused to carry EndTime. The value written under
        // field 4 comes from instance.EndTime, not from StartTime.
        _StartTime36 = instance.EndTime;
        val36 = _StartTime36;
        // A null EndTime writes nothing. After Read, EndTime then holds whatever the constructed
        // or merged instance already had, so null survives a round trip only if the receiving
        // object starts with null.
        if (val36.HasValue)
        {
            DateTime _StartTime38 = val36.GetValueOrDefault();
            ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
            BclHelpers.WriteDateTime(_StartTime38, dest);
        }

        string _OverDaysComment39 = instance.OverDaysComment;
        if (_OverDaysComment39 != null)
        {
            ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
            ProtoWriter.WriteString(_OverDaysComment39, dest);
        }
    }

    /// <summary>
    /// Reads the schedule fields back by number. Fields 3 and 4 go through the BclHelpers date
    /// decoding, and the rest use plain int64 and string reads.
    /// </summary>
    private static global::Ixvorio.GProject.Client.Models.LoginBonusScheduleMaster Read(global::Ixvorio.GProject.Client.Models.LoginBonusScheduleMaster instance, ProtoReader source)
    {
        int field;
        while ((field = source.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                    if (instance == null)
                    {
                        global::Ixvorio.GProject.Client.Models.LoginBonusScheduleMaster local_0;
                        local_0 = new global::Ixvorio.GProject.Client.Models.LoginBonusScheduleMaster();
                        ProtoReader.NoteObject(local_0, source);
                        instance = local_0;
                    }

                    long _LoginBonusScheduleMasterId40;
                    _LoginBonusScheduleMasterId40 = source.ReadInt64();
                    instance.LoginBonusScheduleMasterId = _LoginBonusScheduleMasterId40;
                    break;
                case 2:
                    if (instance == null)
                    {
                        global::Ixvorio.GProject.Client.Models.LoginBonusScheduleMaster local_1;
                        local_1 = new global::Ixvorio.GProject.Client.Models.LoginBonusScheduleMaster();
                        ProtoReader.NoteObject(local_1, source);
                        instance = local_1;
                    }

                    long _RewardGroupMasterId41;
                    _RewardGroupMasterId41 = source.ReadInt64();
                    instance.RewardGroupMasterId = _RewardGroupMasterId41;
                    break;
                case 3:
                    if (instance == null)
                    {
                        global::Ixvorio.GProject.Client.Models.LoginBonusScheduleMaster local_2;
                        local_2 = new global::Ixvorio.GProject.Client.Models.LoginBonusScheduleMaster();
                        ProtoReader.NoteObject(local_2, source);
                        instance = local_2;
                    }

                    DateTime? _StartTime42;
                    // ReadDateTime returns a DateTime that converts implicitly to DateTime?, so a
                    // present field 3 always gives StartTime a value.
                    _StartTime42 = BclHelpers.ReadDateTime(source);
                    instance.StartTime = _StartTime42;
                    break;
                case 4:
                    if (instance == null)
                    {
                        global::Ixvorio.GProject.Client.Models.LoginBonusScheduleMaster local_3;
                        local_3 = new global::Ixvorio.GProject.Client.Models.LoginBonusScheduleMaster();
                        ProtoReader.NoteObject(local_3, source);
                        instance = local_3;
                    }

                    // The same local is reused for field 4, and its decoded value is assigned to
                    // EndTime.
                    _StartTime42 = BclHelpers.ReadDateTime(source);
                    instance.EndTime = _StartTime42;
                    break;
                case 5:
                    if (instance == null)
                    {
                        global::Ixvorio.GProject.Client.Models.LoginBonusScheduleMaster local_4;
                        local_4 = new global::Ixvorio.GProject.Client.Models.LoginBonusScheduleMaster();
                        ProtoReader.NoteObject(local_4, source);
                        instance = local_4;
                    }

                    string _OverDaysComment43;
                    _OverDaysComment43 = source.ReadString();
                    // OverDaysComment is assigned only when the read string is non-null, so a
                    // merged instance's existing comment is otherwise kept.
                    if (_OverDaysComment43 != null)
                    {
                        instance.OverDaysComment = _OverDaysComment43;
                    }

                    break;
                default:
                    if (instance == null)
                    {
                        global::Ixvorio.GProject.Client.Models.LoginBonusScheduleMaster local_5;
                        local_5 = new global::Ixvorio.GProject.Client.Models.LoginBonusScheduleMaster();
                        ProtoReader.NoteObject(local_5, source);
                        instance = local_5;
                    }

                    source.SkipField();
                    break;
            }
        }
        if (instance == null)
        {
            global::Ixvorio.GProject.Client.Models.LoginBonusScheduleMaster local_6;
            local_6 = new global::Ixvorio.GProject.Client.Models.LoginBonusScheduleMaster();
            ProtoReader.NoteObject(local_6, source);
            instance = local_6;
        }

        return instance;
    }

    /// <summary>
    /// Writes a LoginChallenge as up to three fields: DeviceId as an int64 varint under field 1,
    /// Challenge as a string under field 2, and Expires as a BclHelpers nested date under field 3.
    /// </summary>
    private static void Write(global::Ixvorio.GProject.Client.Models.LoginChallenge instance, ProtoWriter dest)
    {
        if (instance.GetType() != typeof(global::Ixvorio.GProject.Client.Models.LoginChallenge))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(global::Ixvorio.GProject.Client.Models.LoginChallenge), instance.GetType());
        }

        long _DeviceId44 = instance.DeviceId;
        // A DeviceId of 0 is treated as absent and not written, just like the zero ids in the
        // other writers.
        if (_DeviceId44 != 0L)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            ProtoWriter.WriteInt64(_DeviceId44, dest);
        }

        string _Challenge45 = instance.Challenge;
        if (_Challenge45 != null)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
            ProtoWriter.WriteString(_Challenge45, dest);
        }

        // Expires follows the same nullable DateTime pattern as the schedule times. It is written
        // only when it has a value, as a length-delimited nested message.
        DateTime? _Expires46 = instance.Expires;
        DateTime? val46 = _Expires46;
        if (val46.HasValue)
        {
            DateTime _Expires47 = val46.GetValueOrDefault();
            ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
            BclHelpers.WriteDateTime(_Expires47, dest);
        }
    }

    /// <summary>
    /// Reads DeviceId from field 1, Challenge from field 2 and Expires from field 3, skipping any
    /// other field. A passed-in instance is updated in place, and an empty message still yields a
    /// new object.
    /// </summary>
    private static global::Ixvorio.GProject.Client.Models.LoginChallenge Read(global::Ixvorio.GProject.Client.Models.LoginChallenge instance, ProtoReader source)
    {
        int field;
        while ((field = source.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                    if (instance == null)
                    {
                        global::Ixvorio.GProject.Client.Models.LoginChallenge local_0;
                        local_0 = new global::Ixvorio.GProject.Client.Models.LoginChallenge();
                        ProtoReader.NoteObject(local_0, source);
                        instance = local_0;
                    }

                    long _DeviceId48;
                    _DeviceId48 = source.ReadInt64();
                    instance.DeviceId = _DeviceId48;
                    break;
                case 2:
                    if (instance == null)
                    {
                        global::Ixvorio.GProject.Client.Models.LoginChallenge local_1;
                        local_1 = new global::Ixvorio.GProject.Client.Models.LoginChallenge();
                        ProtoReader.NoteObject(local_1, source);
                        instance = local_1;
                    }

                    string _Challenge49;
                    _Challenge49 = source.ReadString();
                    // The null guard keeps an existing Challenge on a merged instance unless the
                    // stream carries a string for field 2.
                    if (_Challenge49 != null)
                    {
                        instance.Challenge = _Challenge49;
                    }

                    break;
                case 3:
                    if (instance == null)
                    {
                        global::Ixvorio.GProject.Client.Models.LoginChallenge local_2;
                        local_2 = new global::Ixvorio.GProject.Client.Models.LoginChallenge();
                        ProtoReader.NoteObject(local_2, source);
                        instance = local_2;
                    }

                    DateTime? _Expires50;
                    // Field 3 needs BclHelpers.ReadDateTime because the writer stored it as a
                    // nested message. Reading it as a plain number would misinterpret the
                    // length-delimited bytes.
                    _Expires50 = BclHelpers.ReadDateTime(source);
                    instance.Expires = _Expires50;
                    break;
                default:
                    if (instance == null)
                    {
                        global::Ixvorio.GProject.Client.Models.LoginChallenge local_3;
                        local_3 = new global::Ixvorio.GProject.Client.Models.LoginChallenge();
                        ProtoReader.NoteObject(local_3, source);
                        instance = local_3;
                    }

                    source.SkipField();
                    break;
            }
        }
        if (instance == null)
        {
            global::Ixvorio.GProject.Client.Models.LoginChallenge local_4;
            local_4 = new global::Ixvorio.GProject.Client.Models.LoginChallenge();
            ProtoReader.NoteObject(local_4, source);
            instance = local_4;
        }

        return instance;
    }

    /// <summary>
    /// Writes a LoginComebackMaster as two int64 varints: ComebackDay under field 1 and
    /// RewardGroupMasterId under field 2, each skipped when zero.
    /// </summary>
    private static void Write(global::Ixvorio.GProject.Client.Models.LoginComebackMaster instance, ProtoWriter dest)
    {
        if (instance.GetType() != typeof(global::Ixvorio.GProject.Client.Models.LoginComebackMaster))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(global::Ixvorio.GProject.Client.Models.LoginComebackMaster), instance.GetType());
        }

        long _ComebackDay51 = instance.ComebackDay;
        if (_ComebackDay51 != 0L)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            ProtoWriter.WriteInt64(_ComebackDay51, dest);
        }

        long _RewardGroupMasterId52 = instance.RewardGroupMasterId;
        if (_RewardGroupMasterId52 != 0L)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt64(_RewardGroupMasterId52, dest);
        }
    }

    /// <summary>
    /// Reads ComebackDay and RewardGroupMasterId from fields 1 and 2, skipping other fields. The
    /// object is created on first use or at the end, so the result is never null.
    /// </summary>
    private static global::Ixvorio.GProject.Client.Models.LoginComebackMaster Read(global::Ixvorio.GProject.Client.Models.LoginComebackMaster instance, ProtoReader source)
    {
        int field;
        while ((field = source.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                    if (instance == null)
                    {
                        global::Ixvorio.GProject.Client.Models.LoginComebackMaster local_0;
                        local_0 = new global::Ixvorio.GProject.Client.Models.LoginComebackMaster();
                        ProtoReader.NoteObject(local_0, source);
                        instance = local_0;
                    }

                    long _ComebackDay53;
                    _ComebackDay53 = source.ReadInt64();
                    instance.ComebackDay = _ComebackDay53;
                    break;
                case 2:
                    if (instance == null)
                    {
                        global::Ixvorio.GProject.Client.Models.LoginComebackMaster local_1;
                        local_1 = new global::Ixvorio.GProject.Client.Models.LoginComebackMaster();
                        ProtoReader.NoteObject(local_1, source);
                        instance = local_1;
                    }

                    long _RewardGroupMasterId54;
                    _RewardGroupMasterId54 = source.ReadInt64();
                    instance.RewardGroupMasterId = _RewardGroupMasterId54;
                    break;
                default:
                    if (instance == null)
                    {
                        global::Ixvorio.GProject.Client.Models.LoginComebackMaster local_2;
                        local_2 = new global::Ixvorio.GProject.Client.Models.LoginComebackMaster();
                        ProtoReader.NoteObject(local_2, source);
                        instance = local_2;
                    }

                    source.SkipField();
                    break;
            }
        }
        if (instance == null)
        {
            global::Ixvorio.GProject.Client.Models.LoginComebackMaster local_3;
            local_3 = new global::Ixvorio.GProject.Client.Models.LoginComebackMaster();
            ProtoReader.NoteObject(local_3, source);
            instance = local_3;
        }

        return instance;
    }

    /// <summary>
    /// Writes a MissionDropMaster as four varint fields. The three ids under fields 1 to 3 are
    /// int64, and Weight under field 4 is int32. Each field is written only when non-zero.
    /// </summary>
    private static void Write(global::Ixvorio.GProject.Client.Models.MissionDropMaster instance, ProtoWriter dest)
    {
        if (instance.GetType() != typeof(global::Ixvorio.GProject.Client.Models.MissionDropMaster))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(global::Ixvorio.GProject.Client.Models.MissionDropMaster), instance.GetType());
        }

        long _MissionDropMasterId55 = instance.MissionDropMasterId;
        if (_MissionDropMasterId55 != 0L)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            ProtoWriter.WriteInt64(_MissionDropMasterId55, dest);
        }

        long _DropGroupId56 = instance.DropGroupId;
        if (_DropGroupId56 != 0L)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt64(_DropGroupId56, dest);
        }

        long _RewardGroupMasterId57 = instance.RewardGroupMasterId;
        if (_RewardGroupMasterId57 != 0L)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
            ProtoWriter.WriteInt64(_RewardGroupMasterId57, dest);
        }

        // Worked example: Weight = 5 writes header 0x20 (field 4 shifted left three bits, varint
        // type 0) and byte 0x05. A Weight of 0 is dropped, so Read leaves the weight at the
        // receiving object's existing value.
        int _Weight58 = instance.Weight;
        if (_Weight58 != 0)
        {
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
            ProtoWriter.WriteInt32(_Weight58, dest);
        }
    }

    /// <summary>
    /// Reads the four MissionDropMaster fields by number. Fields 1 to 3 use ReadInt64 and field 4
    /// uses ReadInt32, matching the writer. Unknown fields are skipped, and a non-null object is
    /// returned.
    /// </summary>
    private static global::Ixvorio.GProject.Client.Models.MissionDropMaster Read(global::Ixvorio.GProject.Client.Models.MissionDropMaster instance, ProtoReader source)
    {
        int field;
        while ((field = source.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                    if (instance == null)
                    {
                        global::Ixvorio.GProject.Client.Models.MissionDropMaster local_0;
                        local_0 = new global::Ixvorio.GProject.Client.Models.MissionDropMaster();
                        ProtoReader.NoteObject(local_0, source);
                        instance = local_0;
                    }

                    long _MissionDropMasterId59;
                    _MissionDropMasterId59 = source.ReadInt64();
                    instance.MissionDropMasterId = _MissionDropMasterId59;
                    break;
                case 2:
                    if (instance == null)
                    {
                        global::Ixvorio.GProject.Client.Models.MissionDropMaster local_1;
                        local_1 = new global::Ixvorio.GProject.Client.Models.MissionDropMaster();
                        ProtoReader.NoteObject(local_1, source);
                        instance = local_1;
                    }

                    long _DropGroupId60;
                    _DropGroupId60 = source.ReadInt64();
                    instance.DropGroupId = _DropGroupId60;
                    break;
                case 3:
                    if (instance == null)
                    {
                        global::Ixvorio.GProject.Client.Models.MissionDropMaster local_2;
                        local_2 = new global::Ixvorio.GProject.Client.Models.MissionDropMaster();
                        ProtoReader.NoteObject(local_2, source);
                        instance = local_2;
                    }

                    long _RewardGroupMasterId61;
                    _RewardGroupMasterId61 = source.ReadInt64();
                    instance.RewardGroupMasterId = _RewardGroupMasterId61;
                    break;
                case 4:
                    if (instance == null)
                    {
                        global::Ixvorio.GProject.Client.Models.MissionDropMaster local_3;
                        local_3 = new global::Ixvorio.GProject.Client.Models.MissionDropMaster();
                        ProtoReader.NoteObject(local_3, source);
                        instance = local_3;
                    }

                    int _Weight62;
                    // Weight is the only 32-bit field of this type; the three id fields above it
                    // are read as int64.
                    _Weight62 = source.ReadInt32();
                    instance.Weight = _Weight62;
                    break;
                default:
                    if (instance == null)
                    {
                        global::Ixvorio.GProject.Client.Models.MissionDropMaster local_4;
                        local_4 = new global::Ixvorio.GProject.Client.Models.MissionDropMaster();
                        ProtoReader.NoteObject(local_4, source);
                        instance = local_4;
                    }

                    source.SkipField();
                    break;
            }
        }
        // With no fields and no passed instance, this final check still returns a default
        // MissionDropMaster instead of null.
        if (instance == null)
        {
            global::Ixvorio.GProject.Client.Models.MissionDropMaster local_5;
            local_5 = new global::Ixvorio.GProject.Client.Models.MissionDropMaster();
            ProtoReader.NoteObject(local_5, source);
            instance = local_5;
        }

        return instance;
    }
}
