/*
 * Converts five skill-related record types to and from the protobuf wire format through
 * protobuf-net's ProtoWriter and ProtoReader. Each type has a Write overload that emits its
 * properties under fixed field numbers, leaving out zero numbers, null strings and nullables
 * without a value, and a Read overload that loops over incoming field headers and assigns each
 * value by its number. Read either fills the instance it is given or, when given null, creates one
 * and registers it with the reader through NoteObject before setting any property. Write and Read
 * for the same type must use the same field numbers and wire types, or round trips put values into
 * the wrong properties.
 */
using Ixvorio.GProject.Client.Models;
using ProtoBuf;
using ProtoBuf.Meta;
using System;
using System.Collections.Generic;

public sealed partial class GodzillaClientSerializer : TypeModel
{
	/// <summary>
	/// Emits field 1 as an int64 varint and field 2 as a length-delimited string, each written only
	/// when it holds a non-default value.
	/// </summary>
	private static void Write(SkillNameMaster instance, ProtoWriter dest)
	{
		// Only the exact type passes, so a subclass instance makes ThrowUnexpectedSubtype throw
		// instead of silently dropping the subclass's extra data. A null instance fails earlier,
		// because GetType on null throws NullReferenceException.
		if (((object)instance).GetType() != typeof(SkillNameMaster))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(SkillNameMaster), ((object)instance).GetType());
		}

		long skillNameMasterId = instance.SkillNameMasterId;
		// Zero is the protobuf default and produces no bytes; for example, id 5 is written as
		// header byte 0x08 ((1 << 3) | 0 for varint) followed by 0x05, while id 0 writes nothing.
		if (skillNameMasterId != 0)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			ProtoWriter.WriteInt64(skillNameMasterId, dest);
		}

		string skillName = instance.SkillName;

		// An empty string is not null, so it is still written as field 2 with a length prefix of
		// 0. Only a null property leaves the field out.
		if (skillName == null)
		{
			// do nothing
		}
		else
		{
			ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
			ProtoWriter.WriteString(skillName, dest);
		}
	}

	/// <summary>
	/// Fills the given instance, or a new one when it is null, from the fields of one message. It
	/// returns that same object, so callers that pass an instance get it back mutated.
	/// </summary>
	private static SkillNameMaster Read(SkillNameMaster instance, ProtoReader source)
	{
		int fieldNumber;
		// ReadFieldHeader returns 0 at the end of the current message, which ends the loop. Any
		// positive number is a field number to dispatch on.
		while ((fieldNumber = source.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
				case 1:
					{
						// The instance is created on the first field of any number, so NoteObject
						// always runs before a property is assigned.
						if (instance == null)
						{
							var field_instance = new SkillNameMaster();
							ProtoReader.NoteObject(field_instance, source);
							instance = field_instance;
						}

						// When a field number occurs more than once, each occurrence overwrites
						// the property, so the last one in the stream wins.
						var field = source.ReadInt64();
						instance.SkillNameMasterId = field;
						break;
					}

				case 2:
					{
						if (instance == null)
						{
							var field_instance = new SkillNameMaster();
							ProtoReader.NoteObject(field_instance, source);
							instance = field_instance;
						}

						var field = source.ReadString();

						// A null result leaves SkillName untouched. A string that is present, even
						// an empty one, replaces the current value.
						if (field != null)
						{
							instance.SkillName = field;
						}

						break;
					}

				// Unknown field numbers are consumed by SkipField according to their wire type, so
				// the next header is read from the correct position. Without this step the reader
				// would treat the skipped value's bytes as a header.
				default:
					{
						if (instance == null)
						{
							var field_instance = new SkillNameMaster();
							ProtoReader.NoteObject(field_instance, source);
							instance = field_instance;
						}

						source.SkipField();
						break;
					}
			}
		}

		// A message with no fields at all still yields a fresh registered instance, so Read never
		// returns null.
		if (instance == null)
		{
			var field_instance = new SkillNameMaster();
			ProtoReader.NoteObject(field_instance, source);
			instance = field_instance;
		}

		return instance;
	}

	/// <summary>
	/// Writes one int64 id as field 1 and nine int32 properties as fields 2 through 10, in
	/// field-number order, each as a varint and each skipped when zero.
	/// </summary>
	private static void Write(SkillStatusMaster instance, ProtoWriter dest)
	{
		if (((object)instance).GetType() != typeof(SkillStatusMaster))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(SkillStatusMaster), ((object)instance).GetType());
		}

		long skillStatusMasterId = instance.SkillStatusMasterId;
		if (skillStatusMasterId != 0)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			ProtoWriter.WriteInt64(skillStatusMasterId, dest);
		}

		int maxLevel = instance.MaxLevel;
		// MaxLevel 3 becomes header 0x10 ((2 << 3) | 0) followed by 0x03. A negative int32 written
		// as a plain varint is sign-extended to 64 bits and takes ten bytes.
		if (maxLevel != 0)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
			ProtoWriter.WriteInt32(maxLevel, dest);
		}

		int standbyTurn = instance.StandbyTurn;
		if (standbyTurn != 0)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
			ProtoWriter.WriteInt32(standbyTurn, dest);
		}

		int duration = instance.Duration;
		if (duration != 0)
		{
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
			ProtoWriter.WriteInt32(duration, dest);
		}

		int skillAttributeId = instance.SkillAttributeId;
		if (skillAttributeId != 0)
		{
			ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
			ProtoWriter.WriteInt32(skillAttributeId, dest);
		}

		int commandRate = instance.CommandRate;
		if (commandRate != 0)
		{
			ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
			ProtoWriter.WriteInt32(commandRate, dest);
		}

		// TriggerType and TriggerParam, and likewise CostType and CostParam, are stored as
		// independent numbers. Nothing here checks that a type has a matching parameter.
		int triggerType = instance.TriggerType;
		if (triggerType != 0)
		{
			ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest);
			ProtoWriter.WriteInt32(triggerType, dest);
		}

		int triggerParam = instance.TriggerParam;
		if (triggerParam != 0)
		{
			ProtoWriter.WriteFieldHeader(8, WireType.Variant, dest);
			ProtoWriter.WriteInt32(triggerParam, dest);
		}

		int costType = instance.CostType;
		if (costType != 0)
		{
			ProtoWriter.WriteFieldHeader(9, WireType.Variant, dest);
			ProtoWriter.WriteInt32(costType, dest);
		}

		int costParam = instance.CostParam;
		if (costParam != 0)
		{
			ProtoWriter.WriteFieldHeader(10, WireType.Variant, dest);
			ProtoWriter.WriteInt32(costParam, dest);
		}
	}

	/// <summary>
	/// Uses the same lazy-creation and last-value-wins pattern as the SkillNameMaster reader, with
	/// one case per field number from 1 to 10.
	/// </summary>
	private static SkillStatusMaster Read(SkillStatusMaster instance, ProtoReader source)
	{
		int fieldNumber;
		while ((fieldNumber = source.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
				case 1:
					{
						if (instance == null)
						{
							var field_instance = new SkillStatusMaster();
							ProtoReader.NoteObject(field_instance, source);
							instance = field_instance;
						}

						// The cast matches the type ReadInt64 already returns and does not change
						// the value.
						var field = (Int64)source.ReadInt64();
						instance.SkillStatusMasterId = field;
						break;
					}

				case 2:
					{
						if (instance == null)
						{
							var field_instance = new SkillStatusMaster();
							ProtoReader.NoteObject(field_instance, source);
							instance = field_instance;
						}

						// ReadInt32 reads the varint written by WriteInt32, including the ten-byte
						// sign-extended form of negative values.
						var field = (Int32)source.ReadInt32();
						instance.MaxLevel = field;
						break;
					}

				case 3:
					{
						if (instance == null)
						{
							var field_instance = new SkillStatusMaster();
							ProtoReader.NoteObject(field_instance, source);
							instance = field_instance;
						}

						var field = (Int32)source.ReadInt32();
						instance.StandbyTurn = field;
						break;
					}

				case 4:
					{
						if (instance == null)
						{
							var field_instance = new SkillStatusMaster();
							ProtoReader.NoteObject(field_instance, source);
							instance = field_instance;
						}

						var field = (Int32)source.ReadInt32();
						instance.Duration = field;
						break;
					}

				case 5:
					{
						if (instance == null)
						{
							var field_instance = new SkillStatusMaster();
							ProtoReader.NoteObject(field_instance, source);
							instance = field_instance;
						}

						var field = (Int32)source.ReadInt32();
						instance.SkillAttributeId = field;
						break;
					}

				case 6:
					{
						if (instance == null)
						{
							var field_instance = new SkillStatusMaster();
							ProtoReader.NoteObject(field_instance, source);
							instance = field_instance;
						}

						var field = (Int32)source.ReadInt32();
						instance.CommandRate = field;
						break;
					}

				case 7:
					{
						if (instance == null)
						{
							var field_instance = new SkillStatusMaster();
							ProtoReader.NoteObject(field_instance, source);
							instance = field_instance;
						}

						var field = (Int32)source.ReadInt32();
						instance.TriggerType = field;
						break;
					}

				case 8:
					{
						if (instance == null)
						{
							var field_instance = new SkillStatusMaster();
							ProtoReader.NoteObject(field_instance, source);
							instance = field_instance;
						}

						var field = (Int32)source.ReadInt32();
						instance.TriggerParam = field;
						break;
					}

				case 9:
					{
						if (instance == null)
						{
							var field_instance = new SkillStatusMaster();
							ProtoReader.NoteObject(field_instance, source);
							instance = field_instance;
						}

						var field = (Int32)source.ReadInt32();
						instance.CostType = field;
						break;
					}

				case 10:
					{
						if (instance == null)
						{
							var field_instance = new SkillStatusMaster();
							ProtoReader.NoteObject(field_instance, source);
							instance = field_instance;
						}

						var field = (Int32)source.ReadInt32();
						instance.CostParam = field;
						break;
					}

				// Skipping unknown numbers lets a message carrying fields beyond 10 still be read,
				// with those extra values discarded.
				default:
					{
						if (instance == null)
						{
							var field_instance = new SkillStatusMaster();
							ProtoReader.NoteObject(field_instance, source);
							instance = field_instance;
						}

						source.SkipField();
						break;
					}
			}
		}

		// An empty message ends here with every property left at the value the constructor gave
		// it.
		if (instance == null)
		{
			var field_instance = new SkillStatusMaster();
			ProtoReader.NoteObject(field_instance, source);
			instance = field_instance;
		}

		return instance;
	}

	/// <summary>
	/// Writes the id as int64 field 1, then TargetParamType and TargetElementMasterId as int32
	/// fields 2 and 3, leaving out zeros.
	/// </summary>
	private static void Write(SkillTargetMaster instance, ProtoWriter dest)
	{
		if (((object)instance).GetType() != typeof(SkillTargetMaster))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(SkillTargetMaster), ((object)instance).GetType());
		}

		long skillTargetMasterId = instance.SkillTargetMasterId;
		if (skillTargetMasterId != 0)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			ProtoWriter.WriteInt64(skillTargetMasterId, dest);
		}

		int targetParamType = instance.TargetParamType;
		if (targetParamType != 0)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
			ProtoWriter.WriteInt32(targetParamType, dest);
		}

		int targetElementMasterId = instance.TargetElementMasterId;
		if (targetElementMasterId != 0)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
			ProtoWriter.WriteInt32(targetElementMasterId, dest);
		}
	}

	/// <summary>
	/// Reads fields 1 to 3 into SkillTargetMaster, skipping any other number after making sure an
	/// instance exists.
	/// </summary>
	private static SkillTargetMaster Read(SkillTargetMaster instance, ProtoReader source)
	{
		int fieldNumber;
		while ((fieldNumber = source.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
				case 1:
					{
						if (instance == null)
						{
							var field_instance = new SkillTargetMaster();
							ProtoReader.NoteObject(field_instance, source);
							instance = field_instance;
						}

						var field = (Int64)source.ReadInt64();
						instance.SkillTargetMasterId = field;
						break;
					}

				case 2:
					{
						if (instance == null)
						{
							var field_instance = new SkillTargetMaster();
							ProtoReader.NoteObject(field_instance, source);
							instance = field_instance;
						}

						var field = (Int32)source.ReadInt32();
						instance.TargetParamType = field;
						break;
					}

				case 3:
					{
						if (instance == null)
						{
							var field_instance = new SkillTargetMaster();
							ProtoReader.NoteObject(field_instance, source);
							instance = field_instance;
						}

						var field = (Int32)source.ReadInt32();
						instance.TargetElementMasterId = field;
						break;
					}

				default:
					{
						if (instance == null)
						{
							var field_instance = new SkillTargetMaster();
							ProtoReader.NoteObject(field_instance, source);
							instance = field_instance;
						}

						source.SkipField();
						break;
					}
			}
		}

		if (instance == null)
		{
			var field_instance = new SkillTargetMaster();
			ProtoReader.NoteObject(field_instance, source);
			instance = field_instance;
		}

		return instance;
	}

	/// <summary>
	/// Mixes three kinds of fields: a non-nullable int64 id (1), nullable int64 ids (2, 5, 8, 9,
	/// 10) and strings (3, 4, 6, 7, 11, 12). Each kind has its own rule for when it is left out.
	/// </summary>
	private static void Write(SpSkillListMaster instance, ProtoWriter dest)
	{
		if (((object)instance).GetType() != typeof(SpSkillListMaster))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(SpSkillListMaster), ((object)instance).GetType());
		}

		long spSkillListMasterId = instance.SpSkillListMasterId;
		if (spSkillListMasterId != 0)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			ProtoWriter.WriteInt64(spSkillListMasterId, dest);
		}

		// A nullable is written whenever HasValue is true, even if the value is 0. A stored 0
		// therefore reaches the reader, while null produces no field, and the two stay
		// distinguishable.
		long? leaderSkillId = instance.LeaderSkillId;
		if (leaderSkillId.HasValue)
		{
			// After the HasValue check, GetValueOrDefault returns the stored value itself, never
			// the default.
			var value = leaderSkillId.GetValueOrDefault();
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
			ProtoWriter.WriteInt64(value, dest);
		}

		string leaderSkillName = instance.LeaderSkillName;

		if (leaderSkillName == null)
		{
			// do nothing
		}
		else
		{
			ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
			ProtoWriter.WriteString(leaderSkillName, dest);
		}

		string leaderSkillDetail = instance.LeaderSkillDetail;

		if (leaderSkillDetail == null)
		{
			// do nothing
		}
		else
		{
			ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
			ProtoWriter.WriteString(leaderSkillDetail, dest);
		}

		// The leaderSkillId local is reused to hold CombinationSkillId here and each later
		// nullable in turn. The value written under each field number comes from the property read
		// just before it, not from LeaderSkillId.
		leaderSkillId = instance.CombinationSkillId;
		if (leaderSkillId.HasValue)
		{
			var value = leaderSkillId.GetValueOrDefault();
			ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
			ProtoWriter.WriteInt64(value, dest);
		}

		string combinationSkillName = instance.CombinationSkillName;

		if (combinationSkillName == null)
		{
			// do nothing
		}
		else
		{
			ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
			ProtoWriter.WriteString(combinationSkillName, dest);
		}

		string combinationSkillDetail = instance.CombinationSkillDetail;

		if (combinationSkillDetail == null)
		{
			// do nothing
		}
		else
		{
			ProtoWriter.WriteFieldHeader(7, WireType.String, dest);
			ProtoWriter.WriteString(combinationSkillDetail, dest);
		}

		// Fields 8 and 9 carry two separate character ids, and each is written only when it has a
		// value, so either can appear without the other.
		leaderSkillId = instance.CombinationSkillCharId1;
		if (leaderSkillId.HasValue)
		{
			var value = leaderSkillId.GetValueOrDefault();
			ProtoWriter.WriteFieldHeader(8, WireType.Variant, dest);
			ProtoWriter.WriteInt64(value, dest);
		}

		leaderSkillId = instance.CombinationSkillCharId2;
		if (leaderSkillId.HasValue)
		{
			var value = leaderSkillId.GetValueOrDefault();
			ProtoWriter.WriteFieldHeader(9, WireType.Variant, dest);
			ProtoWriter.WriteInt64(value, dest);
		}

		leaderSkillId = instance.PvpSkillId;
		if (leaderSkillId.HasValue)
		{
			var value = leaderSkillId.GetValueOrDefault();
			ProtoWriter.WriteFieldHeader(10, WireType.Variant, dest);
			ProtoWriter.WriteInt64(value, dest);
		}

		string pvpSkillName = instance.PvpSkillName;

		if (pvpSkillName == null)
		{
			// do nothing
		}
		else
		{
			ProtoWriter.WriteFieldHeader(11, WireType.String, dest);
			ProtoWriter.WriteString(pvpSkillName, dest);
		}

		string pvpSkillDetail = instance.PvpSkillDetail;

		if (pvpSkillDetail == null)
		{
			// do nothing
		}
		else
		{
			ProtoWriter.WriteFieldHeader(12, WireType.String, dest);
			ProtoWriter.WriteString(pvpSkillDetail, dest);
		}
	}

	/// <summary>
	/// Maps each of the 12 field numbers back to its property. A field that never appears leaves
	/// its property as it was, so a nullable sent as null stays at the instance's current value.
	/// </summary>
	private static SpSkillListMaster Read(SpSkillListMaster instance, ProtoReader source)
	{
		int fieldNumber;
		while ((fieldNumber = source.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
				case 1:
					{
						if (instance == null)
						{
							var field_instance = new SpSkillListMaster();
							ProtoReader.NoteObject(field_instance, source);
							instance = field_instance;
						}

						var field = (Int64)source.ReadInt64();
						instance.SpSkillListMasterId = field;
						break;
					}

				case 2:
					{
						if (instance == null)
						{
							var field_instance = new SpSkillListMaster();
							ProtoReader.NoteObject(field_instance, source);
							instance = field_instance;
						}

						// Wrapping the int64 in a nullable means a present field always sets
						// HasValue, so a transmitted 0 is kept as 0 rather than becoming null.
						var field = (System.Nullable<Int64>)(Int64)source.ReadInt64();
						instance.LeaderSkillId = field;
						break;
					}

				case 3:
					{
						if (instance == null)
						{
							var field_instance = new SpSkillListMaster();
							ProtoReader.NoteObject(field_instance, source);
							instance = field_instance;
						}

						// The null guard protects the existing LeaderSkillName. Only a non-null
						// string read from the stream replaces it.
						var field = source.ReadString();

						if (field != null)
						{
							instance.LeaderSkillName = field;
						}

						break;
					}

				case 4:
					{
						if (instance == null)
						{
							var field_instance = new SpSkillListMaster();
							ProtoReader.NoteObject(field_instance, source);
							instance = field_instance;
						}

						var field = source.ReadString();

						if (field != null)
						{
							instance.LeaderSkillDetail = field;
						}

						break;
					}

				case 5:
					{
						if (instance == null)
						{
							var field_instance = new SpSkillListMaster();
							ProtoReader.NoteObject(field_instance, source);
							instance = field_instance;
						}

						// CombinationSkillId follows the same rule as field 2: presence in the
						// stream gives a value, and absence leaves the property alone.
						var field = (System.Nullable<Int64>)(Int64)source.ReadInt64();
						instance.CombinationSkillId = field;
						break;
					}

				case 6:
					{
						if (instance == null)
						{
							var field_instance = new SpSkillListMaster();
							ProtoReader.NoteObject(field_instance, source);
							instance = field_instance;
						}

						var field = source.ReadString();

						if (field != null)
						{
							instance.CombinationSkillName = field;
						}

						break;
					}

				case 7:
					{
						if (instance == null)
						{
							var field_instance = new SpSkillListMaster();
							ProtoReader.NoteObject(field_instance, source);
							instance = field_instance;
						}

						var field = source.ReadString();

						if (field != null)
						{
							instance.CombinationSkillDetail = field;
						}

						break;
					}

				case 8:
					{
						if (instance == null)
						{
							var field_instance = new SpSkillListMaster();
							ProtoReader.NoteObject(field_instance, source);
							instance = field_instance;
						}

						// Fields 8 and 9 are assigned independently, so their order in the stream
						// does not matter.
						var field = (System.Nullable<Int64>)(Int64)source.ReadInt64();
						instance.CombinationSkillCharId1 = field;
						break;
					}

				case 9:
					{
						if (instance == null)
						{
							var field_instance = new SpSkillListMaster();
							ProtoReader.NoteObject(field_instance, source);
							instance = field_instance;
						}

						var field = (System.Nullable<Int64>)(Int64)source.ReadInt64();
						instance.CombinationSkillCharId2 = field;
						break;
					}

				case 10:
					{
						if (instance == null)
						{
							var field_instance = new SpSkillListMaster();
							ProtoReader.NoteObject(field_instance, source);
							instance = field_instance;
						}

						var field = (System.Nullable<Int64>)(Int64)source.ReadInt64();
						instance.PvpSkillId = field;
						break;
					}

				case 11:
					{
						if (instance == null)
						{
							var field_instance = new SpSkillListMaster();
							ProtoReader.NoteObject(field_instance, source);
							instance = field_instance;
						}

						var field = source.ReadString();

						if (field != null)
						{
							instance.PvpSkillName = field;
						}

						break;
					}

				case 12:
					{
						if (instance == null)
						{
							var field_instance = new SpSkillListMaster();
							ProtoReader.NoteObject(field_instance, source);
							instance = field_instance;
						}

						var field = source.ReadString();

						if (field != null)
						{
							instance.PvpSkillDetail = field;
						}

						break;
					}

				// Unknown numbers above 12, or 0 values never produced by Write, are handled by
				// skipping, but they still trigger creation of the instance.
				default:
					{
						if (instance == null)
						{
							var field_instance = new SpSkillListMaster();
							ProtoReader.NoteObject(field_instance, source);
							instance = field_instance;
						}

						source.SkipField();
						break;
					}
			}
		}

		// Even with no fields read, the caller receives an instance with its nullable ids and
		// strings at their constructor values.
		if (instance == null)
		{
			var field_instance = new SpSkillListMaster();
			ProtoReader.NoteObject(field_instance, source);
			instance = field_instance;
		}

		return instance;
	}

	/// <summary>
	/// Writes the int64 id as field 1 and five sbyte properties as varint fields 2 through 6, each
	/// left out when zero.
	/// </summary>
	private static void Write(TargetElementMaster instance, ProtoWriter dest)
	{
		if (((object)instance).GetType() != typeof(TargetElementMaster))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(TargetElementMaster), ((object)instance).GetType());
		}

		long targetElementMasterId = instance.TargetElementMasterId;
		if (targetElementMasterId != 0)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			ProtoWriter.WriteInt64(targetElementMasterId, dest);
		}

		// Berserk 2 is written as header 0x10 ((2 << 3) | 0) followed by 0x02, and Berserk 0
		// writes nothing.
		sbyte berserk = instance.Berserk;
		if (berserk != 0)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
			ProtoWriter.WriteSByte(berserk, dest);
		}

		sbyte cunning = instance.Cunning;
		if (cunning != 0)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
			ProtoWriter.WriteSByte(cunning, dest);
		}

		sbyte carefully = instance.Carefully;
		if (carefully != 0)
		{
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
			ProtoWriter.WriteSByte(carefully, dest);
		}

		sbyte wild = instance.Wild;
		if (wild != 0)
		{
			ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
			ProtoWriter.WriteSByte(wild, dest);
		}

		sbyte noble = instance.Noble;
		if (noble != 0)
		{
			ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
			ProtoWriter.WriteSByte(noble, dest);
		}
	}

	/// <summary>
	/// Reads fields 1 to 6 into TargetElementMaster, converting each of fields 2 to 6 with
	/// ReadSByte so its value fits the sbyte property.
	/// </summary>
	private static TargetElementMaster Read(TargetElementMaster instance, ProtoReader source)
	{
		int fieldNumber;
		while ((fieldNumber = source.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
				case 1:
					{
						if (instance == null)
						{
							var field_instance = new TargetElementMaster();
							ProtoReader.NoteObject(field_instance, source);
							instance = field_instance;
						}

						var field = (Int64)source.ReadInt64();
						instance.TargetElementMasterId = field;
						break;
					}

				case 2:
					{
						if (instance == null)
						{
							var field_instance = new TargetElementMaster();
							ProtoReader.NoteObject(field_instance, source);
							instance = field_instance;
						}

						// The cast matches the sbyte that ReadSByte returns and does not change
						// the value.
						var field = (SByte)source.ReadSByte();
						instance.Berserk = field;
						break;
					}

				case 3:
					{
						if (instance == null)
						{
							var field_instance = new TargetElementMaster();
							ProtoReader.NoteObject(field_instance, source);
							instance = field_instance;
						}

						var field = (SByte)source.ReadSByte();
						instance.Cunning = field;
						break;
					}

				case 4:
					{
						if (instance == null)
						{
							var field_instance = new TargetElementMaster();
							ProtoReader.NoteObject(field_instance, source);
							instance = field_instance;
						}

						var field = (SByte)source.ReadSByte();
						instance.Carefully = field;
						break;
					}

				case 5:
					{
						if (instance == null)
						{
							var field_instance = new TargetElementMaster();
							ProtoReader.NoteObject(field_instance, source);
							instance = field_instance;
						}

						var field = (SByte)source.ReadSByte();
						instance.Wild = field;
						break;
					}

				case 6:
					{
						if (instance == null)
						{
							var field_instance = new TargetElementMaster();
							ProtoReader.NoteObject(field_instance, source);
							instance = field_instance;
						}

						var field = (SByte)source.ReadSByte();
						instance.Noble = field;
						break;
					}

				// Any field outside 1 to 6 is skipped by its wire type after the instance is
				// ensured.
				default:
					{
						if (instance == null)
						{
							var field_instance = new TargetElementMaster();
							ProtoReader.NoteObject(field_instance, source);
							instance = field_instance;
						}

						source.SkipField();
						break;
					}
			}
		}

		// An empty message still produces a registered TargetElementMaster, with all five sbyte
		// properties at their initial values.
		if (instance == null)
		{
			var field_instance = new TargetElementMaster();
			ProtoReader.NoteObject(field_instance, source);
			instance = field_instance;
		}

		return instance;
	}
}
