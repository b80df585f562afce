/*
 * Converts four record types (PowerCoreBonusPatternMaster, PowerCoreCostMaster, PowerCoreMaster
 * and PvpBonusMaster) to and from the protocol buffers wire format, using protobuf-net's
 * ProtoWriter and ProtoReader inside a custom TypeModel. Each Write method first checks that the
 * value's runtime type is exactly the expected class. It then emits fields in ascending
 * field-number order, leaving out any plain number equal to zero and any string or nullable that
 * is null. Each Read method loops over field headers until the message ends, creates the target
 * object when it first needs one, fills known fields by number and skips unknown ones. A Read and
 * Write pair for a type must agree on field numbers and integer widths, or data written by one
 * lands in the wrong member of the other.
 */
using System;

public sealed partial class GodzillaClientSerializer : ProtoBuf.Meta.TypeModel
{
	/// <summary>
	/// Serializes one bonus-pattern record as fields 1 to 17. Field 1 is a long id, field 2 a
	/// string and field 3 an int, and fields 4 through 17 are nullable ints written only when they
	/// hold a value. Each field sits in its own block so the local name val can be reused with a
	/// different type. The caller must pass a non-null instance, because the GetType call below
	/// dereferences it.
	/// </summary>
	private static void Write(Ixvorio.GProject.Client.Models.PowerCoreBonusPatternMaster value, ProtoBuf.ProtoWriter writer)
	{
		// Rejects derived types: the field list below covers only this exact class, so a subclass
		// instance would lose its extra members, and ThrowUnexpectedSubtype raises an exception
		// instead of writing a partial record.
		if (((object)value).GetType() != typeof(Ixvorio.GProject.Client.Models.PowerCoreBonusPatternMaster)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Ixvorio.GProject.Client.Models.PowerCoreBonusPatternMaster), ((object)value).GetType());
		{
			// Zero is treated as the default and writes nothing, and a reader that finds no field
			// 1 leaves the member at whatever the target object already holds. For a value of 5
			// the output is the tag byte (1 << 3) | 0 = 8 for field 1 with wire type Variant, then
			// the varint 5.
			long val = value.PowerCoreBonusId;
			if (val != (long)0)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt64(val, writer);
			}
		}
		{
			// Null strings are omitted, but an empty string is still written as a length-prefixed
			// field of length zero, so null and empty stay distinct after reading back.
			string val = value.Name;
			if (val != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
				ProtoBuf.ProtoWriter.WriteString(val, writer);
			}
		}
		{
			// ParamType is a non-nullable int, so unlike the Core and Param members below it
			// follows the zero-omission rule rather than the presence rule.
			int val = value.ParamType;
			if (val != (int)0)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(val, writer);
			}
		}
		{
			// Nullable members decide by presence rather than by zero: a value of 0 is written and
			// only null is skipped, so a reader can tell "set to zero" from "not set".
			int? val = value.Core1;
			if (val != null)
			{
				// GetValueOrDefault runs only after the null check, so here it always returns the
				// held value.
				int actual = val.GetValueOrDefault();
				ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(actual, writer);
			}
		}
		{
			int? val = value.Core2;
			if (val != null)
			{
				int actual = val.GetValueOrDefault();
				ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(actual, writer);
			}
		}
		{
			int? val = value.Core3;
			if (val != null)
			{
				int actual = val.GetValueOrDefault();
				ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(actual, writer);
			}
		}
		{
			int? val = value.Core4;
			if (val != null)
			{
				int actual = val.GetValueOrDefault();
				ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(actual, writer);
			}
		}
		{
			int? val = value.Core5;
			if (val != null)
			{
				int actual = val.GetValueOrDefault();
				ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(actual, writer);
			}
		}
		{
			int? val = value.Core6;
			if (val != null)
			{
				int actual = val.GetValueOrDefault();
				ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(actual, writer);
			}
		}
		{
			int? val = value.HpParam;
			if (val != null)
			{
				int actual = val.GetValueOrDefault();
				ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(actual, writer);
			}
		}
		{
			int? val = value.AttackParam;
			if (val != null)
			{
				int actual = val.GetValueOrDefault();
				ProtoBuf.ProtoWriter.WriteFieldHeader(11, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(actual, writer);
			}
		}
		{
			int? val = value.DefenseParam;
			if (val != null)
			{
				int actual = val.GetValueOrDefault();
				ProtoBuf.ProtoWriter.WriteFieldHeader(12, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(actual, writer);
			}
		}
		{
			int? val = value.SpeedParam;
			if (val != null)
			{
				int actual = val.GetValueOrDefault();
				ProtoBuf.ProtoWriter.WriteFieldHeader(13, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(actual, writer);
			}
		}
		{
			int? val = value.CriticalParam;
			if (val != null)
			{
				int actual = val.GetValueOrDefault();
				ProtoBuf.ProtoWriter.WriteFieldHeader(14, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(actual, writer);
			}
		}
		{
			int? val = value.AvoidParam;
			if (val != null)
			{
				int actual = val.GetValueOrDefault();
				ProtoBuf.ProtoWriter.WriteFieldHeader(15, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(actual, writer);
			}
		}
		{
			// From field 16 on, the tag no longer fits in one varint byte: (16 << 3) | 0 = 128,
			// which encodes as the two bytes 0x80 0x01, whereas fields 1 to 15 take a single tag
			// byte.
			int? val = value.GwaveParam;
			if (val != null)
			{
				int actual = val.GetValueOrDefault();
				ProtoBuf.ProtoWriter.WriteFieldHeader(16, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(actual, writer);
			}
		}
		{
			int? val = value.SkillParam;
			if (val != null)
			{
				int actual = val.GetValueOrDefault();
				ProtoBuf.ProtoWriter.WriteFieldHeader(17, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(actual, writer);
			}
		}
	}
	/// <summary>
	/// Fills a bonus-pattern record from the reader, merging into value when one is passed and
	/// creating a new instance otherwise. Callers must use the returned object, since value may
	/// have been null on entry. Fields missing from the stream keep the target's current member
	/// values, so passing an existing object merges rather than replaces.
	/// </summary>
	private static Ixvorio.GProject.Client.Models.PowerCoreBonusPatternMaster Read(Ixvorio.GProject.Client.Models.PowerCoreBonusPatternMaster value, ProtoBuf.ProtoReader reader)
	{
		int fieldNumber;
		// ReadFieldHeader yields the next field number, or zero once the current message is
		// exhausted, which ends the loop. A field number repeated in the input is simply assigned
		// again, so the last occurrence wins.
		while ((fieldNumber = reader.ReadFieldHeader()) > 0)
			switch (fieldNumber)
			{
				case 1:
				{
					// The object is created lazily on the first field and registered with
					// NoteObject right away, so the reader knows the instance before its members
					// are set. Every case repeats this check because any field may arrive first.
					if (value == null)
					{
						value = new Ixvorio.GProject.Client.Models.PowerCoreBonusPatternMaster();
						ProtoBuf.ProtoReader.NoteObject(value, reader);
					}
					// ReadInt64 decodes the varint back to a long, so any value written by
					// WriteInt64, negative ids included, round-trips unchanged.
					value.PowerCoreBonusId = reader.ReadInt64();
					break;
				}
				case 2:
				{
					if (value == null)
					{
						value = new Ixvorio.GProject.Client.Models.PowerCoreBonusPatternMaster();
						ProtoBuf.ProtoReader.NoteObject(value, reader);
					}
					// The string is assigned only when ReadString returns non-null, so a null read
					// never overwrites a Name already on the target.
					string val = reader.ReadString();
					if (val != null) value.Name = val;
					break;
				}
				case 3:
				{
					if (value == null)
					{
						value = new Ixvorio.GProject.Client.Models.PowerCoreBonusPatternMaster();
						ProtoBuf.ProtoReader.NoteObject(value, reader);
					}
					value.ParamType = reader.ReadInt32();
					break;
				}
				case 4:
				{
					if (value == null)
					{
						value = new Ixvorio.GProject.Client.Models.PowerCoreBonusPatternMaster();
						ProtoBuf.ProtoReader.NoteObject(value, reader);
					}
					// Assigning the int result to the nullable member gives it a value, so any
					// Core1 present in the stream, zero included, reads back as set, matching the
					// writer's presence rule.
					value.Core1 = reader.ReadInt32();
					break;
				}
				case 5:
				{
					if (value == null)
					{
						value = new Ixvorio.GProject.Client.Models.PowerCoreBonusPatternMaster();
						ProtoBuf.ProtoReader.NoteObject(value, reader);
					}
					value.Core2 = reader.ReadInt32();
					break;
				}
				case 6:
				{
					if (value == null)
					{
						value = new Ixvorio.GProject.Client.Models.PowerCoreBonusPatternMaster();
						ProtoBuf.ProtoReader.NoteObject(value, reader);
					}
					value.Core3 = reader.ReadInt32();
					break;
				}
				case 7:
				{
					if (value == null)
					{
						value = new Ixvorio.GProject.Client.Models.PowerCoreBonusPatternMaster();
						ProtoBuf.ProtoReader.NoteObject(value, reader);
					}
					value.Core4 = reader.ReadInt32();
					break;
				}
				case 8:
				{
					if (value == null)
					{
						value = new Ixvorio.GProject.Client.Models.PowerCoreBonusPatternMaster();
						ProtoBuf.ProtoReader.NoteObject(value, reader);
					}
					value.Core5 = reader.ReadInt32();
					break;
				}
				case 9:
				{
					if (value == null)
					{
						value = new Ixvorio.GProject.Client.Models.PowerCoreBonusPatternMaster();
						ProtoBuf.ProtoReader.NoteObject(value, reader);
					}
					value.Core6 = reader.ReadInt32();
					break;
				}
				case 10:
				{
					if (value == null)
					{
						value = new Ixvorio.GProject.Client.Models.PowerCoreBonusPatternMaster();
						ProtoBuf.ProtoReader.NoteObject(value, reader);
					}
					value.HpParam = reader.ReadInt32();
					break;
				}
				case 11:
				{
					if (value == null)
					{
						value = new Ixvorio.GProject.Client.Models.PowerCoreBonusPatternMaster();
						ProtoBuf.ProtoReader.NoteObject(value, reader);
					}
					value.AttackParam = reader.ReadInt32();
					break;
				}
				case 12:
				{
					if (value == null)
					{
						value = new Ixvorio.GProject.Client.Models.PowerCoreBonusPatternMaster();
						ProtoBuf.ProtoReader.NoteObject(value, reader);
					}
					value.DefenseParam = reader.ReadInt32();
					break;
				}
				case 13:
				{
					if (value == null)
					{
						value = new Ixvorio.GProject.Client.Models.PowerCoreBonusPatternMaster();
						ProtoBuf.ProtoReader.NoteObject(value, reader);
					}
					value.SpeedParam = reader.ReadInt32();
					break;
				}
				case 14:
				{
					if (value == null)
					{
						value = new Ixvorio.GProject.Client.Models.PowerCoreBonusPatternMaster();
						ProtoBuf.ProtoReader.NoteObject(value, reader);
					}
					value.CriticalParam = reader.ReadInt32();
					break;
				}
				case 15:
				{
					if (value == null)
					{
						value = new Ixvorio.GProject.Client.Models.PowerCoreBonusPatternMaster();
						ProtoBuf.ProtoReader.NoteObject(value, reader);
					}
					value.AvoidParam = reader.ReadInt32();
					break;
				}
				case 16:
				{
					if (value == null)
					{
						value = new Ixvorio.GProject.Client.Models.PowerCoreBonusPatternMaster();
						ProtoBuf.ProtoReader.NoteObject(value, reader);
					}
					value.GwaveParam = reader.ReadInt32();
					break;
				}
				case 17:
				{
					if (value == null)
					{
						value = new Ixvorio.GProject.Client.Models.PowerCoreBonusPatternMaster();
						ProtoBuf.ProtoReader.NoteObject(value, reader);
					}
					value.SkillParam = reader.ReadInt32();
					break;
				}
				// Field numbers outside 1 to 17 are consumed by SkipField according to their wire
				// type, so parsing continues at the next header. Their data is discarded and not
				// kept on the object.
				default:
				{
					if (value == null)
					{
						value = new Ixvorio.GProject.Client.Models.PowerCoreBonusPatternMaster();
						ProtoBuf.ProtoReader.NoteObject(value, reader);
					}
					reader.SkipField();
					break;
				}
			}
		// An empty message produces no headers, so the loop never runs; this fallback still
		// returns a fresh, registered instance instead of null.
		if (value == null)
		{
			value = new Ixvorio.GProject.Client.Models.PowerCoreBonusPatternMaster();
			ProtoBuf.ProtoReader.NoteObject(value, reader);
		}
		return value;
	}
	/// <summary>
	/// Serializes a cost record as six fields. Level, Rank, SuccessRate and SellPrice are written
	/// as ints, and Cost and ReleaseCost as longs. Every member is a non-nullable number, so each
	/// is omitted when zero and, on reading, leaves the target's existing value in place.
	/// </summary>
	private static void Write(Ixvorio.GProject.Client.Models.PowerCoreCostMaster value, ProtoBuf.ProtoWriter writer)
	{
		// Same exact-type guard as the other writers; a null value fails on GetType before
		// anything is written.
		if (((object)value).GetType() != typeof(Ixvorio.GProject.Client.Models.PowerCoreCostMaster)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Ixvorio.GProject.Client.Models.PowerCoreCostMaster), ((object)value).GetType());
		{
			int val = value.Level;
			if (val != (int)0)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(val, writer);
			}
		}
		{
			int val = value.Rank;
			if (val != (int)0)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(val, writer);
			}
		}
		{
			// Cost is a long written with WriteInt64, so the reader must use ReadInt64 for field
			// 3; values beyond the int range would not fit a 32-bit read.
			long val = value.Cost;
			if (val != (long)0)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt64(val, writer);
			}
		}
		{
			// Zero and a missing field 4 look the same on the wire, so a success rate of 0 is not
			// written and a reader cannot tell it from a record that never set the field.
			int val = value.SuccessRate;
			if (val != (int)0)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(val, writer);
			}
		}
		{
			long val = value.ReleaseCost;
			if (val != (long)0)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt64(val, writer);
			}
		}
		{
			int val = value.SellPrice;
			if (val != (int)0)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(val, writer);
			}
		}
	}
	/// <summary>
	/// Maps field numbers 1 to 6 back to the same members with the same integer widths as the cost
	/// writer. It uses the same lazy creation, merge and skip rules as the bonus-pattern reader.
	/// </summary>
	private static Ixvorio.GProject.Client.Models.PowerCoreCostMaster Read(Ixvorio.GProject.Client.Models.PowerCoreCostMaster value, ProtoBuf.ProtoReader reader)
	{
		int fieldNumber;
		// Fields may arrive in any order; the switch does not rely on the ascending order the
		// writer produces.
		while ((fieldNumber = reader.ReadFieldHeader()) > 0)
			switch (fieldNumber)
			{
				case 1:
				{
					if (value == null)
					{
						value = new Ixvorio.GProject.Client.Models.PowerCoreCostMaster();
						ProtoBuf.ProtoReader.NoteObject(value, reader);
					}
					value.Level = reader.ReadInt32();
					break;
				}
				case 2:
				{
					if (value == null)
					{
						value = new Ixvorio.GProject.Client.Models.PowerCoreCostMaster();
						ProtoBuf.ProtoReader.NoteObject(value, reader);
					}
					value.Rank = reader.ReadInt32();
					break;
				}
				case 3:
				{
					if (value == null)
					{
						value = new Ixvorio.GProject.Client.Models.PowerCoreCostMaster();
						ProtoBuf.ProtoReader.NoteObject(value, reader);
					}
					value.Cost = reader.ReadInt64();
					break;
				}
				case 4:
				{
					if (value == null)
					{
						value = new Ixvorio.GProject.Client.Models.PowerCoreCostMaster();
						ProtoBuf.ProtoReader.NoteObject(value, reader);
					}
					value.SuccessRate = reader.ReadInt32();
					break;
				}
				case 5:
				{
					if (value == null)
					{
						value = new Ixvorio.GProject.Client.Models.PowerCoreCostMaster();
						ProtoBuf.ProtoReader.NoteObject(value, reader);
					}
					value.ReleaseCost = reader.ReadInt64();
					break;
				}
				case 6:
				{
					if (value == null)
					{
						value = new Ixvorio.GProject.Client.Models.PowerCoreCostMaster();
						ProtoBuf.ProtoReader.NoteObject(value, reader);
					}
					value.SellPrice = reader.ReadInt32();
					break;
				}
				default:
				{
					if (value == null)
					{
						value = new Ixvorio.GProject.Client.Models.PowerCoreCostMaster();
						ProtoBuf.ProtoReader.NoteObject(value, reader);
					}
					reader.SkipField();
					break;
				}
			}
		// A record whose members were all zero at write time produces an empty message, and this
		// fallback turns that into a new default instance rather than null.
		if (value == null)
		{
			value = new Ixvorio.GProject.Client.Models.PowerCoreCostMaster();
			ProtoBuf.ProtoReader.NoteObject(value, reader);
		}
		return value;
	}
	/// <summary>
	/// Serializes a core record in two groups. Fields 1 to 6 hold the id, level, name, CoreType,
	/// ParamType and rank, omitted when zero or null. Fields 7 to 14 hold eight nullable stat
	/// values, written whenever they hold a value. These stat fields use different numbers from the
	/// same-named members of the bonus-pattern record, so neither type can be read with the other's
	/// method.
	/// </summary>
	private static void Write(Ixvorio.GProject.Client.Models.PowerCoreMaster value, ProtoBuf.ProtoWriter writer)
	{
		if (((object)value).GetType() != typeof(Ixvorio.GProject.Client.Models.PowerCoreMaster)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Ixvorio.GProject.Client.Models.PowerCoreMaster), ((object)value).GetType());
		{
			long val = value.PowerCoreMasterId;
			if (val != (long)0)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt64(val, writer);
			}
		}
		{
			int val = value.Level;
			if (val != (int)0)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(val, writer);
			}
		}
		{
			// Name is field 3 here but field 2 in the bonus-pattern record. The String wire type
			// writes a length prefix followed by the UTF-8 bytes.
			string val = value.Name;
			if (val != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
				ProtoBuf.ProtoWriter.WriteString(val, writer);
			}
		}
		{
			int val = value.CoreType;
			if (val != (int)0)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(val, writer);
			}
		}
		{
			int val = value.ParamType;
			if (val != (int)0)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(val, writer);
			}
		}
		{
			int val = value.Rank;
			if (val != (int)0)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(val, writer);
			}
		}
		{
			// Negative stat values still use Variant: in the protobuf encoding an int32 below zero
			// is sign-extended and takes ten bytes, so negative values cost more space than small
			// positive ones.
			int? val = value.HpParam;
			if (val != null)
			{
				int actual = val.GetValueOrDefault();
				ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(actual, writer);
			}
		}
		{
			int? val = value.AttackParam;
			if (val != null)
			{
				int actual = val.GetValueOrDefault();
				ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(actual, writer);
			}
		}
		{
			int? val = value.DefenseParam;
			if (val != null)
			{
				int actual = val.GetValueOrDefault();
				ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(actual, writer);
			}
		}
		{
			int? val = value.SpeedParam;
			if (val != null)
			{
				int actual = val.GetValueOrDefault();
				ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(actual, writer);
			}
		}
		{
			int? val = value.CriticalParam;
			if (val != null)
			{
				int actual = val.GetValueOrDefault();
				ProtoBuf.ProtoWriter.WriteFieldHeader(11, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(actual, writer);
			}
		}
		{
			int? val = value.AvoidParam;
			if (val != null)
			{
				int actual = val.GetValueOrDefault();
				ProtoBuf.ProtoWriter.WriteFieldHeader(12, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(actual, writer);
			}
		}
		{
			int? val = value.GwaveParam;
			if (val != null)
			{
				int actual = val.GetValueOrDefault();
				ProtoBuf.ProtoWriter.WriteFieldHeader(13, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(actual, writer);
			}
		}
		{
			int? val = value.SkillParam;
			if (val != null)
			{
				int actual = val.GetValueOrDefault();
				ProtoBuf.ProtoWriter.WriteFieldHeader(14, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(actual, writer);
			}
		}
	}
	/// <summary>
	/// Reads a core record with the same field map as the core writer. It merges into value when
	/// one is given and otherwise creates the object on the first field.
	/// </summary>
	private static Ixvorio.GProject.Client.Models.PowerCoreMaster Read(Ixvorio.GProject.Client.Models.PowerCoreMaster value, ProtoBuf.ProtoReader reader)
	{
		int fieldNumber;
		while ((fieldNumber = reader.ReadFieldHeader()) > 0)
			switch (fieldNumber)
			{
				case 1:
				{
					if (value == null)
					{
						value = new Ixvorio.GProject.Client.Models.PowerCoreMaster();
						ProtoBuf.ProtoReader.NoteObject(value, reader);
					}
					value.PowerCoreMasterId = reader.ReadInt64();
					break;
				}
				case 2:
				{
					if (value == null)
					{
						value = new Ixvorio.GProject.Client.Models.PowerCoreMaster();
						ProtoBuf.ProtoReader.NoteObject(value, reader);
					}
					value.Level = reader.ReadInt32();
					break;
				}
				case 3:
				{
					if (value == null)
					{
						value = new Ixvorio.GProject.Client.Models.PowerCoreMaster();
						ProtoBuf.ProtoReader.NoteObject(value, reader);
					}
					// As with the other Name field, a null string from the reader leaves the
					// existing Name untouched.
					string val = reader.ReadString();
					if (val != null) value.Name = val;
					break;
				}
				case 4:
				{
					if (value == null)
					{
						value = new Ixvorio.GProject.Client.Models.PowerCoreMaster();
						ProtoBuf.ProtoReader.NoteObject(value, reader);
					}
					value.CoreType = reader.ReadInt32();
					break;
				}
				case 5:
				{
					if (value == null)
					{
						value = new Ixvorio.GProject.Client.Models.PowerCoreMaster();
						ProtoBuf.ProtoReader.NoteObject(value, reader);
					}
					value.ParamType = reader.ReadInt32();
					break;
				}
				case 6:
				{
					if (value == null)
					{
						value = new Ixvorio.GProject.Client.Models.PowerCoreMaster();
						ProtoBuf.ProtoReader.NoteObject(value, reader);
					}
					value.Rank = reader.ReadInt32();
					break;
				}
				case 7:
				{
					if (value == null)
					{
						value = new Ixvorio.GProject.Client.Models.PowerCoreMaster();
						ProtoBuf.ProtoReader.NoteObject(value, reader);
					}
					// Field 7 is HpParam here, while field 7 in the bonus-pattern record is Core4.
					// Data written by one writer and fed to the other reader would land in the
					// wrong members without any error.
					value.HpParam = reader.ReadInt32();
					break;
				}
				case 8:
				{
					if (value == null)
					{
						value = new Ixvorio.GProject.Client.Models.PowerCoreMaster();
						ProtoBuf.ProtoReader.NoteObject(value, reader);
					}
					value.AttackParam = reader.ReadInt32();
					break;
				}
				case 9:
				{
					if (value == null)
					{
						value = new Ixvorio.GProject.Client.Models.PowerCoreMaster();
						ProtoBuf.ProtoReader.NoteObject(value, reader);
					}
					value.DefenseParam = reader.ReadInt32();
					break;
				}
				case 10:
				{
					if (value == null)
					{
						value = new Ixvorio.GProject.Client.Models.PowerCoreMaster();
						ProtoBuf.ProtoReader.NoteObject(value, reader);
					}
					value.SpeedParam = reader.ReadInt32();
					break;
				}
				case 11:
				{
					if (value == null)
					{
						value = new Ixvorio.GProject.Client.Models.PowerCoreMaster();
						ProtoBuf.ProtoReader.NoteObject(value, reader);
					}
					value.CriticalParam = reader.ReadInt32();
					break;
				}
				case 12:
				{
					if (value == null)
					{
						value = new Ixvorio.GProject.Client.Models.PowerCoreMaster();
						ProtoBuf.ProtoReader.NoteObject(value, reader);
					}
					value.AvoidParam = reader.ReadInt32();
					break;
				}
				case 13:
				{
					if (value == null)
					{
						value = new Ixvorio.GProject.Client.Models.PowerCoreMaster();
						ProtoBuf.ProtoReader.NoteObject(value, reader);
					}
					value.GwaveParam = reader.ReadInt32();
					break;
				}
				case 14:
				{
					if (value == null)
					{
						value = new Ixvorio.GProject.Client.Models.PowerCoreMaster();
						ProtoBuf.ProtoReader.NoteObject(value, reader);
					}
					value.SkillParam = reader.ReadInt32();
					break;
				}
				// Field numbers above 14, or any other unknown number, are skipped and not stored
				// on this object.
				default:
				{
					if (value == null)
					{
						value = new Ixvorio.GProject.Client.Models.PowerCoreMaster();
						ProtoBuf.ProtoReader.NoteObject(value, reader);
					}
					reader.SkipField();
					break;
				}
			}
		// Ensures a non-null, registered result even when the message carried no fields at all.
		if (value == null)
		{
			value = new Ixvorio.GProject.Client.Models.PowerCoreMaster();
			ProtoBuf.ProtoReader.NoteObject(value, reader);
		}
		return value;
	}
	/// <summary>
	/// Serializes a PvP bonus record as four fields, after the same exact-type guard as the other
	/// writers. Fields 1 to 3 are the longs PvpBonusMasterId, PvpMatchingGroup and
	/// RewardGroupMasterId, and field 4 is the int BonusWeight. Each is omitted when zero.
	/// </summary>
	private static void Write(Ixvorio.GProject.Client.Models.PvpBonusMaster value, ProtoBuf.ProtoWriter writer)
	{
		if (((object)value).GetType() != typeof(Ixvorio.GProject.Client.Models.PvpBonusMaster)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Ixvorio.GProject.Client.Models.PvpBonusMaster), ((object)value).GetType());
		{
			long val = value.PvpBonusMasterId;
			if (val != (long)0)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt64(val, writer);
			}
		}
		{
			// PvpMatchingGroup is a long written as a varint, so small values stay short. For
			// example, 300 encodes as 0xAC 0x02 after the tag byte (2 << 3) | 0 = 16.
			long val = value.PvpMatchingGroup;
			if (val != (long)0)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt64(val, writer);
			}
		}
		{
			long val = value.RewardGroupMasterId;
			if (val != (long)0)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt64(val, writer);
			}
		}
		{
			// A zero BonusWeight is omitted like every other default here, so a record whose only
			// non-zero member is the weight writes just this one short field.
			int val = value.BonusWeight;
			if (val != (int)0)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(val, writer);
			}
		}
	}
}
