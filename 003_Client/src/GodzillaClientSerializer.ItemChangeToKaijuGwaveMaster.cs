/*
 * Converts four model types to and from the protobuf wire format through static Write/Read pairs
 * on the serializer class. Each Write checks the object's exact runtime type, then emits fields in
 * ascending number order, leaving out numeric fields equal to zero and strings that are null so
 * those fields cost no bytes. Each Read loops over field headers until the reader reports zero. It
 * creates the target lazily on the first field and registers it with the reader, assigns known
 * fields and skips unknown ones. The field numbers and wire types in each Write must match the
 * case labels and reader calls in its Read, or stored data decodes into the wrong properties.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class GodzillaClientSerializer : TypeModel {
    /// <summary>
    /// Writes an ItemChangeMaster as fields 1 to 8: six numeric fields that are left out when zero,
    /// then StartTime and EndTime, which are always written. Because zero is never sent, a reader
    /// sees no difference between a zero value and a missing field and keeps whatever the target
    /// object already holds.
    /// </summary>
    private static void Write(global::Ixvorio.GProject.Client.Models.ItemChangeMaster obj, global::ProtoBuf.ProtoWriter writer) {
        // The comparison is on the exact runtime type, so an instance of a class derived from
        // ItemChangeMaster is passed to ThrowUnexpectedSubtype together with the expected type,
        // while an exact ItemChangeMaster goes straight on to the fields.
        if (obj.GetType() != typeof(global::Ixvorio.GProject.Client.Models.ItemChangeMaster)) ThrowUnexpectedSubtype(typeof(global::Ixvorio.GProject.Client.Models.ItemChangeMaster), obj.GetType());
        {
            long value = obj.ItemChangeMasterId;
            // Skipping the default keeps the message short: a record whose id is 0 produces no
            // bytes for field 1, and on read the property keeps the value the new or passed-in
            // object already has.
            if (value != default(long)) {
                // The header packs field number and wire type as (1 << 3) | 0, giving the single
                // byte 0x08; field numbers 1 to 15 fit in a one-byte header.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
                // Varint encoding uses seven bits per byte, so an id of 300 takes two bytes, 0xAC
                // 0x02, after the header.
                global::ProtoBuf.ProtoWriter.WriteInt64(value, writer);
            }
        }
        {
            long value = obj.ItemMasterId;
            if (value != default(long)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt64(value, writer);
            }
        }
        {
            // ItemMasterId and AfterItemMasterId are told apart only by field numbers 2 and 3, so
            // changing either number on one side alone would make a read exchange the two ids.
            long value = obj.AfterItemMasterId;
            if (value != default(long)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt64(value, writer);
            }
        }
        {
            int value = obj.UseCount;
            // UseCount is an int written with WriteInt32; a negative count is sign-extended to 64
            // bits on the wire and takes ten bytes, while 0 is omitted entirely.
            if (value != default(int)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
            }
        }
        {
            int value = obj.AfterCount;
            if (value != default(int)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
            }
        }
        {
            int value = obj.MoneyPoint;
            if (value != default(int)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
            }
        }
        {
            // Unlike the numeric fields, the dates have no default check, so fields 7 and 8 appear
            // in every written ItemChangeMaster, even when the value is DateTime.MinValue.
            global::System.DateTime value = obj.StartTime;
            // The header declares a length-delimited payload, which is the form
            // BclHelpers.WriteDateTime produces here and the form BclHelpers.ReadDateTime expects
            // back in Read.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.BclHelpers.WriteDateTime(value, writer);
        }
        {
            // Same encoding as StartTime under field 8; data that carries only field 7 leaves
            // EndTime at the target object's existing value on read.
            global::System.DateTime value = obj.EndTime;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.BclHelpers.WriteDateTime(value, writer);
        }
    }
    /// <summary>
    /// Reads an ItemChangeMaster, either filling the instance passed in or creating one when obj is
    /// null. Fields are matched by number, not position, so they can arrive in any order. A field
    /// that appears twice ends with the last value read, and fields absent from the data leave
    /// their properties untouched, so calling with an existing object merges the new data onto it.
    /// </summary>
    private static global::Ixvorio.GProject.Client.Models.ItemChangeMaster Read(global::Ixvorio.GProject.Client.Models.ItemChangeMaster obj, global::ProtoBuf.ProtoReader reader) {
        int num;
        // ReadFieldHeader returns the next field number, or zero once the current message has no
        // more fields, which ends the loop.
        while ((num = reader.ReadFieldHeader()) > 0) {
            switch (num) {
                case 1: {
                        // The object is built only when the first field arrives, and NoteObject
                        // registers it with the reader before any of its fields are decoded. Each
                        // case repeats this check because any field number may be the first one
                        // seen.
                        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Ixvorio.GProject.Client.Models.ItemChangeMaster(), reader);
                        // Field 1 was written with WriteInt64, so it is read back with ReadInt64;
                        // the writer and reader calls for a field have to change together if the
                        // property type changes.
                        long value = reader.ReadInt64();
                        obj.ItemChangeMasterId = value;
                        break;
                    }
                case 2: {
                        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Ixvorio.GProject.Client.Models.ItemChangeMaster(), reader);
                        long value = reader.ReadInt64();
                        obj.ItemMasterId = value;
                        break;
                    }
                case 3: {
                        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Ixvorio.GProject.Client.Models.ItemChangeMaster(), reader);
                        long value = reader.ReadInt64();
                        obj.AfterItemMasterId = value;
                        break;
                    }
                case 4: {
                        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Ixvorio.GProject.Client.Models.ItemChangeMaster(), reader);
                        int value = reader.ReadInt32();
                        obj.UseCount = value;
                        break;
                    }
                case 5: {
                        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Ixvorio.GProject.Client.Models.ItemChangeMaster(), reader);
                        int value = reader.ReadInt32();
                        obj.AfterCount = value;
                        break;
                    }
                case 6: {
                        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Ixvorio.GProject.Client.Models.ItemChangeMaster(), reader);
                        int value = reader.ReadInt32();
                        obj.MoneyPoint = value;
                        break;
                    }
                case 7: {
                        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Ixvorio.GProject.Client.Models.ItemChangeMaster(), reader);
                        // ReadDateTime consumes the whole nested date payload written by
                        // WriteDateTime, leaving the reader at the next field header.
                        global::System.DateTime value = global::ProtoBuf.BclHelpers.ReadDateTime(reader);
                        obj.StartTime = value;
                        break;
                    }
                case 8: {
                        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Ixvorio.GProject.Client.Models.ItemChangeMaster(), reader);
                        global::System.DateTime value = global::ProtoBuf.BclHelpers.ReadDateTime(reader);
                        obj.EndTime = value;
                        break;
                    }
                // Field numbers this method does not know are skipped rather than rejected, so
                // data that carries extra fields still reads. The object is created first even
                // here, so a message made only of unknown fields still yields an instance.
                default: {
                        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Ixvorio.GProject.Client.Models.ItemChangeMaster(), reader);
                        // SkipField relies on the wire type from the header to know how far to
                        // jump, so unknown varints, fixed-width values and length-delimited blocks
                        // are all passed over.
                        reader.SkipField();
                        break;
                    }
            }
        }
        // Covers an empty message: with no fields the loop never runs, and this line still creates
        // and registers an object, so a null obj argument never produces a null result.
        if (obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new global::Ixvorio.GProject.Client.Models.ItemChangeMaster(), reader); }
        return obj;
    }
    /// <summary>
    /// Writes an ItemMaster as fields 1 to 6: three numeric fields omitted when zero and three
    /// strings omitted only when null.
    /// </summary>
    private static void Write(global::Ixvorio.GProject.Client.Models.ItemMaster obj, global::ProtoBuf.ProtoWriter writer) {
        if (obj.GetType() != typeof(global::Ixvorio.GProject.Client.Models.ItemMaster)) ThrowUnexpectedSubtype(typeof(global::Ixvorio.GProject.Client.Models.ItemMaster), obj.GetType());
        {
            long value = obj.ItemMasterId;
            if (value != default(long)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt64(value, writer);
            }
        }
        {
            // A value of 0 is not sent, so after a read ItemKeepType comes from the target object
            // rather than from the data.
            int value = obj.ItemKeepType;
            if (value != default(int)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
            }
        }
        {
            string value = obj.Name;
            // Only null is skipped. An empty string is still written, as header 0x1A from (3 << 3)
            // | 2 followed by a length byte of 0, so "" survives a round trip while null leaves
            // the reader's existing Name in place.
            if (value != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
                // WriteString encodes the text as UTF-8 preceded by its byte length, so a name
                // with non-ASCII characters takes more bytes than it has characters.
                global::ProtoBuf.ProtoWriter.WriteString(value, writer);
            }
        }
        {
            string value = obj.Description;
            if (value != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(value, writer);
            }
        }
        {
            string value = obj.ImageName;
            if (value != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(value, writer);
            }
        }
        {
            int value = obj.MaxItemNum;
            if (value != default(int)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
            }
        }
    }
    /// <summary>
    /// Mirrors the ItemMaster writer field by field; the numeric cases assign unconditionally,
    /// while the string cases assign only a non-null result.
    /// </summary>
    private static global::Ixvorio.GProject.Client.Models.ItemMaster Read(global::Ixvorio.GProject.Client.Models.ItemMaster obj, global::ProtoBuf.ProtoReader reader) {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0) {
            switch (num) {
                case 1: {
                        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Ixvorio.GProject.Client.Models.ItemMaster(), reader);
                        long value = reader.ReadInt64();
                        obj.ItemMasterId = value;
                        break;
                    }
                case 2: {
                        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Ixvorio.GProject.Client.Models.ItemMaster(), reader);
                        int value = reader.ReadInt32();
                        obj.ItemKeepType = value;
                        break;
                    }
                case 3: {
                        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Ixvorio.GProject.Client.Models.ItemMaster(), reader);
                        string value = reader.ReadString();
                        // A null result keeps the existing Name; a zero-length field is assigned
                        // as an empty string.
                        if (value != null) obj.Name = value;
                        break;
                    }
                case 4: {
                        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Ixvorio.GProject.Client.Models.ItemMaster(), reader);
                        string value = reader.ReadString();
                        if (value != null) obj.Description = value;
                        break;
                    }
                case 5: {
                        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Ixvorio.GProject.Client.Models.ItemMaster(), reader);
                        string value = reader.ReadString();
                        if (value != null) obj.ImageName = value;
                        break;
                    }
                case 6: {
                        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Ixvorio.GProject.Client.Models.ItemMaster(), reader);
                        int value = reader.ReadInt32();
                        obj.MaxItemNum = value;
                        break;
                    }
                // Unknown fields are skipped here as in the other readers, after making sure the
                // object exists.
                default: {
                        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Ixvorio.GProject.Client.Models.ItemMaster(), reader);
                        reader.SkipField();
                        break;
                    }
            }
        }
        // An empty message still returns a new registered ItemMaster when no object was passed in.
        if (obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new global::Ixvorio.GProject.Client.Models.ItemMaster(), reader); }
        return obj;
    }
    /// <summary>
    /// Writes a KaijuEnemyMaster as fields 1 to 26 in ascending order, mixing 64-bit ids, 32-bit
    /// values, one string and one nullable id. Numeric values of zero and a null Name are left out,
    /// except field 25, which is sent whenever it has a value.
    /// </summary>
    private static void Write(global::Ixvorio.GProject.Client.Models.KaijuEnemyMaster obj, global::ProtoBuf.ProtoWriter writer) {
        if (obj.GetType() != typeof(global::Ixvorio.GProject.Client.Models.KaijuEnemyMaster)) ThrowUnexpectedSubtype(typeof(global::Ixvorio.GProject.Client.Models.KaijuEnemyMaster), obj.GetType());
        {
            long value = obj.KaijuEnemyMasterId;
            if (value != default(long)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt64(value, writer);
            }
        }
        {
            long value = obj.CharacterMasterId;
            if (value != default(long)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt64(value, writer);
            }
        }
        {
            long value = obj.VariationId;
            if (value != default(long)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt64(value, writer);
            }
        }
        {
            // ElementId is 32-bit while the neighbouring ElementEffectId is 64-bit; the writer and
            // reader for each field number must use the same width.
            int value = obj.ElementId;
            if (value != default(int)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
            }
        }
        {
            long value = obj.ElementEffectId;
            if (value != default(long)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt64(value, writer);
            }
        }
        {
            int value = obj.AttributeId;
            if (value != default(int)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
            }
        }
        {
            // Name sits at field 7 here but at field 3 in ItemMaster; numbers are per type, so
            // each Read switch only has to agree with its own Write.
            string value = obj.Name;
            if (value != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(value, writer);
            }
        }
        {
            int value = obj.Rank;
            if (value != default(int)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
            }
        }
        {
            int value = obj.MaxRank;
            if (value != default(int)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
            }
        }
        {
            int value = obj.MaxLevel;
            if (value != default(int)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
            }
        }
        {
            // Values such as Hp are sent as varints: positive values up to 127 take one byte after
            // the header, 128 to 16383 take two.
            int value = obj.Hp;
            if (value != default(int)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
            }
        }
        {
            int value = obj.Attack;
            if (value != default(int)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
            }
        }
        {
            int value = obj.Defense;
            if (value != default(int)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
            }
        }
        {
            int value = obj.Speed;
            if (value != default(int)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(14, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
            }
        }
        {
            int value = obj.Critical;
            if (value != default(int)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(15, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
            }
        }
        {
            int value = obj.Avoid;
            if (value != default(int)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(16, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
            }
        }
        {
            long value = obj.SkillListId;
            if (value != default(long)) {
                // From field 16 on, the header no longer fits in one byte: field 17 with varint
                // type is (17 << 3) | 0 = 136, encoded as 0x88 0x01.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(17, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt64(value, writer);
            }
        }
        {
            int value = obj.AwakeMax;
            if (value != default(int)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(18, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
            }
        }
        {
            long value = obj.KaijuGwaveMasterId;
            if (value != default(long)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(19, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt64(value, writer);
            }
        }
        {
            int value = obj.Size;
            if (value != default(int)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(20, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
            }
        }
        {
            int value = obj.MaterialExpBase;
            if (value != default(int)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(21, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
            }
        }
        {
            int value = obj.MaterialExpRate;
            if (value != default(int)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(22, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
            }
        }
        {
            int value = obj.MaterialCostBase;
            if (value != default(int)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(23, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
            }
        }
        {
            int value = obj.EvolutionCostRate;
            if (value != default(int)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(24, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
            }
        }
        // SpSkillListMasterId is nullable, so the test is for a missing value rather than for
        // zero: a value of 0 is still written, which lets a reader tell a stored 0 apart from no
        // value. Its header, (25 << 3) | 0 = 200, takes the two bytes 0xC8 0x01.
        if (obj.SpSkillListMasterId != null) {
            // The cast sits inside the null check because casting a null long? throws
            // InvalidOperationException.
            long value = (long)obj.SpSkillListMasterId;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(25, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt64(value, writer);
        }
        {
            // A KaijuBookFlag of 0 is omitted, so when field 26 is missing the property keeps the
            // target object's value after a read.
            int value = obj.KaijuBookFlag;
            if (value != default(int)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(26, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
            }
        }
    }
    /// <summary>
    /// Fills a KaijuEnemyMaster from fields 1 to 26 with the same lazy creation, skipping and
    /// merging as the other readers; each case reads with the same width its writer used.
    /// </summary>
    private static global::Ixvorio.GProject.Client.Models.KaijuEnemyMaster Read(global::Ixvorio.GProject.Client.Models.KaijuEnemyMaster obj, global::ProtoBuf.ProtoReader reader) {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0) {
            switch (num) {
                case 1: {
                        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Ixvorio.GProject.Client.Models.KaijuEnemyMaster(), reader);
                        long value = reader.ReadInt64();
                        obj.KaijuEnemyMasterId = value;
                        break;
                    }
                case 2: {
                        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Ixvorio.GProject.Client.Models.KaijuEnemyMaster(), reader);
                        long value = reader.ReadInt64();
                        obj.CharacterMasterId = value;
                        break;
                    }
                case 3: {
                        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Ixvorio.GProject.Client.Models.KaijuEnemyMaster(), reader);
                        long value = reader.ReadInt64();
                        obj.VariationId = value;
                        break;
                    }
                case 4: {
                        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Ixvorio.GProject.Client.Models.KaijuEnemyMaster(), reader);
                        int value = reader.ReadInt32();
                        obj.ElementId = value;
                        break;
                    }
                case 5: {
                        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Ixvorio.GProject.Client.Models.KaijuEnemyMaster(), reader);
                        long value = reader.ReadInt64();
                        obj.ElementEffectId = value;
                        break;
                    }
                case 6: {
                        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Ixvorio.GProject.Client.Models.KaijuEnemyMaster(), reader);
                        int value = reader.ReadInt32();
                        obj.AttributeId = value;
                        break;
                    }
                case 7: {
                        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Ixvorio.GProject.Client.Models.KaijuEnemyMaster(), reader);
                        string value = reader.ReadString();
                        if (value != null) obj.Name = value;
                        break;
                    }
                case 8: {
                        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Ixvorio.GProject.Client.Models.KaijuEnemyMaster(), reader);
                        int value = reader.ReadInt32();
                        obj.Rank = value;
                        break;
                    }
                case 9: {
                        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Ixvorio.GProject.Client.Models.KaijuEnemyMaster(), reader);
                        int value = reader.ReadInt32();
                        obj.MaxRank = value;
                        break;
                    }
                case 10: {
                        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Ixvorio.GProject.Client.Models.KaijuEnemyMaster(), reader);
                        int value = reader.ReadInt32();
                        obj.MaxLevel = value;
                        break;
                    }
                case 11: {
                        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Ixvorio.GProject.Client.Models.KaijuEnemyMaster(), reader);
                        int value = reader.ReadInt32();
                        obj.Hp = value;
                        break;
                    }
                case 12: {
                        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Ixvorio.GProject.Client.Models.KaijuEnemyMaster(), reader);
                        int value = reader.ReadInt32();
                        obj.Attack = value;
                        break;
                    }
                case 13: {
                        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Ixvorio.GProject.Client.Models.KaijuEnemyMaster(), reader);
                        int value = reader.ReadInt32();
                        obj.Defense = value;
                        break;
                    }
                case 14: {
                        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Ixvorio.GProject.Client.Models.KaijuEnemyMaster(), reader);
                        int value = reader.ReadInt32();
                        obj.Speed = value;
                        break;
                    }
                case 15: {
                        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Ixvorio.GProject.Client.Models.KaijuEnemyMaster(), reader);
                        int value = reader.ReadInt32();
                        obj.Critical = value;
                        break;
                    }
                case 16: {
                        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Ixvorio.GProject.Client.Models.KaijuEnemyMaster(), reader);
                        int value = reader.ReadInt32();
                        obj.Avoid = value;
                        break;
                    }
                case 17: {
                        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Ixvorio.GProject.Client.Models.KaijuEnemyMaster(), reader);
                        long value = reader.ReadInt64();
                        obj.SkillListId = value;
                        break;
                    }
                case 18: {
                        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Ixvorio.GProject.Client.Models.KaijuEnemyMaster(), reader);
                        int value = reader.ReadInt32();
                        obj.AwakeMax = value;
                        break;
                    }
                case 19: {
                        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Ixvorio.GProject.Client.Models.KaijuEnemyMaster(), reader);
                        long value = reader.ReadInt64();
                        obj.KaijuGwaveMasterId = value;
                        break;
                    }
                case 20: {
                        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Ixvorio.GProject.Client.Models.KaijuEnemyMaster(), reader);
                        int value = reader.ReadInt32();
                        obj.Size = value;
                        break;
                    }
                case 21: {
                        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Ixvorio.GProject.Client.Models.KaijuEnemyMaster(), reader);
                        int value = reader.ReadInt32();
                        obj.MaterialExpBase = value;
                        break;
                    }
                case 22: {
                        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Ixvorio.GProject.Client.Models.KaijuEnemyMaster(), reader);
                        int value = reader.ReadInt32();
                        obj.MaterialExpRate = value;
                        break;
                    }
                case 23: {
                        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Ixvorio.GProject.Client.Models.KaijuEnemyMaster(), reader);
                        int value = reader.ReadInt32();
                        obj.MaterialCostBase = value;
                        break;
                    }
                case 24: {
                        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Ixvorio.GProject.Client.Models.KaijuEnemyMaster(), reader);
                        int value = reader.ReadInt32();
                        obj.EvolutionCostRate = value;
                        break;
                    }
                case 25: {
                        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Ixvorio.GProject.Client.Models.KaijuEnemyMaster(), reader);
                        // ReadInt64 returns a plain long that is wrapped into long?, so once field
                        // 25 is present the property always ends up with a value, including 0; it
                        // stays null only if the field is absent and the target already held null.
                        long? value = reader.ReadInt64();
                        obj.SpSkillListMasterId = value;
                        break;
                    }
                case 26: {
                        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Ixvorio.GProject.Client.Models.KaijuEnemyMaster(), reader);
                        int value = reader.ReadInt32();
                        obj.KaijuBookFlag = value;
                        break;
                    }
                default: {
                        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Ixvorio.GProject.Client.Models.KaijuEnemyMaster(), reader);
                        // Skipping keeps field numbers above 26 from stopping the read.
                        reader.SkipField();
                        break;
                    }
            }
        }
        // With no fields at all, a fresh registered KaijuEnemyMaster is still returned when obj
        // was null.
        if (obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new global::Ixvorio.GProject.Client.Models.KaijuEnemyMaster(), reader); }
        return obj;
    }
    /// <summary>
    /// Writes a KaijuGwaveMaster as fields 1 to 5, one 64-bit id and four 32-bit values, each left
    /// out when zero; an object whose fields are all zero produces no bytes at all.
    /// </summary>
    private static void Write(global::Ixvorio.GProject.Client.Models.KaijuGwaveMaster obj, global::ProtoBuf.ProtoWriter writer) {
        if (obj.GetType() != typeof(global::Ixvorio.GProject.Client.Models.KaijuGwaveMaster)) ThrowUnexpectedSubtype(typeof(global::Ixvorio.GProject.Client.Models.KaijuGwaveMaster), obj.GetType());
        {
            // KaijuGwaveMasterId is written as 64-bit here, the same width KaijuEnemyMaster uses
            // for its field 19 of that name.
            long value = obj.KaijuGwaveMasterId;
            if (value != default(long)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt64(value, writer);
            }
        }
        {
            int value = obj.TypeId;
            if (value != default(int)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
            }
        }
        {
            int value = obj.TimeFront;
            // TimeFront and TimeLoop are written as raw ints with no unit conversion or range
            // check, so a negative value passes through as a ten-byte varint.
            if (value != default(int)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
            }
        }
        {
            int value = obj.TimeLoop;
            if (value != default(int)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
            }
        }
        {
            // No end marker is written after the last field; where the message stops is left to
            // the caller of this method.
            int value = obj.ReleaseNum;
            if (value != default(int)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
            }
        }
    }
}
