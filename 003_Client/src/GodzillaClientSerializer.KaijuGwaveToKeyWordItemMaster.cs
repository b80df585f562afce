/*
 * Converts several master-data model types to and from the protobuf wire format. It does so
 * through paired static Write and Read methods on a partial TypeModel, with a lone Read for
 * KaijuGwaveMaster and a lone Write for KeyWordItemMaster. Each Write first rejects subclasses,
 * then emits each member under a fixed field number, skipping zero numbers and null strings. Each
 * Read loops over field headers until the reader reports the end, dispatches on the field number,
 * creates the instance lazily, registers it with the reader and discards unknown fields. The
 * methods share no state; all context travels in the ProtoReader or ProtoWriter passed in.
 */
using Ixvorio.GProject.Client.Models;
using ProtoBuf;
using ProtoBuf.Meta;
using System;


public sealed partial class GodzillaClientSerializer : TypeModel
{
/// <summary>
/// Fills a KaijuGwaveMaster from the current message of source, reusing the passed instance when
/// one is given and otherwise creating one. Fields absent from the stream keep whatever the
/// instance already holds, so a zero the writer left out comes back as that existing value. The
/// method never returns null.
/// </summary>
private static global::Ixvorio.GProject.Client.Models.KaijuGwaveMaster Read(global::Ixvorio.GProject.Client.Models.KaijuGwaveMaster value, global::ProtoBuf.ProtoReader source)
{
	// Holds the field number of the header just read; the wire type is kept inside the reader and
	// used by the Read call that follows.
	int num;
	// ReadFieldHeader yields the next field number, or zero once the message is exhausted, which
	// ends the loop. For example, a tag byte of 8 decodes to field 1 with varint wire type, and a
	// tag byte of 16 decodes to field 2.
	while ((num = source.ReadFieldHeader()) > 0)
	{
		switch (num)
		{
		case 1:
		{
			// Creation is deferred until the first field arrives so that a caller-supplied
			// instance is filled in place. NoteObject registers a new object with the reader
			// immediately after construction, before any member is read into it.
			if (value == null)
			{
				value = new global::Ixvorio.GProject.Client.Models.KaijuGwaveMaster();
				global::ProtoBuf.ProtoReader.NoteObject(value, source);
			}
			// Field 1 is read as a 64-bit varint to match the long property, while fields 2 to 5
			// of this type are read as 32-bit values.
			long kaijuGwaveMasterId = source.ReadInt64();
			value.KaijuGwaveMasterId = kaijuGwaveMasterId;
			// Continue skips the SkipField call after the switch, so only field numbers without a
			// case fall through to it.
			continue;
		}
		case 2:
		{
			if (value == null)
			{
				value = new global::Ixvorio.GProject.Client.Models.KaijuGwaveMaster();
				global::ProtoBuf.ProtoReader.NoteObject(value, source);
			}
			int typeId = source.ReadInt32();
			value.TypeId = typeId;
			continue;
		}
		case 3:
		{
			if (value == null)
			{
				value = new global::Ixvorio.GProject.Client.Models.KaijuGwaveMaster();
				global::ProtoBuf.ProtoReader.NoteObject(value, source);
			}
			int timeFront = source.ReadInt32();
			value.TimeFront = timeFront;
			continue;
		}
		case 4:
		{
			if (value == null)
			{
				value = new global::Ixvorio.GProject.Client.Models.KaijuGwaveMaster();
				global::ProtoBuf.ProtoReader.NoteObject(value, source);
			}
			int timeLoop = source.ReadInt32();
			value.TimeLoop = timeLoop;
			continue;
		}
		case 5:
		{
			if (value == null)
			{
				value = new global::Ixvorio.GProject.Client.Models.KaijuGwaveMaster();
				global::ProtoBuf.ProtoReader.NoteObject(value, source);
			}
			int releaseNum = source.ReadInt32();
			value.ReleaseNum = releaseNum;
			continue;
		}
		}
		// Unrecognised field numbers land here. The instance is still created, so an object exists
		// even when a message holds only unknown fields. The payload is then discarded, so such
		// data is not carried over if the object is written back out.
		if (value == null)
		{
			value = new global::Ixvorio.GProject.Client.Models.KaijuGwaveMaster();
			global::ProtoBuf.ProtoReader.NoteObject(value, source);
		}
		source.SkipField();
	}
	// An empty message never enters the loop, and this block ensures the caller still receives a
	// new instance rather than null.
	if (value == null)
	{
		value = new global::Ixvorio.GProject.Client.Models.KaijuGwaveMaster();
		global::ProtoBuf.ProtoReader.NoteObject(value, source);
	}
	return value;
}

/// <summary>
/// Writes a KaijuLevelMaster as fields 1 to 9, all 32-bit varints, in ascending field-number order.
/// value must be non-null, because GetType is called on it before anything else.
/// </summary>
private static void Write(global::Ixvorio.GProject.Client.Models.KaijuLevelMaster value, global::ProtoBuf.ProtoWriter dest)
{
	// Only the exact type is accepted. A derived instance throws through ThrowUnexpectedSubtype
	// instead of being written with just these nine members.
	if (value.GetType() != typeof(global::Ixvorio.GProject.Client.Models.KaijuLevelMaster))
	{
		TypeModel.ThrowUnexpectedSubtype(typeof(global::Ixvorio.GProject.Client.Models.KaijuLevelMaster), value.GetType());
	}
	int attributeId = value.AttributeId;
	// Zero is the protobuf default and is left out entirely, so Read later leaves the property
	// untouched. For example, Level 5 with Hp 0 writes tag byte 16, which is (2 << 3) | 0, then
	// the byte 5, and nothing at all for field 3.
	if (attributeId != 0)
	{
		ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
		// Negative values are still written because the check skips only zero. WriteInt32 encodes
		// them as ten-byte sign-extended varints.
		ProtoWriter.WriteInt32(attributeId, dest);
	}
	int level = value.Level;
	if (level != 0)
	{
		ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
		ProtoWriter.WriteInt32(level, dest);
	}
	int hp = value.Hp;
	if (hp != 0)
	{
		ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
		ProtoWriter.WriteInt32(hp, dest);
	}
	int attack = value.Attack;
	if (attack != 0)
	{
		ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
		ProtoWriter.WriteInt32(attack, dest);
	}
	int defense = value.Defense;
	if (defense != 0)
	{
		ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
		ProtoWriter.WriteInt32(defense, dest);
	}
	int exp = value.Exp;
	if (exp != 0)
	{
		ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
		ProtoWriter.WriteInt32(exp, dest);
	}
	int expAdd = value.ExpAdd;
	if (expAdd != 0)
	{
		ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, dest);
		ProtoWriter.WriteInt32(expAdd, dest);
	}
	// These field numbers must stay identical to the case labels in the matching Read. Renumbering
	// one side alone makes stored data decode into the wrong properties.
	int trainingCostRate = value.TrainingCostRate;
	if (trainingCostRate != 0)
	{
		ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, dest);
		ProtoWriter.WriteInt32(trainingCostRate, dest);
	}
	int sellPrice = value.SellPrice;
	if (sellPrice != 0)
	{
		ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, dest);
		ProtoWriter.WriteInt32(sellPrice, dest);
	}
}

