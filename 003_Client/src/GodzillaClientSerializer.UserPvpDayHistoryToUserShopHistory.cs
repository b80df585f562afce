public sealed partial class GodzillaClientSerializer : global::ProtoBuf.Meta.TypeModel {
    /// <summary>
    /// Serializes a UserPvpDayHistory into dest as protobuf fields 1 to 4, in ascending field
    /// order. The Read overload below maps the same numbers back, so a number changed here must
    /// also be changed there. instance must not be null, because GetType is called on it before
    /// anything is written. The three numeric properties are written only when they are non-zero,
    /// while the date is always written.
    /// </summary>
    private static void Write(global::Ixvorio.GProject.Client.Models.UserPvpDayHistory instance, global::ProtoBuf.ProtoWriter dest) {
        // The check compares exact types rather than using "is". An instance whose runtime type is
        // anything other than UserPvpDayHistory is handed to ThrowUnexpectedSubtype instead of
        // being written, because this method emits only the four fields listed below.
        if(instance.GetType() != typeof(global::Ixvorio.GProject.Client.Models.UserPvpDayHistory)) ThrowUnexpectedSubtype(typeof(global::Ixvorio.GProject.Client.Models.UserPvpDayHistory), instance.GetType());
        var __key_UserId = instance.UserId;
        // A zero UserId produces no bytes at all. A Read that starts from a fresh object leaves an
        // absent field at 0, so the round trip still gives 0 while the message stays shorter.
        if (__key_UserId != default(long))
        {
            // A protobuf field header is (field number << 3) | wire type. Field 1 with Variant (0)
            // gives the single byte 0x08. A UserId of 300 then follows as the varint bytes 0xAC
            // 0x02, so the field takes three bytes in total.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt64(__key_UserId, dest);
        }
        var __value_PvpDate = instance.PvpDate;
        // The date has no default check, so it is written on every call, even for
        // default(DateTime). The header uses WireType.String (2), the length-delimited form, to
        // match the nested value that BclHelpers.WriteDateTime emits. Field 2 with wire type 2
        // gives the header byte (2<<3)|2 = 0x12.
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.BclHelpers.WriteDateTime(__value_PvpDate, dest);
        var __value_WinCount = instance.WinCount;
        // WinCount follows the same skip-on-zero rule as UserId. A negative count is not equal to
        // default(int), so it is still written.
        if (__value_WinCount != default(int))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(__value_WinCount, dest);
        }
        var __value_LoseCount = instance.LoseCount;
        // LoseCount is field 4 in this type, not field 3 as in UserPvpHistory. Field numbers are
        // chosen per type and must match that type's Read.
        if (__value_LoseCount != default(int))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(__value_LoseCount, dest);
        }
    }
    /// <summary>
    /// Deserializes a UserPvpDayHistory from source. It reads field headers until none remain and
    /// dispatches on each number. value may be null or an existing instance to merge into. When
    /// merging, any field the writer left out because it was zero keeps its old value. So a
    /// prefilled object whose WinCount was 5 stays at 5 even if the sender's count is now 0.
    /// </summary>
    private static global::Ixvorio.GProject.Client.Models.UserPvpDayHistory Read(global::Ixvorio.GProject.Client.Models.UserPvpDayHistory value, global::ProtoBuf.ProtoReader source) {
        int fieldNumber;
        // ReadFieldHeader yields the next field number, or 0 when the current message has no more
        // fields, and 0 ends the loop. Fields may arrive in any order, because each one is handled
        // on its own.
        while ((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                case 1:
                    // The object is created lazily, on the first field of any number. NoteObject
                    // is called right after construction and before any property is set, so source
                    // knows about the object from the moment it exists.
                    if(value == null) { value = new global::Ixvorio.GProject.Client.Models.UserPvpDayHistory(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                    // Each occurrence of a field assigns the property again. If field 1 appears
                    // twice in the stream, the last value wins.
                    value.UserId = source.ReadInt64();
                    break;
                case 2:
                    if(value == null) { value = new global::Ixvorio.GProject.Client.Models.UserPvpDayHistory(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                    // ReadDateTime consumes the nested, length-delimited value that WriteDateTime
                    // produced under the String header written by the Write overload above.
                    value.PvpDate = global::ProtoBuf.BclHelpers.ReadDateTime(source);
                    break;
                case 3:
                    if(value == null) { value = new global::Ixvorio.GProject.Client.Models.UserPvpDayHistory(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                    value.WinCount = source.ReadInt32();
                    break;
                case 4:
                    if(value == null) { value = new global::Ixvorio.GProject.Client.Models.UserPvpDayHistory(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                    value.LoseCount = source.ReadInt32();
                    break;
                default:
                    // Field numbers other than 1 to 4 are skipped with SkipField, which uses the
                    // wire type from the header to pass over the right number of bytes. The
                    // instance is still created here, so a message that holds only unknown fields
                    // yields a new default object.
                    if(value == null) { value = new global::Ixvorio.GProject.Client.Models.UserPvpDayHistory(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                    source.SkipField();
                    break;
            }
        }
        // For an empty message the loop never runs. This line then supplies a fresh default
        // instance, so the method returns null only if value was null and... never: the result is
        // never null.
        if (value == null) { value = new global::Ixvorio.GProject.Client.Models.UserPvpDayHistory(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
        return value;
    }
    /// <summary>
    /// Serializes a UserPvpDefenceDayHistory using exactly the same layout as UserPvpDayHistory:
    /// UserId on 1, PvpDate on 2, WinCount on 3 and LoseCount on 4. The bytes produced for the two
    /// types therefore have the same shape. Zero counts and a zero UserId are omitted, and the date
    /// is always present.
    /// </summary>
    private static void Write(global::Ixvorio.GProject.Client.Models.UserPvpDefenceDayHistory instance, global::ProtoBuf.ProtoWriter dest) {
        // Only the exact runtime type is accepted. Any other type goes to ThrowUnexpectedSubtype
        // instead of being written with this four-field layout.
        if(instance.GetType() != typeof(global::Ixvorio.GProject.Client.Models.UserPvpDefenceDayHistory)) ThrowUnexpectedSubtype(typeof(global::Ixvorio.GProject.Client.Models.UserPvpDefenceDayHistory), instance.GetType());
        var __key_UserId = instance.UserId;
        if (__key_UserId != default(long))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt64(__key_UserId, dest);
        }
        var __value_PvpDate = instance.PvpDate;
        // The date is written unconditionally, so every serialized UserPvpDefenceDayHistory
        // carries at least the field 2 header byte 0x12 followed by its nested date.
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.BclHelpers.WriteDateTime(__value_PvpDate, dest);
        var __value_WinCount = instance.WinCount;
        if (__value_WinCount != default(int))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(__value_WinCount, dest);
        }
        var __value_LoseCount = instance.LoseCount;
        if (__value_LoseCount != default(int))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(__value_LoseCount, dest);
        }
    }
    /// <summary>
    /// Reads fields 1 to 4 into value, creating the object on demand. When an existing value is
    /// passed in, fields absent from the stream, including counts the writer skipped for being
    /// zero, keep whatever value was already there.
    /// </summary>
    private static global::Ixvorio.GProject.Client.Models.UserPvpDefenceDayHistory Read(global::Ixvorio.GProject.Client.Models.UserPvpDefenceDayHistory value, global::ProtoBuf.ProtoReader source) {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                case 1:
                    if(value == null) { value = new global::Ixvorio.GProject.Client.Models.UserPvpDefenceDayHistory(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                    value.UserId = source.ReadInt64();
                    break;
                case 2:
                    if(value == null) { value = new global::Ixvorio.GProject.Client.Models.UserPvpDefenceDayHistory(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                    // The date comes back through BclHelpers.ReadDateTime, which pairs with the
                    // WriteDateTime call in the Write overload above.
                    value.PvpDate = global::ProtoBuf.BclHelpers.ReadDateTime(source);
                    break;
                case 3:
                    if(value == null) { value = new global::Ixvorio.GProject.Client.Models.UserPvpDefenceDayHistory(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                    value.WinCount = source.ReadInt32();
                    break;
                case 4:
                    if(value == null) { value = new global::Ixvorio.GProject.Client.Models.UserPvpDefenceDayHistory(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                    value.LoseCount = source.ReadInt32();
                    break;
                default:
                    // Unrecognised field numbers are passed over by SkipField but still force
                    // creation of the instance.
                    if(value == null) { value = new global::Ixvorio.GProject.Client.Models.UserPvpDefenceDayHistory(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                    source.SkipField();
                    break;
            }
        }
        // A message with no fields still returns a new instance rather than null.
        if (value == null) { value = new global::Ixvorio.GProject.Client.Models.UserPvpDefenceDayHistory(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
        return value;
    }
    /// <summary>
    /// Serializes a UserPvpDefenceDeck: UserId on field 1, PvpDefenceDeckId on field 2, and six
    /// kaiju ids, slots 00 to 05, on fields 3 to 8. Every field is a varint and is written only
    /// when it is non-zero. For example, a deck with only slots 00 and 03 filled emits fields 1, 2,
    /// 3 and 6, and leaves out 4, 5, 7 and 8.
    /// </summary>
    private static void Write(global::Ixvorio.GProject.Client.Models.UserPvpDefenceDeck instance, global::ProtoBuf.ProtoWriter dest) {
        if(instance.GetType() != typeof(global::Ixvorio.GProject.Client.Models.UserPvpDefenceDeck)) ThrowUnexpectedSubtype(typeof(global::Ixvorio.GProject.Client.Models.UserPvpDefenceDeck), instance.GetType());
        var __key_UserId = instance.UserId;
        // A zero UserId is omitted, the same as in the other types in this class.
        if (__key_UserId != default(long))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt64(__key_UserId, dest);
        }
        var __value_PvpDefenceDeckId = instance.PvpDefenceDeckId;
        // The deck id is an int written with WriteInt32, while the owner and kaiju ids are long
        // values written with WriteInt64. Read must use the matching ReadInt32 or ReadInt64 for
        // each field.
        if (__value_PvpDefenceDeckId != default(int))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(__value_PvpDefenceDeckId, dest);
        }
        // For each kaiju slot the field number is the slot index plus 3, so slot 00 maps to field
        // 3 and slot 05 to field 8. A slot holding 0 writes nothing.
        var __value_UserKaijuId00 = instance.UserKaijuId00;
        if (__value_UserKaijuId00 != default(long))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt64(__value_UserKaijuId00, dest);
        }
        var __value_UserKaijuId01 = instance.UserKaijuId01;
        if (__value_UserKaijuId01 != default(long))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt64(__value_UserKaijuId01, dest);
        }
        var __value_UserKaijuId02 = instance.UserKaijuId02;
        if (__value_UserKaijuId02 != default(long))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt64(__value_UserKaijuId02, dest);
        }
        var __value_UserKaijuId03 = instance.UserKaijuId03;
        if (__value_UserKaijuId03 != default(long))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt64(__value_UserKaijuId03, dest);
        }
        var __value_UserKaijuId04 = instance.UserKaijuId04;
        if (__value_UserKaijuId04 != default(long))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt64(__value_UserKaijuId04, dest);
        }
        var __value_UserKaijuId05 = instance.UserKaijuId05;
        if (__value_UserKaijuId05 != default(long))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt64(__value_UserKaijuId05, dest);
        }
    }
    /// <summary>
    /// Reads a UserPvpDefenceDeck field by field. Fields 3 to 8 fill the six slot properties. A
    /// slot that was empty when written, and so never sent, stays 0 on a newly created object. On a
    /// passed-in object it keeps its prior id instead.
    /// </summary>
    private static global::Ixvorio.GProject.Client.Models.UserPvpDefenceDeck Read(global::Ixvorio.GProject.Client.Models.UserPvpDefenceDeck value, global::ProtoBuf.ProtoReader source) {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                case 1:
                    if(value == null) { value = new global::Ixvorio.GProject.Client.Models.UserPvpDefenceDeck(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                    value.UserId = source.ReadInt64();
                    break;
                case 2:
                    if(value == null) { value = new global::Ixvorio.GProject.Client.Models.UserPvpDefenceDeck(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                    value.PvpDefenceDeckId = source.ReadInt32();
                    break;
                case 3:
                    if(value == null) { value = new global::Ixvorio.GProject.Client.Models.UserPvpDefenceDeck(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                    // Slot 00 comes from field 3. This mirrors the slot index + 3 mapping used by
                    // Write.
                    value.UserKaijuId00 = source.ReadInt64();
                    break;
                case 4:
                    if(value == null) { value = new global::Ixvorio.GProject.Client.Models.UserPvpDefenceDeck(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                    value.UserKaijuId01 = source.ReadInt64();
                    break;
                case 5:
                    if(value == null) { value = new global::Ixvorio.GProject.Client.Models.UserPvpDefenceDeck(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                    value.UserKaijuId02 = source.ReadInt64();
                    break;
                case 6:
                    if(value == null) { value = new global::Ixvorio.GProject.Client.Models.UserPvpDefenceDeck(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                    value.UserKaijuId03 = source.ReadInt64();
                    break;
                case 7:
                    if(value == null) { value = new global::Ixvorio.GProject.Client.Models.UserPvpDefenceDeck(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                    value.UserKaijuId04 = source.ReadInt64();
                    break;
                case 8:
                    if(value == null) { value = new global::Ixvorio.GProject.Client.Models.UserPvpDefenceDeck(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                    // Slot 05 comes from field 8, the highest number this type knows. Field 9 or
                    // above falls through to the default case.
                    value.UserKaijuId05 = source.ReadInt64();
                    break;
                default:
                    // Unknown field numbers are skipped with SkipField, which still creates the
                    // object if none exists yet.
                    if(value == null) { value = new global::Ixvorio.GProject.Client.Models.UserPvpDefenceDeck(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                    source.SkipField();
                    break;
            }
        }
        // An empty message, for example one written from a deck where every id is 0, returns a new
        // UserPvpDeck instance with all properties at 0.
        if (value == null) { value = new global::Ixvorio.GProject.Client.Models.UserPvpDefenceDeck(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
        return value;
    }
    /// <summary>
    /// Serializes a UserPvpDefenceHistory with three varint fields: UserId on 1, WinCount on 2 and
    /// LoseCount on 3. There is no date field. The win and lose counts therefore sit one number
    /// lower than in UserPvpDefenceDayHistory.
    /// </summary>
    private static void Write(global::Ixvorio.GProject.Client.Models.UserPvpDefenceHistory instance, global::ProtoBuf.ProtoWriter dest) {
        if(instance.GetType() != typeof(global::Ixvorio.GProject.Client.Models.UserPvpDefenceHistory)) ThrowUnexpectedSubtype(typeof(global::Ixvorio.GProject.Client.Models.UserPvpDefenceHistory), instance.GetType());
        var __key_UserId = instance.UserId;
        // Every field in this type can be skipped. A record with UserId, WinCount and LoseCount
        // all 0 writes no bytes at all.
        if (__key_UserId != default(long))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt64(__key_UserId, dest);
        }
        var __value_WinCount = instance.WinCount;
        if (__value_WinCount != default(int))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(__value_WinCount, dest);
        }
        var __value_LoseCount = instance.LoseCount;
        // LoseCount is the last field here. A zero loss count leaves the message ending after
        // field 2, or after field 1 when WinCount is also zero.
        if (__value_LoseCount != default(int))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(__value_LoseCount, dest);
        }
    }
    /// <summary>
    /// Reads fields 1 to 3 of a UserPvpDefenceHistory. Any other number is skipped.
    /// </summary>
    private static global::Ixvorio.GProject.Client.Models.UserPvpDefenceHistory Read(global::Ixvorio.GProject.Client.Models.UserPvpDefenceHistory value, global::ProtoBuf.ProtoReader source) {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                case 1:
                    if(value == null) { value = new global::Ixvorio.GProject.Client.Models.UserPvpDefenceHistory(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                    value.UserId = source.ReadInt64();
                    break;
                case 2:
                    if(value == null) { value = new global::Ixvorio.GProject.Client.Models.UserPvpDefenceHistory(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                    // Field 2 is WinCount in this type, whereas in the day-history types field 2
                    // is the date. Reading the wrong type's bytes would therefore misplace values.
                    value.WinCount = source.ReadInt32();
                    break;
                case 3:
                    if(value == null) { value = new global::Ixvorio.GProject.Client.Models.UserPvpDefenceHistory(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                    value.LoseCount = source.ReadInt32();
                    break;
                default:
                    if(value == null) { value = new global::Ixvorio.GProject.Client.Models.UserPvpDefenceHistory(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                    // The instance is created even when the only fields present are unknown ones.
                    source.SkipField();
                    break;
            }
        }
        // An all-zero record, which Write turns into an empty message, comes back here as a fresh
        // default instance.
        if (value == null) { value = new global::Ixvorio.GProject.Client.Models.UserPvpDefenceHistory(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
        return value;
    }
    /// <summary>
    /// Serializes a UserPvpEventWins. UserId and PvpMasterId are long varints on fields 1 and 2,
    /// and WinsCount and WinsMaxCount are int varints on fields 3 and 4. The Updated date is
    /// written last, on field 5, and unlike the numeric fields it is never skipped.
    /// </summary>
    private static void Write(global::Ixvorio.GProject.Client.Models.UserPvpEventWins instance, global::ProtoBuf.ProtoWriter dest) {
        if(instance.GetType() != typeof(global::Ixvorio.GProject.Client.Models.UserPvpEventWins)) ThrowUnexpectedSubtype(typeof(global::Ixvorio.GProject.Client.Models.UserPvpEventWins), instance.GetType());
        var __key_UserId = instance.UserId;
        if (__key_UserId != default(long))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt64(__key_UserId, dest);
        }
        var __value_PvpMasterId = instance.PvpMasterId;
        // A PvpMasterId of 0 is omitted, just like UserId.
        if (__value_PvpMasterId != default(long))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt64(__value_PvpMasterId, dest);
        }
        var __value_WinsCount = instance.WinsCount;
        // WinsCount and WinsMaxCount are independent fields. Each is written only when non-zero,
        // so a record with 0 current wins but 3 max wins emits field 4 and not field 3.
        if (__value_WinsCount != default(int))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(__value_WinsCount, dest);
        }
        var __value_WinsMaxCount = instance.WinsMaxCount;
        if (__value_WinsMaxCount != default(int))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(__value_WinsMaxCount, dest);
        }
        var __value_Updated = instance.Updated;
        // Updated is always written. Even an otherwise all-zero record therefore produces a
        // non-empty message that holds field 5.
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.BclHelpers.WriteDateTime(__value_Updated, dest);
    }
    /// <summary>
    /// Reads a UserPvpEventWins. Fields 1 to 5 map to the five properties, and the same lazy
    /// creation and merge rules apply as for the other types.
    /// </summary>
    private static global::Ixvorio.GProject.Client.Models.UserPvpEventWins Read(global::Ixvorio.GProject.Client.Models.UserPvpEventWins value, global::ProtoBuf.ProtoReader source) {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                case 1:
                    if(value == null) { value = new global::Ixvorio.GProject.Client.Models.UserPvpEventWins(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                    value.UserId = source.ReadInt64();
                    break;
                case 2:
                    if(value == null) { value = new global::Ixvorio.GProject.Client.Models.UserPvpEventWins(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                    value.PvpMasterId = source.ReadInt64();
                    break;
                case 3:
                    if(value == null) { value = new global::Ixvorio.GProject.Client.Models.UserPvpEventWins(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                    value.WinsCount = source.ReadInt32();
                    break;
                case 4:
                    if(value == null) { value = new global::Ixvorio.GProject.Client.Models.UserPvpEventWins(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                    // WinsMaxCount is read from field 4 separately from WinsCount. No relation
                    // between the two values is enforced here.
                    value.WinsMaxCount = source.ReadInt32();
                    break;
                case 5:
                    if(value == null) { value = new global::Ixvorio.GProject.Client.Models.UserPvpEventWins(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                    // The date is read back from field 5 with ReadDateTime.
                    value.Updated = global::ProtoBuf.BclHelpers.ReadDateTime(source);
                    break;
                default:
                    if(value == null) { value = new global::Ixvorio.GProject.Client.Models.UserPvpEventWins(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                    source.SkipField();
                    break;
            }
        }
        // A message with no fields returns a new default instance.
        if (value == null) { value = new global::Ixvorio.GProject.Client.Models.UserPvpEventWins(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
        return value;
    }
    /// <summary>
    /// Serializes a UserPvpHistory with the same three-field layout as UserPvpDefenceHistory:
    /// UserId on 1, WinCount on 2 and LoseCount on 3. Each field is omitted when it is 0.
    /// </summary>
    private static void Write(global::Ixvorio.GProject.Client.Models.UserPvpHistory instance, global::ProtoBuf.ProtoWriter dest) {
        if(instance.GetType() != typeof(global::Ixvorio.GProject.Client.Models.UserPvpHistory)) ThrowUnexpectedSubtype(typeof(global::Ixvorio.GProject.Client.Models.UserPvpHistory), instance.GetType());
        var __key_UserId = instance.UserId;
        if (__key_UserId != default(long))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt64(__key_UserId, dest);
        }
        var __value_WinCount = instance.WinCount;
        // A zero WinCount is left out, so reading into a fresh object yields 0 again.
        if (__value_WinCount != default(int))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(__value_WinCount, dest);
        }
        var __value_LoseCount = instance.LoseCount;
        if (__value_LoseCount != default(int))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(__value_LoseCount, dest);
        }
    }
    /// <summary>
    /// Reads a UserPvpHistory from fields 1 to 3. As in every Read in this class, a passed-in value
    /// keeps its existing properties for any field not present in the stream.
    /// </summary>
    private static global::Ixvorio.GProject.Client.Models.UserPvpHistory Read(global::Ixvorio.GProject.Client.Models.UserPvpHistory value, global::ProtoBuf.ProtoReader source) {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                case 1:
                    if(value == null) { value = new global::Ixvorio.GProject.Client.Models.UserPvpHistory(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                    value.UserId = source.ReadInt64();
                    break;
                case 2:
                    if(value == null) { value = new global::Ixvorio.GProject.Client.Models.UserPvpHistory(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                    value.WinCount = source.ReadInt32();
                    break;
                case 3:
                    if(value == null) { value = new global::Ixvorio.GProject.Client.Models.UserPvpHistory(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                    // A repeated field 3 overwrites LoseCount, so the last value in the stream
                    // wins.
                    value.LoseCount = source.ReadInt32();
                    break;
                default:
                    if(value == null) { value = new global::Ixvorio.GProject.Client.Models.UserPvpHistory(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                    source.SkipField();
                    break;
            }
        }
        // The result is never null, because a new instance is supplied when no field created one.
        if (value == null) { value = new global::Ixvorio.GProject.Client.Models.UserPvpHistory(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
        return value;
    }
    /// <summary>
    /// Serializes a UserShopHistory. UserId and ShopDisplayMasterId are long varints on fields 1
    /// and 2, BuyDate is a nested date on field 3, and Count is an int varint on field 4.
    /// </summary>
    private static void Write(global::Ixvorio.GProject.Client.Models.UserShopHistory instance, global::ProtoBuf.ProtoWriter dest) {
        if(instance.GetType() != typeof(global::Ixvorio.GProject.Client.Models.UserShopHistory)) ThrowUnexpectedSubtype(typeof(global::Ixvorio.GProject.Client.Models.UserShopHistory), instance.GetType());
        var __key_UserId = instance.UserId;
        if (__key_UserId != default(long))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt64(__key_UserId, dest);
        }
        var __value_ShopDisplayMasterId = instance.ShopDisplayMasterId;
        // A ShopDisplayMasterId of 0 is not written.
        if (__value_ShopDisplayMasterId != default(long))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt64(__value_ShopDisplayMasterId, dest);
        }
        var __value_BuyDate = instance.BuyDate;
        // BuyDate has no default check, so every UserShopHistory message contains field 3 even
        // when the other three fields are zero and omitted.
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.BclHelpers.WriteDateTime(__value_BuyDate, dest);
        var __value_Count = instance.Count;
        // A Count of 0 is omitted, and a negative Count is still written.
        if (__value_Count != default(int))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(__value_Count, dest);
        }
    }
    /// <summary>
    /// Reads a UserShopHistory from fields 1 to 4 and skips any other field number.
    /// </summary>
    private static global::Ixvorio.GProject.Client.Models.UserShopHistory Read(global::Ixvorio.GProject.Client.Models.UserShopHistory value, global::ProtoBuf.ProtoReader source) {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                case 1:
                    if(value == null) { value = new global::Ixvorio.GProject.Client.Models.UserShopHistory(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                    value.UserId = source.ReadInt64();
                    break;
                case 2:
                    if(value == null) { value = new global::Ixvorio.GProject.Client.Models.UserShopHistory(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                    value.ShopDisplayMasterId = source.ReadInt64();
                    break;
                case 3:
                    if(value == null) { value = new global::Ixvorio.GProject.Client.Models.UserShopHistory(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                    // Field 3 must be read with ReadDateTime, matching the String-typed header and
                    // the WriteDateTime call in Write.
                    value.BuyDate = global::ProtoBuf.BclHelpers.ReadDateTime(source);
                    break;
                case 4:
                    if(value == null) { value = new global::Ixvorio.GProject.Client.Models.UserShopHistory(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                    // Count is read as an int32 varint, the counterpart of WriteInt32 in Write.
                    value.Count = source.ReadInt32();
                    break;
                default:
                    if(value == null) { value = new global::Ixvorio.GProject.Client.Models.UserShopHistory(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                    source.SkipField();
                    break;
            }
        }
        // If the message was empty, a new default UserShopHistory is returned instead of null.
        if (value == null) { value = new global::Ixvorio.GProject.Client.Models.UserShopHistory(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
        return value;
    }
}
