/*
 * Converts two skill data types, SkillListMaster and SkillMaster, to and from the protobuf wire
 * format one field at a time, as members of a partial TypeModel class. Each Write first checks
 * that the object's runtime type is exactly the model type. It then emits fields in ascending
 * field-number order and skips null strings, empty nullables and zero-valued non-nullable numbers.
 * Each Read loops over field headers until the reader reports none left and dispatches on the
 * field number. It creates and registers the target object the first time one is needed, assigns
 * each decoded value, and skips unknown fields. A Write and its Read share one field numbering, so
 * a change to a field number must be made in both.
 */
using System;
using ProtoBuf.Meta;
using ProtoBuf.Serializers;
using System.Collections.Generic;

#pragma warning disable CS1591, CS0612, CS3021
    public sealed partial class GodzillaClientSerializer : TypeModel
    {
        /// <summary>
        /// Serializes one SkillListMaster as a flat run of protobuf fields 1 to 26 into dest, with
        /// no length prefix or end marker of its own, so the enclosing message framing belongs to
        /// the caller. Field 1 is the list id. Fields 2 to 26 form five slots of five fields each:
        /// slot i uses 2+5i for the skill id, 3+5i for the name, 4+5i for the detail, 5+5i for the
        /// icon file name and 6+5i for the effect master id. For example, slot 3 occupies fields 17
        /// to 21.
        /// </summary>
        private static void Write(global::Ixvorio.GProject.Client.Models.SkillListMaster obj, global::ProtoBuf.ProtoWriter dest)
        {
            // An exact type match is required, so an instance of a subclass goes to
            // ThrowUnexpectedSubtype instead of being written; the fields below are the only ones
            // this method knows how to emit. A null obj never reaches that call, because
            // obj.GetType() throws NullReferenceException first.
            if (obj.GetType() != typeof(global::Ixvorio.GProject.Client.Models.SkillListMaster)) ThrowUnexpectedSubtype(typeof(global::Ixvorio.GProject.Client.Models.SkillListMaster), obj.GetType());
            // SkillListMasterId is a non-nullable Int64, so zero doubles as "not set". A zero id
            // produces no bytes at all, and on Read the property then keeps whatever value the
            // target object already held.
            Int64 val = obj.SkillListMasterId;
            // The empty else branch means nothing is emitted for zero. For an id of 300 the output
            // is the header byte 0x08 (field 1 shifted left three bits, wire type 0 for varint)
            // followed by 0xAC 0x02, the two-byte varint of 300.
            if (val != (Int64)0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
                // Under WireType.Variant, WriteInt64 writes a plain two's-complement varint rather
                // than a zigzag one. A negative id such as -1 therefore costs ten bytes, while ids
                // below 128 take a single byte.
                ProtoBuf.ProtoWriter.WriteInt64(val, dest);
            }
            else
            {
            }
            // val2 is reused for every nullable Int64 field of the five slots. A nullable field is
            // written whenever it has a value, even zero, so unlike field 1 a slot id of 0
            // survives a round trip as 0 rather than coming back as null.
            Int64? val2 = obj.SkillId0;
            if (val2 != null)
            {
                // GetValueOrDefault here only unwraps the stored value; the null test above has
                // already excluded the no-value case, so the default is never what gets written.
                Int64 tmp = val2.GetValueOrDefault();
                // Field 2 with varint wire type gives the header byte 0x10, so a SkillId0 of 7 is
                // written as the two bytes 0x10 0x07.
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt64(tmp, dest);
            }
            // A string is skipped only when it is null. An empty string is not null, so it is
            // written as header 0x1A plus a zero length byte, and Read turns that back into an
            // empty string rather than leaving the property untouched.
            String val3 = obj.SkillName0;
            if (val3 == null)
            {
            }
            else
            {
                // WireType.String marks a length-delimited field. WriteString emits the UTF-8 byte
                // count as a varint and then the bytes themselves, so a name "Fire" becomes 0x1A
                // 0x04 followed by the four character bytes.
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(val3, dest);
            }
            // Slot 0 detail text goes to field 4, header 0x22. Long text costs an extra length
            // byte: a detail of 200 UTF-8 bytes gets the length prefix 0xC8 0x01 instead of a
            // single byte.
            String val4 = obj.SkillDetail0;
            if (val4 == null)
            {
            }
            else
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(val4, dest);
            }
            // Slot 0 icon file name goes to field 5, header 0x2A. The text is written exactly as
            // held, with no check or normalisation of the file name.
            String val5 = obj.SkillIconFileName0;
            if (val5 == null)
            {
            }
            else
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(val5, dest);
            }
            // The effect master id closes slot 0 at field 6, header 0x30. Reusing val2 overwrites
            // the slot id it held, which does no harm because that value has already been written.
            val2 = obj.SkillEffectMasterId0;
            if (val2 != null)
            {
                Int64 tmp2 = val2.GetValueOrDefault();
                ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt64(tmp2, dest);
            }
            // Slot 1 begins at field 7 (2 + 5×1), header 0x38. The same five-field pattern repeats
            // with new temporaries but the same presence rules: nullable numbers are written when
            // they have a value, strings when they are not null.
            val2 = obj.SkillId1;
            if (val2 != null)
            {
                Int64 tmp3 = val2.GetValueOrDefault();
                ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt64(tmp3, dest);
            }
            // SkillName1 uses field 8 (3 + 5×1); header 0x42.
            String val6 = obj.SkillName1;
            if (val6 == null)
            {
            }
            else
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(val6, dest);
            }
            // SkillDetail1 uses field 9 (4 + 5×1); header 0x4A.
            String val7 = obj.SkillDetail1;
            if (val7 == null)
            {
            }
            else
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(val7, dest);
            }
            // SkillIconFileName1 uses field 10 (5 + 5×1); header 0x52.
            String val8 = obj.SkillIconFileName1;
            if (val8 == null)
            {
            }
            else
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(val8, dest);
            }
            // SkillEffectMasterId1 uses field 11 (6 + 5×1); header 0x58, which ends slot 1.
            val2 = obj.SkillEffectMasterId1;
            if (val2 != null)
            {
                Int64 tmp4 = val2.GetValueOrDefault();
                ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt64(tmp4, dest);
            }
            // Slot 2 begins at field 12 (2 + 5×2); header 0x60.
            val2 = obj.SkillId2;
            if (val2 != null)
            {
                Int64 tmp5 = val2.GetValueOrDefault();
                ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt64(tmp5, dest);
            }
            // SkillName2 uses field 13; header 0x6A.
            String val9 = obj.SkillName2;
            if (val9 == null)
            {
            }
            else
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(val9, dest);
            }
            // SkillDetail2 uses field 14; header 0x72.
            String val10 = obj.SkillDetail2;
            if (val10 == null)
            {
            }
            else
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(14, global::ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(val10, dest);
            }
            // SkillIconFileName2 uses field 15; header 0x7A. This is the last field whose header
            // fits in one byte, because only field numbers up to 15 give a tag value below 128.
            String val11 = obj.SkillIconFileName2;
            if (val11 == null)
            {
            }
            else
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(15, global::ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(val11, dest);
            }
            // SkillEffectMasterId2 uses field 16. Its tag value of 128 needs the two-byte header
            // 0x80 0x01, and every later field in this method pays that extra byte.
            val2 = obj.SkillEffectMasterId2;
            if (val2 != null)
            {
                Int64 tmp6 = val2.GetValueOrDefault();
                ProtoBuf.ProtoWriter.WriteFieldHeader(16, global::ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt64(tmp6, dest);
            }
            // Slot 3 begins at field 17 (2 + 5×3); header 0x88 0x01.
            val2 = obj.SkillId3;
            if (val2 != null)
            {
                Int64 tmp7 = val2.GetValueOrDefault();
                ProtoBuf.ProtoWriter.WriteFieldHeader(17, global::ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt64(tmp7, dest);
            }
            // SkillName3 uses field 18; header 0x92 0x01.
            String val12 = obj.SkillName3;
            if (val12 == null)
            {
            }
            else
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(18, global::ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(val12, dest);
            }
            // SkillDetail3 uses field 19; header 0x9A 0x01.
            String val13 = obj.SkillDetail3;
            if (val13 == null)
            {
            }
            else
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(19, global::ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(val13, dest);
            }
            // SkillIconFileName3 uses field 20; header 0xA2 0x01.
            String val14 = obj.SkillIconFileName3;
            if (val14 == null)
            {
            }
            else
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(20, global::ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(val14, dest);
            }
            // SkillEffectMasterId3 uses field 21; header 0xA8 0x01, which ends slot 3.
            val2 = obj.SkillEffectMasterId3;
            if (val2 != null)
            {
                Int64 tmp8 = val2.GetValueOrDefault();
                ProtoBuf.ProtoWriter.WriteFieldHeader(21, global::ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt64(tmp8, dest);
            }
            // Slot 4, the last slot, begins at field 22 (2 + 5×4); header 0xB0 0x01. Any further
            // slot would need field numbers from 27 upward in both this Write and the matching
            // Read.
            val2 = obj.SkillId4;
            if (val2 != null)
            {
                Int64 tmp9 = val2.GetValueOrDefault();
                ProtoBuf.ProtoWriter.WriteFieldHeader(22, global::ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt64(tmp9, dest);
            }
            // SkillName4 uses field 23; header 0xBA 0x01.
            String val15 = obj.SkillName4;
            if (val15 == null)
            {
            }
            else
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(23, global::ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(val15, dest);
            }
            // SkillDetail4 uses field 24; header 0xC2 0x01.
            String val16 = obj.SkillDetail4;
            if (val16 == null)
            {
            }
            else
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(24, global::ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(val16, dest);
            }
            // SkillIconFileName4 uses field 25; header 0xCA 0x01.
            String val17 = obj.SkillIconFileName4;
            if (val17 == null)
            {
            }
            else
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(25, global::ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(val17, dest);
            }
            // SkillEffectMasterId4 is the final field, 26, with header 0xD0 0x01. The method
            // returns right after it without writing an end marker, so the outer framing decides
            // where this message stops.
            val2 = obj.SkillEffectMasterId4;
            if (val2 != null)
            {
                Int64 tmp10 = val2.GetValueOrDefault();
                ProtoBuf.ProtoWriter.WriteFieldHeader(26, global::ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt64(tmp10, dest);
            }
        }
        /// <summary>
        /// Decodes fields from source into obj. When obj is non-null the fields are merged into it;
        /// otherwise a new SkillListMaster is created. The returned reference is the one to use,
        /// since obj may have been replaced. Fields may arrive in any order and any field may
        /// repeat; each occurrence overwrites the property, so the last one wins. Fields absent
        /// from the input leave their property unchanged, so an existing obj keeps its previous
        /// values for them.
        /// </summary>
        private static global::Ixvorio.GProject.Client.Models.SkillListMaster Read(global::Ixvorio.GProject.Client.Models.SkillListMaster obj, global::ProtoBuf.ProtoReader source)
        {
            // num holds the current field number. ReadFieldHeader also records the field's wire
            // type inside source, and the ReadInt64, ReadString and SkipField calls that follow
            // rely on that recorded type.
            int num;
            // ReadFieldHeader returns 0 once the current message or stream has no more fields,
            // which ends the loop. An empty input runs no iterations and goes straight to the
            // final null check.
            while ((num = source.ReadFieldHeader()) > 0)
            {
                {
                    // The nested else chain tests num against 1, then 2, and so on up to 26. A
                    // field-26 value is matched only after 25 failed comparisons, and an unknown
                    // number after 26.
                    Int64 val;
                    if (num == 1)
                    {
                        // The object is built lazily, on the first field actually seen. Each
                        // branch repeats this check because any field may be the first to appear
                        // in the stream.
                        if (obj == null)
                        {
                            global::Ixvorio.GProject.Client.Models.SkillListMaster tmp = new global::Ixvorio.GProject.Client.Models.SkillListMaster();
                            // The new instance is handed to the reader through NoteObject before
                            // any property is set on it. Every creation point in this method
                            // follows the same order (create, note, then assign), whichever field
                            // happens to come first.
                            ProtoBuf.ProtoReader.NoteObject(tmp, source);
                            obj = tmp;
                        }
                        // A field-1 value of 0 can still arrive from other writers, even though
                        // Write never emits one. It is assigned like any other number.
                        val = source.ReadInt64();
                        obj.SkillListMasterId = val;
                    }
                    else
                    {
                        Int64? val2;
                        // For field 2, assigning the Int64 result to the Int64? property always
                        // gives it a value, so reading field 2 can never leave SkillId0 null.
                        if (num == 2)
                        {
                            if (obj == null)
                            {
                                global::Ixvorio.GProject.Client.Models.SkillListMaster tmp2 = new global::Ixvorio.GProject.Client.Models.SkillListMaster();
                                ProtoBuf.ProtoReader.NoteObject(tmp2, source);
                                obj = tmp2;
                            }
                            val2 = source.ReadInt64();
                            obj.SkillId0 = val2;
                        }
                        else
                        {
                            String val3;
                            // val3 carries the string result for field 3 and is reused by every
                            // string branch nested below it.
                            if (num == 3)
                            {
                                if (obj == null)
                                {
                                    global::Ixvorio.GProject.Client.Models.SkillListMaster tmp3 = new global::Ixvorio.GProject.Client.Models.SkillListMaster();
                                    ProtoBuf.ProtoReader.NoteObject(tmp3, source);
                                    obj = tmp3;
                                }
                                val3 = source.ReadString();
                                // Only a non-null result is assigned, so a null from ReadString
                                // leaves the current SkillName0 in place. An empty string passes
                                // the test and replaces the old value.
                                if (val3 != null)
                                {
                                    obj.SkillName0 = val3;
                                }
                            }
                            else
                            {
                                // Field 4 fills SkillDetail0 and follows the same create, read and
                                // non-null assign steps as the name.
                                if (num == 4)
                                {
                                    if (obj == null)
                                    {
                                        global::Ixvorio.GProject.Client.Models.SkillListMaster tmp4 = new global::Ixvorio.GProject.Client.Models.SkillListMaster();
                                        ProtoBuf.ProtoReader.NoteObject(tmp4, source);
                                        obj = tmp4;
                                    }
                                    val3 = source.ReadString();
                                    if (val3 != null)
                                    {
                                        obj.SkillDetail0 = val3;
                                    }
                                }
                                else
                                {
                                    // Field 5 fills SkillIconFileName0, the last string of slot 0.
                                    if (num == 5)
                                    {
                                        if (obj == null)
                                        {
                                            global::Ixvorio.GProject.Client.Models.SkillListMaster tmp5 = new global::Ixvorio.GProject.Client.Models.SkillListMaster();
                                            ProtoBuf.ProtoReader.NoteObject(tmp5, source);
                                            obj = tmp5;
                                        }
                                        val3 = source.ReadString();
                                        if (val3 != null)
                                        {
                                            obj.SkillIconFileName0 = val3;
                                        }
                                    }
                                    else
                                    {
                                        // Field 6 fills SkillEffectMasterId0. It reuses val2 from
                                        // field 2, since both are nullable Int64 values.
                                        if (num == 6)
                                        {
                                            if (obj == null)
                                            {
                                                global::Ixvorio.GProject.Client.Models.SkillListMaster tmp6 = new global::Ixvorio.GProject.Client.Models.SkillListMaster();
                                                ProtoBuf.ProtoReader.NoteObject(tmp6, source);
                                                obj = tmp6;
                                            }
                                            val2 = source.ReadInt64();
                                            obj.SkillEffectMasterId0 = val2;
                                        }
                                        else
                                        {
                                            // Field 7 starts slot 1. The branches for fields 7 to
                                            // 11 mirror those for 2 to 6, with every property
                                            // index one higher.
                                            if (num == 7)
                                            {
                                                if (obj == null)
                                                {
                                                    global::Ixvorio.GProject.Client.Models.SkillListMaster tmp7 = new global::Ixvorio.GProject.Client.Models.SkillListMaster();
                                                    ProtoBuf.ProtoReader.NoteObject(tmp7, source);
                                                    obj = tmp7;
                                                }
                                                val2 = source.ReadInt64();
                                                obj.SkillId1 = val2;
                                            }
                                            else
                                            {
                                                // Field 8 fills SkillName1 (3 + 5×1).
                                                if (num == 8)
                                                {
                                                    if (obj == null)
                                                    {
                                                        global::Ixvorio.GProject.Client.Models.SkillListMaster tmp8 = new global::Ixvorio.GProject.Client.Models.SkillListMaster();
                                                        ProtoBuf.ProtoReader.NoteObject(tmp8, source);
                                                        obj = tmp8;
                                                    }
                                                    val3 = source.ReadString();
                                                    if (val3 != null)
                                                    {
                                                        obj.SkillName1 = val3;
                                                    }
                                                }
                                                else
                                                {
                                                    // Field 9 fills SkillDetail1.
                                                    if (num == 9)
                                                    {
                                                        if (obj == null)
                                                        {
                                                            global::Ixvorio.GProject.Client.Models.SkillListMaster tmp9 = new global::Ixvorio.GProject.Client.Models.SkillListMaster();
                                                            ProtoBuf.ProtoReader.NoteObject(tmp9, source);
                                                            obj = tmp9;
                                                        }
                                                        val3 = source.ReadString();
                                                        if (val3 != null)
                                                        {
                                                            obj.SkillDetail1 = val3;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Field 10 fills SkillIconFileName1.
                                                        if (num == 10)
                                                        {
                                                            if (obj == null)
                                                            {
                                                                global::Ixvorio.GProject.Client.Models.SkillListMaster tmp10 = new global::Ixvorio.GProject.Client.Models.SkillListMaster();
                                                                ProtoBuf.ProtoReader.NoteObject(tmp10, source);
                                                                obj = tmp10;
                                                            }
                                                            val3 = source.ReadString();
                                                            if (val3 != null)
                                                            {
                                                                obj.SkillIconFileName1 = val3;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // Field 11 fills SkillEffectMasterId1, the end of
                                                            // slot 1.
                                                            if (num == 11)
                                                            {
                                                                if (obj == null)
                                                                {
                                                                    global::Ixvorio.GProject.Client.Models.SkillListMaster tmp11 = new global::Ixvorio.GProject.Client.Models.SkillListMaster();
                                                                    ProtoBuf.ProtoReader.NoteObject(tmp11, source);
                                                                    obj = tmp11;
                                                                }
                                                                val2 = source.ReadInt64();
                                                                obj.SkillEffectMasterId1 = val2;
                                                            }
                                                            else
                                                            {
                                                                // Field 12 starts slot 2 and fills SkillId2 (2 +
                                                                // 5×2).
                                                                if (num == 12)
                                                                {
                                                                    if (obj == null)
                                                                    {
                                                                        global::Ixvorio.GProject.Client.Models.SkillListMaster tmp12 = new global::Ixvorio.GProject.Client.Models.SkillListMaster();
                                                                        ProtoBuf.ProtoReader.NoteObject(tmp12, source);
                                                                        obj = tmp12;
                                                                    }
                                                                    val2 = source.ReadInt64();
                                                                    obj.SkillId2 = val2;
                                                                }
                                                                else
                                                                {
                                                                    // Field 13 fills SkillName2.
                                                                    if (num == 13)
                                                                    {
                                                                        if (obj == null)
                                                                        {
                                                                            global::Ixvorio.GProject.Client.Models.SkillListMaster tmp13 = new global::Ixvorio.GProject.Client.Models.SkillListMaster();
                                                                            ProtoBuf.ProtoReader.NoteObject(tmp13, source);
                                                                            obj = tmp13;
                                                                        }
                                                                        val3 = source.ReadString();
                                                                        if (val3 != null)
                                                                        {
                                                                            obj.SkillName2 = val3;
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        // Field 14 fills SkillDetail2.
                                                                        if (num == 14)
                                                                        {
                                                                            if (obj == null)
                                                                            {
                                                                                global::Ixvorio.GProject.Client.Models.SkillListMaster tmp14 = new global::Ixvorio.GProject.Client.Models.SkillListMaster();
                                                                                ProtoBuf.ProtoReader.NoteObject(tmp14, source);
                                                                                obj = tmp14;
                                                                            }
                                                                            val3 = source.ReadString();
                                                                            if (val3 != null)
                                                                            {
                                                                                obj.SkillDetail2 = val3;
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            // Field 15 fills SkillIconFileName2.
                                                                            if (num == 15)
                                                                            {
                                                                                if (obj == null)
                                                                                {
                                                                                    global::Ixvorio.GProject.Client.Models.SkillListMaster tmp15 = new global::Ixvorio.GProject.Client.Models.SkillListMaster();
                                                                                    ProtoBuf.ProtoReader.NoteObject(tmp15, source);
                                                                                    obj = tmp15;
                                                                                }
                                                                                val3 = source.ReadString();
                                                                                if (val3 != null)
                                                                                {
                                                                                    obj.SkillIconFileName2 = val3;
                                                                                }
                                                                            }
                                                                            else
                                                                            {
                                                                                // Field 16 fills SkillEffectMasterId2. It arrives
                                                                                // behind a two-byte header, but ReadFieldHeader has
                                                                                // already decoded that into num.
                                                                                if (num == 16)
                                                                                {
                                                                                    if (obj == null)
                                                                                    {
                                                                                        global::Ixvorio.GProject.Client.Models.SkillListMaster tmp16 = new global::Ixvorio.GProject.Client.Models.SkillListMaster();
                                                                                        ProtoBuf.ProtoReader.NoteObject(tmp16, source);
                                                                                        obj = tmp16;
                                                                                    }
                                                                                    val2 = source.ReadInt64();
                                                                                    obj.SkillEffectMasterId2 = val2;
                                                                                }
                                                                                else
                                                                                {
                                                                                    // Field 17 starts slot 3 and fills SkillId3 (2 +
                                                                                    // 5×3).
                                                                                    if (num == 17)
                                                                                    {
                                                                                        if (obj == null)
                                                                                        {
                                                                                            global::Ixvorio.GProject.Client.Models.SkillListMaster tmp17 = new global::Ixvorio.GProject.Client.Models.SkillListMaster();
                                                                                            ProtoBuf.ProtoReader.NoteObject(tmp17, source);
                                                                                            obj = tmp17;
                                                                                        }
                                                                                        val2 = source.ReadInt64();
                                                                                        obj.SkillId3 = val2;
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        // Field 18 fills SkillName3.
                                                                                        if (num == 18)
                                                                                        {
                                                                                            if (obj == null)
                                                                                            {
                                                                                                global::Ixvorio.GProject.Client.Models.SkillListMaster tmp18 = new global::Ixvorio.GProject.Client.Models.SkillListMaster();
                                                                                                ProtoBuf.ProtoReader.NoteObject(tmp18, source);
                                                                                                obj = tmp18;
                                                                                            }
                                                                                            val3 = source.ReadString();
                                                                                            if (val3 != null)
                                                                                            {
                                                                                                obj.SkillName3 = val3;
                                                                                            }
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            // Field 19 fills SkillDetail3.
                                                                                            if (num == 19)
                                                                                            {
                                                                                                if (obj == null)
                                                                                                {
                                                                                                    global::Ixvorio.GProject.Client.Models.SkillListMaster tmp19 = new global::Ixvorio.GProject.Client.Models.SkillListMaster();
                                                                                                    ProtoBuf.ProtoReader.NoteObject(tmp19, source);
                                                                                                    obj = tmp19;
                                                                                                }
                                                                                                val3 = source.ReadString();
                                                                                                if (val3 != null)
                                                                                                {
                                                                                                    obj.SkillDetail3 = val3;
                                                                                                }
                                                                                            }
                                                                                            else
                                                                                            {
                                                                                                // Field 20 fills SkillIconFileName3.
                                                                                                if (num == 20)
                                                                                                {
                                                                                                    if (obj == null)
                                                                                                    {
                                                                                                        global::Ixvorio.GProject.Client.Models.SkillListMaster tmp20 = new global::Ixvorio.GProject.Client.Models.SkillListMaster();
                                                                                                        ProtoBuf.ProtoReader.NoteObject(tmp20, source);
                                                                                                        obj = tmp20;
                                                                                                    }
                                                                                                    val3 = source.ReadString();
                                                                                                    if (val3 != null)
                                                                                                    {
                                                                                                        obj.SkillIconFileName3 = val3;
                                                                                                    }
                                                                                                }
                                                                                                else
                                                                                                {
                                                                                                    // Field 21 fills SkillEffectMasterId3.
                                                                                                    if (num == 21)
                                                                                                    {
                                                                                                        if (obj == null)
                                                                                                        {
                                                                                                            global::Ixvorio.GProject.Client.Models.SkillListMaster tmp21 = new global::Ixvorio.GProject.Client.Models.SkillListMaster();
                                                                                                            ProtoBuf.ProtoReader.NoteObject(tmp21, source);
                                                                                                            obj = tmp21;
                                                                                                        }
                                                                                                        val2 = source.ReadInt64();
                                                                                                        obj.SkillEffectMasterId3 = val2;
                                                                                                    }
                                                                                                    else
                                                                                                    {
                                                                                                        // Field 22 starts slot 4, the last slot, and fills
                                                                                                        // SkillId4 (2 + 5×4).
                                                                                                        if (num == 22)
                                                                                                        {
                                                                                                            if (obj == null)
                                                                                                            {
                                                                                                                global::Ixvorio.GProject.Client.Models.SkillListMaster tmp22 = new global::Ixvorio.GProject.Client.Models.SkillListMaster();
                                                                                                                ProtoBuf.ProtoReader.NoteObject(tmp22, source);
                                                                                                                obj = tmp22;
                                                                                                            }
                                                                                                            val2 = source.ReadInt64();
                                                                                                            obj.SkillId4 = val2;
                                                                                                        }
                                                                                                        else
                                                                                                        {
                                                                                                            // Field 23 fills SkillName4.
                                                                                                            if (num == 23)
                                                                                                            {
                                                                                                                if (obj == null)
                                                                                                                {
                                                                                                                    global::Ixvorio.GProject.Client.Models.SkillListMaster tmp23 = new global::Ixvorio.GProject.Client.Models.SkillListMaster();
                                                                                                                    ProtoBuf.ProtoReader.NoteObject(tmp23, source);
                                                                                                                    obj = tmp23;
                                                                                                                }
                                                                                                                val3 = source.ReadString();
                                                                                                                if (val3 != null)
                                                                                                                {
                                                                                                                    obj.SkillName4 = val3;
                                                                                                                }
                                                                                                            }
                                                                                                            else
                                                                                                            {
                                                                                                                // Field 24 fills SkillDetail4.
                                                                                                                if (num == 24)
                                                                                                                {
                                                                                                                    if (obj == null)
                                                                                                                    {
                                                                                                                        global::Ixvorio.GProject.Client.Models.SkillListMaster tmp24 = new global::Ixvorio.GProject.Client.Models.SkillListMaster();
                                                                                                                        ProtoBuf.ProtoReader.NoteObject(tmp24, source);
                                                                                                                        obj = tmp24;
                                                                                                                    }
                                                                                                                    val3 = source.ReadString();
                                                                                                                    if (val3 != null)
                                                                                                                    {
                                                                                                                        obj.SkillDetail4 = val3;
                                                                                                                    }
                                                                                                                }
                                                                                                                else
                                                                                                                {
                                                                                                                    // Field 25 fills SkillIconFileName4.
                                                                                                                    if (num == 25)
                                                                                                                    {
                                                                                                                        if (obj == null)
                                                                                                                        {
                                                                                                                            global::Ixvorio.GProject.Client.Models.SkillListMaster tmp25 = new global::Ixvorio.GProject.Client.Models.SkillListMaster();
                                                                                                                            ProtoBuf.ProtoReader.NoteObject(tmp25, source);
                                                                                                                            obj = tmp25;
                                                                                                                        }
                                                                                                                        val3 = source.ReadString();
                                                                                                                        if (val3 != null)
                                                                                                                        {
                                                                                                                            obj.SkillIconFileName4 = val3;
                                                                                                                        }
                                                                                                                    }
                                                                                                                    else
                                                                                                                    {
                                                                                                                        // Field 26 fills SkillEffectMasterId4 and is the
                                                                                                                        // highest number this method recognises.
                                                                                                                        if (num == 26)
                                                                                                                        {
                                                                                                                            if (obj == null)
                                                                                                                            {
                                                                                                                                global::Ixvorio.GProject.Client.Models.SkillListMaster tmp26 = new global::Ixvorio.GProject.Client.Models.SkillListMaster();
                                                                                                                                ProtoBuf.ProtoReader.NoteObject(tmp26, source);
                                                                                                                                obj = tmp26;
                                                                                                                            }
                                                                                                                            val2 = source.ReadInt64();
                                                                                                                            obj.SkillEffectMasterId4 = val2;
                                                                                                                        }
                                                                                                                        else
                                                                                                                        {
                                                                                                                            // Every field number outside 1 to 26 ends up here.
                                                                                                                            // The object is still created first, so a message
                                                                                                                            // that holds only unknown fields yields an empty
                                                                                                                            // SkillListMaster rather than null.
                                                                                                                            if (obj == null)
                                                                                                                            {
                                                                                                                                global::Ixvorio.GProject.Client.Models.SkillListMaster tmp27 = new global::Ixvorio.GProject.Client.Models.SkillListMaster();
                                                                                                                                ProtoBuf.ProtoReader.NoteObject(tmp27, source);
                                                                                                                                obj = tmp27;
                                                                                                                            }
                                                                                                                            // SkipField consumes the unknown field's payload
                                                                                                                            // according to the wire type recorded from its
                                                                                                                            // header, which keeps the reader lined up on the
                                                                                                                            // next header. The skipped data is discarded and not
                                                                                                                            // stored on obj, so writing the object back out does
                                                                                                                            // not reproduce it.
                                                                                                                            source.SkipField();
                                                                                                                        }
                                                                                                                    }
                                                                                                                }
                                                                                                            }
                                                                                                        }
                                                                                                    }
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // This is reached with obj still null only when no field was read at all, for example
            // an empty message with a null obj passed in. A fresh, registered instance is created
            // even then, so Read never returns null.
            if (obj == null)
            {
                global::Ixvorio.GProject.Client.Models.SkillListMaster tmp28 = new global::Ixvorio.GProject.Client.Models.SkillListMaster();
                ProtoBuf.ProtoReader.NoteObject(tmp28, source);
                obj = tmp28;
            }
            // The result is either the caller's object, now updated, or the instance created at
            // the first field or at the null check above.
            return obj;
        }
        /// <summary>
        /// Serializes one SkillMaster as varint fields 1 to 17 into dest, with no framing of its
        /// own. Four members are non-nullable numbers (SkillMasterId, StandbyTurn, MaxLevel and
        /// SkillAttributeId) and are omitted when zero. The nullable int, SByte and Int64 members
        /// are written whenever they have a value, zero included.
        /// </summary>
        private static void Write(global::Ixvorio.GProject.Client.Models.SkillMaster obj, global::ProtoBuf.ProtoWriter dest)
        {
            // The same exact-type rule as for SkillListMaster applies: a subclass instance is
            // rejected through ThrowUnexpectedSubtype, and a null obj throws at GetType before
            // that.
            if (obj.GetType() != typeof(global::Ixvorio.GProject.Client.Models.SkillMaster)) ThrowUnexpectedSubtype(typeof(global::Ixvorio.GProject.Client.Models.SkillMaster), obj.GetType());
            // Field 1 holds SkillMasterId, header 0x08. Zero is not written, so a skill with id 0
            // is encoded as if it had no id.
            Int64 val = obj.SkillMasterId;
            if (val != (Int64)0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt64(val, dest);
            }
            else
            {
            }
            // val2 is reused for all eleven nullable int fields: 2 and 4 through 13.
            // TargetParamType goes to field 2, header 0x10.
            int? val2 = obj.TargetParamType;
            if (val2 != null)
            {
                int tmp = val2.GetValueOrDefault();
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
                // WriteInt32 under varint wire type sign-extends a negative value, so a
                // TargetParamType of -1 costs ten bytes on the wire, while values 0 to 127 take
                // one byte.
                ProtoBuf.ProtoWriter.WriteInt32(tmp, dest);
            }
            // IsMultiple is a nullable SByte in field 3, header 0x18. It still travels as a
            // varint, so a value of 1 is written as 0x18 0x01.
            SByte? val3 = obj.IsMultiple;
            if (val3 != null)
            {
                SByte tmp2 = val3.GetValueOrDefault();
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteSByte(tmp2, dest);
            }
            // EffectParam goes to field 4, header 0x20.
            val2 = obj.EffectParam;
            if (val2 != null)
            {
                int tmp3 = val2.GetValueOrDefault();
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(tmp3, dest);
            }
            // TargetScale goes to field 5, header 0x28.
            val2 = obj.TargetScale;
            if (val2 != null)
            {
                int tmp4 = val2.GetValueOrDefault();
                ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(tmp4, dest);
            }
            // TargetSelectType goes to field 6, header 0x30.
            val2 = obj.TargetSelectType;
            if (val2 != null)
            {
                int tmp5 = val2.GetValueOrDefault();
                ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(tmp5, dest);
            }
            // Duration goes to field 7, header 0x38. A Duration of 0 is still written, because
            // only a missing value is skipped.
            val2 = obj.Duration;
            if (val2 != null)
            {
                int tmp6 = val2.GetValueOrDefault();
                ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(tmp6, dest);
            }
            // CommandRateParam goes to field 8, header 0x40.
            val2 = obj.CommandRateParam;
            if (val2 != null)
            {
                int tmp7 = val2.GetValueOrDefault();
                ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(tmp7, dest);
            }
            // TriggerType goes to field 9, header 0x48.
            val2 = obj.TriggerType;
            if (val2 != null)
            {
                int tmp8 = val2.GetValueOrDefault();
                ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(tmp8, dest);
            }
            // TriggerParam goes to field 10, header 0x50.
            val2 = obj.TriggerParam;
            if (val2 != null)
            {
                int tmp9 = val2.GetValueOrDefault();
                ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(tmp9, dest);
            }
            // CostType goes to field 11, header 0x58.
            val2 = obj.CostType;
            if (val2 != null)
            {
                int tmp10 = val2.GetValueOrDefault();
                ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(tmp10, dest);
            }
            // CostParam goes to field 12, header 0x60.
            val2 = obj.CostParam;
            if (val2 != null)
            {
                int tmp11 = val2.GetValueOrDefault();
                ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(tmp11, dest);
            }
            // CostDuration goes to field 13, header 0x68, the last of the nullable int group.
            val2 = obj.CostDuration;
            if (val2 != null)
            {
                int tmp12 = val2.GetValueOrDefault();
                ProtoBuf.ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(tmp12, dest);
            }
            // StandbyTurn and MaxLevel are plain ints and share num. Because zero is omitted, a
            // StandbyTurn of 0 looks the same on the wire as a missing field. StandbyTurn goes to
            // field 14, header 0x70.
            int num = obj.StandbyTurn;
            if (num != (int)0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(14, global::ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(num, dest);
            }
            else
            {
            }
            // MaxLevel goes to field 15, header 0x78. A MaxLevel of 5 becomes 0x78 0x05, and a
            // MaxLevel of 0 produces nothing.
            num = obj.MaxLevel;
            if (num != (int)0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(15, global::ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(num, dest);
            }
            else
            {
            }
            // TargetElementMasterId is a nullable Int64 in field 16. It needs the two-byte header
            // 0x80 0x01 and is written even when it holds 0.
            Int64? val4 = obj.TargetElementMasterId;
            if (val4 != null)
            {
                Int64 tmp13 = val4.GetValueOrDefault();
                ProtoBuf.ProtoWriter.WriteFieldHeader(16, global::ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt64(tmp13, dest);
            }
            // This reuses val, which held SkillMasterId, for SkillAttributeId in field 17 (header
            // 0x88 0x01). As with the id, zero is omitted.
            val = obj.SkillAttributeId;
            if (val != (Int64)0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(17, global::ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt64(val, dest);
            }
            else
            {
            }
        }
        /// <summary>
        /// Decodes a SkillMaster the same way the SkillListMaster reader does. It merges into obj
        /// when obj is non-null, otherwise creates a new one lazily, lets the last occurrence of a
        /// field win, skips unknown numbers, and never returns null. It recognises fields 1 to 17,
        /// matching the numbers used by the SkillMaster Write.
        /// </summary>
        private static global::Ixvorio.GProject.Client.Models.SkillMaster Read(global::Ixvorio.GProject.Client.Models.SkillMaster obj, global::ProtoBuf.ProtoReader source)
        {
            int num;
            // The loop runs until ReadFieldHeader reports 0, meaning there are no more fields.
            // Each header found is matched against 1 to 17 in turn.
            while ((num = source.ReadFieldHeader()) > 0)
            {
                {
                    // val serves both Int64 non-nullable fields, 1 (SkillMasterId) and 17
                    // (SkillAttributeId).
                    Int64 val;
                    if (num == 1)
                    {
                        if (obj == null)
                        {
                            global::Ixvorio.GProject.Client.Models.SkillMaster tmp = new global::Ixvorio.GProject.Client.Models.SkillMaster();
                            ProtoBuf.ProtoReader.NoteObject(tmp, source);
                            obj = tmp;
                        }
                        val = source.ReadInt64();
                        // A field-1 value overwrites SkillMasterId unconditionally; an id repeated
                        // in the input keeps its last value.
                        obj.SkillMasterId = val;
                    }
                    else
                    {
                        // val2 is shared by the nullable int fields 2 and 4 through 13.
                        int? val2;
                        if (num == 2)
                        {
                            if (obj == null)
                            {
                                global::Ixvorio.GProject.Client.Models.SkillMaster tmp2 = new global::Ixvorio.GProject.Client.Models.SkillMaster();
                                ProtoBuf.ProtoReader.NoteObject(tmp2, source);
                                obj = tmp2;
                            }
                            // ReadInt32 returns a plain int, so assigning it to the nullable
                            // property always gives the property a value. Once field 2 has been
                            // read, TargetParamType is never null.
                            val2 = source.ReadInt32();
                            obj.TargetParamType = val2;
                        }
                        else
                        {
                            // val3 is used only for field 3, the nullable SByte IsMultiple.
                            SByte? val3;
                            if (num == 3)
                            {
                                if (obj == null)
                                {
                                    global::Ixvorio.GProject.Client.Models.SkillMaster tmp3 = new global::Ixvorio.GProject.Client.Models.SkillMaster();
                                    ProtoBuf.ProtoReader.NoteObject(tmp3, source);
                                    obj = tmp3;
                                }
                                // ReadSByte decodes the varint of field 3 as a signed byte, and
                                // the result gives IsMultiple a value.
                                val3 = source.ReadSByte();
                                obj.IsMultiple = val3;
                            }
                            else
                            {
                                if (num == 4)
                                {
                                    if (obj == null)
                                    {
                                        global::Ixvorio.GProject.Client.Models.SkillMaster tmp4 = new global::Ixvorio.GProject.Client.Models.SkillMaster();
                                        ProtoBuf.ProtoReader.NoteObject(tmp4, source);
                                        obj = tmp4;
                                    }
                                    // Field 4 fills EffectParam.
                                    val2 = source.ReadInt32();
                                    obj.EffectParam = val2;
                                }
                                else
                                {
                                    if (num == 5)
                                    {
                                        if (obj == null)
                                        {
                                            global::Ixvorio.GProject.Client.Models.SkillMaster tmp5 = new global::Ixvorio.GProject.Client.Models.SkillMaster();
                                            ProtoBuf.ProtoReader.NoteObject(tmp5, source);
                                            obj = tmp5;
                                        }
                                        // Field 5 fills TargetScale.
                                        val2 = source.ReadInt32();
                                        obj.TargetScale = val2;
                                    }
                                    else
                                    {
                                        if (num == 6)
                                        {
                                            if (obj == null)
                                            {
                                                global::Ixvorio.GProject.Client.Models.SkillMaster tmp6 = new global::Ixvorio.GProject.Client.Models.SkillMaster();
                                                ProtoBuf.ProtoReader.NoteObject(tmp6, source);
                                                obj = tmp6;
                                            }
                                            // Field 6 fills TargetSelectType.
                                            val2 = source.ReadInt32();
                                            obj.TargetSelectType = val2;
                                        }
                                        else
                                        {
                                            if (num == 7)
                                            {
                                                if (obj == null)
                                                {
                                                    global::Ixvorio.GProject.Client.Models.SkillMaster tmp7 = new global::Ixvorio.GProject.Client.Models.SkillMaster();
                                                    ProtoBuf.ProtoReader.NoteObject(tmp7, source);
                                                    obj = tmp7;
                                                }
                                                // Field 7 fills Duration. A zero written by Write
                                                // arrives here and sets Duration to 0, not null.
                                                val2 = source.ReadInt32();
                                                obj.Duration = val2;
                                            }
                                            else
                                            {
                                                if (num == 8)
                                                {
                                                    if (obj == null)
                                                    {
                                                        global::Ixvorio.GProject.Client.Models.SkillMaster tmp8 = new global::Ixvorio.GProject.Client.Models.SkillMaster();
                                                        ProtoBuf.ProtoReader.NoteObject(tmp8, source);
                                                        obj = tmp8;
                                                    }
                                                    // Field 8 fills CommandRateParam.
                                                    val2 = source.ReadInt32();
                                                    obj.CommandRateParam = val2;
                                                }
                                                else
                                                {
                                                    if (num == 9)
                                                    {
                                                        if (obj == null)
                                                        {
                                                            global::Ixvorio.GProject.Client.Models.SkillMaster tmp9 = new global::Ixvorio.GProject.Client.Models.SkillMaster();
                                                            ProtoBuf.ProtoReader.NoteObject(tmp9, source);
                                                            obj = tmp9;
                                                        }
                                                        // Field 9 fills TriggerType.
                                                        val2 = source.ReadInt32();
                                                        obj.TriggerType = val2;
                                                    }
                                                    else
                                                    {
                                                        if (num == 10)
                                                        {
                                                            if (obj == null)
                                                            {
                                                                global::Ixvorio.GProject.Client.Models.SkillMaster tmp10 = new global::Ixvorio.GProject.Client.Models.SkillMaster();
                                                                ProtoBuf.ProtoReader.NoteObject(tmp10, source);
                                                                obj = tmp10;
                                                            }
                                                            // Field 10 fills TriggerParam.
                                                            val2 = source.ReadInt32();
                                                            obj.TriggerParam = val2;
                                                        }
                                                        else
                                                        {
                                                            if (num == 11)
                                                            {
                                                                if (obj == null)
                                                                {
                                                                    global::Ixvorio.GProject.Client.Models.SkillMaster tmp11 = new global::Ixvorio.GProject.Client.Models.SkillMaster();
                                                                    ProtoBuf.ProtoReader.NoteObject(tmp11, source);
                                                                    obj = tmp11;
                                                                }
                                                                // Field 11 fills CostType.
                                                                val2 = source.ReadInt32();
                                                                obj.CostType = val2;
                                                            }
                                                            else
                                                            {
                                                                if (num == 12)
                                                                {
                                                                    if (obj == null)
                                                                    {
                                                                        global::Ixvorio.GProject.Client.Models.SkillMaster tmp12 = new global::Ixvorio.GProject.Client.Models.SkillMaster();
                                                                        ProtoBuf.ProtoReader.NoteObject(tmp12, source);
                                                                        obj = tmp12;
                                                                    }
                                                                    // Field 12 fills CostParam.
                                                                    val2 = source.ReadInt32();
                                                                    obj.CostParam = val2;
                                                                }
                                                                else
                                                                {
                                                                    if (num == 13)
                                                                    {
                                                                        if (obj == null)
                                                                        {
                                                                            global::Ixvorio.GProject.Client.Models.SkillMaster tmp13 = new global::Ixvorio.GProject.Client.Models.SkillMaster();
                                                                            ProtoBuf.ProtoReader.NoteObject(tmp13, source);
                                                                            obj = tmp13;
                                                                        }
                                                                        // Field 13 fills CostDuration, the last of the
                                                                        // nullable int fields.
                                                                        val2 = source.ReadInt32();
                                                                        obj.CostDuration = val2;
                                                                    }
                                                                    else
                                                                    {
                                                                        // val4 serves the two non-nullable int fields, 14
                                                                        // and 15. Write omits them when they are zero, so
                                                                        // when they are absent the target keeps its prior
                                                                        // values.
                                                                        int val4;
                                                                        if (num == 14)
                                                                        {
                                                                            if (obj == null)
                                                                            {
                                                                                global::Ixvorio.GProject.Client.Models.SkillMaster tmp14 = new global::Ixvorio.GProject.Client.Models.SkillMaster();
                                                                                ProtoBuf.ProtoReader.NoteObject(tmp14, source);
                                                                                obj = tmp14;
                                                                            }
                                                                            val4 = source.ReadInt32();
                                                                            // Field 14 sets StandbyTurn. An explicit 0 from
                                                                            // another writer is accepted and assigned.
                                                                            obj.StandbyTurn = val4;
                                                                        }
                                                                        else
                                                                        {
                                                                            if (num == 15)
                                                                            {
                                                                                if (obj == null)
                                                                                {
                                                                                    global::Ixvorio.GProject.Client.Models.SkillMaster tmp15 = new global::Ixvorio.GProject.Client.Models.SkillMaster();
                                                                                    ProtoBuf.ProtoReader.NoteObject(tmp15, source);
                                                                                    obj = tmp15;
                                                                                }
                                                                                val4 = source.ReadInt32();
                                                                                // Field 15 sets MaxLevel.
                                                                                obj.MaxLevel = val4;
                                                                            }
                                                                            else
                                                                            {
                                                                                if (num == 16)
                                                                                {
                                                                                    if (obj == null)
                                                                                    {
                                                                                        global::Ixvorio.GProject.Client.Models.SkillMaster tmp16 = new global::Ixvorio.GProject.Client.Models.SkillMaster();
                                                                                        ProtoBuf.ProtoReader.NoteObject(tmp16, source);
                                                                                        obj = tmp16;
                                                                                    }
                                                                                    // Field 16 wraps the Int64 read into a nullable, so
                                                                                    // TargetElementMasterId gains a value whenever the
                                                                                    // field is present.
                                                                                    Int64? val5 = source.ReadInt64();
                                                                                    obj.TargetElementMasterId = val5;
                                                                                }
                                                                                else
                                                                                {
                                                                                    if (num == 17)
                                                                                    {
                                                                                        if (obj == null)
                                                                                        {
                                                                                            global::Ixvorio.GProject.Client.Models.SkillMaster tmp17 = new global::Ixvorio.GProject.Client.Models.SkillMaster();
                                                                                            ProtoBuf.ProtoReader.NoteObject(tmp17, source);
                                                                                            obj = tmp17;
                                                                                        }
                                                                                        // Field 17 sets SkillAttributeId, the highest field
                                                                                        // number this reader knows.
                                                                                        val = source.ReadInt64();
                                                                                        obj.SkillAttributeId = val;
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        // Every number outside 1 to 17 lands here. The
                                                                                        // object is still created, so a message holding only
                                                                                        // unknown fields yields an empty SkillMaster.
                                                                                        if (obj == null)
                                                                                        {
                                                                                            global::Ixvorio.GProject.Client.Models.SkillMaster tmp18 = new global::Ixvorio.GProject.Client.Models.SkillMaster();
                                                                                            ProtoBuf.ProtoReader.NoteObject(tmp18, source);
                                                                                            obj = tmp18;
                                                                                        }
                                                                                        // The unknown field's payload is consumed according
                                                                                        // to the wire type from its header and then dropped,
                                                                                        // which keeps the reader on the next header.
                                                                                        source.SkipField();
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // This runs only when no field was read and no object was passed in. It ensures an
            // empty input still returns a registered, default SkillMaster.
            if (obj == null)
            {
                global::Ixvorio.GProject.Client.Models.SkillMaster tmp19 = new global::Ixvorio.GProject.Client.Models.SkillMaster();
                ProtoBuf.ProtoReader.NoteObject(tmp19, source);
                obj = tmp19;
            }
            // The result is the caller's object with the decoded fields applied, or the newly
            // created instance.
            return obj;
        }
    }

#pragma warning restore CS1591, CS0612