/// <summary>
/// Reads a KaijuLevelMaster, mapping field numbers 1 to 9 onto the same properties that Write uses
/// and reading each one as a 32-bit value. The lazy creation, unknown-field and empty-message rules
/// are the same as for KaijuGwaveMaster above.
/// </summary>
private static global::Ixvorio.GProject.Client.Models.KaijuLevelMaster Read(global::Ixvorio.GProject.Client.Models.KaijuLevelMaster value, global::ProtoBuf.ProtoReader source)
{
	int num;
	while ((num = source.ReadFieldHeader()) > 0)
	{
		switch (num)
		{
		case 1:
		{
			if (value == null)
			{
				value = new global::Ixvorio.GProject.Client.Models.KaijuLevelMaster();
				global::ProtoBuf.ProtoReader.NoteObject(value, source);
			}
			int attributeId = source.ReadInt32();
			value.AttributeId = attributeId;
			continue;
		}
		case 2:
		{
			if (value == null)
			{
				value = new global::Ixvorio.GProject.Client.Models.KaijuLevelMaster();
				global::ProtoBuf.ProtoReader.NoteObject(value, source);
			}
			int level = source.ReadInt32();
			value.Level = level;
			continue;
		}
		case 3:
		{
			if (value == null)
			{
				value = new global::Ixvorio.GProject.Client.Models.KaijuLevelMaster();
				global::ProtoBuf.ProtoReader.NoteObject(value, source);
			}
			int hp = source.ReadInt32();
			value.Hp = hp;
			continue;
		}
		case 4:
		{
			if (value == null)
			{
				value = new global::Ixvorio.GProject.Client.Models.KaijuLevelMaster();
				global::ProtoBuf.ProtoReader.NoteObject(value, source);
			}
			int attack = source.ReadInt32();
			value.Attack = attack;
			continue;
		}
		case 5:
		{
			if (value == null)
			{
				value = new global::Ixvorio.GProject.Client.Models.KaijuLevelMaster();
				global::ProtoBuf.ProtoReader.NoteObject(value, source);
			}
			int defense = source.ReadInt32();
			value.Defense = defense;
			continue;
		}
		case 6:
		{
			if (value == null)
			{
				value = new global::Ixvorio.GProject.Client.Models.KaijuLevelMaster();
				global::ProtoBuf.ProtoReader.NoteObject(value, source);
			}
			int exp = source.ReadInt32();
			value.Exp = exp;
			continue;
		}
		case 7:
		{
			if (value == null)
			{
				value = new global::Ixvorio.GProject.Client.Models.KaijuLevelMaster();
				global::ProtoBuf.ProtoReader.NoteObject(value, source);
			}
			int expAdd = source.ReadInt32();
			value.ExpAdd = expAdd;
			continue;
		}
		case 8:
		{
			if (value == null)
			{
				value = new global::Ixvorio.GProject.Client.Models.KaijuLevelMaster();
				global::ProtoBuf.ProtoReader.NoteObject(value, source);
			}
			int trainingCostRate = source.ReadInt32();
			value.TrainingCostRate = trainingCostRate;
			continue;
		}
		// Field 9 is the highest number this type knows; any field number above it goes to
		// SkipField.
		case 9:
		{
			if (value == null)
			{
				value = new global::Ixvorio.GProject.Client.Models.KaijuLevelMaster();
				global::ProtoBuf.ProtoReader.NoteObject(value, source);
			}
			int sellPrice = source.ReadInt32();
			value.SellPrice = sellPrice;
			continue;
		}
		}
		// Any field number not handled above is skipped here after ensuring the instance exists.
		if (value == null)
		{
			value = new global::Ixvorio.GProject.Client.Models.KaijuLevelMaster();
			global::ProtoBuf.ProtoReader.NoteObject(value, source);
		}
		source.SkipField();
	}
	// Guarantees a non-null result when the message carried no fields.
	if (value == null)
	{
		value = new global::Ixvorio.GProject.Client.Models.KaijuLevelMaster();
		global::ProtoBuf.ProtoReader.NoteObject(value, source);
	}
	return value;
}

