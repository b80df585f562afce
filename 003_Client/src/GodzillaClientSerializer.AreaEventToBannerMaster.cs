/*
 * Converts a handful of game master-data records (area events, area info, areas, awake items,
 * awake patterns and banners) to and from the protocol-buffers wire format, using hand-written
 * protobuf-net writer and reader routines on a TypeModel subclass. Every Write method here first
 * rejects subtypes, then emits the record's fields in ascending field-number order. It skips zero
 * numbers and null strings but always emits DateTime values. Every Read method here loops over
 * field headers until the reader reports none, creates and registers the target object the first
 * time it is needed, assigns each known field and skips unknown ones. The writer and reader for a
 * type must agree on the field numbers and wire types used here, or data lands in the wrong
 * properties.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;
using Ixvorio.GProject.Client.Models;

public sealed partial class GodzillaClientSerializer : TypeModel {
    
    #region Type serializer for Ixvorio.GProject.Client.Models.AreaEventMaster
    /// <summary>
    /// Writes an AreaEventMaster as fields 1 to 9. Each header packs the field number and wire type
    /// as (number &lt;&lt; 3) | type. For example, AreaEventMasterId = 5 goes out as tag byte (1
    /// &lt;&lt; 3) | 0 = 8 followed by the varint byte 5. Numeric fields equal to zero and null
    /// strings produce no bytes at all.
    /// </summary>
    private static void Write(AreaEventMaster value, ProtoWriter writer) {
        // Only the exact type is accepted. A derived object could carry members this method never
        // writes, so any other runtime type goes to ThrowUnexpectedSubtype rather than being
        // written as a plain AreaEventMaster.
        if (value.GetType() != typeof(AreaEventMaster)) {
            ThrowUnexpectedSubtype(typeof(AreaEventMaster), value.GetType());
        }
        { // AreaEventMasterId
            long areaEventMasterId = value.AreaEventMasterId;
            // A zero id is omitted, so the reader never sees field 1 and leaves the target's
            // property as it was. On a fresh object that gives 0 again. When merging into an
            // existing object that already holds 7, it stays 7.
            if (areaEventMasterId != 0L) {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt64(areaEventMasterId, writer);
            }
        }
        { // AreaMasterId
            long areaMasterId = value.AreaMasterId;
            if (areaMasterId != 0L) {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoWriter.WriteInt64(areaMasterId, writer);
            }
        }
        { // StartDate
            DateTime startDate = value.StartDate;
            // Unlike the numeric fields, the date is written even when it holds default(DateTime).
            // It uses the String (length-delimited) wire type because BclHelpers encodes it as a
            // nested message; the tag here is (3 << 3) | 2 = 26.
            ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
            BclHelpers.WriteDateTime(startDate, writer);
        }
        { // EndDate
            DateTime endDate = value.EndDate;
            ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
            BclHelpers.WriteDateTime(endDate, writer);
        }
        { // StartHour
            int startHour = value.StartHour;
            if (startHour != default(int)) {
                ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
                // Under protobuf varint rules a negative int is sign-extended to 64 bits, so a
                // negative hour would take ten bytes on the wire instead of one.
                ProtoWriter.WriteInt32(startHour, writer);
            }
        }
        { // EndHour
            int endHour = value.EndHour;
            if (endHour != default(int)) {
                ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
                ProtoWriter.WriteInt32(endHour, writer);
            }
        }
        { // Weekday
            int weekday = value.Weekday;
            if (weekday != default(int)) {
                ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
                ProtoWriter.WriteInt32(weekday, writer);
            }
        }
        { // Type
            int type = value.Type;
            if (type != default(int)) {
                ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer);
                ProtoWriter.WriteInt32(type, writer);
            }
        }
        { // ImageName
            string imageName = value.ImageName;
            // Only null is skipped. An empty string is still written as tag (9 << 3) | 2 = 74 plus
            // a zero length, so it reads back as empty rather than null.
            if (imageName != null) {
                ProtoWriter.WriteFieldHeader(9, WireType.String, writer);
                ProtoWriter.WriteString(imageName, writer);
            }
        }
    }

    /// <summary>
    /// Decodes an AreaEventMaster. When value is non-null, the fields found in the stream are
    /// merged into that existing object and absent fields keep their current values. When value is
    /// null, a new object is created. The same instance is returned either way, so callers use the
    /// return value rather than assuming the argument was filled in.
    /// </summary>
    private static AreaEventMaster Read(AreaEventMaster value, ProtoReader reader) {
        int fieldNumber;
        // ReadFieldHeader yields 0 once the current message or stream has no more fields, which
        // ends the loop. Fields may arrive in any order because each one is dispatched by its
        // number.
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                case 1:
                    // The object is created lazily inside each case, so at most one instance is
                    // built. NoteObject records the new instance with the reader before any of its
                    // fields are assigned.
                    if (value == null) {
                        AreaEventMaster created = new AreaEventMaster();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    // If field 1 appears more than once, each occurrence overwrites the last, so
                    // the final one wins.
                    value.AreaEventMasterId = reader.ReadInt64();
                    break;
                case 2:
                    if (value == null) {
                        AreaEventMaster created = new AreaEventMaster();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    value.AreaMasterId = reader.ReadInt64();
                    break;
                case 3:
                    if (value == null) {
                        AreaEventMaster created = new AreaEventMaster();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    // ReadDateTime consumes the whole nested message that the writer opened with a
                    // String-typed header for field 3.
                    value.StartDate = BclHelpers.ReadDateTime(reader);
                    break;
                case 4:
                    if (value == null) {
                        AreaEventMaster created = new AreaEventMaster();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    value.EndDate = BclHelpers.ReadDateTime(reader);
                    break;
                case 5:
                    if (value == null) {
                        AreaEventMaster created = new AreaEventMaster();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    // The value is stored exactly as read; nothing here checks that the hour falls
                    // in any range.
                    value.StartHour = reader.ReadInt32();
                    break;
                case 6:
                    if (value == null) {
                        AreaEventMaster created = new AreaEventMaster();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    value.EndHour = reader.ReadInt32();
                    break;
                case 7:
                    if (value == null) {
                        AreaEventMaster created = new AreaEventMaster();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    value.Weekday = reader.ReadInt32();
                    break;
                case 8:
                    if (value == null) {
                        AreaEventMaster created = new AreaEventMaster();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    value.Type = reader.ReadInt32();
                    break;
                case 9:
                    if (value == null) {
                        AreaEventMaster created = new AreaEventMaster();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    {
                        string text = reader.ReadString();
                        // A null result leaves any ImageName already on a merged object untouched
                        // instead of clearing it.
                        if (text != null) {
                            value.ImageName = text;
                        }
                    }
                    break;
                // For an unrecognised field number the object is still created, and SkipField then
                // consumes that field's payload according to its wire type. This keeps the
                // following headers aligned, so extra fields from a different writer do not break
                // decoding.
                default:
                    if (value == null) {
                        AreaEventMaster created = new AreaEventMaster();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    reader.SkipField();
                    break;
            }
        }
        // Empty input produces no headers, so no case ran. A fresh default instance is returned,
        // and a null is never handed back.
        if (value == null) {
            AreaEventMaster result = new AreaEventMaster();
            ProtoReader.NoteObject(result, reader);
            value = result;
        }
        return value;
    }

    #endregion
    #region Type serializer for Ixvorio.GProject.Client.Models.AreaInfoMaster
    /// <summary>
    /// Writes an AreaInfoMaster as one id (field 1, varint) followed by four text fields (2 to 5,
    /// length-delimited). The text fields whose names suggest id lists or type lists are written
    /// verbatim as strings; no splitting or parsing happens at this level.
    /// </summary>
    private static void Write(AreaInfoMaster value, ProtoWriter writer) {
        // Only the exact type is written. Any subtype is passed to ThrowUnexpectedSubtype instead.
        if (value.GetType() != typeof(AreaInfoMaster)) {
            ThrowUnexpectedSubtype(typeof(AreaInfoMaster), value.GetType());
        }
        { // AreaMasterId
            long areaMasterId = value.AreaMasterId;
            // A zero id writes nothing, so a reader keeps whatever AreaMasterId its target already
            // holds.
            if (areaMasterId != 0L) {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt64(areaMasterId, writer);
            }
        }
        { // Description
            string description = value.Description;
            if (description != null) {
                ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                ProtoWriter.WriteString(description, writer);
            }
        }
        { // CoreTypes
            string coreTypes = value.CoreTypes;
            // A null string writes nothing, so a reader keeps its existing CoreTypes. An empty
            // string is still written, as tag (3 << 3) | 2 = 26 with length 0.
            if (coreTypes != null) {
                ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                ProtoWriter.WriteString(coreTypes, writer);
            }
        }
        { // AwakeItemMasterIds
            string awakeItemMasterIds = value.AwakeItemMasterIds;
            if (awakeItemMasterIds != null) {
                ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
                ProtoWriter.WriteString(awakeItemMasterIds, writer);
            }
        }
        { // KaijuMasterIds
            string kaijuMasterIds = value.KaijuMasterIds;
            if (kaijuMasterIds != null) {
                ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
                ProtoWriter.WriteString(kaijuMasterIds, writer);
            }
        }
    }

    /// <summary>
    /// Decodes an AreaInfoMaster, merging into value when it is given and otherwise creating one.
    /// Field numbers match the Write above: 1 is the id and 2 to 5 are strings.
    /// </summary>
    private static AreaInfoMaster Read(AreaInfoMaster value, ProtoReader reader) {
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                case 1:
                    // The instance is created on the first field seen and registered with
                    // NoteObject before its properties are set.
                    if (value == null) {
                        AreaInfoMaster created = new AreaInfoMaster();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    value.AreaMasterId = reader.ReadInt64();
                    break;
                case 2:
                    if (value == null) {
                        AreaInfoMaster created = new AreaInfoMaster();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    {
                        string text = reader.ReadString();
                        // The null check means a null string never overwrites an existing
                        // Description.
                        if (text != null) {
                            value.Description = text;
                        }
                    }
                    break;
                case 3:
                    if (value == null) {
                        AreaInfoMaster created = new AreaInfoMaster();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    {
                        string text = reader.ReadString();
                        if (text != null) {
                            value.CoreTypes = text;
                        }
                    }
                    break;
                case 4:
                    if (value == null) {
                        AreaInfoMaster created = new AreaInfoMaster();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    {
                        string text = reader.ReadString();
                        if (text != null) {
                            value.AwakeItemMasterIds = text;
                        }
                    }
                    break;
                case 5:
                    if (value == null) {
                        AreaInfoMaster created = new AreaInfoMaster();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    {
                        string text = reader.ReadString();
                        if (text != null) {
                            value.KaijuMasterIds = text;
                        }
                    }
                    break;
                // Unknown numbers are consumed by SkipField so that the fields after them still
                // decode correctly.
                default:
                    if (value == null) {
                        AreaInfoMaster created = new AreaInfoMaster();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    reader.SkipField();
                    break;
            }
        }
        // With no fields in the stream, an empty AreaInfoMaster is returned rather than null.
        if (value == null) {
            AreaInfoMaster result = new AreaInfoMaster();
            ProtoReader.NoteObject(result, reader);
            value = result;
        }
        return value;
    }

    #endregion
    #region Type serializer for Ixvorio.GProject.Client.Models.AreaMaster
    /// <summary>
    /// Writes an AreaMaster as fields 1 to 9. The numbering differs from AreaEventMaster even where
    /// property names overlap: Weekday is 6 here but 7 there, and StartTime/EndTime take 4 and 5.
    /// Decoding one type's bytes as the other would put values into the wrong properties.
    /// </summary>
    private static void Write(AreaMaster value, ProtoWriter writer) {
        if (value.GetType() != typeof(AreaMaster)) {
            ThrowUnexpectedSubtype(typeof(AreaMaster), value.GetType());
        }
        { // AreaMasterId
            long areaMasterId = value.AreaMasterId;
            // A zero id is omitted on the wire; a reader leaves the property unchanged.
            if (areaMasterId != 0L) {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt64(areaMasterId, writer);
            }
        }
        { // Name
            string name = value.Name;
            if (name != null) {
                ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                ProtoWriter.WriteString(name, writer);
            }
        }
        { // BlockMasterId
            long blockMasterId = value.BlockMasterId;
            // BlockMasterId follows the same rule, so 0 writes nothing. A value of 300 becomes tag
            // 24 followed by the two varint bytes 172, 2.
            if (blockMasterId != 0L) {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
                ProtoWriter.WriteInt64(blockMasterId, writer);
            }
        }
        { // StartTime
            DateTime startTime = value.StartTime;
            // StartTime is written unconditionally as a nested message; the tag is (4 << 3) | 2 =
            // 34.
            ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
            BclHelpers.WriteDateTime(startTime, writer);
        }
        { // EndTime
            DateTime endTime = value.EndTime;
            ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
            BclHelpers.WriteDateTime(endTime, writer);
        }
        { // Weekday
            int weekday = value.Weekday;
            if (weekday != default(int)) {
                ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
                ProtoWriter.WriteInt32(weekday, writer);
            }
        }
        { // EventType
            int eventType = value.EventType;
            if (eventType != default(int)) {
                ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
                ProtoWriter.WriteInt32(eventType, writer);
            }
        }
        { // Param
            int param = value.Param;
            // Param is a plain int; zero is skipped and negative values take ten varint bytes.
            if (param != default(int)) {
                ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer);
                ProtoWriter.WriteInt32(param, writer);
            }
        }
        { // ImageName
            string imageName = value.ImageName;
            if (imageName != null) {
                ProtoWriter.WriteFieldHeader(9, WireType.String, writer);
                ProtoWriter.WriteString(imageName, writer);
            }
        }
    }

    /// <summary>
    /// Decodes an AreaMaster, merging into value if present or creating a new one. It returns the
    /// instance that was filled.
    /// </summary>
    private static AreaMaster Read(AreaMaster value, ProtoReader reader) {
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                case 1:
                    // Lazy creation is the same in every case: one instance, registered with
                    // NoteObject before use.
                    if (value == null) {
                        AreaMaster created = new AreaMaster();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    value.AreaMasterId = reader.ReadInt64();
                    break;
                case 2:
                    if (value == null) {
                        AreaMaster created = new AreaMaster();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    {
                        string text = reader.ReadString();
                        if (text != null) {
                            value.Name = text;
                        }
                    }
                    break;
                case 3:
                    if (value == null) {
                        AreaMaster created = new AreaMaster();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    // BlockMasterId is read as a 64-bit varint, matching WriteInt64 in Write.
                    value.BlockMasterId = reader.ReadInt64();
                    break;
                case 4:
                    if (value == null) {
                        AreaMaster created = new AreaMaster();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    // The date arrives as a nested message under field 4, the same as the writer's
                    // String-typed header.
                    value.StartTime = BclHelpers.ReadDateTime(reader);
                    break;
                case 5:
                    if (value == null) {
                        AreaMaster created = new AreaMaster();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    value.EndTime = BclHelpers.ReadDateTime(reader);
                    break;
                case 6:
                    if (value == null) {
                        AreaMaster created = new AreaMaster();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    value.Weekday = reader.ReadInt32();
                    break;
                case 7:
                    if (value == null) {
                        AreaMaster created = new AreaMaster();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    value.EventType = reader.ReadInt32();
                    break;
                case 8:
                    if (value == null) {
                        AreaMaster created = new AreaMaster();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    value.Param = reader.ReadInt32();
                    break;
                case 9:
                    if (value == null) {
                        AreaMaster created = new AreaMaster();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    {
                        string text = reader.ReadString();
                        // A null string does not clear an existing ImageName on a merged object.
                        if (text != null) {
                            value.ImageName = text;
                        }
                    }
                    break;
                // Unrecognised field numbers are skipped by wire type so that decoding continues.
                default:
                    if (value == null) {
                        AreaMaster created = new AreaMaster();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    reader.SkipField();
                    break;
            }
        }
        // An empty stream yields a new default AreaMaster, never null.
        if (value == null) {
            AreaMaster result = new AreaMaster();
            ProtoReader.NoteObject(result, reader);
            value = result;
        }
        return value;
    }

    #endregion
    #region Type serializer for Ixvorio.GProject.Client.Models.AwakeItemMaster
    /// <summary>
    /// Writes an AwakeItemMaster with just two fields: the id as a varint under field 1 and the
    /// name as a string under field 2. An object with id 0 and a null name encodes to zero bytes.
    /// </summary>
    private static void Write(AwakeItemMaster value, ProtoWriter writer) {
        // Subtypes are refused through ThrowUnexpectedSubtype so that only this exact type is
        // encoded by this method.
        if (value.GetType() != typeof(AwakeItemMaster)) {
            ThrowUnexpectedSubtype(typeof(AwakeItemMaster), value.GetType());
        }
        { // AwakeItemMasterId
            long awakeItemMasterId = value.AwakeItemMasterId;
            if (awakeItemMasterId != 0L) {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt64(awakeItemMasterId, writer);
            }
        }
        { // Name
            string name = value.Name;
            if (name != null) {
                ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                ProtoWriter.WriteString(name, writer);
            }
        }
    }

    /// <summary>
    /// Decodes an AwakeItemMaster from fields 1 and 2 and skips everything else. Given zero bytes,
    /// it still returns a new object.
    /// </summary>
    private static AwakeItemMaster Read(AwakeItemMaster value, ProtoReader reader) {
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                case 1:
                    if (value == null) {
                        AwakeItemMaster created = new AwakeItemMaster();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    value.AwakeItemMasterId = reader.ReadInt64();
                    break;
                case 2:
                    if (value == null) {
                        AwakeItemMaster created = new AwakeItemMaster();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    {
                        // A null string read here leaves Name unchanged.
                        string text = reader.ReadString();
                        if (text != null) {
                            value.Name = text;
                        }
                    }
                    break;
                // The object is created even when the only field present is unknown, so the result
                // is never null.
                default:
                    if (value == null) {
                        AwakeItemMaster created = new AwakeItemMaster();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    reader.SkipField();
                    break;
            }
        }
        if (value == null) {
            AwakeItemMaster result = new AwakeItemMaster();
            ProtoReader.NoteObject(result, reader);
            value = result;
        }
        return value;
    }

    #endregion
    #region Type serializer for Ixvorio.GProject.Client.Models.AwakePatternMaster
    /// <summary>
    /// Writes an AwakePatternMaster: a base id under field 1, then five material ids under fields 2
    /// to 6 and five counts under fields 7 to 11. Pair k uses id field k + 1 and count field k + 6,
    /// so MaterialItemId3 is field 4 and MaterialItemNum3 is field 9. A slot with id 0 and count 0
    /// writes nothing.
    /// </summary>
    private static void Write(AwakePatternMaster value, ProtoWriter writer) {
        if (value.GetType() != typeof(AwakePatternMaster)) {
            ThrowUnexpectedSubtype(typeof(AwakePatternMaster), value.GetType());
        }
        { // BaseKaijuId
            long baseKaijuId = value.BaseKaijuId;
            if (baseKaijuId != 0L) {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt64(baseKaijuId, writer);
            }
        }
        { // MaterialItemId1
            long materialItemId1 = value.MaterialItemId1;
            // Each id and each count is checked against zero on its own. A slot can therefore send
            // its id without its count, and the reader then keeps its old count.
            if (materialItemId1 != 0L) {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoWriter.WriteInt64(materialItemId1, writer);
            }
        }
        { // MaterialItemId2
            long materialItemId2 = value.MaterialItemId2;
            if (materialItemId2 != 0L) {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
                ProtoWriter.WriteInt64(materialItemId2, writer);
            }
        }
        { // MaterialItemId3
            long materialItemId3 = value.MaterialItemId3;
            if (materialItemId3 != 0L) {
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
                ProtoWriter.WriteInt64(materialItemId3, writer);
            }
        }
        { // MaterialItemId4
            long materialItemId4 = value.MaterialItemId4;
            if (materialItemId4 != 0L) {
                ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
                ProtoWriter.WriteInt64(materialItemId4, writer);
            }
        }
        { // MaterialItemId5
            long materialItemId5 = value.MaterialItemId5;
            if (materialItemId5 != 0L) {
                ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
                ProtoWriter.WriteInt64(materialItemId5, writer);
            }
        }
        { // MaterialItemNum1
            int materialItemNum1 = value.MaterialItemNum1;
            if (materialItemNum1 != default(int)) {
                ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
                ProtoWriter.WriteInt32(materialItemNum1, writer);
            }
        }
        { // MaterialItemNum2
            int materialItemNum2 = value.MaterialItemNum2;
            if (materialItemNum2 != default(int)) {
                ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer);
                ProtoWriter.WriteInt32(materialItemNum2, writer);
            }
        }
        { // MaterialItemNum3
            int materialItemNum3 = value.MaterialItemNum3;
            if (materialItemNum3 != default(int)) {
                ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer);
                ProtoWriter.WriteInt32(materialItemNum3, writer);
            }
        }
        { // MaterialItemNum4
            int materialItemNum4 = value.MaterialItemNum4;
            if (materialItemNum4 != default(int)) {
                // Field 10 with varint type has tag (10 << 3) | 0 = 80. Tags stay one byte for
                // field numbers up to 15, so fields 10 and 11 cost no more than the others.
                ProtoWriter.WriteFieldHeader(10, WireType.Variant, writer);
                ProtoWriter.WriteInt32(materialItemNum4, writer);
            }
        }
        { // MaterialItemNum5
            int materialItemNum5 = value.MaterialItemNum5;
            if (materialItemNum5 != default(int)) {
                ProtoWriter.WriteFieldHeader(11, WireType.Variant, writer);
                ProtoWriter.WriteInt32(materialItemNum5, writer);
            }
        }
    }

    /// <summary>
    /// Decodes an AwakePatternMaster, mapping fields 2 to 6 back to the material ids and 7 to 11 to
    /// the counts, exactly mirroring Write.
    /// </summary>
    private static AwakePatternMaster Read(AwakePatternMaster value, ProtoReader reader) {
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                case 1:
                    if (value == null) {
                        AwakePatternMaster created = new AwakePatternMaster();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    value.BaseKaijuId = reader.ReadInt64();
                    break;
                case 2:
                    if (value == null) {
                        AwakePatternMaster created = new AwakePatternMaster();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    // The ids are read as 64-bit varints and the counts as 32-bit ones, matching
                    // WriteInt64 and WriteInt32 in Write.
                    value.MaterialItemId1 = reader.ReadInt64();
                    break;
                case 3:
                    if (value == null) {
                        AwakePatternMaster created = new AwakePatternMaster();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    value.MaterialItemId2 = reader.ReadInt64();
                    break;
                case 4:
                    if (value == null) {
                        AwakePatternMaster created = new AwakePatternMaster();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    value.MaterialItemId3 = reader.ReadInt64();
                    break;
                case 5:
                    if (value == null) {
                        AwakePatternMaster created = new AwakePatternMaster();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    value.MaterialItemId4 = reader.ReadInt64();
                    break;
                case 6:
                    if (value == null) {
                        AwakePatternMaster created = new AwakePatternMaster();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    value.MaterialItemId5 = reader.ReadInt64();
                    break;
                case 7:
                    if (value == null) {
                        AwakePatternMaster created = new AwakePatternMaster();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    value.MaterialItemNum1 = reader.ReadInt32();
                    break;
                case 8:
                    if (value == null) {
                        AwakePatternMaster created = new AwakePatternMaster();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    value.MaterialItemNum2 = reader.ReadInt32();
                    break;
                case 9:
                    if (value == null) {
                        AwakePatternMaster created = new AwakePatternMaster();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    value.MaterialItemNum3 = reader.ReadInt32();
                    break;
                // Field 10 is the fourth count, not an id. Keeping this mapping identical in Write
                // and Read is what keeps the slots paired correctly.
                case 10:
                    if (value == null) {
                        AwakePatternMaster created = new AwakePatternMaster();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    value.MaterialItemNum4 = reader.ReadInt32();
                    break;
                case 11:
                    if (value == null) {
                        AwakePatternMaster created = new AwakePatternMaster();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    value.MaterialItemNum5 = reader.ReadInt32();
                    break;
                // Unknown fields are skipped by wire type; the object is still created first.
                default:
                    if (value == null) {
                        AwakePatternMaster created = new AwakePatternMaster();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    reader.SkipField();
                    break;
            }
        }
        // No fields at all yields a new AwakePatternMaster with every slot empty.
        if (value == null) {
            AwakePatternMaster result = new AwakePatternMaster();
            ProtoReader.NoteObject(result, reader);
            value = result;
        }
        return value;
    }

    #endregion
    #region Type serializer for Ixvorio.GProject.Client.Models.BannerMaster
    /// <summary>
    /// Writes a BannerMaster as fields 1 to 7: two ints, two strings, two dates and a final int.
    /// BannerMasterId is an int, unlike the long ids in the other records, so it goes through
    /// WriteInt32. Any value an int can hold has the same varint bytes under either width.
    /// </summary>
    private static void Write(BannerMaster value, ProtoWriter writer) {
        // Only an exact BannerMaster is written; subtypes go to ThrowUnexpectedSubtype.
        if (value.GetType() != typeof(BannerMaster)) {
            ThrowUnexpectedSubtype(typeof(BannerMaster), value.GetType());
        }
        { // BannerMasterId
            int bannerMasterId = value.BannerMasterId;
            // A zero id writes no bytes, so it is indistinguishable on the wire from an absent
            // field.
            if (bannerMasterId != default(int)) {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt32(bannerMasterId, writer);
            }
        }
        { // BannerType
            int bannerType = value.BannerType;
            if (bannerType != default(int)) {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoWriter.WriteInt32(bannerType, writer);
            }
        }
        { // ImgPath
            string imgPath = value.ImgPath;
            // Null paths are omitted, while empty ones are written with tag (3 << 3) | 2 = 26 and
            // length 0.
            if (imgPath != null) {
                ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                ProtoWriter.WriteString(imgPath, writer);
            }
        }
        { // Scene
            string scene = value.Scene;
            if (scene != null) {
                ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
                ProtoWriter.WriteString(scene, writer);
            }
        }
        { // StartTime
            DateTime startTime = value.StartTime;
            // StartTime is always written, even at default(DateTime), as a nested message with tag
            // (5 << 3) | 2 = 42.
            ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
            BclHelpers.WriteDateTime(startTime, writer);
        }
        { // EndTime
            DateTime endTime = value.EndTime;
            // EndTime follows the same rule under field 6, with tag 50.
            ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
            BclHelpers.WriteDateTime(endTime, writer);
        }
        { // DisplayType
            int displayType = value.DisplayType;
            // DisplayType is the last field and is omitted when zero; a negative value would take
            // ten varint bytes.
            if (displayType != default(int)) {
                ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
                ProtoWriter.WriteInt32(displayType, writer);
            }
        }
    }
    #endregion
}
