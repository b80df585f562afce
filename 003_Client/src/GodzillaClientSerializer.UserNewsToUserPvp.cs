/*
 * Converts several user record models to and from the protocol buffer wire format using
 * protobuf-net's low-level ProtoReader and ProtoWriter. Each Write method rejects subclass
 * instances, then emits fields in ascending tag order. Integer fields holding zero are skipped,
 * while every DateTime field is always written. Each Read method loops over incoming field headers
 * in whatever order they arrive and fills either a caller-supplied instance or one it creates on
 * first need. It registers that new instance with the reader and always returns a non-null result.
 * The tag numbers in a Write and its matching Read must stay identical, or data written by one
 * will land in the wrong property or be skipped by the other.
 */
using Ixvorio.GProject.Client.Models;
using ProtoBuf;
using ProtoBuf.Meta;
using System;

public sealed partial class GodzillaClientSerializer : TypeModel
{
	/// <summary>
	/// Decodes a UserNews from the reader's current message. Tag 1 is UserId (Int64), tag 2 is
	/// UserNewsId (string) and tag 3 is Count (Int32). If userNews is passed in, fields are merged
	/// into it: properties whose tags are absent keep their existing values. If it is null, a fresh
	/// instance is created lazily inside whichever branch runs first.
	/// </summary>
	private static UserNews Read(UserNews userNews, ProtoReader protoReader)
	{
		int fieldNumber;
		// ReadFieldHeader returns 0 once the current message ends, which stops the loop. A tag
		// that appears twice is assigned twice, so the last occurrence wins.
		while ((fieldNumber = protoReader.ReadFieldHeader()) > 0)
		{
			// Tags are matched by nested inequality tests. Tag 1 reaches the outer else, tag 2 the
			// middle else, tag 3 the inner else, and every other tag falls into the innermost
			// block.
			if (fieldNumber != 1)
			{
				if (fieldNumber != 2)
				{
					if (fieldNumber != 3)
					{
						// An unrecognised tag still forces an instance to exist, so the object is
						// registered with the reader before any of its content is consumed.
						if (userNews == null)
						{
							UserNews instance = new UserNews();
							// NoteObject records the new instance with the reader, which
							// protobuf-net uses when reference-tracked values must resolve back to
							// it. It is called immediately after construction, before any field is
							// read into the object.
							ProtoReader.NoteObject(instance, protoReader);
							userNews = instance;
						}
						// SkipField discards the unknown field's payload according to its wire
						// type, so the next header read stays aligned with the stream.
						protoReader.SkipField();
					}
					else
					{
						if (userNews == null)
						{
							UserNews instance2 = new UserNews();
							ProtoReader.NoteObject(instance2, protoReader);
							userNews = instance2;
						}
						int intValue = protoReader.ReadInt32();
						userNews.Count = intValue;
					}
				}
				else
				{
					if (userNews == null)
					{
						UserNews instance3 = new UserNews();
						ProtoReader.NoteObject(instance3, protoReader);
						userNews = instance3;
					}
					string text = protoReader.ReadString();
					// The assignment is guarded, so a null result leaves the previous UserNewsId
					// in place instead of clearing it.
					if (text != null)
					{
						userNews.UserNewsId = text;
					}
				}
			}
			else
			{
				if (userNews == null)
				{
					UserNews instance4 = new UserNews();
					ProtoReader.NoteObject(instance4, protoReader);
					userNews = instance4;
				}
				long longValue = protoReader.ReadInt64();
				userNews.UserId = longValue;
			}
		}
		// An empty message (the loop exits at once) with no instance passed in still yields a new
		// default UserNews rather than null, so callers never receive null from this method.
		if (userNews == null)
		{
			UserNews instance5 = new UserNews();
			ProtoReader.NoteObject(instance5, protoReader);
			userNews = instance5;
		}
		return userNews;
	}