/// <summary>
/// Writes a KaijuMaster as 26 fields. The width is fixed per field: fields 1, 2, 3, 5, 17, 19 and
/// 25 use WriteInt64, field 7 is a length-delimited string, and the rest use WriteInt32. Read must
/// use the same width for each number.
/// </summary>
private static void Write(global::Ixvorio.GProject.Client.Models.KaijuMaster value, global::ProtoBuf.ProtoWriter dest)
{
	if (value.GetType() != typeof(global::Ixvorio.GProject.Client.Models.KaijuMaster))
	{
		TypeModel.ThrowUnexpectedSubtype(typeof(global::Ixvorio.GProject.Client.Models.KaijuMaster), value.GetType());
	}
	long kaijuMasterId = value.KaijuMasterId;
	// The same zero-skipping rule applies to longs, so an id of 0 produces no bytes, and on Read
	// the instance keeps its existing value for it.
	if (kaijuMasterId != 0L)
	{
		ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
		ProtoWriter.WriteInt64(kaijuMasterId, dest);
	}
	long characterMasterId = value.CharacterMasterId;
	if (characterMasterId != 0L)
	{
		ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
		ProtoWriter.WriteInt64(characterMasterId, dest);
	}
	long variationId = value.VariationId;
	if (variationId != 0L)
	{
		ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
		ProtoWriter.WriteInt64(variationId, dest);
	}
	int elementId = value.ElementId;
	if (elementId != 0)
	{
		ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
		ProtoWriter.WriteInt32(elementId, dest);
	}
	long elementEffectId = value.ElementEffectId;
	if (elementEffectId != 0L)
	{
		ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
		ProtoWriter.WriteInt64(elementEffectId, dest);
	}
	int attributeId = value.AttributeId;
	if (attributeId != 0)
	{
		ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
		ProtoWriter.WriteInt32(attributeId, dest);
	}
	string name = value.Name;
	// Strings are skipped only when null. An empty Name is still written as field 7 with length 0,
	// so it comes back as an empty string rather than as absent. The tag byte for this field is
	// 58, which is (7 << 3) | 2.
	if (name != null)
	{
		ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, dest);
		ProtoWriter.WriteString(name, dest);
	}
	int rank = value.Rank;
	if (rank != 0)
	{
		ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, dest);
		ProtoWriter.WriteInt32(rank, dest);
	}
	int maxRank = value.MaxRank;
	if (maxRank != 0)
	{
		ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, dest);
		ProtoWriter.WriteInt32(maxRank, dest);
	}
	int maxLevel = value.MaxLevel;
	if (maxLevel != 0)
	{
		ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, dest);
		ProtoWriter.WriteInt32(maxLevel, dest);
	}
	int hp = value.Hp;
	if (hp != 0)
	{
		ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.Variant, dest);
		ProtoWriter.WriteInt32(hp, dest);
	}
	int attack = value.Attack;
	if (attack != 0)
	{
		ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.Variant, dest);
		ProtoWriter.WriteInt32(attack, dest);
	}
	int defense = value.Defense;
	if (defense != 0)
	{
		ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.Variant, dest);
		ProtoWriter.WriteInt32(defense, dest);
	}
	int speed = value.Speed;
	if (speed != 0)
	{
		ProtoWriter.WriteFieldHeader(14, global::ProtoBuf.WireType.Variant, dest);
		ProtoWriter.WriteInt32(speed, dest);
	}
	int critical = value.Critical;
	if (critical != 0)
	{
		ProtoWriter.WriteFieldHeader(15, global::ProtoBuf.WireType.Variant, dest);
		ProtoWriter.WriteInt32(critical, dest);
	}
	int avoid = value.Avoid;
	if (avoid != 0)
	{
		ProtoWriter.WriteFieldHeader(16, global::ProtoBuf.WireType.Variant, dest);
		ProtoWriter.WriteInt32(avoid, dest);
	}
	long skillListId = value.SkillListId;
	if (skillListId != 0L)
	{
		ProtoWriter.WriteFieldHeader(17, global::ProtoBuf.WireType.Variant, dest);
		ProtoWriter.WriteInt64(skillListId, dest);
	}
	int awakeMax = value.AwakeMax;
	if (awakeMax != 0)
	{
		ProtoWriter.WriteFieldHeader(18, global::ProtoBuf.WireType.Variant, dest);
		ProtoWriter.WriteInt32(awakeMax, dest);
	}
	// Field 19 is a 64-bit id and uses WriteInt64, like fields 1, 2, 3, 5, 17 and 25.
	long kaijuGwaveMasterId = value.KaijuGwaveMasterId;
	if (kaijuGwaveMasterId != 0L)
	{
		ProtoWriter.WriteFieldHeader(19, global::ProtoBuf.WireType.Variant, dest);
		ProtoWriter.WriteInt64(kaijuGwaveMasterId, dest);
	}
	int size = value.Size;
	if (size != 0)
	{
		ProtoWriter.WriteFieldHeader(20, global::ProtoBuf.WireType.Variant, dest);
		ProtoWriter.WriteInt32(size, dest);
	}
	int materialExpBase = value.MaterialExpBase;
	if (materialExpBase != 0)
	{
		ProtoWriter.WriteFieldHeader(21, global::ProtoBuf.WireType.Variant, dest);
		ProtoWriter.WriteInt32(materialExpBase, dest);
	}
	int materialExpRate = value.MaterialExpRate;
	if (materialExpRate != 0)
	{
		ProtoWriter.WriteFieldHeader(22, global::ProtoBuf.WireType.Variant, dest);
		ProtoWriter.WriteInt32(materialExpRate, dest);
	}
	int materialCostBase = value.MaterialCostBase;
	if (materialCostBase != 0)
	{
		ProtoWriter.WriteFieldHeader(23, global::ProtoBuf.WireType.Variant, dest);
		ProtoWriter.WriteInt32(materialCostBase, dest);
	}
	int evolutionCostRate = value.EvolutionCostRate;
	if (evolutionCostRate != 0)
	{
		ProtoWriter.WriteFieldHeader(24, global::ProtoBuf.WireType.Variant, dest);
		ProtoWriter.WriteInt32(evolutionCostRate, dest);
	}
	long spSkillListMasterId = value.SpSkillListMasterId;
	if (spSkillListMasterId != 0L)
	{
		ProtoWriter.WriteFieldHeader(25, global::ProtoBuf.WireType.Variant, dest);
		ProtoWriter.WriteInt64(spSkillListMasterId, dest);
	}
	// The flag is an int under the same zero rule, so a flag of 0 writes nothing and reads back as
	// whatever the instance already held.
	int kaijuBookFlag = value.KaijuBookFlag;
	if (kaijuBookFlag != 0)
	{
		ProtoWriter.WriteFieldHeader(26, global::ProtoBuf.WireType.Variant, dest);
		ProtoWriter.WriteInt32(kaijuBookFlag, dest);
	}
}

