/*
 * Converts five achievement record types to and from the protobuf wire format, with a Write and a
 * Read method for each type and no reflection. Each Write emits fields in ascending field-number
 * order and leaves out ints and longs that are zero and strings that are null. Nullable options
 * are written whenever they hold a value, and the two DateTime fields are written every time. Each
 * Read loops over field headers, creates its instance on the first header, merges values into an
 * instance passed in, and skips field numbers it does not recognise. The field numbers differ from
 * type to type, so a Write and the Read for the same type must keep the same numbering.
 */
using Ixvorio.GProject.Client.Models;
using ProtoBuf;
using ProtoBuf.Meta;
using System;
using System.Collections.Generic;

public sealed partial class GodzillaClientSerializer : TypeModel
{
	/// <summary>
	/// Static, read-only table that maps a Type to an int; only the reference is fixed, not the
	/// entries, and this part of the class only declares it.
	/// </summary>
	private static readonly Dictionary<Type, int> knownTypes;

	/// <summary>
	/// Writes every non-default field of an AchievementNewMaster as a header followed by its
	/// payload, using field numbers 1 to 12 in order; value must not be null, because GetType is
	/// called on it before anything else.
	/// </summary>
	private static void Write(AchievementNewMaster value, ProtoWriter writer)
	{
		// Only the exact type is accepted: a subclass instance throws here instead of being
		// written without its extra members.
		if (((object)value).GetType() != typeof(AchievementNewMaster))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(AchievementNewMaster), ((object)value).GetType());
		}
		// Zero is never written, so a reader that starts from a new instance sees the field as
		// absent and keeps the property's default. For example, an AchievementMasterId of 0
		// produces no bytes, and a value of 5 produces a header for field 1 followed by a single
		// varint byte.
		long achievementMasterId = value.AchievementMasterId;
		if (achievementMasterId != 0)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
			ProtoWriter.WriteInt64(achievementMasterId, writer);
		}
		// WriteInt32 with WireType.Variant sign-extends negative values, so a negative tab type
		// costs ten bytes on the wire, while small positive values cost one.
		int achievementTabType = value.AchievementTabType;
		if (achievementTabType != 0)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteInt32(achievementTabType, writer);
		}
		int achievementType = value.AchievementType;
		if (achievementType != 0)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
			ProtoWriter.WriteInt32(achievementType, writer);
		}
		int achievementIsDay = value.AchievementIsDay;
		if (achievementIsDay != 0)
		{
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
			ProtoWriter.WriteInt32(achievementIsDay, writer);
		}
		// Unlike the plain ints, the nullable option is tested with HasValue and not against zero,
		// so an option of 0 is still written and reads back as 0, not null. A null option writes
		// nothing.
		long? achievementOptionId = value.AchievementOptionId;
		if (achievementOptionId.HasValue)
		{
			long valueOrDefault = achievementOptionId.GetValueOrDefault();
			ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
			ProtoWriter.WriteInt64(valueOrDefault, writer);
		}
		int achievementCount = value.AchievementCount;
		if (achievementCount != 0)
		{
			ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
			ProtoWriter.WriteInt32(achievementCount, writer);
		}
		// Only null is skipped; an empty string still produces a header for field 7 with a zero
		// length.
		string achievementText = value.AchievementText;
		if (achievementText != null)
		{
			ProtoWriter.WriteFieldHeader(7, WireType.String, writer);
			ProtoWriter.WriteString(achievementText, writer);
		}
		long rewardGroupMasterId = value.RewardGroupMasterId;
		if (rewardGroupMasterId != 0)
		{
			ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer);
			ProtoWriter.WriteInt64(rewardGroupMasterId, writer);
		}
		// StartTime and EndTime are written without any check, so even DateTime.MinValue goes out.
		// WireType.String marks them as length-prefixed, because BclHelpers encodes a DateTime as
		// a small nested message.
		DateTime startTime = value.StartTime;
		ProtoWriter.WriteFieldHeader(9, WireType.String, writer);
		BclHelpers.WriteDateTime(startTime, writer);
		DateTime endTime = value.EndTime;
		ProtoWriter.WriteFieldHeader(10, WireType.String, writer);
		BclHelpers.WriteDateTime(endTime, writer);
		string achievementTextBody = value.AchievementTextBody;
		if (achievementTextBody != null)
		{
			ProtoWriter.WriteFieldHeader(11, WireType.String, writer);
			ProtoWriter.WriteString(achievementTextBody, writer);
		}
		// SortId has the highest field number and closes the message; readers do not depend on
		// this order, because each field is matched by number.
		int sortId = value.SortId;
		if (sortId != 0)
		{
			ProtoWriter.WriteFieldHeader(12, WireType.Variant, writer);
			ProtoWriter.WriteInt32(sortId, writer);
		}
	}

	/// <summary>
	/// Reads AchievementNewMaster fields until the reader reports no further header. A non-null
	/// value is updated in place, so any field missing from the stream keeps its existing value. A
	/// null value is replaced by a new instance on the first header.
	/// </summary>
	private static AchievementNewMaster Read(AchievementNewMaster value, ProtoReader reader)
	{
		int field;
		// ReadFieldHeader returns zero or less at the end of the current message, which ends the
		// loop. If a field number repeats, the later occurrence overwrites the earlier one.
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			long longValue;
			if (field == 1)
			{
				// The instance is created lazily, inside each branch, so that every path through
				// the loop, including the skip of an unknown field, has an object to fill.
				if ((object)value == null)
				{
					AchievementNewMaster instance = new AchievementNewMaster();
					// NoteObject registers the new instance with the reader before any field is
					// read into it, so the reader's object tracking refers to the same object that
					// is returned.
					ProtoReader.NoteObject(instance, reader);
					value = instance;
				}
				longValue = reader.ReadInt64();
				value.AchievementMasterId = longValue;
				continue;
			}
			int intValue;
			if (field == 2)
			{
				if ((object)value == null)
				{
					AchievementNewMaster instance = new AchievementNewMaster();
					ProtoReader.NoteObject(instance, reader);
					value = instance;
				}
				intValue = reader.ReadInt32();
				value.AchievementTabType = intValue;
				continue;
			}
			if (field == 3)
			{
				if ((object)value == null)
				{
					AchievementNewMaster instance = new AchievementNewMaster();
					ProtoReader.NoteObject(instance, reader);
					value = instance;
				}
				intValue = reader.ReadInt32();
				value.AchievementType = intValue;
				continue;
			}
			if (field == 4)
			{
				if ((object)value == null)
				{
					AchievementNewMaster instance = new AchievementNewMaster();
					ProtoReader.NoteObject(instance, reader);
					value = instance;
				}
				intValue = reader.ReadInt32();
				value.AchievementIsDay = intValue;
				continue;
			}
			long? optionalValue;
			if (field == 5)
			{
				if ((object)value == null)
				{
					AchievementNewMaster instance = new AchievementNewMaster();
					ProtoReader.NoteObject(instance, reader);
					value = instance;
				}
				// ReadInt64 yields a plain long that converts implicitly to long?, so any field 5
				// that is present makes the option non-null, even when its value is 0.
				optionalValue = reader.ReadInt64();
				value.AchievementOptionId = optionalValue;
				continue;
			}
			if (field == 6)
			{
				if ((object)value == null)
				{
					AchievementNewMaster instance = new AchievementNewMaster();
					ProtoReader.NoteObject(instance, reader);
					value = instance;
				}
				intValue = reader.ReadInt32();
				value.AchievementCount = intValue;
				continue;
			}
			string text;
			if (field == 7)
			{
				if ((object)value == null)
				{
					AchievementNewMaster instance = new AchievementNewMaster();
					ProtoReader.NoteObject(instance, reader);
					value = instance;
				}
				// The null check keeps an existing AchievementText when the reader returns no
				// string, matching Write, which never sends a null.
				text = reader.ReadString();
				if (text != null)
				{
					value.AchievementText = text;
				}
				continue;
			}
			if (field == 8)
			{
				if ((object)value == null)
				{
					AchievementNewMaster instance = new AchievementNewMaster();
					ProtoReader.NoteObject(instance, reader);
					value = instance;
				}
				longValue = reader.ReadInt64();
				value.RewardGroupMasterId = longValue;
				continue;
			}
			DateTime dateTime;
			if (field == 9)
			{
				if ((object)value == null)
				{
					AchievementNewMaster instance = new AchievementNewMaster();
					ProtoReader.NoteObject(instance, reader);
					value = instance;
				}
				// This reads the nested DateTime message that BclHelpers.WriteDateTime produced
				// for field 9.
				dateTime = BclHelpers.ReadDateTime(reader);
				value.StartTime = dateTime;
				continue;
			}
			if (field == 10)
			{
				if ((object)value == null)
				{
					AchievementNewMaster instance = new AchievementNewMaster();
					ProtoReader.NoteObject(instance, reader);
					value = instance;
				}
				dateTime = BclHelpers.ReadDateTime(reader);
				value.EndTime = dateTime;
				continue;
			}
			if (field == 11)
			{
				if ((object)value == null)
				{
					AchievementNewMaster instance = new AchievementNewMaster();
					ProtoReader.NoteObject(instance, reader);
					value = instance;
				}
				text = reader.ReadString();
				if (text != null)
				{
					value.AchievementTextBody = text;
				}
				continue;
			}
			if (field == 12)
			{
				if ((object)value == null)
				{
					AchievementNewMaster instance = new AchievementNewMaster();
					ProtoReader.NoteObject(instance, reader);
					value = instance;
				}
				intValue = reader.ReadInt32();
				value.SortId = intValue;
				continue;
			}
			// Any field number other than 1 to 12 is consumed with SkipField according to its wire
			// type, so data with fields this method does not know about still reads; those values
			// are dropped.
			if ((object)value == null)
			{
				AchievementNewMaster instance = new AchievementNewMaster();
				ProtoReader.NoteObject(instance, reader);
				value = instance;
			}
			reader.SkipField();
		}
		// An empty message has no headers at all, so this creates and registers a default
		// instance, and Read never returns null.
		if ((object)value == null)
		{
			AchievementNewMaster instance = new AchievementNewMaster();
			ProtoReader.NoteObject(instance, reader);
			value = instance;
		}
		return value;
	}

	/// <summary>
	/// Writes the two id fields of an AchievementOptPointWeekMaster as fields 1 and 2, leaving out
	/// either one when it is zero; an object with both ids at zero produces an empty message.
	/// </summary>
	private static void Write(AchievementOptPointWeekMaster value, ProtoWriter writer)
	{
		if (((object)value).GetType() != typeof(AchievementOptPointWeekMaster))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(AchievementOptPointWeekMaster), ((object)value).GetType());
		}
		long achievementMasterId = value.AchievementMasterId;
		if (achievementMasterId != 0)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
			ProtoWriter.WriteInt64(achievementMasterId, writer);
		}
		long pointMasterId = value.PointMasterId;
		if (pointMasterId != 0)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteInt64(pointMasterId, writer);
		}
	}

	/// <summary>
	/// Reads fields 1 and 2 into the two ids and skips any other field. Like the other Read
	/// methods, it merges into a value that is passed in and creates one only when needed.
	/// </summary>
	private static AchievementOptPointWeekMaster Read(AchievementOptPointWeekMaster value, ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			long longValue;
			if (field == 1)
			{
				if ((object)value == null)
				{
					AchievementOptPointWeekMaster instance = new AchievementOptPointWeekMaster();
					ProtoReader.NoteObject(instance, reader);
					value = instance;
				}
				longValue = reader.ReadInt64();
				value.AchievementMasterId = longValue;
				continue;
			}
			if (field == 2)
			{
				if ((object)value == null)
				{
					AchievementOptPointWeekMaster instance = new AchievementOptPointWeekMaster();
					ProtoReader.NoteObject(instance, reader);
					value = instance;
				}
				longValue = reader.ReadInt64();
				value.PointMasterId = longValue;
				continue;
			}
			// Unknown fields still cause an instance to be created before they are skipped, so a
			// message that holds only unknown fields returns a fresh default object.
			if ((object)value == null)
			{
				AchievementOptPointWeekMaster instance = new AchievementOptPointWeekMaster();
				ProtoReader.NoteObject(instance, reader);
				value = instance;
			}
			reader.SkipField();
		}
		// This handles a message with no fields at all, which is what Write produces when both ids
		// are zero.
		if ((object)value == null)
		{
			AchievementOptPointWeekMaster instance = new AchievementOptPointWeekMaster();
			ProtoReader.NoteObject(instance, reader);
			value = instance;
		}
		return value;
	}

	/// <summary>
	/// Writes an AchievementPvpMaster. It shares most properties with AchievementNewMaster, but its
	/// numbering differs: the text body is field 8, the reward group is field 9 and the dates are
	/// fields 10 and 11, and there is no SortId.
	/// </summary>
	private static void Write(AchievementPvpMaster value, ProtoWriter writer)
	{
		if (((object)value).GetType() != typeof(AchievementPvpMaster))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(AchievementPvpMaster), ((object)value).GetType());
		}
		// The primary id of this type sits in field 1 like the other types' ids, but it comes from
		// AchievementPvpMasterId.
		long achievementPvpMasterId = value.AchievementPvpMasterId;
		if (achievementPvpMasterId != 0)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
			ProtoWriter.WriteInt64(achievementPvpMasterId, writer);
		}
		int achievementTabType = value.AchievementTabType;
		if (achievementTabType != 0)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteInt32(achievementTabType, writer);
		}
		int achievementType = value.AchievementType;
		if (achievementType != 0)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
			ProtoWriter.WriteInt32(achievementType, writer);
		}
		int achievementIsDay = value.AchievementIsDay;
		if (achievementIsDay != 0)
		{
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
			ProtoWriter.WriteInt32(achievementIsDay, writer);
		}
		long? achievementOptionId = value.AchievementOptionId;
		if (achievementOptionId.HasValue)
		{
			long valueOrDefault = achievementOptionId.GetValueOrDefault();
			ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
			ProtoWriter.WriteInt64(valueOrDefault, writer);
		}
		int achievementCount = value.AchievementCount;
		if (achievementCount != 0)
		{
			ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
			ProtoWriter.WriteInt32(achievementCount, writer);
		}
		string achievementText = value.AchievementText;
		if (achievementText != null)
		{
			ProtoWriter.WriteFieldHeader(7, WireType.String, writer);
			ProtoWriter.WriteString(achievementText, writer);
		}
		// The text body comes directly after the title here. A reader that used the
		// AchievementNewMaster numbering would parse field 8 as a length-prefixed string and fail
		// to read it as an int64 reward id.
		string achievementTextBody = value.AchievementTextBody;
		if (achievementTextBody != null)
		{
			ProtoWriter.WriteFieldHeader(8, WireType.String, writer);
			ProtoWriter.WriteString(achievementTextBody, writer);
		}
		long rewardGroupMasterId = value.RewardGroupMasterId;
		if (rewardGroupMasterId != 0)
		{
			ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer);
			ProtoWriter.WriteInt64(rewardGroupMasterId, writer);
		}
		// Both dates are written unconditionally, as in the other types, so the output always
		// contains at least fields 10 and 11.
		DateTime startTime = value.StartTime;
		ProtoWriter.WriteFieldHeader(10, WireType.String, writer);
		BclHelpers.WriteDateTime(startTime, writer);
		DateTime endTime = value.EndTime;
		ProtoWriter.WriteFieldHeader(11, WireType.String, writer);
		BclHelpers.WriteDateTime(endTime, writer);
	}

	/// <summary>
	/// Reads an AchievementPvpMaster by the numbering used in the matching Write. The structure is
	/// the same as the other Read methods: lazy creation, in-place merge, and SkipField for unknown
	/// numbers.
	/// </summary>
	private static AchievementPvpMaster Read(AchievementPvpMaster value, ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			long longValue;
			if (field == 1)
			{
				if ((object)value == null)
				{
					AchievementPvpMaster instance = new AchievementPvpMaster();
					ProtoReader.NoteObject(instance, reader);
					value = instance;
				}
				longValue = reader.ReadInt64();
				value.AchievementPvpMasterId = longValue;
				continue;
			}
			int intValue;
			if (field == 2)
			{
				if ((object)value == null)
				{
					AchievementPvpMaster instance = new AchievementPvpMaster();
					ProtoReader.NoteObject(instance, reader);
					value = instance;
				}
				intValue = reader.ReadInt32();
				value.AchievementTabType = intValue;
				continue;
			}
			if (field == 3)
			{
				if ((object)value == null)
				{
					AchievementPvpMaster instance = new AchievementPvpMaster();
					ProtoReader.NoteObject(instance, reader);
					value = instance;
				}
				intValue = reader.ReadInt32();
				value.AchievementType = intValue;
				continue;
			}
			if (field == 4)
			{
				if ((object)value == null)
				{
					AchievementPvpMaster instance = new AchievementPvpMaster();
					ProtoReader.NoteObject(instance, reader);
					value = instance;
				}
				intValue = reader.ReadInt32();
				value.AchievementIsDay = intValue;
				continue;
			}
			long? optionalValue;
			if (field == 5)
			{
				if ((object)value == null)
				{
					AchievementPvpMaster instance = new AchievementPvpMaster();
					ProtoReader.NoteObject(instance, reader);
					value = instance;
				}
				optionalValue = reader.ReadInt64();
				value.AchievementOptionId = optionalValue;
				continue;
			}
			if (field == 6)
			{
				if ((object)value == null)
				{
					AchievementPvpMaster instance = new AchievementPvpMaster();
					ProtoReader.NoteObject(instance, reader);
					value = instance;
				}
				intValue = reader.ReadInt32();
				value.AchievementCount = intValue;
				continue;
			}
			string text;
			if (field == 7)
			{
				if ((object)value == null)
				{
					AchievementPvpMaster instance = new AchievementPvpMaster();
					ProtoReader.NoteObject(instance, reader);
					value = instance;
				}
				text = reader.ReadString();
				if (text != null)
				{
					value.AchievementText = text;
				}
				continue;
			}
			if (field == 8)
			{
				if ((object)value == null)
				{
					AchievementPvpMaster instance = new AchievementPvpMaster();
					ProtoReader.NoteObject(instance, reader);
					value = instance;
				}
				// Field 8 is a string in this type. The null check leaves an existing
				// AchievementTextBody in place when no string comes back.
				text = reader.ReadString();
				if (text != null)
				{
					value.AchievementTextBody = text;
				}
				continue;
			}
			if (field == 9)
			{
				if ((object)value == null)
				{
					AchievementPvpMaster instance = new AchievementPvpMaster();
					ProtoReader.NoteObject(instance, reader);
					value = instance;
				}
				// The reward group id arrives in field 9 here, not in field 8 as it does for
				// AchievementNewMaster.
				longValue = reader.ReadInt64();
				value.RewardGroupMasterId = longValue;
				continue;
			}
			DateTime dateTime;
			if (field == 10)
			{
				if ((object)value == null)
				{
					AchievementPvpMaster instance = new AchievementPvpMaster();
					ProtoReader.NoteObject(instance, reader);
					value = instance;
				}
				dateTime = BclHelpers.ReadDateTime(reader);
				value.StartTime = dateTime;
				continue;
			}
			if (field == 11)
			{
				if ((object)value == null)
				{
					AchievementPvpMaster instance = new AchievementPvpMaster();
					ProtoReader.NoteObject(instance, reader);
					value = instance;
				}
				dateTime = BclHelpers.ReadDateTime(reader);
				value.EndTime = dateTime;
				continue;
			}
			// Fields above 11 are skipped, including field 12, which carries SortId for
			// AchievementNewMaster and has no counterpart in this type.
			if ((object)value == null)
			{
				AchievementPvpMaster instance = new AchievementPvpMaster();
				ProtoReader.NoteObject(instance, reader);
				value = instance;
			}
			reader.SkipField();
		}
		// This guarantees a non-null result when the stream for this object holds no fields.
		if ((object)value == null)
		{
			AchievementPvpMaster instance = new AchievementPvpMaster();
			ProtoReader.NoteObject(instance, reader);
			value = instance;
		}
		return value;
	}

	/// <summary>
	/// Writes an AchievementSerial as at most two fields: the master id as a varint in field 1 and
	/// the serial text as a length-prefixed string in field 2.
	/// </summary>
	private static void Write(AchievementSerial value, ProtoWriter writer)
	{
		if (((object)value).GetType() != typeof(AchievementSerial))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(AchievementSerial), ((object)value).GetType());
		}
		long achievementSerialMasterId = value.AchievementSerialMasterId;
		if (achievementSerialMasterId != 0)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
			ProtoWriter.WriteInt64(achievementSerialMasterId, writer);
		}
		// A null serial value is left out, but an empty one is written with a zero length, so an
		// empty string reads back as an empty string.
		string achievementSerialVal = value.AchievementSerialVal;
		if (achievementSerialVal != null)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
			ProtoWriter.WriteString(achievementSerialVal, writer);
		}
	}

	/// <summary>
	/// Reads the two fields of an AchievementSerial. Because the locals are scoped to each branch,
	/// this Read is shorter, but its control flow matches the others.
	/// </summary>
	private static AchievementSerial Read(AchievementSerial value, ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			if (field == 1)
			{
				if ((object)value == null)
				{
					AchievementSerial instance = new AchievementSerial();
					ProtoReader.NoteObject(instance, reader);
					value = instance;
				}
				long longValue = reader.ReadInt64();
				value.AchievementSerialMasterId = longValue;
				continue;
			}
			if (field == 2)
			{
				if ((object)value == null)
				{
					AchievementSerial instance = new AchievementSerial();
					ProtoReader.NoteObject(instance, reader);
					value = instance;
				}
				// The null check means a missing or null string never clears a serial value that
				// was already set on an instance passed in.
				string text = reader.ReadString();
				if (text != null)
				{
					value.AchievementSerialVal = text;
				}
				continue;
			}
			if ((object)value == null)
			{
				AchievementSerial instance = new AchievementSerial();
				ProtoReader.NoteObject(instance, reader);
				value = instance;
			}
			// Skipping keeps the reader aligned on the next header; without it, the payload bytes
			// of an unknown field would be parsed as a header.
			reader.SkipField();
		}
		if ((object)value == null)
		{
			// A zero-length message from Write, with both fields at their defaults, comes back as
			// a new default instance.
			AchievementSerial instance = new AchievementSerial();
			ProtoReader.NoteObject(instance, reader);
			value = instance;
		}
		return value;
	}

	/// <summary>
	/// Writes an AchievementSerialMaster using its own numbering: type in field 2, option in field
	/// 3, count in field 4, the two texts in fields 5 and 6, and the dates in fields 7 and 8. There
	/// are no tab, day or reward fields.
	/// </summary>
	private static void Write(AchievementSerialMaster value, ProtoWriter writer)
	{
		if (((object)value).GetType() != typeof(AchievementSerialMaster))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(AchievementSerialMaster), ((object)value).GetType());
		}
		long achievementSerialMasterId = value.AchievementSerialMasterId;
		if (achievementSerialMasterId != 0)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
			ProtoWriter.WriteInt64(achievementSerialMasterId, writer);
		}
		int achievementType = value.AchievementType;
		if (achievementType != 0)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteInt32(achievementType, writer);
		}
		// As in the other types, the option goes out whenever it has a value, so that 0 and null
		// stay distinct after a round trip.
		long? achievementOptionId = value.AchievementOptionId;
		if (achievementOptionId.HasValue)
		{
			long valueOrDefault = achievementOptionId.GetValueOrDefault();
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
			ProtoWriter.WriteInt64(valueOrDefault, writer);
		}
		int achievementCount = value.AchievementCount;
		if (achievementCount != 0)
		{
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
			ProtoWriter.WriteInt32(achievementCount, writer);
		}
		string achievementText = value.AchievementText;
		if (achievementText != null)
		{
			ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
			ProtoWriter.WriteString(achievementText, writer);
		}
		string achievementTextBody = value.AchievementTextBody;
		if (achievementTextBody != null)
		{
			ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
			ProtoWriter.WriteString(achievementTextBody, writer);
		}
		// The dates close the message and are always present, so even an otherwise default object
		// serializes to a non-empty message.
		DateTime startTime = value.StartTime;
		ProtoWriter.WriteFieldHeader(7, WireType.String, writer);
		BclHelpers.WriteDateTime(startTime, writer);
		DateTime endTime = value.EndTime;
		ProtoWriter.WriteFieldHeader(8, WireType.String, writer);
		BclHelpers.WriteDateTime(endTime, writer);
	}

	/// <summary>
	/// Reads an AchievementSerialMaster with the numbering used by its Write, merging into value
	/// when one is supplied and creating and registering an instance otherwise.
	/// </summary>
	private static AchievementSerialMaster Read(AchievementSerialMaster value, ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			long longValue;
			if (field == 1)
			{
				if ((object)value == null)
				{
					AchievementSerialMaster instance = new AchievementSerialMaster();
					ProtoReader.NoteObject(instance, reader);
					value = instance;
				}
				longValue = reader.ReadInt64();
				value.AchievementSerialMasterId = longValue;
				continue;
			}
			int intValue;
			if (field == 2)
			{
				if ((object)value == null)
				{
					AchievementSerialMaster instance = new AchievementSerialMaster();
					ProtoReader.NoteObject(instance, reader);
					value = instance;
				}
				intValue = reader.ReadInt32();
				value.AchievementType = intValue;
				continue;
			}
			long? optionalValue;
			if (field == 3)
			{
				if ((object)value == null)
				{
					AchievementSerialMaster instance = new AchievementSerialMaster();
					ProtoReader.NoteObject(instance, reader);
					value = instance;
				}
				// Any field 3 that is present sets the option to a value. An option that was
				// non-null on an existing instance stays non-null, because no field can set it
				// back to null.
				optionalValue = reader.ReadInt64();
				value.AchievementOptionId = optionalValue;
				continue;
			}
			if (field == 4)
			{
				if ((object)value == null)
				{
					AchievementSerialMaster instance = new AchievementSerialMaster();
					ProtoReader.NoteObject(instance, reader);
					value = instance;
				}
				intValue = reader.ReadInt32();
				value.AchievementCount = intValue;
				continue;
			}
			string text;
			if (field == 5)
			{
				if ((object)value == null)
				{
					AchievementSerialMaster instance = new AchievementSerialMaster();
					ProtoReader.NoteObject(instance, reader);
					value = instance;
				}
				text = reader.ReadString();
				if (text != null)
				{
					value.AchievementText = text;
				}
				continue;
			}
			if (field == 6)
			{
				if ((object)value == null)
				{
					AchievementSerialMaster instance = new AchievementSerialMaster();
					ProtoReader.NoteObject(instance, reader);
					value = instance;
				}
				text = reader.ReadString();
				if (text != null)
				{
					value.AchievementTextBody = text;
				}
				continue;
			}
			DateTime dateTime;
			if (field == 7)
			{
				if ((object)value == null)
				{
					AchievementSerialMaster instance = new AchievementSerialMaster();
					ProtoReader.NoteObject(instance, reader);
					value = instance;
				}
				dateTime = BclHelpers.ReadDateTime(reader);
				value.StartTime = dateTime;
				continue;
			}
			if (field == 8)
			{
				if ((object)value == null)
				{
					AchievementSerialMaster instance = new AchievementSerialMaster();
					ProtoReader.NoteObject(instance, reader);
					value = instance;
				}
				// The end time is read from the nested DateTime message that Write placed in field
				// 8.
				dateTime = BclHelpers.ReadDateTime(reader);
				value.EndTime = dateTime;
				continue;
			}
			if ((object)value == null)
			{
				AchievementSerialMaster instance = new AchievementSerialMaster();
				ProtoReader.NoteObject(instance, reader);
				value = instance;
			}
			// Field numbers above 8 are consumed and discarded, so data written with the wider
			// numbering of another type would be partly skipped, not rejected.
			reader.SkipField();
		}
		// This handles a message with no fields at all and makes the method return a registered
		// instance in every case.
		if ((object)value == null)
		{
			AchievementSerialMaster instance = new AchievementSerialMaster();
			ProtoReader.NoteObject(instance, reader);
			value = instance;
		}
		return value;
	}
}
