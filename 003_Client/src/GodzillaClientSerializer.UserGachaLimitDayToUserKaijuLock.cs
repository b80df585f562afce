/*
 * Encodes and decodes seven model types to and from the protocol-buffers wire format, with one
 * Write and one Read for each type, inside a serializer type model. Each Write emits fields in
 * ascending field-number order. It omits numeric fields that are zero, but always emits DateTime
 * fields, and it emits the nullable Core values of UserKaiju whenever they hold a value. Each Read
 * loops over field headers, creates the target object on first need and registers it with the
 * reader, assigns each known field, skips unknown ones, and returns a non-null instance even for
 * an empty message. A Read given an existing instance merges into it, so fields absent from the
 * stream keep their prior values.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;
using Ixvorio.GProject.Client.Models;
public sealed partial class GodzillaClientSerializer : TypeModel {
	/// <summary>
	/// Any derived instance goes to ThrowUnexpectedSubtype instead of being written, because this
	/// routine writes only the four members of the exact UserGachaLimitDay layout.
	/// </summary>
	private static void Write(UserGachaLimitDay value, ProtoWriter writer) {
		if (value.GetType() != typeof(UserGachaLimitDay)) ThrowUnexpectedSubtype(typeof(UserGachaLimitDay), value.GetType());
		long userId = value.UserId;
		// A zero UserId is not written at all, and on read the property then keeps whatever value
		// the instance already had. For example, UserId 5 encodes as tag byte 0x08, which is field
		// 1 shifted left three with wire type 0, followed by 0x05.
		if (userId != default(long)) {
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
			ProtoWriter.WriteInt64(userId, writer);
		}
		int gachaMasterId = value.GachaMasterId;
		if (gachaMasterId != default(int)) {
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteInt32(gachaMasterId, writer);
		}
		DateTime rollDate = value.RollDate;
		// RollDate has no default check, so it is written even when it holds DateTime.MinValue.
		// The String wire type marks a length-delimited payload, which BclHelpers fills with its
		// own DateTime encoding.
		ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
		BclHelpers.WriteDateTime(rollDate, writer);
		int count = value.Count;
		if (count != default(int)) {
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
			ProtoWriter.WriteInt32(count, writer);
		}
	}
	/// <summary>
	/// Merges into value when one is passed and otherwise creates it. The loop ends when
	/// ReadFieldHeader returns zero, which marks the end of the current message.
	/// </summary>
	private static UserGachaLimitDay Read(UserGachaLimitDay value, ProtoReader reader) {
		int field;
		while ((field = reader.ReadFieldHeader()) > 0) {
			long longValue;
			if (field == 1) {
				// The object is created just before the first assignment and noted with the reader
				// at once, so the reader's object tracking knows it. The null check repeats in
				// every branch because any field may arrive first.
				if (value == null) { value = new UserGachaLimitDay(); ProtoReader.NoteObject(value, reader); }
				// A field may occur more than once in a stream; each occurrence overwrites the
				// property, so the last one wins.
				longValue = reader.ReadInt64();
				value.UserId = longValue;
				continue;
			}
			int intValue;
			if (field == 2) {
				if (value == null) { value = new UserGachaLimitDay(); ProtoReader.NoteObject(value, reader); }
				intValue = reader.ReadInt32();
				value.GachaMasterId = intValue;
				continue;
			}
			if (field == 3) {
				if (value == null) { value = new UserGachaLimitDay(); ProtoReader.NoteObject(value, reader); }
				// ReadDateTime consumes the whole length-delimited payload that WriteDateTime
				// produced for field 3.
				DateTime dateValue = BclHelpers.ReadDateTime(reader);
				value.RollDate = dateValue;
				continue;
			}
			if (field == 4) {
				if (value == null) { value = new UserGachaLimitDay(); ProtoReader.NoteObject(value, reader); }
				intValue = reader.ReadInt32();
				value.Count = intValue;
				continue;
			}
			// Field numbers not handled above are consumed by SkipField and discarded. The object
			// is still created first, so a message holding only such fields yields an instance.
			if (value == null) { value = new UserGachaLimitDay(); ProtoReader.NoteObject(value, reader); }
			reader.SkipField();
		}
		// An empty message leaves value null until this point, so callers never receive null.
		// Write for this type always emits field 3, so its own output reaches this line with the
		// object already built.
		if (value == null) { value = new UserGachaLimitDay(); ProtoReader.NoteObject(value, reader); }
		return value;
	}
	/// <summary>
	/// UserHello is written with the same pattern: the two ids are left out when zero and HelloTime
	/// is always written as field 3.
	/// </summary>
	private static void Write(UserHello value, ProtoWriter writer) {
		if (value.GetType() != typeof(UserHello)) ThrowUnexpectedSubtype(typeof(UserHello), value.GetType());
		long userId = value.UserId;
		if (userId != default(long)) {
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
			ProtoWriter.WriteInt64(userId, writer);
		}
		long targetId = value.TargetId;
		if (targetId != default(long)) {
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteInt64(targetId, writer);
		}
		DateTime helloTime = value.HelloTime;
		// Because HelloTime is written unconditionally, every encoded UserHello holds at least the
		// header byte 0x1A, which is (3 << 3) | 2, plus the DateTime payload.
		ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
		BclHelpers.WriteDateTime(helloTime, writer);
	}
	/// <summary>
	/// Both id fields share one long local, since each branch assigns it and continues, so no value
	/// carries over between iterations.
	/// </summary>
	private static UserHello Read(UserHello value, ProtoReader reader) {
		int field;
		while ((field = reader.ReadFieldHeader()) > 0) {
			long longValue;
			if (field == 1) {
				if (value == null) { value = new UserHello(); ProtoReader.NoteObject(value, reader); }
				longValue = reader.ReadInt64();
				value.UserId = longValue;
				continue;
			}
			if (field == 2) {
				if (value == null) { value = new UserHello(); ProtoReader.NoteObject(value, reader); }
				longValue = reader.ReadInt64();
				value.TargetId = longValue;
				continue;
			}
			if (field == 3) {
				if (value == null) { value = new UserHello(); ProtoReader.NoteObject(value, reader); }
				DateTime dateValue = BclHelpers.ReadDateTime(reader);
				value.HelloTime = dateValue;
				continue;
			}
			if (value == null) { value = new UserHello(); ProtoReader.NoteObject(value, reader); }
			reader.SkipField();
		}
		if (value == null) { value = new UserHello(); ProtoReader.NoteObject(value, reader); }
		return value;
	}
	/// <summary>
	/// UserItemList has no DateTime field, so an instance whose three values are all zero encodes
	/// to zero bytes.
	/// </summary>
	private static void Write(UserItemList value, ProtoWriter writer) {
		if (value.GetType() != typeof(UserItemList)) ThrowUnexpectedSubtype(typeof(UserItemList), value.GetType());
		long userId = value.UserId;
		if (userId != default(long)) {
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
			ProtoWriter.WriteInt64(userId, writer);
		}
		long itemMasterId = value.ItemMasterId;
		if (itemMasterId != default(long)) {
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteInt64(itemMasterId, writer);
		}
		// Worked example: UserId 5, ItemMasterId 0 and Num 3 encode as 0x08 0x05 0x18 0x03, with
		// field 2 omitted.
		int num = value.Num;
		if (num != default(int)) {
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
			ProtoWriter.WriteInt32(num, writer);
		}
	}
	/// <summary>
	/// Reading those four bytes sets UserId to 5 and Num to 3 and never touches ItemMasterId, which
	/// on a fresh instance keeps what its constructor gave it.
	/// </summary>
	private static UserItemList Read(UserItemList value, ProtoReader reader) {
		int field;
		while ((field = reader.ReadFieldHeader()) > 0) {
			long longValue;
			if (field == 1) {
				if (value == null) { value = new UserItemList(); ProtoReader.NoteObject(value, reader); }
				longValue = reader.ReadInt64();
				value.UserId = longValue;
				continue;
			}
			if (field == 2) {
				if (value == null) { value = new UserItemList(); ProtoReader.NoteObject(value, reader); }
				longValue = reader.ReadInt64();
				value.ItemMasterId = longValue;
				continue;
			}
			if (field == 3) {
				if (value == null) { value = new UserItemList(); ProtoReader.NoteObject(value, reader); }
				int intValue = reader.ReadInt32();
				value.Num = intValue;
				continue;
			}
			if (value == null) { value = new UserItemList(); ProtoReader.NoteObject(value, reader); }
			reader.SkipField();
		}
		// For zero-length input, such as the output for an all-zero UserItemList, the loop never
		// runs and this line supplies the new instance.
		if (value == null) { value = new UserItemList(); ProtoReader.NoteObject(value, reader); }
		return value;
	}
	/// <summary>
	/// Fields 1 to 7 and 15 to 17 are numeric and omitted at zero. Field 8 is always written, and
	/// fields 9 to 14 are nullable.
	/// </summary>
	private static void Write(UserKaiju value, ProtoWriter writer) {
		if (value.GetType() != typeof(UserKaiju)) ThrowUnexpectedSubtype(typeof(UserKaiju), value.GetType());
		long userId = value.UserId;
		if (userId != default(long)) {
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
			ProtoWriter.WriteInt64(userId, writer);
		}
		long kaijuId = value.KaijuId;
		if (kaijuId != default(long)) {
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteInt64(kaijuId, writer);
		}
		long kaijuMasterId = value.KaijuMasterId;
		if (kaijuMasterId != default(long)) {
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
			ProtoWriter.WriteInt64(kaijuMasterId, writer);
		}
		long characterMasterId = value.CharacterMasterId;
		if (characterMasterId != default(long)) {
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
			ProtoWriter.WriteInt64(characterMasterId, writer);
		}
		int rank = value.Rank;
		if (rank != default(int)) {
			ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
			ProtoWriter.WriteInt32(rank, writer);
		}
		long exp = value.Exp;
		if (exp != default(long)) {
			ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
			ProtoWriter.WriteInt64(exp, writer);
		}
		int level = value.Level;
		if (level != default(int)) {
			ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
			ProtoWriter.WriteInt32(level, writer);
		}
		DateTime created = value.Created;
		// Created uses tag byte 0x42, that is (8 << 3) | 2, for a length-delimited value.
		ProtoWriter.WriteFieldHeader(8, WireType.String, writer);
		BclHelpers.WriteDateTime(created, writer);
		// The six Core slots reuse one nullable local. Presence decides whether a field is
		// written: a Core1 of 0 still produces field 9 with value 0, while null produces nothing,
		// so null and zero stay distinct on the wire.
		long? core = value.Core1;
		if (core != null) {
			// This runs only after the null check, so GetValueOrDefault returns the stored value
			// and never the default.
			long core1 = core.GetValueOrDefault();
			ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer);
			ProtoWriter.WriteInt64(core1, writer);
		}
		core = value.Core2;
		if (core != null) {
			long core2 = core.GetValueOrDefault();
			ProtoWriter.WriteFieldHeader(10, WireType.Variant, writer);
			ProtoWriter.WriteInt64(core2, writer);
		}
		core = value.Core3;
		if (core != null) {
			long core3 = core.GetValueOrDefault();
			ProtoWriter.WriteFieldHeader(11, WireType.Variant, writer);
			ProtoWriter.WriteInt64(core3, writer);
		}
		core = value.Core4;
		if (core != null) {
			long core4 = core.GetValueOrDefault();
			ProtoWriter.WriteFieldHeader(12, WireType.Variant, writer);
			ProtoWriter.WriteInt64(core4, writer);
		}
		core = value.Core5;
		if (core != null) {
			long core5 = core.GetValueOrDefault();
			ProtoWriter.WriteFieldHeader(13, WireType.Variant, writer);
			ProtoWriter.WriteInt64(core5, writer);
		}
		core = value.Core6;
		if (core != null) {
			long core6 = core.GetValueOrDefault();
			ProtoWriter.WriteFieldHeader(14, WireType.Variant, writer);
			ProtoWriter.WriteInt64(core6, writer);
		}
		int awakeCount = value.AwakeCount;
		if (awakeCount != default(int)) {
			ProtoWriter.WriteFieldHeader(15, WireType.Variant, writer);
			ProtoWriter.WriteInt32(awakeCount, writer);
		}
		// From field 16 upward the tag value reaches 128 or more and takes two varint bytes. For
		// example, field 17 with wire type 0 gives (17 << 3) | 0 = 136.
		int firstSkillNum = value.FirstSkillNum;
		if (firstSkillNum != default(int)) {
			ProtoWriter.WriteFieldHeader(16, WireType.Variant, writer);
			ProtoWriter.WriteInt32(firstSkillNum, writer);
		}
		int awakeRank = value.AwakeRank;
		if (awakeRank != default(int)) {
			ProtoWriter.WriteFieldHeader(17, WireType.Variant, writer);
			ProtoWriter.WriteInt32(awakeRank, writer);
		}
	}
	/// <summary>
	/// The field number is tested against each known number in turn. The longValue, intValue and
	/// nullableValue locals are declared between tests, but each is assigned fresh before use.
	/// </summary>
	private static UserKaiju Read(UserKaiju value, ProtoReader reader) {
		int field;
		while ((field = reader.ReadFieldHeader()) > 0) {
			long longValue;
			if (field == 1) {
				if (value == null) { value = new UserKaiju(); ProtoReader.NoteObject(value, reader); }
				longValue = reader.ReadInt64();
				value.UserId = longValue;
				continue;
			}
			if (field == 2) {
				if (value == null) { value = new UserKaiju(); ProtoReader.NoteObject(value, reader); }
				longValue = reader.ReadInt64();
				value.KaijuId = longValue;
				continue;
			}
			if (field == 3) {
				if (value == null) { value = new UserKaiju(); ProtoReader.NoteObject(value, reader); }
				longValue = reader.ReadInt64();
				value.KaijuMasterId = longValue;
				continue;
			}
			if (field == 4) {
				if (value == null) { value = new UserKaiju(); ProtoReader.NoteObject(value, reader); }
				longValue = reader.ReadInt64();
				value.CharacterMasterId = longValue;
				continue;
			}
			int intValue;
			if (field == 5) {
				if (value == null) { value = new UserKaiju(); ProtoReader.NoteObject(value, reader); }
				intValue = reader.ReadInt32();
				value.Rank = intValue;
				continue;
			}
			if (field == 6) {
				if (value == null) { value = new UserKaiju(); ProtoReader.NoteObject(value, reader); }
				longValue = reader.ReadInt64();
				value.Exp = longValue;
				continue;
			}
			if (field == 7) {
				if (value == null) { value = new UserKaiju(); ProtoReader.NoteObject(value, reader); }
				intValue = reader.ReadInt32();
				value.Level = intValue;
				continue;
			}
			if (field == 8) {
				if (value == null) { value = new UserKaiju(); ProtoReader.NoteObject(value, reader); }
				DateTime dateValue = BclHelpers.ReadDateTime(reader);
				value.Created = dateValue;
				continue;
			}
			long? nullableValue;
			if (field == 9) {
				if (value == null) { value = new UserKaiju(); ProtoReader.NoteObject(value, reader); }
				// Any Core field present in the stream becomes non-null, even with value 0, which
				// matches Write emitting these fields exactly when they hold a value. An absent
				// Core field leaves the property as it was.
				nullableValue = new long?(reader.ReadInt64());
				value.Core1 = nullableValue;
				continue;
			}
			if (field == 10) {
				if (value == null) { value = new UserKaiju(); ProtoReader.NoteObject(value, reader); }
				nullableValue = new long?(reader.ReadInt64());
				value.Core2 = nullableValue;
				continue;
			}
			if (field == 11) {
				if (value == null) { value = new UserKaiju(); ProtoReader.NoteObject(value, reader); }
				nullableValue = new long?(reader.ReadInt64());
				value.Core3 = nullableValue;
				continue;
			}
			if (field == 12) {
				if (value == null) { value = new UserKaiju(); ProtoReader.NoteObject(value, reader); }
				nullableValue = new long?(reader.ReadInt64());
				value.Core4 = nullableValue;
				continue;
			}
			if (field == 13) {
				if (value == null) { value = new UserKaiju(); ProtoReader.NoteObject(value, reader); }
				nullableValue = new long?(reader.ReadInt64());
				value.Core5 = nullableValue;
				continue;
			}
			if (field == 14) {
				if (value == null) { value = new UserKaiju(); ProtoReader.NoteObject(value, reader); }
				nullableValue = new long?(reader.ReadInt64());
				value.Core6 = nullableValue;
				continue;
			}
			if (field == 15) {
				if (value == null) { value = new UserKaiju(); ProtoReader.NoteObject(value, reader); }
				intValue = reader.ReadInt32();
				value.AwakeCount = intValue;
				continue;
			}
			if (field == 16) {
				if (value == null) { value = new UserKaiju(); ProtoReader.NoteObject(value, reader); }
				intValue = reader.ReadInt32();
				value.FirstSkillNum = intValue;
				continue;
			}
			if (field == 17) {
				if (value == null) { value = new UserKaiju(); ProtoReader.NoteObject(value, reader); }
				intValue = reader.ReadInt32();
				value.AwakeRank = intValue;
				continue;
			}
			// Unrecognised fields are skipped here as in the other Read methods, so a stream
			// holding more fields than the seventeen above still decodes.
			if (value == null) { value = new UserKaiju(); ProtoReader.NoteObject(value, reader); }
			reader.SkipField();
		}
		if (value == null) { value = new UserKaiju(); ProtoReader.NoteObject(value, reader); }
		return value;
	}
	/// <summary>
	/// UserKaijuBook has the same three-field shape as UserHello: two long ids left out at zero and
	/// a DateTime always written as field 3.
	/// </summary>
	private static void Write(UserKaijuBook value, ProtoWriter writer) {
		if (value.GetType() != typeof(UserKaijuBook)) ThrowUnexpectedSubtype(typeof(UserKaijuBook), value.GetType());
		long userId = value.UserId;
		if (userId != default(long)) {
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
			ProtoWriter.WriteInt64(userId, writer);
		}
		long kaijuMasterId = value.KaijuMasterId;
		if (kaijuMasterId != default(long)) {
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteInt64(kaijuMasterId, writer);
		}
		DateTime created = value.Created;
		ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
		BclHelpers.WriteDateTime(created, writer);
	}
	private static UserKaijuBook Read(UserKaijuBook value, ProtoReader reader) {
		int field;
		while ((field = reader.ReadFieldHeader()) > 0) {
			long longValue;
			if (field == 1) {
				if (value == null) { value = new UserKaijuBook(); ProtoReader.NoteObject(value, reader); }
				longValue = reader.ReadInt64();
				value.UserId = longValue;
				continue;
			}
			if (field == 2) {
				if (value == null) { value = new UserKaijuBook(); ProtoReader.NoteObject(value, reader); }
				longValue = reader.ReadInt64();
				value.KaijuMasterId = longValue;
				continue;
			}
			if (field == 3) {
				if (value == null) { value = new UserKaijuBook(); ProtoReader.NoteObject(value, reader); }
				DateTime dateValue = BclHelpers.ReadDateTime(reader);
				value.Created = dateValue;
				continue;
			}
			if (value == null) { value = new UserKaijuBook(); ProtoReader.NoteObject(value, reader); }
			reader.SkipField();
		}
		if (value == null) { value = new UserKaijuBook(); ProtoReader.NoteObject(value, reader); }
		return value;
	}
	/// <summary>
	/// UserKaijuFavorite carries only two long ids, so an instance with both at zero encodes to an
	/// empty message and reads back through the final null check.
	/// </summary>
	private static void Write(UserKaijuFavorite value, ProtoWriter writer) {
		if (value.GetType() != typeof(UserKaijuFavorite)) ThrowUnexpectedSubtype(typeof(UserKaijuFavorite), value.GetType());
		long userId = value.UserId;
		if (userId != default(long)) {
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
			ProtoWriter.WriteInt64(userId, writer);
		}
		long userKaijuId = value.UserKaijuId;
		if (userKaijuId != default(long)) {
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteInt64(userKaijuId, writer);
		}
	}
	private static UserKaijuFavorite Read(UserKaijuFavorite value, ProtoReader reader) {
		int field;
		while ((field = reader.ReadFieldHeader()) > 0) {
			long longValue;
			if (field == 1) {
				if (value == null) { value = new UserKaijuFavorite(); ProtoReader.NoteObject(value, reader); }
				longValue = reader.ReadInt64();
				value.UserId = longValue;
				continue;
			}
			if (field == 2) {
				if (value == null) { value = new UserKaijuFavorite(); ProtoReader.NoteObject(value, reader); }
				longValue = reader.ReadInt64();
				value.UserKaijuId = longValue;
				continue;
			}
			if (value == null) { value = new UserKaijuFavorite(); ProtoReader.NoteObject(value, reader); }
			reader.SkipField();
		}
		if (value == null) { value = new UserKaijuFavorite(); ProtoReader.NoteObject(value, reader); }
		return value;
	}
	/// <summary>
	/// UserKaijuLock uses the same field numbers and wire types as UserKaijuFavorite, so the bytes
	/// alone do not tell the two apart and the caller must pick the matching Read.
	/// </summary>
	private static void Write(UserKaijuLock value, ProtoWriter writer) {
		if (value.GetType() != typeof(UserKaijuLock)) ThrowUnexpectedSubtype(typeof(UserKaijuLock), value.GetType());
		long userId = value.UserId;
		if (userId != default(long)) {
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
			ProtoWriter.WriteInt64(userId, writer);
		}
		long userKaijuId = value.UserKaijuId;
		if (userKaijuId != default(long)) {
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteInt64(userKaijuId, writer);
		}
	}
	/// <summary>
	/// Reading into an existing UserKaijuLock updates only the ids present in the stream.
	/// NoteObject is called only when the instance is created here, not for one passed in.
	/// </summary>
	private static UserKaijuLock Read(UserKaijuLock value, ProtoReader reader) {
		int field;
		while ((field = reader.ReadFieldHeader()) > 0) {
			long longValue;
			if (field == 1) {
				if (value == null) { value = new UserKaijuLock(); ProtoReader.NoteObject(value, reader); }
				longValue = reader.ReadInt64();
				value.UserId = longValue;
				continue;
			}
			if (field == 2) {
				if (value == null) { value = new UserKaijuLock(); ProtoReader.NoteObject(value, reader); }
				longValue = reader.ReadInt64();
				value.UserKaijuId = longValue;
				continue;
			}
			if (value == null) { value = new UserKaijuLock(); ProtoReader.NoteObject(value, reader); }
			reader.SkipField();
		}
		if (value == null) { value = new UserKaijuLock(); ProtoReader.NoteObject(value, reader); }
		return value;
	}
}