/// <summary>
/// Reads a KaijuMaster, with each case using the same integer width that Write used for that field
/// number. Field 7 is the only string.
/// </summary>
private static global::Ixvorio.GProject.Client.Models.KaijuMaster Read(global::Ixvorio.GProject.Client.Models.KaijuMaster value, global::ProtoBuf.ProtoReader source)
{
	int num;
	while ((num = source.ReadFieldHeader()) > 0)
	{
		switch (num)
		{
		case 1:
		{
			if (value == null)
			{
				value = new global::Ixvorio.GProject.Client.Models.KaijuMaster();
				global::ProtoBuf.ProtoReader.NoteObject(value, source);
			}
			long kaijuMasterId = source.ReadInt64();
			value.KaijuMasterId = kaijuMasterId;
			continue;
		}
		case 2:
		{
			if (value == null)
			{
				value = new global::Ixvorio.GProject.Client.Models.KaijuMaster();
				global::ProtoBuf.ProtoReader.NoteObject(value, source);
			}
			long characterMasterId = source.ReadInt64();
			value.CharacterMasterId = characterMasterId;
			continue;
		}
		case 3:
		{
			if (value == null)
			{
				value = new global::Ixvorio.GProject.Client.Models.KaijuMaster();
				global::ProtoBuf.ProtoReader.NoteObject(value, source);
			}
			long variationId = source.ReadInt64();
			value.VariationId = variationId;
			continue;
		}
		case 4:
		{
			if (value == null)
			{
				value = new global::Ixvorio.GProject.Client.Models.KaijuMaster();
				global::ProtoBuf.ProtoReader.NoteObject(value, source);
			}
			int elementId = source.ReadInt32();
			value.ElementId = elementId;
			continue;
		}
		case 5:
		{
			if (value == null)
			{
				value = new global::Ixvorio.GProject.Client.Models.KaijuMaster();
				global::ProtoBuf.ProtoReader.NoteObject(value, source);
			}
			long elementEffectId = source.ReadInt64();
			value.ElementEffectId = elementEffectId;
			continue;
		}
		case 6:
		{
			if (value == null)
			{
				value = new global::Ixvorio.GProject.Client.Models.KaijuMaster();
				global::ProtoBuf.ProtoReader.NoteObject(value, source);
			}
			int attributeId = source.ReadInt32();
			value.AttributeId = attributeId;
			continue;
		}
		case 7:
		{
			if (value == null)
			{
				value = new global::Ixvorio.GProject.Client.Models.KaijuMaster();
				global::ProtoBuf.ProtoReader.NoteObject(value, source);
			}
			// ReadString reads a length-prefixed UTF-8 value; a zero-length field yields an empty
			// string.
			string text = source.ReadString();
			// The null check means a Name already set on a supplied instance is never replaced by
			// null, while an empty string read from the stream does replace it.
			if (text != null)
			{
				value.Name = text;
			}
			continue;
		}
		case 8:
		{
			if (value == null)
			{
				value = new global::Ixvorio.GProject.Client.Models.KaijuMaster();
				global::ProtoBuf.ProtoReader.NoteObject(value, source);
			}
			int rank = source.ReadInt32();
			value.Rank = rank;
			continue;
		}
		case 9:
		{
			if (value == null)
			{
				value = new global::Ixvorio.GProject.Client.Models.KaijuMaster();
				global::ProtoBuf.ProtoReader.NoteObject(value, source);
			}
			int maxRank = source.ReadInt32();
			value.MaxRank = maxRank;
			continue;
		}
		case 10:
		{
			if (value == null)
			{
				value = new global::Ixvorio.GProject.Client.Models.KaijuMaster();
				global::ProtoBuf.ProtoReader.NoteObject(value, source);
			}
			int maxLevel = source.ReadInt32();
			value.MaxLevel = maxLevel;
			continue;
		}
		case 11:
		{
			if (value == null)
			{
				value = new global::Ixvorio.GProject.Client.Models.KaijuMaster();
				global::ProtoBuf.ProtoReader.NoteObject(value, source);
			}
			int hp = source.ReadInt32();
			value.Hp = hp;
			continue;
		}
		case 12:
		{
			if (value == null)
			{
				value = new global::Ixvorio.GProject.Client.Models.KaijuMaster();
				global::ProtoBuf.ProtoReader.NoteObject(value, source);
			}
			int attack = source.ReadInt32();
			value.Attack = attack;
			continue;
		}
		case 13:
		{
			if (value == null)
			{
				value = new global::Ixvorio.GProject.Client.Models.KaijuMaster();
				global::ProtoBuf.ProtoReader.NoteObject(value, source);
			}
			int defense = source.ReadInt32();
			value.Defense = defense;
			continue;
		}
		case 14:
		{
			if (value == null)
			{
				value = new global::Ixvorio.GProject.Client.Models.KaijuMaster();
				global::ProtoBuf.ProtoReader.NoteObject(value, source);
			}
			int speed = source.ReadInt32();
			value.Speed = speed;
			continue;
		}
		case 15:
		{
			if (value == null)
			{
				value = new global::Ixvorio.GProject.Client.Models.KaijuMaster();
				global::ProtoBuf.ProtoReader.NoteObject(value, source);
			}
			int critical = source.ReadInt32();
			value.Critical = critical;
			continue;
		}
		case 16:
		{
			if (value == null)
			{
				value = new global::Ixvorio.GProject.Client.Models.KaijuMaster();
				global::ProtoBuf.ProtoReader.NoteObject(value, source);
			}
			int avoid = source.ReadInt32();
			value.Avoid = avoid;
			continue;
		}
		case 17:
		{
			if (value == null)
			{
				value = new global::Ixvorio.GProject.Client.Models.KaijuMaster();
				global::ProtoBuf.ProtoReader.NoteObject(value, source);
			}
			long skillListId = source.ReadInt64();
			value.SkillListId = skillListId;
			continue;
		}
		case 18:
		{
			if (value == null)
			{
				value = new global::Ixvorio.GProject.Client.Models.KaijuMaster();
				global::ProtoBuf.ProtoReader.NoteObject(value, source);
			}
			int awakeMax = source.ReadInt32();
			value.AwakeMax = awakeMax;
			continue;
		}
		case 19:
		{
			if (value == null)
			{
				value = new global::Ixvorio.GProject.Client.Models.KaijuMaster();
				global::ProtoBuf.ProtoReader.NoteObject(value, source);
			}
			// Field 19 is read as a 64-bit value, matching the WriteInt64 call on the write side.
			long kaijuGwaveMasterId = source.ReadInt64();
			value.KaijuGwaveMasterId = kaijuGwaveMasterId;
			continue;
		}
		case 20:
		{
			if (value == null)
			{
				value = new global::Ixvorio.GProject.Client.Models.KaijuMaster();
				global::ProtoBuf.ProtoReader.NoteObject(value, source);
			}
			int size = source.ReadInt32();
			value.Size = size;
			continue;
		}
		case 21:
		{
			if (value == null)
			{
				value = new global::Ixvorio.GProject.Client.Models.KaijuMaster();
				global::ProtoBuf.ProtoReader.NoteObject(value, source);
			}
			int materialExpBase = source.ReadInt32();
			value.MaterialExpBase = materialExpBase;
			continue;
		}
		case 22:
		{
			if (value == null)
			{
				value = new global::Ixvorio.GProject.Client.Models.KaijuMaster();
				global::ProtoBuf.ProtoReader.NoteObject(value, source);
			}
			int materialExpRate = source.ReadInt32();
			value.MaterialExpRate = materialExpRate;
			continue;
		}
		case 23:
		{
			if (value == null)
			{
				value = new global::Ixvorio.GProject.Client.Models.KaijuMaster();
				global::ProtoBuf.ProtoReader.NoteObject(value, source);
			}
			int materialCostBase = source.ReadInt32();
			value.MaterialCostBase = materialCostBase;
			continue;
		}
		case 24:
		{
			if (value == null)
			{
				value = new global::Ixvorio.GProject.Client.Models.KaijuMaster();
				global::ProtoBuf.ProtoReader.NoteObject(value, source);
			}
			int evolutionCostRate = source.ReadInt32();
			value.EvolutionCostRate = evolutionCostRate;
			continue;
		}
		case 25:
		{
			if (value == null)
			{
				value = new global::Ixvorio.GProject.Client.Models.KaijuMaster();
				global::ProtoBuf.ProtoReader.NoteObject(value, source);
			}
			long spSkillListMasterId = source.ReadInt64();
			value.SpSkillListMasterId = spSkillListMasterId;
			continue;
		}
		case 26:
		{
			if (value == null)
			{
				value = new global::Ixvorio.GProject.Client.Models.KaijuMaster();
				global::ProtoBuf.ProtoReader.NoteObject(value, source);
			}
			int kaijuBookFlag = source.ReadInt32();
			value.KaijuBookFlag = kaijuBookFlag;
			continue;
		}
		}
		// Field numbers above 26, or any gap, are created-for and then skipped, so the data they
		// carry is dropped.
		if (value == null)
		{
			value = new global::Ixvorio.GProject.Client.Models.KaijuMaster();
			global::ProtoBuf.ProtoReader.NoteObject(value, source);
		}
		source.SkipField();
	}
	// With no fields in the message, a new KaijuMaster is returned instead of null.
	if (value == null)
	{
		value = new global::Ixvorio.GProject.Client.Models.KaijuMaster();
		global::ProtoBuf.ProtoReader.NoteObject(value, source);
	}
	return value;
}

