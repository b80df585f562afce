/*
 * Converts five client model types to and from the protocol buffers wire format using
 * protobuf-net's ProtoWriter and ProtoReader. Each type has a Write that emits its properties as
 * numbered fields and a Read that rebuilds an instance from the stream of field headers, and both
 * must agree on each property's field number and wire type. Write omits zero numbers and null
 * strings, and Read leaves a property untouched when its field is absent, so absence means "keep
 * the current value". Read creates the object when none is passed in and returns it, so callers
 * must use the returned reference.
 */
using System;
using Ixvorio.GProject.Client.Models;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class GodzillaClientSerializer : TypeModel
{
    /// <summary>
    /// Writes a ShopDisplayMaster as fields 1 to 13. value must not be null, since the first step
    /// calls GetType on it. Fields 1 to 11 are written only when non-zero or non-null, while the
    /// two DateTime fields are always written. Example: TabType 0 and ItemSortId 5 produce no field
    /// 2, then a field 3 header byte of (3 &lt;&lt; 3) | 0 = 0x18 followed by the varint 0x05.
    /// </summary>
    private static void Write(ShopDisplayMaster value, ProtoWriter dest)
    {
        // This layout covers only ShopDisplayMaster's own properties, so a derived instance is
        // rejected through ThrowUnexpectedSubtype rather than written.
        if (value.GetType() != typeof(ShopDisplayMaster))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(ShopDisplayMaster), value.GetType());
        }
        Int64 shopDisplayMasterId__val = value.ShopDisplayMasterId;
        // A zero id is left out entirely, and the reader then never assigns ShopDisplayMasterId,
        // so the property keeps whatever the target object already holds.
        if (shopDisplayMasterId__val != 0L)
        {
            // Each header packs the field number and wire type as (number << 3) | type. Variant is
            // type 0, so field 1 becomes the byte 0x08 followed by the id as a varint.
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            ProtoWriter.WriteInt64(shopDisplayMasterId__val, dest);
        }
        Int32 tabType__val = value.TabType;
        if (tabType__val != 0)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt32(tabType__val, dest);
        }
        Int32 itemSortId__val = value.ItemSortId;
        if (itemSortId__val != 0)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
            ProtoWriter.WriteInt32(itemSortId__val, dest);
        }
        String itemName__val = value.ItemName;
        // Only null is skipped. An empty string still gets a header and a zero length prefix, so
        // "" and null stay distinguishable on the wire.
        if (itemName__val != null)
        {
            // WireType.String marks a length-delimited field. For field 4 the header byte is (4 <<
            // 3) | 2 = 0x22, followed by the UTF-8 byte count and then the bytes.
            ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
            ProtoWriter.WriteString(itemName__val, dest);
        }
        Int64 shopItemGroupMasterId__val = value.ShopItemGroupMasterId;
        if (shopItemGroupMasterId__val != 0L)
        {
            ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
            ProtoWriter.WriteInt64(shopItemGroupMasterId__val, dest);
        }
        // The opal prices are Int32 while the coin prices at fields 7 and 9 are Int64. Each reader
        // branch must use the matching ReadInt32 or ReadInt64. A negative price counts as non-zero
        // and is written like any other value.
        Int32 opalPrice__val = value.OpalPrice;
        if (opalPrice__val != 0)
        {
            ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
            ProtoWriter.WriteInt32(opalPrice__val, dest);
        }
        Int64 coinPrice__val = value.CoinPrice;
        if (coinPrice__val != 0L)
        {
            ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest);
            ProtoWriter.WriteInt64(coinPrice__val, dest);
        }
        Int32 opalSpecialPrice__val = value.OpalSpecialPrice;
        if (opalSpecialPrice__val != 0)
        {
            ProtoWriter.WriteFieldHeader(8, WireType.Variant, dest);
            ProtoWriter.WriteInt32(opalSpecialPrice__val, dest);
        }
        Int64 coinSpecialPrice__val = value.CoinSpecialPrice;
        if (coinSpecialPrice__val != 0L)
        {
            ProtoWriter.WriteFieldHeader(9, WireType.Variant, dest);
            ProtoWriter.WriteInt64(coinSpecialPrice__val, dest);
        }
        Int32 saleType__val = value.SaleType;
        if (saleType__val != 0)
        {
            ProtoWriter.WriteFieldHeader(10, WireType.Variant, dest);
            ProtoWriter.WriteInt32(saleType__val, dest);
        }
        Int32 sellNum__val = value.SellNum;
        if (sellNum__val != 0)
        {
            ProtoWriter.WriteFieldHeader(11, WireType.Variant, dest);
            ProtoWriter.WriteInt32(sellNum__val, dest);
        }
        // Unlike the numeric fields, StartTime and EndTime have no default check, so every
        // ShopDisplayMaster message carries fields 12 and 13, even for default(DateTime).
        DateTime startTime__val = value.StartTime;
        // BclHelpers writes a DateTime as a nested length-delimited message, which is why the
        // header uses WireType.String rather than Variant. Field 12 therefore starts with the byte
        // (12 << 3) | 2 = 0x62.
        ProtoWriter.WriteFieldHeader(12, WireType.String, dest);
        BclHelpers.WriteDateTime(startTime__val, dest);
        DateTime endTime__val = value.EndTime;
        ProtoWriter.WriteFieldHeader(13, WireType.String, dest);
        BclHelpers.WriteDateTime(endTime__val, dest);
    }

    /// <summary>
    /// Reads ShopDisplayMaster fields until ReadFieldHeader returns 0, which marks the end of the
    /// current message. value may be null: the object is created on the first field, or after the
    /// loop if there were no fields, so empty input yields a fresh instance rather than null.
    /// Fields may arrive in any order, and a repeated field number overwrites the earlier value.
    /// When an existing value is passed, fields absent from the data leave its properties
    /// unchanged, so this merges rather than resets.
    /// </summary>
    private static ShopDisplayMaster Read(ShopDisplayMaster value, ProtoReader source)
    {
        Int32 fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            // longValue, intValue, stringValue and dateValue are scratch locals declared between
            // the branches and reused by every later branch of the same type.
            Int64 longValue;
            // Each branch repeats the same lazy creation, so whichever field arrives first
            // allocates the object, and later branches find value already set.
            if (fieldNumber == 1)
            {
                if (value == null)
                {
                    ShopDisplayMaster created = new ShopDisplayMaster();
                    // NoteObject registers the new instance with the reader right after
                    // construction and before any property is set, so the reader tracks the same
                    // object that is finally returned.
                    ProtoReader.NoteObject(created, source);
                    value = created;
                }
                // This must stay ReadInt64 to match WriteInt64 in the writer, because field 1
                // carries the full 64-bit id.
                longValue = source.ReadInt64();
                value.ShopDisplayMasterId = longValue;
                continue;
            }
            Int32 intValue;
            if (fieldNumber == 2)
            {
                if (value == null)
                {
                    ShopDisplayMaster created = new ShopDisplayMaster();
                    ProtoReader.NoteObject(created, source);
                    value = created;
                }
                intValue = source.ReadInt32();
                value.TabType = intValue;
                continue;
            }
            if (fieldNumber == 3)
            {
                if (value == null)
                {
                    ShopDisplayMaster created = new ShopDisplayMaster();
                    ProtoReader.NoteObject(created, source);
                    value = created;
                }
                intValue = source.ReadInt32();
                value.ItemSortId = intValue;
                continue;
            }
            String stringValue;
            if (fieldNumber == 4)
            {
                if (value == null)
                {
                    ShopDisplayMaster created = new ShopDisplayMaster();
                    ProtoReader.NoteObject(created, source);
                    value = created;
                }
                stringValue = source.ReadString();
                // Null is not assigned, so an existing ItemName on a passed-in object survives. An
                // empty string from the wire does replace it.
                if (stringValue != null)
                {
                    value.ItemName = stringValue;
                }
                continue;
            }
            if (fieldNumber == 5)
            {
                if (value == null)
                {
                    ShopDisplayMaster created = new ShopDisplayMaster();
                    ProtoReader.NoteObject(created, source);
                    value = created;
                }
                longValue = source.ReadInt64();
                value.ShopItemGroupMasterId = longValue;
                continue;
            }
            if (fieldNumber == 6)
            {
                if (value == null)
                {
                    ShopDisplayMaster created = new ShopDisplayMaster();
                    ProtoReader.NoteObject(created, source);
                    value = created;
                }
                intValue = source.ReadInt32();
                value.OpalPrice = intValue;
                continue;
            }
            if (fieldNumber == 7)
            {
                if (value == null)
                {
                    ShopDisplayMaster created = new ShopDisplayMaster();
                    ProtoReader.NoteObject(created, source);
                    value = created;
                }
                longValue = source.ReadInt64();
                value.CoinPrice = longValue;
                continue;
            }
            if (fieldNumber == 8)
            {
                if (value == null)
                {
                    ShopDisplayMaster created = new ShopDisplayMaster();
                    ProtoReader.NoteObject(created, source);
                    value = created;
                }
                intValue = source.ReadInt32();
                value.OpalSpecialPrice = intValue;
                continue;
            }
            if (fieldNumber == 9)
            {
                if (value == null)
                {
                    ShopDisplayMaster created = new ShopDisplayMaster();
                    ProtoReader.NoteObject(created, source);
                    value = created;
                }
                longValue = source.ReadInt64();
                value.CoinSpecialPrice = longValue;
                continue;
            }
            if (fieldNumber == 10)
            {
                if (value == null)
                {
                    ShopDisplayMaster created = new ShopDisplayMaster();
                    ProtoReader.NoteObject(created, source);
                    value = created;
                }
                intValue = source.ReadInt32();
                value.SaleType = intValue;
                continue;
            }
            if (fieldNumber == 11)
            {
                if (value == null)
                {
                    ShopDisplayMaster created = new ShopDisplayMaster();
                    ProtoReader.NoteObject(created, source);
                    value = created;
                }
                intValue = source.ReadInt32();
                value.SellNum = intValue;
                continue;
            }
            DateTime dateValue;
            if (fieldNumber == 12)
            {
                if (value == null)
                {
                    ShopDisplayMaster created = new ShopDisplayMaster();
                    ProtoReader.NoteObject(created, source);
                    value = created;
                }
                // Reads the nested message written by BclHelpers.WriteDateTime. Fields 12 and 13
                // are the only fields of this type read through BclHelpers rather than a scalar
                // read.
                dateValue = BclHelpers.ReadDateTime(source);
                value.StartTime = dateValue;
                continue;
            }
            if (fieldNumber == 13)
            {
                if (value == null)
                {
                    ShopDisplayMaster created = new ShopDisplayMaster();
                    ProtoReader.NoteObject(created, source);
                    value = created;
                }
                dateValue = BclHelpers.ReadDateTime(source);
                value.EndTime = dateValue;
                continue;
            }
            // Any field number outside 1 to 13 still forces creation of the object. SkipField then
            // consumes that field's payload according to its wire type; without the skip, the next
            // header read would start inside the unread data. Example: a field 14 varint is read
            // and discarded, and the loop continues with the next header.
            if (value == null)
            {
                ShopDisplayMaster created = new ShopDisplayMaster();
                ProtoReader.NoteObject(created, source);
                value = created;
            }
            source.SkipField();
        }
        // This is reached when the data held no fields at all. A new instance is still created and
        // registered, so this method never returns null.
        if (value == null)
        {
            ShopDisplayMaster created = new ShopDisplayMaster();
            ProtoReader.NoteObject(created, source);
            value = created;
        }
        return value;
    }

    /// <summary>
    /// Writes a ShopItemGroupMaster as up to seven fields. Every field is conditional, so an
    /// instance whose numbers are all zero and whose ImageName is null produces an empty message.
    /// The same non-null and exact-type requirements apply as in the other writers.
    /// </summary>
    private static void Write(ShopItemGroupMaster value, ProtoWriter dest)
    {
        if (value.GetType() != typeof(ShopItemGroupMaster))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(ShopItemGroupMaster), value.GetType());
        }
        Int64 shopItemGroupMasterId__val = value.ShopItemGroupMasterId;
        if (shopItemGroupMasterId__val != 0L)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            ProtoWriter.WriteInt64(shopItemGroupMasterId__val, dest);
        }
        // Seq, Param1 and Param2 go on the wire as Int64, so fields 2, 5 and 6 must pair
        // WriteInt64 here with ReadInt64 in the reader.
        Int64 seq__val = value.Seq;
        if (seq__val != 0L)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt64(seq__val, dest);
        }
        Int64 itemMasterId__val = value.ItemMasterId;
        if (itemMasterId__val != 0L)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
            ProtoWriter.WriteInt64(itemMasterId__val, dest);
        }
        Int32 itemNum__val = value.ItemNum;
        if (itemNum__val != 0)
        {
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
            ProtoWriter.WriteInt32(itemNum__val, dest);
        }
        Int64 param1__val = value.Param1;
        if (param1__val != 0L)
        {
            ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
            ProtoWriter.WriteInt64(param1__val, dest);
        }
        Int64 param2__val = value.Param2;
        if (param2__val != 0L)
        {
            ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
            ProtoWriter.WriteInt64(param2__val, dest);
        }
        // Field 7 is the only length-delimited field of this type. Its header byte is (7 << 3) | 2
        // = 0x3A.
        String imageName__val = value.ImageName;
        if (imageName__val != null)
        {
            ProtoWriter.WriteFieldHeader(7, WireType.String, dest);
            ProtoWriter.WriteString(imageName__val, dest);
        }
    }

    /// <summary>
    /// Mirrors the writer field for field: 1 to 3, 5 and 6 as Int64, 4 as Int32, and 7 as a string
    /// applied only when non-null. Unknown fields are skipped, and empty input still yields a new
    /// instance.
    /// </summary>
    private static ShopItemGroupMaster Read(ShopItemGroupMaster value, ProtoReader source)
    {
        Int32 fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            Int64 longValue;
            if (fieldNumber == 1)
            {
                if (value == null)
                {
                    ShopItemGroupMaster created = new ShopItemGroupMaster();
                    ProtoReader.NoteObject(created, source);
                    value = created;
                }
                longValue = source.ReadInt64();
                value.ShopItemGroupMasterId = longValue;
                continue;
            }
            if (fieldNumber == 2)
            {
                if (value == null)
                {
                    ShopItemGroupMaster created = new ShopItemGroupMaster();
                    ProtoReader.NoteObject(created, source);
                    value = created;
                }
                longValue = source.ReadInt64();
                value.Seq = longValue;
                continue;
            }
            if (fieldNumber == 3)
            {
                if (value == null)
                {
                    ShopItemGroupMaster created = new ShopItemGroupMaster();
                    ProtoReader.NoteObject(created, source);
                    value = created;
                }
                longValue = source.ReadInt64();
                value.ItemMasterId = longValue;
                continue;
            }
            if (fieldNumber == 4)
            {
                if (value == null)
                {
                    ShopItemGroupMaster created = new ShopItemGroupMaster();
                    ProtoReader.NoteObject(created, source);
                    value = created;
                }
                // Field 4 is the only Int32 field of this type, so intValue is scoped to this
                // branch alone.
                Int32 intValue = source.ReadInt32();
                value.ItemNum = intValue;
                continue;
            }
            if (fieldNumber == 5)
            {
                if (value == null)
                {
                    ShopItemGroupMaster created = new ShopItemGroupMaster();
                    ProtoReader.NoteObject(created, source);
                    value = created;
                }
                longValue = source.ReadInt64();
                value.Param1 = longValue;
                continue;
            }
            if (fieldNumber == 6)
            {
                if (value == null)
                {
                    ShopItemGroupMaster created = new ShopItemGroupMaster();
                    ProtoReader.NoteObject(created, source);
                    value = created;
                }
                longValue = source.ReadInt64();
                value.Param2 = longValue;
                continue;
            }
            if (fieldNumber == 7)
            {
                if (value == null)
                {
                    ShopItemGroupMaster created = new ShopItemGroupMaster();
                    ProtoReader.NoteObject(created, source);
                    value = created;
                }
                String stringValue = source.ReadString();
                if (stringValue != null)
                {
                    value.ImageName = stringValue;
                }
                continue;
            }
            // Field numbers other than 1 to 7 are discarded after the object is created, so data
            // carrying extra fields still reads.
            if (value == null)
            {
                ShopItemGroupMaster created = new ShopItemGroupMaster();
                ProtoReader.NoteObject(created, source);
                value = created;
            }
            source.SkipField();
        }
        if (value == null)
        {
            ShopItemGroupMaster created = new ShopItemGroupMaster();
            ProtoReader.NoteObject(created, source);
            value = created;
        }
        return value;
    }

    /// <summary>
    /// Writes a SkillCalcMaster as five varint fields, each omitted when zero. IsMultiple is an
    /// Int32 on the wire rather than a bool, so any non-zero value, not only 1, is written and read
    /// back as it is.
    /// </summary>
    private static void Write(SkillCalcMaster value, ProtoWriter dest)
    {
        if (value.GetType() != typeof(SkillCalcMaster))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(SkillCalcMaster), value.GetType());
        }
        Int64 skillCalcMasterId__val = value.SkillCalcMasterId;
        if (skillCalcMasterId__val != 0L)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            ProtoWriter.WriteInt64(skillCalcMasterId__val, dest);
        }
        // Example: IsMultiple 1 becomes the header 0x10, from (2 << 3) | 0, followed by the varint
        // 0x01. IsMultiple 0 writes nothing.
        Int32 isMultiple__val = value.IsMultiple;
        if (isMultiple__val != 0)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt32(isMultiple__val, dest);
        }
        Int32 targetSelectType__val = value.TargetSelectType;
        if (targetSelectType__val != 0)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
            ProtoWriter.WriteInt32(targetSelectType__val, dest);
        }
        Int32 targetScale__val = value.TargetScale;
        if (targetScale__val != 0)
        {
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
            ProtoWriter.WriteInt32(targetScale__val, dest);
        }
        Int32 effectParam__val = value.EffectParam;
        if (effectParam__val != 0)
        {
            ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
            ProtoWriter.WriteInt32(effectParam__val, dest);
        }
    }

    /// <summary>
    /// Reads field 1 as Int64 and fields 2 to 5 as Int32, and absent fields leave the target
    /// untouched. Since the writer drops zeros, a TargetScale of 0 looks the same on the wire as no
    /// TargetScale at all, and reading it keeps the object's existing value.
    /// </summary>
    private static SkillCalcMaster Read(SkillCalcMaster value, ProtoReader source)
    {
        Int32 fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            Int64 longValue;
            if (fieldNumber == 1)
            {
                if (value == null)
                {
                    SkillCalcMaster created = new SkillCalcMaster();
                    ProtoReader.NoteObject(created, source);
                    value = created;
                }
                longValue = source.ReadInt64();
                value.SkillCalcMasterId = longValue;
                continue;
            }
            Int32 intValue;
            if (fieldNumber == 2)
            {
                if (value == null)
                {
                    SkillCalcMaster created = new SkillCalcMaster();
                    ProtoReader.NoteObject(created, source);
                    value = created;
                }
                intValue = source.ReadInt32();
                value.IsMultiple = intValue;
                continue;
            }
            if (fieldNumber == 3)
            {
                if (value == null)
                {
                    SkillCalcMaster created = new SkillCalcMaster();
                    ProtoReader.NoteObject(created, source);
                    value = created;
                }
                intValue = source.ReadInt32();
                value.TargetSelectType = intValue;
                continue;
            }
            if (fieldNumber == 4)
            {
                if (value == null)
                {
                    SkillCalcMaster created = new SkillCalcMaster();
                    ProtoReader.NoteObject(created, source);
                    value = created;
                }
                intValue = source.ReadInt32();
                value.TargetScale = intValue;
                continue;
            }
            if (fieldNumber == 5)
            {
                if (value == null)
                {
                    SkillCalcMaster created = new SkillCalcMaster();
                    ProtoReader.NoteObject(created, source);
                    value = created;
                }
                intValue = source.ReadInt32();
                value.EffectParam = intValue;
                continue;
            }
            if (value == null)
            {
                SkillCalcMaster created = new SkillCalcMaster();
                ProtoReader.NoteObject(created, source);
                value = created;
            }
            // SkipField consumes unrecognised fields so the loop stays aligned on the next header.
            source.SkipField();
        }
        if (value == null)
        {
            SkillCalcMaster created = new SkillCalcMaster();
            ProtoReader.NoteObject(created, source);
            value = created;
        }
        return value;
    }

    /// <summary>
    /// Writes a SkillDetailMaster as an Int64 id in field 1 and the SkillDetail text in field 2. A
    /// zero id and a null text are both omitted.
    /// </summary>
    private static void Write(SkillDetailMaster value, ProtoWriter dest)
    {
        if (value.GetType() != typeof(SkillDetailMaster))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(SkillDetailMaster), value.GetType());
        }
        Int64 skillDetailMasterId__val = value.SkillDetailMasterId;
        if (skillDetailMasterId__val != 0L)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            ProtoWriter.WriteInt64(skillDetailMasterId__val, dest);
        }
        String skillDetail__val = value.SkillDetail;
        if (skillDetail__val != null)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
            ProtoWriter.WriteString(skillDetail__val, dest);
        }
    }

    /// <summary>
    /// Reads the two fields of SkillDetailMaster. A null string from ReadString leaves SkillDetail
    /// as it was, and fields other than 1 and 2 are skipped after the object is created.
    /// </summary>
    private static SkillDetailMaster Read(SkillDetailMaster value, ProtoReader source)
    {
        Int32 fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            if (fieldNumber == 1)
            {
                if (value == null)
                {
                    SkillDetailMaster created = new SkillDetailMaster();
                    ProtoReader.NoteObject(created, source);
                    value = created;
                }
                Int64 longValue = source.ReadInt64();
                value.SkillDetailMasterId = longValue;
                continue;
            }
            if (fieldNumber == 2)
            {
                if (value == null)
                {
                    SkillDetailMaster created = new SkillDetailMaster();
                    ProtoReader.NoteObject(created, source);
                    value = created;
                }
                String stringValue = source.ReadString();
                if (stringValue != null)
                {
                    value.SkillDetail = stringValue;
                }
                continue;
            }
            if (value == null)
            {
                SkillDetailMaster created = new SkillDetailMaster();
                ProtoReader.NoteObject(created, source);
                value = created;
            }
            source.SkipField();
        }
        // With no fields in the data, this still returns a fresh registered instance.
        if (value == null)
        {
            SkillDetailMaster created = new SkillDetailMaster();
            ProtoReader.NoteObject(created, source);
            value = created;
        }
        return value;
    }

    /// <summary>
    /// Writes a SkillLevelMaster. Field 1 carries SkillAttributeId as Int64, and fields 2 to 5
    /// carry SkillLevel, StanbyTurn, CommandRateParam and Duration as Int32, each omitted when
    /// zero.
    /// </summary>
    private static void Write(SkillLevelMaster value, ProtoWriter dest)
    {
        if (value.GetType() != typeof(SkillLevelMaster))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(SkillLevelMaster), value.GetType());
        }
        Int64 skillAttributeId__val = value.SkillAttributeId;
        if (skillAttributeId__val != 0L)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            ProtoWriter.WriteInt64(skillAttributeId__val, dest);
        }
        // Example: SkillLevel 3 with Duration 0 gives the bytes 0x10 0x03 for field 2 and nothing
        // for field 5.
        Int32 skillLevel__val = value.SkillLevel;
        if (skillLevel__val != 0)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt32(skillLevel__val, dest);
        }
        Int32 stanbyTurn__val = value.StanbyTurn;
        if (stanbyTurn__val != 0)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
            ProtoWriter.WriteInt32(stanbyTurn__val, dest);
        }
        Int32 commandRateParam__val = value.CommandRateParam;
        if (commandRateParam__val != 0)
        {
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
            ProtoWriter.WriteInt32(commandRateParam__val, dest);
        }
        Int32 duration__val = value.Duration;
        if (duration__val != 0)
        {
            ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
            ProtoWriter.WriteInt32(duration__val, dest);
        }
    }

    /// <summary>
    /// Reads SkillLevelMaster fields in any order. Field 1 sets SkillAttributeId, fields 2 to 5 set
    /// the Int32 properties, and other numbers are skipped. As with the other readers, an absent
    /// field leaves the property as the passed-in or newly constructed object had it, and the
    /// returned reference must be used when value was null.
    /// </summary>
    private static SkillLevelMaster Read(SkillLevelMaster value, ProtoReader source)
    {
        Int32 fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            Int64 longValue;
            if (fieldNumber == 1)
            {
                if (value == null)
                {
                    SkillLevelMaster created = new SkillLevelMaster();
                    ProtoReader.NoteObject(created, source);
                    value = created;
                }
                longValue = source.ReadInt64();
                value.SkillAttributeId = longValue;
                continue;
            }
            Int32 intValue;
            if (fieldNumber == 2)
            {
                if (value == null)
                {
                    SkillLevelMaster created = new SkillLevelMaster();
                    ProtoReader.NoteObject(created, source);
                    value = created;
                }
                intValue = source.ReadInt32();
                value.SkillLevel = intValue;
                continue;
            }
            if (fieldNumber == 3)
            {
                if (value == null)
                {
                    SkillLevelMaster created = new SkillLevelMaster();
                    ProtoReader.NoteObject(created, source);
                    value = created;
                }
                intValue = source.ReadInt32();
                value.StanbyTurn = intValue;
                continue;
            }
            if (fieldNumber == 4)
            {
                if (value == null)
                {
                    SkillLevelMaster created = new SkillLevelMaster();
                    ProtoReader.NoteObject(created, source);
                    value = created;
                }
                intValue = source.ReadInt32();
                value.CommandRateParam = intValue;
                continue;
            }
            if (fieldNumber == 5)
            {
                if (value == null)
                {
                    SkillLevelMaster created = new SkillLevelMaster();
                    ProtoReader.NoteObject(created, source);
                    value = created;
                }
                intValue = source.ReadInt32();
                value.Duration = intValue;
                continue;
            }
            if (value == null)
            {
                SkillLevelMaster created = new SkillLevelMaster();
                ProtoReader.NoteObject(created, source);
                value = created;
            }
            source.SkipField();
        }
        // Reaching the end of the data with no fields seen still returns a new registered
        // SkillLevelMaster.
        if (value == null)
        {
            SkillLevelMaster created = new SkillLevelMaster();
            ProtoReader.NoteObject(created, source);
            value = created;
        }
        return value;
    }
}
