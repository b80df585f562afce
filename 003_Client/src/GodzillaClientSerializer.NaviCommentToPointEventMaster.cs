/*
 * Serializes and deserializes several master-data record types for the protobuf-net TypeModel,
 * with a paired Write and Read per type. Each Write first rejects any instance whose runtime type
 * is not exactly the declared type. It then emits each property as a numbered field. Numeric
 * fields equal to zero and null strings are left out, while DateTime fields are written in every
 * case. Each Read loops over incoming field headers and assigns values by field number. It creates
 * the target object lazily when the caller passes null, and it skips unknown fields, so the field
 * numbers used in a type's Write and Read must stay identical.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using System;
using Ixvorio.GProject.Client.Models;

public sealed partial class GodzillaClientSerializer : TypeModel
{
	#region Pre-compiled serializers

	/// <summary>
	/// Writes nine fields numbered 1 to 9, skipping any that hold the default value. For example,
	/// NaviId = 5 with everything else zero or null produces only the tag byte 0x08 ((1 &lt;&lt; 3)
	/// | Variant) and the varint 5. A reader then leaves the other properties at whatever the
	/// constructor set.
	/// </summary>
	private static void Write(NaviCommentMaster obj, ProtoWriter dest)
	{
		// The comparison is an exact type match, so an instance of a derived class is rejected
		// through ThrowUnexpectedSubtype instead of being written with only these base fields.
		Type type = obj.GetType();
		if (type != typeof(NaviCommentMaster))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(NaviCommentMaster), type);
		}
		// Zero is treated as absent, so a stored NaviId of 0 cannot be told apart on the wire from
		// a missing field.
		long naviId = obj.NaviId;
		if (naviId != 0L)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			ProtoWriter.WriteInt64(naviId, dest);
		}
		long commentGroupId = obj.CommentGroupId;
		if (commentGroupId != 0L)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
			ProtoWriter.WriteInt64(commentGroupId, dest);
		}
		int orderId = obj.OrderId;
		if (orderId != 0)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
			ProtoWriter.WriteInt32(orderId, dest);
		}
		int navicharaId = obj.NavicharaId;
		if (navicharaId != 0)
		{
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
			ProtoWriter.WriteInt32(navicharaId, dest);
		}
		int cutinType = obj.CutinType;
		if (cutinType != 0)
		{
			ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
			ProtoWriter.WriteInt32(cutinType, dest);
		}
		int emotionType = obj.EmotionType;
		if (emotionType != 0)
		{
			ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
			ProtoWriter.WriteInt32(emotionType, dest);
		}
		// Only null is skipped here. A zero-length string still gets a header and a zero length
		// prefix, so the reader assigns it rather than keeping the previous value.
		string serif = obj.Serif;
		if (serif != null)
		{
			ProtoWriter.WriteFieldHeader(7, WireType.String, dest);
			ProtoWriter.WriteString(serif, dest);
		}
		int position = obj.Position;
		if (position != 0)
		{
			ProtoWriter.WriteFieldHeader(8, WireType.Variant, dest);
			ProtoWriter.WriteInt32(position, dest);
		}
		long pointMasterId = obj.PointMasterId;
		if (pointMasterId != 0L)
		{
			ProtoWriter.WriteFieldHeader(9, WireType.Variant, dest);
			ProtoWriter.WriteInt64(pointMasterId, dest);
		}
	}

	/// <summary>
	/// The obj argument is either null, which builds a new instance, or an existing instance whose
	/// properties are overwritten field by field as the stream supplies them (merge). The loop ends
	/// when ReadFieldHeader returns zero or less, meaning the message or group has no more fields.
	/// </summary>
	private static NaviCommentMaster Read(NaviCommentMaster obj, ProtoReader source)
	{
		int fieldNumber;
		while ((fieldNumber = source.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
				case 1:
				{
					// The instance is created on the first field seen and registered with the
					// reader through NoteObject before any property is set. Each case repeats this
					// check because the order of fields in the stream is not fixed.
					if (obj == null)
					{
						object obj2 = new NaviCommentMaster();
						ProtoReader.NoteObject(obj2, source);
						obj = (NaviCommentMaster)obj2;
					}
					// ReadInt64 matches the Variant wire type and Int64 encoding used for field 1
					// by Write.
					long num = source.ReadInt64();
					obj.NaviId = num;
					continue;
				}
				case 2:
				{
					if (obj == null)
					{
						object obj3 = new NaviCommentMaster();
						ProtoReader.NoteObject(obj3, source);
						obj = (NaviCommentMaster)obj3;
					}
					long commentGroupId = source.ReadInt64();
					obj.CommentGroupId = commentGroupId;
					continue;
				}
				case 3:
				{
					if (obj == null)
					{
						object obj4 = new NaviCommentMaster();
						ProtoReader.NoteObject(obj4, source);
						obj = (NaviCommentMaster)obj4;
					}
					int orderId = source.ReadInt32();
					obj.OrderId = orderId;
					continue;
				}
				case 4:
				{
					if (obj == null)
					{
						object obj5 = new NaviCommentMaster();
						ProtoReader.NoteObject(obj5, source);
						obj = (NaviCommentMaster)obj5;
					}
					int navicharaId = source.ReadInt32();
					obj.NavicharaId = navicharaId;
					continue;
				}
				case 5:
				{
					if (obj == null)
					{
						object obj6 = new NaviCommentMaster();
						ProtoReader.NoteObject(obj6, source);
						obj = (NaviCommentMaster)obj6;
					}
					int cutinType = source.ReadInt32();
					obj.CutinType = cutinType;
					continue;
				}
				case 6:
				{
					if (obj == null)
					{
						object obj7 = new NaviCommentMaster();
						ProtoReader.NoteObject(obj7, source);
						obj = (NaviCommentMaster)obj7;
					}
					int emotionType = source.ReadInt32();
					obj.EmotionType = emotionType;
					continue;
				}
				case 7:
				{
					if (obj == null)
					{
						object obj8 = new NaviCommentMaster();
						ProtoReader.NoteObject(obj8, source);
						obj = (NaviCommentMaster)obj8;
					}
					// A null result is not assigned, so an existing Serif on a merged instance is
					// kept in that case.
					string text = source.ReadString();
					if (text != null)
					{
						obj.Serif = text;
					}
					continue;
				}
				case 8:
				{
					if (obj == null)
					{
						object obj9 = new NaviCommentMaster();
						ProtoReader.NoteObject(obj9, source);
						obj = (NaviCommentMaster)obj9;
					}
					int position = source.ReadInt32();
					obj.Position = position;
					continue;
				}
				case 9:
				{
					if (obj == null)
					{
						object obj10 = new NaviCommentMaster();
						ProtoReader.NoteObject(obj10, source);
						obj = (NaviCommentMaster)obj10;
					}
					long pointMasterId = source.ReadInt64();
					obj.PointMasterId = pointMasterId;
					continue;
				}
			}
			// Reached only for field numbers outside 1 to 9. The object is still created so the
			// return value is non-null. SkipField then consumes the unknown payload according to
			// its wire type, which keeps the loop aligned on the next header.
			if (obj == null)
			{
				object obj11 = new NaviCommentMaster();
				ProtoReader.NoteObject(obj11, source);
				obj = (NaviCommentMaster)obj11;
			}
			source.SkipField();
		}
		// An empty message with no fields still yields a fresh, registered instance, so this
		// method returns null only if an exception interrupts it.
		if (obj == null)
		{
			object obj12 = new NaviCommentMaster();
			ProtoReader.NoteObject(obj12, source);
			obj = (NaviCommentMaster)obj12;
		}
		return obj;
	}

	/// <summary>
	/// Fields 1 to 3 are skipped when zero. StartTime and EndTime (fields 4 and 5) are written
	/// unconditionally, so even a default DateTime produces bytes, and every message of this type
	/// carries both dates.
	/// </summary>
	private static void Write(OgbNewsBonusMaster obj, ProtoWriter dest)
	{
		Type type = obj.GetType();
		if (type != typeof(OgbNewsBonusMaster))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(OgbNewsBonusMaster), type);
		}
		int newsMasterId = obj.NewsMasterId;
		if (newsMasterId != 0)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			ProtoWriter.WriteInt32(newsMasterId, dest);
		}
		long rewardGroupMasterId = obj.RewardGroupMasterId;
		if (rewardGroupMasterId != 0L)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
			ProtoWriter.WriteInt64(rewardGroupMasterId, dest);
		}
		int param = obj.Param;
		if (param != 0)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
			ProtoWriter.WriteInt32(param, dest);
		}
		DateTime startTime = obj.StartTime;
		// WireType.String (length-delimited) is the header BclHelpers.WriteDateTime expects,
		// because it writes the date as a nested value. The header and the helper must change
		// together.
		ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
		BclHelpers.WriteDateTime(startTime, dest);
		DateTime endTime = obj.EndTime;
		ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
		BclHelpers.WriteDateTime(endTime, dest);
	}

	/// <summary>
	/// Mirrors the five fields of the matching Write. Fields 4 and 5 are decoded by
	/// BclHelpers.ReadDateTime, which consumes the nested value that WriteDateTime produced.
	/// </summary>
	private static OgbNewsBonusMaster Read(OgbNewsBonusMaster obj, ProtoReader source)
	{
		int fieldNumber;
		while ((fieldNumber = source.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
				case 1:
				{
					if (obj == null)
					{
						object obj2 = new OgbNewsBonusMaster();
						ProtoReader.NoteObject(obj2, source);
						obj = (OgbNewsBonusMaster)obj2;
					}
					int newsMasterId = source.ReadInt32();
					obj.NewsMasterId = newsMasterId;
					continue;
				}
				case 2:
				{
					if (obj == null)
					{
						object obj3 = new OgbNewsBonusMaster();
						ProtoReader.NoteObject(obj3, source);
						obj = (OgbNewsBonusMaster)obj3;
					}
					long rewardGroupMasterId = source.ReadInt64();
					obj.RewardGroupMasterId = rewardGroupMasterId;
					continue;
				}
				case 3:
				{
					if (obj == null)
					{
						object obj4 = new OgbNewsBonusMaster();
						ProtoReader.NoteObject(obj4, source);
						obj = (OgbNewsBonusMaster)obj4;
					}
					int param = source.ReadInt32();
					obj.Param = param;
					continue;
				}
				case 4:
				{
					if (obj == null)
					{
						object obj5 = new OgbNewsBonusMaster();
						ProtoReader.NoteObject(obj5, source);
						obj = (OgbNewsBonusMaster)obj5;
					}
					// If a stream lacks field 4, StartTime is never assigned and keeps the value
					// the constructor or the merged instance already had.
					DateTime startTime = BclHelpers.ReadDateTime(source);
					obj.StartTime = startTime;
					continue;
				}
				case 5:
				{
					if (obj == null)
					{
						object obj6 = new OgbNewsBonusMaster();
						ProtoReader.NoteObject(obj6, source);
						obj = (OgbNewsBonusMaster)obj6;
					}
					DateTime endTime = BclHelpers.ReadDateTime(source);
					obj.EndTime = endTime;
					continue;
				}
			}
			// Any field number other than 1 to 5 is skipped, after making sure an instance exists
			// to return.
			if (obj == null)
			{
				object obj7 = new OgbNewsBonusMaster();
				ProtoReader.NoteObject(obj7, source);
				obj = (OgbNewsBonusMaster)obj7;
			}
			source.SkipField();
		}
		if (obj == null)
		{
			object obj8 = new OgbNewsBonusMaster();
			ProtoReader.NoteObject(obj8, source);
			obj = (OgbNewsBonusMaster)obj8;
		}
		return obj;
	}

	/// <summary>
	/// Six fields, with strings at numbers 2 and 4 and int32 values elsewhere. The property
	/// PymentItemMasterId is read into a local and written as field 1.
	/// </summary>
	private static void Write(PaymentItemMaster obj, ProtoWriter dest)
	{
		Type type = obj.GetType();
		if (type != typeof(PaymentItemMaster))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(PaymentItemMaster), type);
		}
		int paymentItemMasterId = obj.PymentItemMasterId;
		if (paymentItemMasterId != 0)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			ProtoWriter.WriteInt32(paymentItemMasterId, dest);
		}
		// Null strings are omitted, but zero-length ones are written, matching the handling in the
		// other Write methods.
		string name = obj.Name;
		if (name != null)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
			ProtoWriter.WriteString(name, dest);
		}
		int price = obj.Price;
		if (price != 0)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
			ProtoWriter.WriteInt32(price, dest);
		}
		string productId = obj.ProductId;
		if (productId != null)
		{
			ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
			ProtoWriter.WriteString(productId, dest);
		}
		int num = obj.Num;
		if (num != 0)
		{
			ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
			ProtoWriter.WriteInt32(num, dest);
		}
		int sortId = obj.SortId;
		if (sortId != 0)
		{
			ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
			ProtoWriter.WriteInt32(sortId, dest);
		}
	}

	/// <summary>
	/// Reads fields 1 to 6 into a new or existing instance. Fields 2 and 4 apply the null guard on
	/// strings, so a merged instance keeps its old Name or ProductId when ReadString gives null.
	/// </summary>
	private static PaymentItemMaster Read(PaymentItemMaster obj, ProtoReader source)
	{
		int fieldNumber;
		while ((fieldNumber = source.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
				case 1:
				{
					if (obj == null)
					{
						object obj2 = new PaymentItemMaster();
						ProtoReader.NoteObject(obj2, source);
						obj = (PaymentItemMaster)obj2;
					}
					// Field 1 is assigned back to PymentItemMasterId, the same property Write
					// reads from, so the round trip is symmetric.
					int paymentItemMasterId = source.ReadInt32();
					obj.PymentItemMasterId = paymentItemMasterId;
					continue;
				}
				case 2:
				{
					if (obj == null)
					{
						object obj3 = new PaymentItemMaster();
						ProtoReader.NoteObject(obj3, source);
						obj = (PaymentItemMaster)obj3;
					}
					string text = source.ReadString();
					if (text != null)
					{
						obj.Name = text;
					}
					continue;
				}
				case 3:
				{
					if (obj == null)
					{
						object obj4 = new PaymentItemMaster();
						ProtoReader.NoteObject(obj4, source);
						obj = (PaymentItemMaster)obj4;
					}
					int price = source.ReadInt32();
					obj.Price = price;
					continue;
				}
				case 4:
				{
					if (obj == null)
					{
						object obj5 = new PaymentItemMaster();
						ProtoReader.NoteObject(obj5, source);
						obj = (PaymentItemMaster)obj5;
					}
					string text2 = source.ReadString();
					if (text2 != null)
					{
						obj.ProductId = text2;
					}
					continue;
				}
				case 5:
				{
					if (obj == null)
					{
						object obj6 = new PaymentItemMaster();
						ProtoReader.NoteObject(obj6, source);
						obj = (PaymentItemMaster)obj6;
					}
					int num = source.ReadInt32();
					obj.Num = num;
					continue;
				}
				case 6:
				{
					if (obj == null)
					{
						object obj7 = new PaymentItemMaster();
						ProtoReader.NoteObject(obj7, source);
						obj = (PaymentItemMaster)obj7;
					}
					int sortId = source.ReadInt32();
					obj.SortId = sortId;
					continue;
				}
			}
			// Unknown field numbers are skipped after ensuring an instance exists.
			if (obj == null)
			{
				object obj8 = new PaymentItemMaster();
				ProtoReader.NoteObject(obj8, source);
				obj = (PaymentItemMaster)obj8;
			}
			source.SkipField();
		}
		if (obj == null)
		{
			object obj9 = new PaymentItemMaster();
			ProtoReader.NoteObject(obj9, source);
			obj = (PaymentItemMaster)obj9;
		}
		return obj;
	}

	/// <summary>
	/// Eight fields, all int32 except Exp (field 2), which is int64. Every field is skipped when
	/// zero. For example, a level row with Level = 1 and Exp = 0 writes only field 1.
	/// </summary>
	private static void Write(PlayerLevelMaster obj, ProtoWriter dest)
	{
		Type type = obj.GetType();
		if (type != typeof(PlayerLevelMaster))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(PlayerLevelMaster), type);
		}
		int level = obj.Level;
		if (level != 0)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			ProtoWriter.WriteInt32(level, dest);
		}
		long exp = obj.Exp;
		if (exp != 0L)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
			ProtoWriter.WriteInt64(exp, dest);
		}
		int friendLimit = obj.FriendLimit;
		if (friendLimit != 0)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
			ProtoWriter.WriteInt32(friendLimit, dest);
		}
		// The property St is copied into the local sT and written as field 4.
		int sT = obj.St;
		if (sT != 0)
		{
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
			ProtoWriter.WriteInt32(sT, dest);
		}
		int pvpSt = obj.PvpSt;
		if (pvpSt != 0)
		{
			ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
			ProtoWriter.WriteInt32(pvpSt, dest);
		}
		int monsterLimit = obj.MonsterLimit;
		if (monsterLimit != 0)
		{
			ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
			ProtoWriter.WriteInt32(monsterLimit, dest);
		}
		int missionMonsterLimit = obj.MissionMonsterLimit;
		if (missionMonsterLimit != 0)
		{
			ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest);
			ProtoWriter.WriteInt32(missionMonsterLimit, dest);
		}
		int expAdd = obj.ExpAdd;
		if (expAdd != 0)
		{
			ProtoWriter.WriteFieldHeader(8, WireType.Variant, dest);
			ProtoWriter.WriteInt32(expAdd, dest);
		}
	}

	/// <summary>
	/// Reads fields 1 to 8, each a single varint. Exp uses ReadInt64 to match the Int64 write,
	/// while the rest use ReadInt32.
	/// </summary>
	private static PlayerLevelMaster Read(PlayerLevelMaster obj, ProtoReader source)
	{
		int fieldNumber;
		while ((fieldNumber = source.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
				case 1:
				{
					if (obj == null)
					{
						object obj2 = new PlayerLevelMaster();
						ProtoReader.NoteObject(obj2, source);
						obj = (PlayerLevelMaster)obj2;
					}
					int level = source.ReadInt32();
					obj.Level = level;
					continue;
				}
				case 2:
				{
					if (obj == null)
					{
						object obj3 = new PlayerLevelMaster();
						ProtoReader.NoteObject(obj3, source);
						obj = (PlayerLevelMaster)obj3;
					}
					long exp = source.ReadInt64();
					obj.Exp = exp;
					continue;
				}
				case 3:
				{
					if (obj == null)
					{
						object obj4 = new PlayerLevelMaster();
						ProtoReader.NoteObject(obj4, source);
						obj = (PlayerLevelMaster)obj4;
					}
					int friendLimit = source.ReadInt32();
					obj.FriendLimit = friendLimit;
					continue;
				}
				case 4:
				{
					if (obj == null)
					{
						object obj5 = new PlayerLevelMaster();
						ProtoReader.NoteObject(obj5, source);
						obj = (PlayerLevelMaster)obj5;
					}
					// Field 4 goes back into St, pairing with the write of St as field 4.
					int sT = source.ReadInt32();
					obj.St = sT;
					continue;
				}
				case 5:
				{
					if (obj == null)
					{
						object obj6 = new PlayerLevelMaster();
						ProtoReader.NoteObject(obj6, source);
						obj = (PlayerLevelMaster)obj6;
					}
					int pvpSt = source.ReadInt32();
					obj.PvpSt = pvpSt;
					continue;
				}
				case 6:
				{
					if (obj == null)
					{
						object obj7 = new PlayerLevelMaster();
						ProtoReader.NoteObject(obj7, source);
						obj = (PlayerLevelMaster)obj7;
					}
					int monsterLimit = source.ReadInt32();
					obj.MonsterLimit = monsterLimit;
					continue;
				}
				case 7:
				{
					if (obj == null)
					{
						object obj8 = new PlayerLevelMaster();
						ProtoReader.NoteObject(obj8, source);
						obj = (PlayerLevelMaster)obj8;
					}
					int missionMonsterLimit = source.ReadInt32();
					obj.MissionMonsterLimit = missionMonsterLimit;
					continue;
				}
				case 8:
				{
					if (obj == null)
					{
						object obj9 = new PlayerLevelMaster();
						ProtoReader.NoteObject(obj9, source);
						obj = (PlayerLevelMaster)obj9;
					}
					int expAdd = source.ReadInt32();
					obj.ExpAdd = expAdd;
					continue;
				}
			}
			// Unknown fields are skipped after creating the instance if none exists yet.
			if (obj == null)
			{
				object obj10 = new PlayerLevelMaster();
				ProtoReader.NoteObject(obj10, source);
				obj = (PlayerLevelMaster)obj10;
			}
			source.SkipField();
		}
		if (obj == null)
		{
			object obj11 = new PlayerLevelMaster();
			ProtoReader.NoteObject(obj11, source);
			obj = (PlayerLevelMaster)obj11;
		}
		return obj;
	}

	/// <summary>
	/// Two int64 fields, both omitted when zero, so an all-zero instance serializes to no bytes at
	/// all.
	/// </summary>
	private static void Write(PointBonusMaster obj, ProtoWriter dest)
	{
		Type type = obj.GetType();
		if (type != typeof(PointBonusMaster))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(PointBonusMaster), type);
		}
		long pointMasterId = obj.PointMasterId;
		if (pointMasterId != 0L)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			ProtoWriter.WriteInt64(pointMasterId, dest);
		}
		long rewardGroupMasterId = obj.RewardGroupMasterId;
		if (rewardGroupMasterId != 0L)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
			ProtoWriter.WriteInt64(rewardGroupMasterId, dest);
		}
	}

	/// <summary>
	/// Because the empty message case falls through to creating an instance, a zero-length payload
	/// from the matching Write reads back as a new PointBonusMaster with default properties.
	/// </summary>
	private static PointBonusMaster Read(PointBonusMaster obj, ProtoReader source)
	{
		int fieldNumber;
		while ((fieldNumber = source.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
				case 1:
				{
					if (obj == null)
					{
						object obj2 = new PointBonusMaster();
						ProtoReader.NoteObject(obj2, source);
						obj = (PointBonusMaster)obj2;
					}
					long pointMasterId = source.ReadInt64();
					obj.PointMasterId = pointMasterId;
					continue;
				}
				case 2:
				{
					if (obj == null)
					{
						object obj3 = new PointBonusMaster();
						ProtoReader.NoteObject(obj3, source);
						obj = (PointBonusMaster)obj3;
					}
					long rewardGroupMasterId = source.ReadInt64();
					obj.RewardGroupMasterId = rewardGroupMasterId;
					continue;
				}
			}
			// Field numbers other than 1 and 2 are skipped after an instance is ensured.
			if (obj == null)
			{
				object obj4 = new PointBonusMaster();
				ProtoReader.NoteObject(obj4, source);
				obj = (PointBonusMaster)obj4;
			}
			source.SkipField();
		}
		if (obj == null)
		{
			object obj5 = new PointBonusMaster();
			ProtoReader.NoteObject(obj5, source);
			obj = (PointBonusMaster)obj5;
		}
		return obj;
	}

	/// <summary>
	/// Nine fields. The two ids (1, 2) are int64 varints, StartDate and EndDate (3, 4) are nested
	/// DateTime values written unconditionally, and fields 5 to 9 are int32 values omitted when
	/// zero.
	/// </summary>
	private static void Write(PointEventMaster obj, ProtoWriter dest)
	{
		Type type = obj.GetType();
		if (type != typeof(PointEventMaster))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(PointEventMaster), type);
		}
		long pointEventMasterId = obj.PointEventMasterId;
		if (pointEventMasterId != 0L)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			ProtoWriter.WriteInt64(pointEventMasterId, dest);
		}
		long pointMasterId = obj.PointMasterId;
		if (pointMasterId != 0L)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
			ProtoWriter.WriteInt64(pointMasterId, dest);
		}
		// Both dates are emitted even when they hold DateTime's default value, unlike the numeric
		// fields around them.
		DateTime startDate = obj.StartDate;
		ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
		BclHelpers.WriteDateTime(startDate, dest);
		DateTime endDate = obj.EndDate;
		ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
		BclHelpers.WriteDateTime(endDate, dest);
		// StartHour of 0 is not written, so a reader cannot tell a zero hour from an absent field
		// and keeps its own default.
		int startHour = obj.StartHour;
		if (startHour != 0)
		{
			ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
			ProtoWriter.WriteInt32(startHour, dest);
		}
		int endHour = obj.EndHour;
		if (endHour != 0)
		{
			ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
			ProtoWriter.WriteInt32(endHour, dest);
		}
		// Weekday follows the same rule: 0 is omitted from the output.
		int weekday = obj.Weekday;
		if (weekday != 0)
		{
			ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest);
			ProtoWriter.WriteInt32(weekday, dest);
		}
		int eventType = obj.EventType;
		if (eventType != 0)
		{
			ProtoWriter.WriteFieldHeader(8, WireType.Variant, dest);
			ProtoWriter.WriteInt32(eventType, dest);
		}
		// Param is the last field, number 9. Field numbers are the wire contract, so renumbering
		// any of them would make existing serialized data decode into the wrong properties.
		int param = obj.Param;
		if (param != 0)
		{
			ProtoWriter.WriteFieldHeader(9, WireType.Variant, dest);
			ProtoWriter.WriteInt32(param, dest);
		}
	}

	#endregion
}