/// <summary>
/// Writes a KaijuMaterialExpExtraRateMaster as two 64-bit varint fields. Here MaterialExpExtraRate
/// is a long, unlike the int rate members of KaijuMaster, so both Write and Read use the 64-bit
/// calls for it.
/// </summary>
private static void Write(global::Ixvorio.GProject.Client.Models.KaijuMaterialExpExtraRateMaster value, global::ProtoBuf.ProtoWriter dest)
{
	if (value.GetType() != typeof(global::Ixvorio.GProject.Client.Models.KaijuMaterialExpExtraRateMaster))
	{
		TypeModel.ThrowUnexpectedSubtype(typeof(global::Ixvorio.GProject.Client.Models.KaijuMaterialExpExtraRateMaster), value.GetType());
	}
	long kaijuMasterId = value.KaijuMasterId;
	// A zero id is omitted under the same default-skipping rule as the other writers.
	if (kaijuMasterId != 0L)
	{
		ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
		ProtoWriter.WriteInt64(kaijuMasterId, dest);
	}
	long materialExpExtraRate = value.MaterialExpExtraRate;
	if (materialExpExtraRate != 0L)
	{
		ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
		ProtoWriter.WriteInt64(materialExpExtraRate, dest);
	}
}

/// <summary>
/// Reads the two long fields back. Any other field number is skipped, and an empty message still
/// yields a new instance.
/// </summary>
private static global::Ixvorio.GProject.Client.Models.KaijuMaterialExpExtraRateMaster Read(global::Ixvorio.GProject.Client.Models.KaijuMaterialExpExtraRateMaster value, global::ProtoBuf.ProtoReader source)
{
	int num;
	while ((num = source.ReadFieldHeader()) > 0)
	{
		switch (num)
		{
		case 1:
		{
			if (value == null)
			{
				value = new global::Ixvorio.GProject.Client.Models.KaijuMaterialExpExtraRateMaster();
				global::ProtoBuf.ProtoReader.NoteObject(value, source);
			}
			long kaijuMasterId = source.ReadInt64();
			value.KaijuMasterId = kaijuMasterId;
			continue;
		}
		case 2:
		{
			if (value == null)
			{
				value = new global::Ixvorio.GProject.Client.Models.KaijuMaterialExpExtraRateMaster();
				global::ProtoBuf.ProtoReader.NoteObject(value, source);
			}
			// Read as 64-bit to match WriteInt64 on the write side; reading it with a narrower
			// call would not match the long that Write emitted.
			long materialExpExtraRate = source.ReadInt64();
			value.MaterialExpExtraRate = materialExpExtraRate;
			continue;
		}
		}
		// Unknown fields are discarded only after the instance exists, keeping the NoteObject
		// registration ahead of any skipped data.
		if (value == null)
		{
			value = new global::Ixvorio.GProject.Client.Models.KaijuMaterialExpExtraRateMaster();
			global::ProtoBuf.ProtoReader.NoteObject(value, source);
		}
		source.SkipField();
	}
	// Ensures a non-null return for an empty message.
	if (value == null)
	{
		value = new global::Ixvorio.GProject.Client.Models.KaijuMaterialExpExtraRateMaster();
		global::ProtoBuf.ProtoReader.NoteObject(value, source);
	}
	return value;
}