	/// <summary>
	/// Encodes a UserOgbNewsBonus as tag 1 UserId, tag 2 NewsMasterId and tag 3 Created. For
	/// example, UserId 5 with NewsMasterId 0 writes the tag-1 header byte 0x08 (field 1 shifted
	/// left 3, varint wire type 0) then 0x05, omits tag 2 entirely, and always ends with the tag-3
	/// date.
	/// </summary>
	private static void Write(UserOgbNewsBonus userOgbNewsBonus, ProtoWriter protoWriter)
	{
		// Only the exact type is accepted. A derived instance would carry members this method does
		// not write, so ThrowUnexpectedSubtype raises instead of silently dropping them.
		if (userOgbNewsBonus.GetType() != typeof(UserOgbNewsBonus))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(UserOgbNewsBonus), userOgbNewsBonus.GetType());
		}
		long userId = userOgbNewsBonus.UserId;
		// A zero value is omitted because a reader that never sees tag 1 leaves UserId at its
		// default of zero anyway, so the round trip still yields 0 while saving bytes.
		if (userId != 0L)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, protoWriter);
			ProtoWriter.WriteInt64(userId, protoWriter);
		}
		int newsMasterId = userOgbNewsBonus.NewsMasterId;
		if (newsMasterId != 0)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, protoWriter);
			ProtoWriter.WriteInt32(newsMasterId, protoWriter);
		}
		DateTime created = userOgbNewsBonus.Created;
		// Unlike the integer fields, the DateTime has no default check and is written every time.
		// It uses a length-delimited header because BclHelpers encodes it as a nested message
		// rather than a single varint.
		ProtoWriter.WriteFieldHeader(3, WireType.String, protoWriter);
		BclHelpers.WriteDateTime(created, protoWriter);
	}

	/// <summary>
	/// Mirrors the Write above. Tags 1 to 3 map to UserId, NewsMasterId and Created, and any other
	/// tag is skipped after the instance exists. Absent tags leave the target's current values
	/// untouched, which is how omitted zero integers come back as zero on a new instance.
	/// </summary>
	private static UserOgbNewsBonus Read(UserOgbNewsBonus userOgbNewsBonus, ProtoReader protoReader)
	{
		int fieldNumber;
		while ((fieldNumber = protoReader.ReadFieldHeader()) > 0)
		{
			if (fieldNumber != 1)
			{
				if (fieldNumber != 2)
				{
					if (fieldNumber != 3)
					{
						if (userOgbNewsBonus == null)
						{
							UserOgbNewsBonus instance = new UserOgbNewsBonus();
							ProtoReader.NoteObject(instance, protoReader);
							userOgbNewsBonus = instance;
						}
						protoReader.SkipField();
					}
					else
					{
						if (userOgbNewsBonus == null)
						{
							UserOgbNewsBonus instance2 = new UserOgbNewsBonus();
							ProtoReader.NoteObject(instance2, protoReader);
							userOgbNewsBonus = instance2;
						}
						// ReadDateTime consumes the nested length-delimited value that
						// WriteDateTime produced for tag 3. The wire types of the two sides must
						// match.
						DateTime created = BclHelpers.ReadDateTime(protoReader);
						userOgbNewsBonus.Created = created;
					}
				}
				else
				{
					if (userOgbNewsBonus == null)
					{
						UserOgbNewsBonus instance3 = new UserOgbNewsBonus();
						ProtoReader.NoteObject(instance3, protoReader);
						userOgbNewsBonus = instance3;
					}
					int intValue = protoReader.ReadInt32();
					userOgbNewsBonus.NewsMasterId = intValue;
				}
			}
			else
			{
				if (userOgbNewsBonus == null)
				{
					UserOgbNewsBonus instance4 = new UserOgbNewsBonus();
					ProtoReader.NoteObject(instance4, protoReader);
					userOgbNewsBonus = instance4;
				}
				long longValue = protoReader.ReadInt64();
				userOgbNewsBonus.UserId = longValue;
			}
		}
		if (userOgbNewsBonus == null)
		{
			UserOgbNewsBonus instance5 = new UserOgbNewsBonus();
			ProtoReader.NoteObject(instance5, protoReader);
			userOgbNewsBonus = instance5;
		}
		return userOgbNewsBonus;
	}

	/// <summary>
	/// Encodes a UserOgbPaymentStatus in tag order 1 to 7. Tags 2, 3 and 7 are DateTime values and
	/// are always written. Tags 1, 4, 5 and 6 are integers, written only when non-zero. With every
	/// integer at zero, the output holds just the three date fields.
	/// </summary>
	private static void Write(UserOgbPaymentStatus userOgbPaymentStatus, ProtoWriter protoWriter)
	{
		if (userOgbPaymentStatus.GetType() != typeof(UserOgbPaymentStatus))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(UserOgbPaymentStatus), userOgbPaymentStatus.GetType());
		}
		long userId = userOgbPaymentStatus.UserId;
		if (userId != 0L)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, protoWriter);
			ProtoWriter.WriteInt64(userId, protoWriter);
		}
		DateTime paymentFirstDate = userOgbPaymentStatus.PaymentFirstDate;
		// PaymentFirstDate is emitted even when it holds DateTime's default value, so a reader
		// always receives tag 2 from this writer.
		ProtoWriter.WriteFieldHeader(2, WireType.String, protoWriter);
		BclHelpers.WriteDateTime(paymentFirstDate, protoWriter);
		DateTime paymentLastDate = userOgbPaymentStatus.PaymentLastDate;
		ProtoWriter.WriteFieldHeader(3, WireType.String, protoWriter);
		BclHelpers.WriteDateTime(paymentLastDate, protoWriter);
		int paymentCount = userOgbPaymentStatus.PaymentCount;
		// PaymentCount, PaymentTotalPrice and PaymentFirstDayPrice are plain Int32 varints. A
		// negative value is still written, because only exact zero is skipped, and it occupies the
		// full ten-byte varint form.
		if (paymentCount != 0)
		{
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, protoWriter);
			ProtoWriter.WriteInt32(paymentCount, protoWriter);
		}
		int paymentTotalPrice = userOgbPaymentStatus.PaymentTotalPrice;
		if (paymentTotalPrice != 0)
		{
			ProtoWriter.WriteFieldHeader(5, WireType.Variant, protoWriter);
			ProtoWriter.WriteInt32(paymentTotalPrice, protoWriter);
		}
		int paymentFirstDayPrice = userOgbPaymentStatus.PaymentFirstDayPrice;
		if (paymentFirstDayPrice != 0)
		{
			ProtoWriter.WriteFieldHeader(6, WireType.Variant, protoWriter);
			ProtoWriter.WriteInt32(paymentFirstDayPrice, protoWriter);
		}
		DateTime userCreated = userOgbPaymentStatus.UserCreated;
		ProtoWriter.WriteFieldHeader(7, WireType.String, protoWriter);
		BclHelpers.WriteDateTime(userCreated, protoWriter);
	}

	/// <summary>
	/// Decodes a UserOgbPaymentStatus with a flat if/else chain on tags 1 to 7, matching the Write
	/// above one for one. Each branch ensures an instance exists before assigning its property. A
	/// tag outside 1 to 7 is skipped, so fields added by a newer writer are ignored rather than
	/// rejected.
	/// </summary>
	private static UserOgbPaymentStatus Read(UserOgbPaymentStatus userOgbPaymentStatus, ProtoReader protoReader)
	{
		int fieldNumber;
		while ((fieldNumber = protoReader.ReadFieldHeader()) > 0)
		{
			if (fieldNumber == 1)
			{
				if (userOgbPaymentStatus == null)
				{
					UserOgbPaymentStatus instance = new UserOgbPaymentStatus();
					ProtoReader.NoteObject(instance, protoReader);
					userOgbPaymentStatus = instance;
				}
				long longValue = protoReader.ReadInt64();
				userOgbPaymentStatus.UserId = longValue;
			}
			else if (fieldNumber == 2)
			{
				if (userOgbPaymentStatus == null)
				{
					UserOgbPaymentStatus instance2 = new UserOgbPaymentStatus();
					ProtoReader.NoteObject(instance2, protoReader);
					userOgbPaymentStatus = instance2;
				}
				// Tag 2 must carry the nested DateTime encoding. Reading it with the wrong helper
				// would misinterpret the length-delimited bytes.
				DateTime paymentFirstDate = BclHelpers.ReadDateTime(protoReader);
				userOgbPaymentStatus.PaymentFirstDate = paymentFirstDate;
			}
			else if (fieldNumber == 3)
			{
				if (userOgbPaymentStatus == null)
				{
					UserOgbPaymentStatus instance3 = new UserOgbPaymentStatus();
					ProtoReader.NoteObject(instance3, protoReader);
					userOgbPaymentStatus = instance3;
				}
				DateTime paymentLastDate = BclHelpers.ReadDateTime(protoReader);
				userOgbPaymentStatus.PaymentLastDate = paymentLastDate;
			}
			else if (fieldNumber == 4)
			{
				if (userOgbPaymentStatus == null)
				{
					UserOgbPaymentStatus instance4 = new UserOgbPaymentStatus();
					ProtoReader.NoteObject(instance4, protoReader);
					userOgbPaymentStatus = instance4;
				}
				int intValue = protoReader.ReadInt32();
				userOgbPaymentStatus.PaymentCount = intValue;
			}
			else if (fieldNumber == 5)
			{
				if (userOgbPaymentStatus == null)
				{
					UserOgbPaymentStatus instance5 = new UserOgbPaymentStatus();
					ProtoReader.NoteObject(instance5, protoReader);
					userOgbPaymentStatus = instance5;
				}
				int intValue = protoReader.ReadInt32();
				userOgbPaymentStatus.PaymentTotalPrice = intValue;
			}
			else if (fieldNumber == 6)
			{
				if (userOgbPaymentStatus == null)
				{
					UserOgbPaymentStatus instance6 = new UserOgbPaymentStatus();
					ProtoReader.NoteObject(instance6, protoReader);
					userOgbPaymentStatus = instance6;
				}
				int intValue = protoReader.ReadInt32();
				userOgbPaymentStatus.PaymentFirstDayPrice = intValue;
			}
			else if (fieldNumber == 7)
			{
				if (userOgbPaymentStatus == null)
				{
					UserOgbPaymentStatus instance7 = new UserOgbPaymentStatus();
					ProtoReader.NoteObject(instance7, protoReader);
					userOgbPaymentStatus = instance7;
				}
				DateTime userCreated = BclHelpers.ReadDateTime(protoReader);
				userOgbPaymentStatus.UserCreated = userCreated;
			}
			else
			{
				if (userOgbPaymentStatus == null)
				{
					UserOgbPaymentStatus instance8 = new UserOgbPaymentStatus();
					ProtoReader.NoteObject(instance8, protoReader);
					userOgbPaymentStatus = instance8;
				}
				protoReader.SkipField();
			}
		}
		// Reached when the message had no fields at all and no instance was passed in. Creating
		// one here keeps the guarantee that the return value is never null.
		if (userOgbPaymentStatus == null)
		{
			UserOgbPaymentStatus instance9 = new UserOgbPaymentStatus();
			ProtoReader.NoteObject(instance9, protoReader);
			userOgbPaymentStatus = instance9;
		}
		return userOgbPaymentStatus;
	}

	/// <summary>
	/// Encodes a UserPowerCore as tags 1 to 5: UserId, PowerCoreId and PowerCoreMasterId as Int64,
	/// then Level and IsSet as Int32. This type has no DateTime member, so an instance whose fields
	/// are all zero produces no bytes at all.
	/// </summary>
	private static void Write(UserPowerCore userPowerCore, ProtoWriter protoWriter)
	{
		if (userPowerCore.GetType() != typeof(UserPowerCore))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(UserPowerCore), userPowerCore.GetType());
		}
		long userId = userPowerCore.UserId;
		if (userId != 0L)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, protoWriter);
			ProtoWriter.WriteInt64(userId, protoWriter);
		}
		long powerCoreId = userPowerCore.PowerCoreId;
		if (powerCoreId != 0L)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, protoWriter);
			ProtoWriter.WriteInt64(powerCoreId, protoWriter);
		}
		long powerCoreMasterId = userPowerCore.PowerCoreMasterId;
		if (powerCoreMasterId != 0L)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, protoWriter);
			ProtoWriter.WriteInt64(powerCoreMasterId, protoWriter);
		}
		int level = userPowerCore.Level;
		if (level != 0)
		{
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, protoWriter);
			ProtoWriter.WriteInt32(level, protoWriter);
		}
		// IsSet is an Int32 flag, not a bool, so any non-zero value is preserved as written. Zero,
		// like the other integers, is omitted.
		int isSet = userPowerCore.IsSet;
		if (isSet != 0)
		{
			ProtoWriter.WriteFieldHeader(5, WireType.Variant, protoWriter);
			ProtoWriter.WriteInt32(isSet, protoWriter);
		}
	}

	/// <summary>
	/// Decodes a UserPowerCore by tags 1 to 5, the inverse of the Write above. An empty message,
	/// which is exactly what an all-zero instance serialises to, returns a new default instance, so
	/// the round trip yields equal values.
	/// </summary>
	private static UserPowerCore Read(UserPowerCore userPowerCore, ProtoReader protoReader)
	{
		int fieldNumber;
		while ((fieldNumber = protoReader.ReadFieldHeader()) > 0)
		{
			if (fieldNumber == 1)
			{
				if (userPowerCore == null)
				{
					UserPowerCore instance = new UserPowerCore();
					ProtoReader.NoteObject(instance, protoReader);
					userPowerCore = instance;
				}
				long longValue = protoReader.ReadInt64();
				userPowerCore.UserId = longValue;
			}
			else if (fieldNumber == 2)
			{
				if (userPowerCore == null)
				{
					UserPowerCore instance2 = new UserPowerCore();
					ProtoReader.NoteObject(instance2, protoReader);
					userPowerCore = instance2;
				}
				long longValue = protoReader.ReadInt64();
				userPowerCore.PowerCoreId = longValue;
			}
			else if (fieldNumber == 3)
			{
				if (userPowerCore == null)
				{
					UserPowerCore instance3 = new UserPowerCore();
					ProtoReader.NoteObject(instance3, protoReader);
					userPowerCore = instance3;
				}
				long longValue = protoReader.ReadInt64();
				userPowerCore.PowerCoreMasterId = longValue;
			}
			else if (fieldNumber == 4)
			{
				if (userPowerCore == null)
				{
					UserPowerCore instance4 = new UserPowerCore();
					ProtoReader.NoteObject(instance4, protoReader);
					userPowerCore = instance4;
				}
				int intValue = protoReader.ReadInt32();
				userPowerCore.Level = intValue;
			}
			else if (fieldNumber == 5)
			{
				if (userPowerCore == null)
				{
					UserPowerCore instance5 = new UserPowerCore();
					ProtoReader.NoteObject(instance5, protoReader);
					userPowerCore = instance5;
				}
				int intValue = protoReader.ReadInt32();
				userPowerCore.IsSet = intValue;
			}
			else
			{
				if (userPowerCore == null)
				{
					UserPowerCore instance6 = new UserPowerCore();
					ProtoReader.NoteObject(instance6, protoReader);
					userPowerCore = instance6;
				}
				// Unknown tags are skipped only after the instance is created, keeping the object
				// registered with the reader even when none of its own fields are present.
				protoReader.SkipField();
			}
		}
		if (userPowerCore == null)
		{
			UserPowerCore instance7 = new UserPowerCore();
			ProtoReader.NoteObject(instance7, protoReader);
			userPowerCore = instance7;
		}
		return userPowerCore;
	}

	/// <summary>
	/// Encodes a UserPresent as tag 1 UserId, tag 2 PresentId and tag 3 RewardGroupMasterId (all
	/// Int64, omitted when zero), then tag 4 LimitTime, which is always written as a nested
	/// DateTime.
	/// </summary>
	private static void Write(UserPresent userPresent, ProtoWriter protoWriter)
	{
		if (userPresent.GetType() != typeof(UserPresent))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(UserPresent), userPresent.GetType());
		}
		long userId = userPresent.UserId;
		if (userId != 0L)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, protoWriter);
			ProtoWriter.WriteInt64(userId, protoWriter);
		}
		long presentId = userPresent.PresentId;
		if (presentId != 0L)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, protoWriter);
			ProtoWriter.WriteInt64(presentId, protoWriter);
		}
		long rewardGroupMasterId = userPresent.RewardGroupMasterId;
		if (rewardGroupMasterId != 0L)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, protoWriter);
			ProtoWriter.WriteInt64(rewardGroupMasterId, protoWriter);
		}
		// LimitTime is written last and unconditionally, so even a present with every ID at zero
		// serialises to a non-empty message containing tag 4.
		DateTime limitTime = userPresent.LimitTime;
		ProtoWriter.WriteFieldHeader(4, WireType.String, protoWriter);
		BclHelpers.WriteDateTime(limitTime, protoWriter);
	}

	/// <summary>
	/// Decodes a UserPresent with the same tag mapping as the Write above. When an existing
	/// instance is supplied, tags absent from the stream leave its current values as they were
	/// instead of resetting them to zero.
	/// </summary>
	private static UserPresent Read(UserPresent userPresent, ProtoReader protoReader)
	{
		int fieldNumber;
		while ((fieldNumber = protoReader.ReadFieldHeader()) > 0)
		{
			if (fieldNumber == 1)
			{
				if (userPresent == null)
				{
					UserPresent instance = new UserPresent();
					ProtoReader.NoteObject(instance, protoReader);
					userPresent = instance;
				}
				long longValue = protoReader.ReadInt64();
				userPresent.UserId = longValue;
			}
			else if (fieldNumber == 2)
			{
				if (userPresent == null)
				{
					UserPresent instance2 = new UserPresent();
					ProtoReader.NoteObject(instance2, protoReader);
					userPresent = instance2;
				}
				long longValue = protoReader.ReadInt64();
				userPresent.PresentId = longValue;
			}
			else if (fieldNumber == 3)
			{
				if (userPresent == null)
				{
					UserPresent instance3 = new UserPresent();
					ProtoReader.NoteObject(instance3, protoReader);
					userPresent = instance3;
				}
				long longValue = protoReader.ReadInt64();
				userPresent.RewardGroupMasterId = longValue;
			}
			else if (fieldNumber == 4)
			{
				if (userPresent == null)
				{
					UserPresent instance4 = new UserPresent();
					ProtoReader.NoteObject(instance4, protoReader);
					userPresent = instance4;
				}
				// The Int64 tags 1 to 3 use varint reads, while tag 4 needs the nested DateTime
				// reader. Changing a property's type on one side requires the same change on the
				// other.
				DateTime limitTime = BclHelpers.ReadDateTime(protoReader);
				userPresent.LimitTime = limitTime;
			}
			else
			{
				if (userPresent == null)
				{
					UserPresent instance5 = new UserPresent();
					ProtoReader.NoteObject(instance5, protoReader);
					userPresent = instance5;
				}
				protoReader.SkipField();
			}
		}
		// Only an empty message with a null input reaches this creation. Otherwise the instance
		// was already made inside the loop.
		if (userPresent == null)
		{
			UserPresent instance6 = new UserPresent();
			ProtoReader.NoteObject(instance6, protoReader);
			userPresent = instance6;
		}
		return userPresent;
	}

	/// <summary>
	/// Encodes a UserPvp as 17 tags in ascending order. Int64 and Int32 fields are written only
	/// when non-zero, and tag 17 Updated is always written as a nested DateTime. The six
	/// UserKaijuId00 to UserKaijuId05 slots occupy consecutive tags 9 to 14.
	/// </summary>
	private static void Write(UserPvp userPvp, ProtoWriter protoWriter)
	{
		// The exact-type check runs before any bytes are written, so a rejected subclass leaves
		// nothing partial in the writer.
		if (userPvp.GetType() != typeof(UserPvp))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(UserPvp), userPvp.GetType());
		}
		long userId = userPvp.UserId;
		if (userId != 0L)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, protoWriter);
			ProtoWriter.WriteInt64(userId, protoWriter);
		}
		long pvpMasterId = userPvp.PvpMasterId;
		if (pvpMasterId != 0L)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, protoWriter);
			ProtoWriter.WriteInt64(pvpMasterId, protoWriter);
		}
		long pvpMatchingGroup = userPvp.PvpMatchingGroup;
		if (pvpMatchingGroup != 0L)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, protoWriter);
			ProtoWriter.WriteInt64(pvpMatchingGroup, protoWriter);
		}
		long targetUserId = userPvp.TargetUserId;
		if (targetUserId != 0L)
		{
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, protoWriter);
			ProtoWriter.WriteInt64(targetUserId, protoWriter);
		}
		// TargetPvpDefenceDeckId, PartyPoint, TargetPartyPoint and TargetKaijuAllHp (tags 5 to 8)
		// are Int32. The Read side must use ReadInt32 for these tags to match.
		int targetPvpDefenceDeckId = userPvp.TargetPvpDefenceDeckId;
		if (targetPvpDefenceDeckId != 0)
		{
			ProtoWriter.WriteFieldHeader(5, WireType.Variant, protoWriter);
			ProtoWriter.WriteInt32(targetPvpDefenceDeckId, protoWriter);
		}
		int partyPoint = userPvp.PartyPoint;
		if (partyPoint != 0)
		{
			ProtoWriter.WriteFieldHeader(6, WireType.Variant, protoWriter);
			ProtoWriter.WriteInt32(partyPoint, protoWriter);
		}
		int targetPartyPoint = userPvp.TargetPartyPoint;
		if (targetPartyPoint != 0)
		{
			ProtoWriter.WriteFieldHeader(7, WireType.Variant, protoWriter);
			ProtoWriter.WriteInt32(targetPartyPoint, protoWriter);
		}
		int targetKaijuAllHp = userPvp.TargetKaijuAllHp;
		if (targetKaijuAllHp != 0)
		{
			ProtoWriter.WriteFieldHeader(8, WireType.Variant, protoWriter);
			ProtoWriter.WriteInt32(targetKaijuAllHp, protoWriter);
		}
		// Slot index plus 9 gives the tag number: UserKaijuId00 is tag 9 and UserKaijuId05 is tag
		// 14. An empty slot holding 0 is left out of the stream entirely.
		long userKaijuId = userPvp.UserKaijuId00;
		if (userKaijuId != 0L)
		{
			ProtoWriter.WriteFieldHeader(9, WireType.Variant, protoWriter);
			ProtoWriter.WriteInt64(userKaijuId, protoWriter);
		}
		long userKaijuId2 = userPvp.UserKaijuId01;
		if (userKaijuId2 != 0L)
		{
			ProtoWriter.WriteFieldHeader(10, WireType.Variant, protoWriter);
			ProtoWriter.WriteInt64(userKaijuId2, protoWriter);
		}
		long userKaijuId3 = userPvp.UserKaijuId02;
		if (userKaijuId3 != 0L)
		{
			ProtoWriter.WriteFieldHeader(11, WireType.Variant, protoWriter);
			ProtoWriter.WriteInt64(userKaijuId3, protoWriter);
		}
		long userKaijuId4 = userPvp.UserKaijuId03;
		if (userKaijuId4 != 0L)
		{
			ProtoWriter.WriteFieldHeader(12, WireType.Variant, protoWriter);
			ProtoWriter.WriteInt64(userKaijuId4, protoWriter);
		}
		long userKaijuId5 = userPvp.UserKaijuId04;
		if (userKaijuId5 != 0L)
		{
			ProtoWriter.WriteFieldHeader(13, WireType.Variant, protoWriter);
			ProtoWriter.WriteInt64(userKaijuId5, protoWriter);
		}
		long userKaijuId6 = userPvp.UserKaijuId05;
		if (userKaijuId6 != 0L)
		{
			ProtoWriter.WriteFieldHeader(14, WireType.Variant, protoWriter);
			ProtoWriter.WriteInt64(userKaijuId6, protoWriter);
		}
		// PvpStatus is an Int32 at tag 15 and is omitted when 0, so a reader sees status 0 simply
		// as an absent field.
		int pvpStatus = userPvp.PvpStatus;
		if (pvpStatus != 0)
		{
			ProtoWriter.WriteFieldHeader(15, WireType.Variant, protoWriter);
			ProtoWriter.WriteInt32(pvpStatus, protoWriter);
		}
		long userPvpStartLogId = userPvp.UserPvpStartLogId;
		if (userPvpStartLogId != 0L)
		{
			ProtoWriter.WriteFieldHeader(16, WireType.Variant, protoWriter);
			ProtoWriter.WriteInt64(userPvpStartLogId, protoWriter);
		}
		DateTime updated = userPvp.Updated;
		// Updated is the only field written without a zero check, which gives every serialised
		// UserPvp at least this one field.
		ProtoWriter.WriteFieldHeader(17, WireType.String, protoWriter);
		BclHelpers.WriteDateTime(updated, protoWriter);
	}

	/// <summary>
	/// Decodes a UserPvp through a flat chain of tag tests from 1 to 17, each assigning one
	/// property after ensuring the instance exists. The mapping must match the Write above exactly.
	/// Tags outside 1 to 17 are skipped.
	/// </summary>
	private static UserPvp Read(UserPvp userPvp, ProtoReader protoReader)
	{
		int fieldNumber;
		while ((fieldNumber = protoReader.ReadFieldHeader()) > 0)
		{
			if (fieldNumber == 1)
			{
				if (userPvp == null)
				{
					UserPvp instance = new UserPvp();
					ProtoReader.NoteObject(instance, protoReader);
					userPvp = instance;
				}
				long longValue = protoReader.ReadInt64();
				userPvp.UserId = longValue;
			}
			else if (fieldNumber == 2)
			{
				if (userPvp == null)
				{
					UserPvp instance2 = new UserPvp();
					ProtoReader.NoteObject(instance2, protoReader);
					userPvp = instance2;
				}
				long longValue = protoReader.ReadInt64();
				userPvp.PvpMasterId = longValue;
			}
			else if (fieldNumber == 3)
			{
				if (userPvp == null)
				{
					UserPvp instance3 = new UserPvp();
					ProtoReader.NoteObject(instance3, protoReader);
					userPvp = instance3;
				}
				long longValue = protoReader.ReadInt64();
				userPvp.PvpMatchingGroup = longValue;
			}
			else if (fieldNumber == 4)
			{
				if (userPvp == null)
				{
					UserPvp instance4 = new UserPvp();
					ProtoReader.NoteObject(instance4, protoReader);
					userPvp = instance4;
				}
				long longValue = protoReader.ReadInt64();
				userPvp.TargetUserId = longValue;
			}
			else if (fieldNumber == 5)
			{
				if (userPvp == null)
				{
					UserPvp instance5 = new UserPvp();
					ProtoReader.NoteObject(instance5, protoReader);
					userPvp = instance5;
				}
				int intValue = protoReader.ReadInt32();
				userPvp.TargetPvpDefenceDeckId = intValue;
			}
			else if (fieldNumber == 6)
			{
				if (userPvp == null)
				{
					UserPvp instance6 = new UserPvp();
					ProtoReader.NoteObject(instance6, protoReader);
					userPvp = instance6;
				}
				int intValue = protoReader.ReadInt32();
				userPvp.PartyPoint = intValue;
			}
			else if (fieldNumber == 7)
			{
				if (userPvp == null)
				{
					UserPvp instance7 = new UserPvp();
					ProtoReader.NoteObject(instance7, protoReader);
					userPvp = instance7;
				}
				int intValue = protoReader.ReadInt32();
				userPvp.TargetPartyPoint = intValue;
			}
			else if (fieldNumber == 8)
			{
				if (userPvp == null)
				{
					UserPvp instance8 = new UserPvp();
					ProtoReader.NoteObject(instance8, protoReader);
					userPvp = instance8;
				}
				int intValue = protoReader.ReadInt32();
				userPvp.TargetKaijuAllHp = intValue;
			}
			else if (fieldNumber == 9)
			{
				if (userPvp == null)
				{
					UserPvp instance9 = new UserPvp();
					ProtoReader.NoteObject(instance9, protoReader);
					userPvp = instance9;
				}
				// Tags 9 to 14 fill UserKaijuId00 to UserKaijuId05 in order. For example, a stream
				// containing only tag 11 with value 42 sets UserKaijuId02 to 42 and leaves the
				// other slots at their current values.
				long longValue = protoReader.ReadInt64();
				userPvp.UserKaijuId00 = longValue;
			}
			else if (fieldNumber == 10)
			{
				if (userPvp == null)
				{
					UserPvp instance10 = new UserPvp();
					ProtoReader.NoteObject(instance10, protoReader);
					userPvp = instance10;
				}
				long longValue = protoReader.ReadInt64();
				userPvp.UserKaijuId01 = longValue;
			}
			else if (fieldNumber == 11)
			{
				if (userPvp == null)
				{
					UserPvp instance11 = new UserPvp();
					ProtoReader.NoteObject(instance11, protoReader);
					userPvp = instance11;
				}
				long longValue = protoReader.ReadInt64();
				userPvp.UserKaijuId02 = longValue;
			}
			else if (fieldNumber == 12)
			{
				if (userPvp == null)
				{
					UserPvp instance12 = new UserPvp();
					ProtoReader.NoteObject(instance12, protoReader);
					userPvp = instance12;
				}
				long longValue = protoReader.ReadInt64();
				userPvp.UserKaijuId03 = longValue;
			}
			else if (fieldNumber == 13)
			{
				if (userPvp == null)
				{
					UserPvp instance13 = new UserPvp();
					ProtoReader.NoteObject(instance13, protoReader);
					userPvp = instance13;
				}
				long longValue = protoReader.ReadInt64();
				userPvp.UserKaijuId04 = longValue;
			}
			else if (fieldNumber == 14)
			{
				if (userPvp == null)
				{
					UserPvp instance14 = new UserPvp();
					ProtoReader.NoteObject(instance14, protoReader);
					userPvp = instance14;
				}
				long longValue = protoReader.ReadInt64();
				userPvp.UserKaijuId05 = longValue;
			}
			else if (fieldNumber == 15)
			{
				if (userPvp == null)
				{
					UserPvp instance15 = new UserPvp();
					ProtoReader.NoteObject(instance15, protoReader);
					userPvp = instance15;
				}
				int intValue = protoReader.ReadInt32();
				userPvp.PvpStatus = intValue;
			}
			else if (fieldNumber == 16)
			{
				if (userPvp == null)
				{
					UserPvp instance16 = new UserPvp();
					ProtoReader.NoteObject(instance16, protoReader);
					userPvp = instance16;
				}
				long longValue = protoReader.ReadInt64();
				userPvp.UserPvpStartLogId = longValue;
			}
			else if (fieldNumber == 17)
			{
				if (userPvp == null)
				{
					UserPvp instance17 = new UserPvp();
					ProtoReader.NoteObject(instance17, protoReader);
					userPvp = instance17;
				}
				// Tag 17 is read with the nested DateTime helper because the writer always emits
				// it in that length-delimited form.
				DateTime updated = BclHelpers.ReadDateTime(protoReader);
				userPvp.Updated = updated;
			}
			else
			{
				if (userPvp == null)
				{
					UserPvp instance18 = new UserPvp();
					ProtoReader.NoteObject(instance18, protoReader);
					userPvp = instance18;
				}
				// Skipping keeps the reader positioned at the next header, so unrecognised tags
				// mixed in among the known ones do not disturb decoding of later fields.
				protoReader.SkipField();
			}
		}
		// An empty message with no supplied instance still returns a new UserPvp with default
		// values, so callers do not need a null check.
		if (userPvp == null)
		{
			UserPvp instance19 = new UserPvp();
			ProtoReader.NoteObject(instance19, protoReader);
			userPvp = instance19;
		}
		return userPvp;
	}
}