/// <summary>
/// Writes a KeyWordItemMaster. Its own id in field 1 is an int written with WriteInt32, while the
/// reward group id in field 2 is a long written with WriteInt64. Fields 3 and 4 are strings.
/// </summary>
private static void Write(global::Ixvorio.GProject.Client.Models.KeyWordItemMaster value, global::ProtoBuf.ProtoWriter dest)
{
	// Subclass instances are refused here, as in the other writers.
	if (value.GetType() != typeof(global::Ixvorio.GProject.Client.Models.KeyWordItemMaster))
	{
		TypeModel.ThrowUnexpectedSubtype(typeof(global::Ixvorio.GProject.Client.Models.KeyWordItemMaster), value.GetType());
	}
	int keyWordItemMasterId = value.KeyWordItemMasterId;
	if (keyWordItemMasterId != 0)
	{
		ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
		ProtoWriter.WriteInt32(keyWordItemMasterId, dest);
	}
	long rewardGroupMasterId = value.RewardGroupMasterId;
	if (rewardGroupMasterId != 0L)
	{
		ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
		ProtoWriter.WriteInt64(rewardGroupMasterId, dest);
	}
	string keyWord = value.KeyWord;
	// Only a null KeyWord is omitted; an empty string is written as field 3 with zero length.
	if (keyWord != null)
	{
		ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
		ProtoWriter.WriteString(keyWord, dest);
	}
	string keyWordPattern = value.KeyWordPattern;
	// The pattern is written as an ordinary string, and this method does not check or parse its
	// contents.
	if (keyWordPattern != null)
	{
		ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
		ProtoWriter.WriteString(keyWordPattern, dest);
	}
}
}
