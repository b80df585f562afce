/*
 * Serializes a set of model types to and from protobuf, inside one TypeModel-derived serializer
 * class. Each Write emits a type's properties under fixed field numbers and wire types. The Read
 * for that type dispatches only on the number in each field header, so both sides must agree on
 * every number and type. Every Read creates its target on the first header or at the end, and
 * registers it with the ProtoReader before filling it. Every Write checks the exact runtime type
 * before emitting anything.
 */
using System;
using System.Collections.Generic;
using Ixvorio.GProject.Client.Models;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class GodzillaClientSerializer : TypeModel
{
	/// <summary>
	/// Merges the current message into value, or into a new instance when value is null. A field
	/// present in the stream overwrites its property, and an absent one leaves it unchanged. If a
	/// field number repeats, the last occurrence wins because each case simply assigns.
	/// </summary>
	private static DestroyObjectMaster Read(DestroyObjectMaster value, ProtoReader source)
	{
		int num;
		// ReadFieldHeader returns 0 when the message ends, which stops the loop. Each positive
		// result is a field number; for example, a header byte 0x08, which is (1 << 3) | 0, yields
		// field 1 with varint wire type.
		while ((num = source.ReadFieldHeader()) > 0)
		{
			switch (num)
			{
			// Unknown field numbers are skipped rather than rejected, so a message with extra
			// fields still loads. The instance is created here too, so such a message never yields
			// null.
			default:
				if (value == null)
				{
					value = new DestroyObjectMaster();
					// The new instance is registered with the reader's object tracking as soon as
					// it exists, before any of its fields are read.
					ProtoReader.NoteObject(value, source);
				}
				source.SkipField();
				break;
			// Every case repeats the lazy creation because any field number can be the first
			// header seen while value is still null.
			case 1:
			{
				if (value == null)
				{
					value = new DestroyObjectMaster();
					ProtoReader.NoteObject(value, source);
				}
				// Field 1 is read as a 64-bit varint. Negative values round-trip exactly but take
				// ten bytes on the wire.
				long num2 = source.ReadInt64();
				value.DestroyObjectMasterId = num2;
				break;
			}
			case 2:
			{
				if (value == null)
				{
					value = new DestroyObjectMaster();
					ProtoReader.NoteObject(value, source);
				}
				string text = source.ReadString();
				// The null check keeps any existing ImageName when the reader yields no string.
				if (text != null)
				{
					value.ImageName = text;
				}
				break;
			}
			case 3:
			{
				if (value == null)
				{
					value = new DestroyObjectMaster();
					ProtoReader.NoteObject(value, source);
				}
				// Hp and the following 32-bit fields are stored exactly as read, with no range
				// check, so negative numbers pass through unchanged.
				int num4 = source.ReadInt32();
				value.Hp = num4;
				break;
			}
			case 4:
			{
				if (value == null)
				{
					value = new DestroyObjectMaster();
					ProtoReader.NoteObject(value, source);
				}
				int num5 = source.ReadInt32();
				value.Defense = num5;
				break;
			}
			case 5:
			{
				if (value == null)
				{
					value = new DestroyObjectMaster();
					ProtoReader.NoteObject(value, source);
				}
				int num6 = source.ReadInt32();
				// Fields 5, 6 and 7 fill TimeWeight1, TimeWeight2 and TimeWeight3 in that order,
				// so the numbering decides which weight each value lands in.
				value.TimeWeight1 = num6;
				break;
			}
			case 6:
			{
				if (value == null)
				{
					value = new DestroyObjectMaster();
					ProtoReader.NoteObject(value, source);
				}
				int num7 = source.ReadInt32();
				value.TimeWeight2 = num7;
				break;
			}
			case 7:
			{
				if (value == null)
				{
					value = new DestroyObjectMaster();
					ProtoReader.NoteObject(value, source);
				}
				int num8 = source.ReadInt32();
				value.TimeWeight3 = num8;
				break;
			}
			case 8:
			{
				if (value == null)
				{
					value = new DestroyObjectMaster();
					ProtoReader.NoteObject(value, source);
				}
				// Field 8 is read as 64-bit and field 9 as 32-bit. Both use varint encoding on the
				// wire, so only the chosen Read call sets the width.
				long num3 = source.ReadInt64();
				value.DropGroupId = num3;
				break;
			}
			case 9:
			{
				if (value == null)
				{
					value = new DestroyObjectMaster();
					ProtoReader.NoteObject(value, source);
				}
				int num5 = source.ReadInt32();
				value.DestroyModeRankGroupId = num5;
				break;
			}
			}
		}
		// A message with no headers at all still produces a fresh, registered instance, so this
		// method never returns null.
		if (value == null)
		{
			value = new DestroyObjectMaster();
			ProtoReader.NoteObject(value, source);
		}
		return value;
	}

	/// <summary>
	/// Emits the four properties in field-number order and skips any that equal zero. An instance
	/// whose properties are all zero produces no bytes, and Read of those bytes returns an instance
	/// left at its constructor defaults.
	/// </summary>
	private static void Write(DestroyObjectWeightMaster value, ProtoWriter dest)
	{
		// Only the exact type passes. A subclass instance makes ThrowUnexpectedSubtype throw
		// before anything is written, so dest gets no partial message.
		if (((object)value).GetType() != typeof(DestroyObjectWeightMaster))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(DestroyObjectWeightMaster), ((object)value).GetType());
		}
		long destroyObjectRateMasterId = value.DestroyObjectRateMasterId;
		if (destroyObjectRateMasterId != 0)
		{
			// The header for field 1 with varint wire type is the single byte (1 << 3) | 0 = 0x08,
			// followed by the value's varint bytes.
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			ProtoWriter.WriteInt64(destroyObjectRateMasterId, dest);
		}
		long destroyObjectMasterId = value.DestroyObjectMasterId;
		if (destroyObjectMasterId != 0)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
			ProtoWriter.WriteInt64(destroyObjectMasterId, dest);
		}
		long destroyObjectGroupId = value.DestroyObjectGroupId;
		if (destroyObjectGroupId != 0)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
			ProtoWriter.WriteInt64(destroyObjectGroupId, dest);
		}
		// For example, Weight 300 is written as header 0x20, which is (4 << 3) | 0, then the
		// varint bytes 0xAC 0x02.
		int weight = value.Weight;
		if (weight != 0)
		{
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
			ProtoWriter.WriteInt32(weight, dest);
		}
	}

	/// <summary>
	/// Mirrors the Write above: fields 1 to 4 map to the same properties. Changing a number in only
	/// one of the two methods would route data into the wrong property.
	/// </summary>
	private static DestroyObjectWeightMaster Read(DestroyObjectWeightMaster value, ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			switch (num)
			{
			default:
				if (value == null)
				{
					value = new DestroyObjectWeightMaster();
					ProtoReader.NoteObject(value, source);
				}
				source.SkipField();
				break;
			case 1:
			{
				if (value == null)
				{
					value = new DestroyObjectWeightMaster();
					ProtoReader.NoteObject(value, source);
				}
				long num2 = source.ReadInt64();
				value.DestroyObjectRateMasterId = num2;
				break;
			}
			case 2:
			{
				if (value == null)
				{
					value = new DestroyObjectWeightMaster();
					ProtoReader.NoteObject(value, source);
				}
				long num2 = source.ReadInt64();
				value.DestroyObjectMasterId = num2;
				break;
			}
			case 3:
			{
				if (value == null)
				{
					value = new DestroyObjectWeightMaster();
					ProtoReader.NoteObject(value, source);
				}
				long num2 = source.ReadInt64();
				value.DestroyObjectGroupId = num2;
				break;
			}
			case 4:
			{
				if (value == null)
				{
					value = new DestroyObjectWeightMaster();
					ProtoReader.NoteObject(value, source);
				}
				int num3 = source.ReadInt32();
				value.Weight = num3;
				break;
			}
			}
		}
		if (value == null)
		{
			value = new DestroyObjectWeightMaster();
			ProtoReader.NoteObject(value, source);
		}
		return value;
	}

	/// <summary>
	/// Numeric ids are written only when non-zero and strings only when non-null. An empty string
	/// is still written as a zero-length field, while null is omitted. Nullable members are written
	/// whenever they hold a value, zero included.
	/// </summary>
	private static void Write(Ixvorio.GProject.Client.Models.Device value, ProtoWriter dest)
	{
		if (((object)value).GetType() != typeof(Ixvorio.GProject.Client.Models.Device))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(Ixvorio.GProject.Client.Models.Device), ((object)value).GetType());
		}
		long deviceId = value.DeviceId;
		if (deviceId != 0)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			ProtoWriter.WriteInt64(deviceId, dest);
		}
		string encedUid = value.EncedUid;
		if (encedUid != null)
		{
			// String fields use the length-delimited wire type. For field 2 the header is (2 << 3)
			// | 2 = 0x12, followed by the UTF-8 byte length and then the bytes.
			ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
			ProtoWriter.WriteString(encedUid, dest);
		}
		string authCode = value.AuthCode;
		if (authCode != null)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
			ProtoWriter.WriteString(authCode, dest);
		}
		long userId = value.UserId;
		if (userId != 0)
		{
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
			ProtoWriter.WriteInt64(userId, dest);
		}
		string ua = value.Ua;
		if (ua != null)
		{
			ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
			ProtoWriter.WriteString(ua, dest);
		}
		string email = value.Email;
		if (email != null)
		{
			ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
			ProtoWriter.WriteString(email, dest);
		}
		string pushKey = value.PushKey;
		if (pushKey != null)
		{
			ProtoWriter.WriteFieldHeader(7, WireType.String, dest);
			ProtoWriter.WriteString(pushKey, dest);
		}
		string deviceType = value.DeviceType;
		if (deviceType != null)
		{
			ProtoWriter.WriteFieldHeader(8, WireType.String, dest);
			ProtoWriter.WriteString(deviceType, dest);
		}
		string lastloginClient = value.LastloginClient;
		if (lastloginClient != null)
		{
			ProtoWriter.WriteFieldHeader(9, WireType.String, dest);
			ProtoWriter.WriteString(lastloginClient, dest);
		}
		// Lastlogin is omitted when null. When set, BclHelpers writes the DateTime as a nested
		// length-delimited value, which is why the header uses WireType.String.
		if (value.Lastlogin.HasValue)
		{
			DateTime value2 = value.Lastlogin.GetValueOrDefault();
			ProtoWriter.WriteFieldHeader(10, WireType.String, dest);
			BclHelpers.WriteDateTime(value2, dest);
		}
		// Created is non-nullable and has no default check, so it is written on every call, even
		// when it holds DateTime's default value.
		DateTime createdValOrDefault = value.Created;
		ProtoWriter.WriteFieldHeader(11, WireType.String, dest);
		BclHelpers.WriteDateTime(createdValOrDefault, dest);
		if (value.RebindTime.HasValue)
		{
			DateTime value3 = value.RebindTime.GetValueOrDefault();
			ProtoWriter.WriteFieldHeader(12, WireType.String, dest);
			BclHelpers.WriteDateTime(value3, dest);
		}
		// OldUserId is written whenever it has a value, so 0 goes out as header 0x68 followed by
		// byte 0x00. Only null is omitted, which lets a reader tell absent from zero.
		if (value.OldUserId.HasValue)
		{
			long value4 = value.OldUserId.GetValueOrDefault();
			ProtoWriter.WriteFieldHeader(13, WireType.Variant, dest);
			ProtoWriter.WriteInt64(value4, dest);
		}
	}

	/// <summary>
	/// Uses the same merge rules as the other readers: present fields overwrite, absent fields keep
	/// the incoming instance's values, and unknown numbers are skipped.
	/// </summary>
	private static Ixvorio.GProject.Client.Models.Device Read(Ixvorio.GProject.Client.Models.Device value, ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			switch (num)
			{
			default:
				if (value == null)
				{
					value = new Ixvorio.GProject.Client.Models.Device();
					ProtoReader.NoteObject(value, source);
				}
				source.SkipField();
				break;
			case 1:
			{
				if (value == null)
				{
					value = new Ixvorio.GProject.Client.Models.Device();
					ProtoReader.NoteObject(value, source);
				}
				long num2 = source.ReadInt64();
				value.DeviceId = num2;
				break;
			}
			case 2:
			{
				if (value == null)
				{
					value = new Ixvorio.GProject.Client.Models.Device();
					ProtoReader.NoteObject(value, source);
				}
				string text2 = source.ReadString();
				// Every string case keeps the previous property value when the reader yields null
				// instead of overwriting it.
				if (text2 != null)
				{
					value.EncedUid = text2;
				}
				break;
			}
			case 3:
			{
				if (value == null)
				{
					value = new Ixvorio.GProject.Client.Models.Device();
					ProtoReader.NoteObject(value, source);
				}
				string text3 = source.ReadString();
				if (text3 != null)
				{
					value.AuthCode = text3;
				}
				break;
			}
			case 4:
			{
				if (value == null)
				{
					value = new Ixvorio.GProject.Client.Models.Device();
					ProtoReader.NoteObject(value, source);
				}
				long num2 = source.ReadInt64();
				value.UserId = num2;
				break;
			}
			case 5:
			{
				if (value == null)
				{
					value = new Ixvorio.GProject.Client.Models.Device();
					ProtoReader.NoteObject(value, source);
				}
				string text = source.ReadString();
				if (text != null)
				{
					value.Ua = text;
				}
				break;
			}
			case 6:
			{
				if (value == null)
				{
					value = new Ixvorio.GProject.Client.Models.Device();
					ProtoReader.NoteObject(value, source);
				}
				string text5 = source.ReadString();
				if (text5 != null)
				{
					value.Email = text5;
				}
				break;
			}
			case 7:
			{
				if (value == null)
				{
					value = new Ixvorio.GProject.Client.Models.Device();
					ProtoReader.NoteObject(value, source);
				}
				string text4 = source.ReadString();
				if (text4 != null)
				{
					value.PushKey = text4;
				}
				break;
			}
			case 8:
			{
				if (value == null)
				{
					value = new Ixvorio.GProject.Client.Models.Device();
					ProtoReader.NoteObject(value, source);
				}
				string text3 = source.ReadString();
				if (text3 != null)
				{
					value.DeviceType = text3;
				}
				break;
			}
			case 9:
			{
				if (value == null)
				{
					value = new Ixvorio.GProject.Client.Models.Device();
					ProtoReader.NoteObject(value, source);
				}
				string text2 = source.ReadString();
				if (text2 != null)
				{
					value.LastloginClient = text2;
				}
				break;
			}
			case 10:
			{
				if (value == null)
				{
					value = new Ixvorio.GProject.Client.Models.Device();
					ProtoReader.NoteObject(value, source);
				}
				// The DateTime from field 10 is lifted into the nullable Lastlogin. A message
				// without field 10 leaves Lastlogin untouched rather than clearing it.
				DateTime? lastlogin = BclHelpers.ReadDateTime(source);
				value.Lastlogin = lastlogin;
				break;
			}
			case 11:
			{
				if (value == null)
				{
					value = new Ixvorio.GProject.Client.Models.Device();
					ProtoReader.NoteObject(value, source);
				}
				// Created is assigned only when field 11 appears. The Write above emits field 11
				// unconditionally, so its output always sets Created.
				DateTime created = BclHelpers.ReadDateTime(source);
				value.Created = created;
				break;
			}
			case 12:
			{
				if (value == null)
				{
					value = new Ixvorio.GProject.Client.Models.Device();
					ProtoReader.NoteObject(value, source);
				}
				DateTime? rebindTime = BclHelpers.ReadDateTime(source);
				value.RebindTime = rebindTime;
				break;
			}
			case 13:
			{
				if (value == null)
				{
					value = new Ixvorio.GProject.Client.Models.Device();
					ProtoReader.NoteObject(value, source);
				}
				// ReadInt64 returns a plain long that becomes long?, so a present field 13 always
				// gives OldUserId a value, zero included. An absent field 13 leaves OldUserId as
				// it was.
				long? num3 = source.ReadInt64();
				value.OldUserId = num3;
				break;
			}
			}
		}
		if (value == null)
		{
			value = new Ixvorio.GProject.Client.Models.Device();
			ProtoReader.NoteObject(value, source);
		}
		return value;
	}

	/// <summary>
	/// Uses the same layout as DownloadListMaster's Write: DlcId and FileType as strings in fields
	/// 1 and 2, and DlcVersion and Required as varints in fields 3 and 4. Bytes from either Write
	/// therefore parse the same way in either Read.
	/// </summary>
	private static void Write(DownloadList2Master value, ProtoWriter dest)
	{
		if (((object)value).GetType() != typeof(DownloadList2Master))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(DownloadList2Master), ((object)value).GetType());
		}
		string dlcId = value.DlcId;
		if (dlcId != null)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
			ProtoWriter.WriteString(dlcId, dest);
		}
		string fileType = value.FileType;
		if (fileType != null)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
			ProtoWriter.WriteString(fileType, dest);
		}
		int dlcVersion = value.DlcVersion;
		if (dlcVersion != 0)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
			ProtoWriter.WriteInt32(dlcVersion, dest);
		}
		// Required is a plain int with zero omitted. A reader cannot tell 0 from an absent field,
		// so both read back as the instance's existing or default value.
		int required = value.Required;
		if (required != 0)
		{
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
			ProtoWriter.WriteInt32(required, dest);
		}
	}

	/// <summary>
	/// Rebuilds or merges a DownloadList2Master from fields 1 to 4 and skips any other number. An
	/// empty message gives a new instance at its defaults.
	/// </summary>
	private static DownloadList2Master Read(DownloadList2Master value, ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			switch (num)
			{
			default:
				if (value == null)
				{
					value = new DownloadList2Master();
					ProtoReader.NoteObject(value, source);
				}
				source.SkipField();
				break;
			case 1:
			{
				if (value == null)
				{
					value = new DownloadList2Master();
					ProtoReader.NoteObject(value, source);
				}
				string text = source.ReadString();
				if (text != null)
				{
					value.DlcId = text;
				}
				break;
			}
			case 2:
			{
				if (value == null)
				{
					value = new DownloadList2Master();
					ProtoReader.NoteObject(value, source);
				}
				string text2 = source.ReadString();
				if (text2 != null)
				{
					value.FileType = text2;
				}
				break;
			}
			case 3:
			{
				if (value == null)
				{
					value = new DownloadList2Master();
					ProtoReader.NoteObject(value, source);
				}
				int num2 = source.ReadInt32();
				value.DlcVersion = num2;
				break;
			}
			case 4:
			{
				if (value == null)
				{
					value = new DownloadList2Master();
					ProtoReader.NoteObject(value, source);
				}
				int num2 = source.ReadInt32();
				value.Required = num2;
				break;
			}
			}
		}
		if (value == null)
		{
			value = new DownloadList2Master();
			ProtoReader.NoteObject(value, source);
		}
		return value;
	}

	/// <summary>
	/// Applies the same null and zero omission rules as DownloadList2Master's Write, under the same
	/// four field numbers.
	/// </summary>
	private static void Write(DownloadListMaster value, ProtoWriter dest)
	{
		if (((object)value).GetType() != typeof(DownloadListMaster))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(DownloadListMaster), ((object)value).GetType());
		}
		string dlcId = value.DlcId;
		if (dlcId != null)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
			ProtoWriter.WriteString(dlcId, dest);
		}
		string fileType = value.FileType;
		if (fileType != null)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
			ProtoWriter.WriteString(fileType, dest);
		}
		int dlcVersion = value.DlcVersion;
		if (dlcVersion != 0)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
			ProtoWriter.WriteInt32(dlcVersion, dest);
		}
		int required = value.Required;
		if (required != 0)
		{
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
			ProtoWriter.WriteInt32(required, dest);
		}
	}

	/// <summary>
	/// Accepts the same field layout as DownloadList2Master's Read and merges into value when one
	/// is passed in.
	/// </summary>
	private static DownloadListMaster Read(DownloadListMaster value, ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			switch (num)
			{
			default:
				if (value == null)
				{
					value = new DownloadListMaster();
					ProtoReader.NoteObject(value, source);
				}
				source.SkipField();
				break;
			case 1:
			{
				if (value == null)
				{
					value = new DownloadListMaster();
					ProtoReader.NoteObject(value, source);
				}
				string text = source.ReadString();
				if (text != null)
				{
					value.DlcId = text;
				}
				break;
			}
			case 2:
			{
				if (value == null)
				{
					value = new DownloadListMaster();
					ProtoReader.NoteObject(value, source);
				}
				string text2 = source.ReadString();
				if (text2 != null)
				{
					value.FileType = text2;
				}
				break;
			}
			case 3:
			{
				if (value == null)
				{
					value = new DownloadListMaster();
					ProtoReader.NoteObject(value, source);
				}
				int num2 = source.ReadInt32();
				value.DlcVersion = num2;
				break;
			}
			case 4:
			{
				if (value == null)
				{
					value = new DownloadListMaster();
					ProtoReader.NoteObject(value, source);
				}
				int num2 = source.ReadInt32();
				value.Required = num2;
				break;
			}
			}
		}
		if (value == null)
		{
			value = new DownloadListMaster();
			ProtoReader.NoteObject(value, source);
		}
		return value;
	}

	/// <summary>
	/// Emits MasterName as field 1 and Version as field 2. For example, MasterName "a" with Version
	/// 3 gives the bytes 0x0A 0x01 0x61 0x10 0x03, and a null name with Version 0 gives an empty
	/// message.
	/// </summary>
	private static void Write(DownloadMastersMaster value, ProtoWriter dest)
	{
		if (((object)value).GetType() != typeof(DownloadMastersMaster))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(DownloadMastersMaster), ((object)value).GetType());
		}
		string masterName = value.MasterName;
		if (masterName != null)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
			ProtoWriter.WriteString(masterName, dest);
		}
		int version = value.Version;
		if (version != 0)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
			ProtoWriter.WriteInt32(version, dest);
		}
	}

	/// <summary>
	/// Merges MasterName and Version into value. A message with only field 2 keeps whatever
	/// MasterName the passed-in instance already held.
	/// </summary>
	private static DownloadMastersMaster Read(DownloadMastersMaster value, ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			switch (num)
			{
			default:
				if (value == null)
				{
					value = new DownloadMastersMaster();
					ProtoReader.NoteObject(value, source);
				}
				source.SkipField();
				break;
			case 1:
			{
				if (value == null)
				{
					value = new DownloadMastersMaster();
					ProtoReader.NoteObject(value, source);
				}
				string text = source.ReadString();
				if (text != null)
				{
					value.MasterName = text;
				}
				break;
			}
			case 2:
			{
				if (value == null)
				{
					value = new DownloadMastersMaster();
					ProtoReader.NoteObject(value, source);
				}
				int num2 = source.ReadInt32();
				value.Version = num2;
				break;
			}
			}
		}
		if (value == null)
		{
			value = new DownloadMastersMaster();
			ProtoReader.NoteObject(value, source);
		}
		return value;
	}

	/// <summary>
	/// Writes three slots, each made of a file name, a point name and a timing, under consecutive
	/// numbers. Slot n uses fields 2 + 3n, 3 + 3n and 4 + 3n, so slot 2 uses 8, 9 and 10.
	/// CharacterAnimationName and SeFileName follow as fields 11 and 12.
	/// </summary>
	private static void Write(EffectMaster value, ProtoWriter dest)
	{
		if (((object)value).GetType() != typeof(EffectMaster))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(EffectMaster), ((object)value).GetType());
		}
		long effectMasterId = value.EffectMasterId;
		if (effectMasterId != 0)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			ProtoWriter.WriteInt64(effectMasterId, dest);
		}
		string effectFileName = value.EffectFileName0;
		if (effectFileName != null)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
			ProtoWriter.WriteString(effectFileName, dest);
		}
		string effectPointName = value.EffectPointName0;
		if (effectPointName != null)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
			ProtoWriter.WriteString(effectPointName, dest);
		}
		// Timings are nullable, so an EffectTimming0 of 0 is written as header 0x20 then 0x00,
		// while null writes nothing. EffectMasterId behaves differently: a value of 0 is dropped.
		if (value.EffectTimming0.HasValue)
		{
			int value2 = value.EffectTimming0.GetValueOrDefault();
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
			ProtoWriter.WriteInt32(value2, dest);
		}
		string effectFileName2 = value.EffectFileName1;
		if (effectFileName2 != null)
		{
			ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
			ProtoWriter.WriteString(effectFileName2, dest);
		}
		string effectPointName2 = value.EffectPointName1;
		if (effectPointName2 != null)
		{
			ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
			ProtoWriter.WriteString(effectPointName2, dest);
		}
		if (value.EffectTimming1.HasValue)
		{
			int value3 = value.EffectTimming1.GetValueOrDefault();
			ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest);
			ProtoWriter.WriteInt32(value3, dest);
		}
		string effectFileName3 = value.EffectFileName2;
		if (effectFileName3 != null)
		{
			ProtoWriter.WriteFieldHeader(8, WireType.String, dest);
			ProtoWriter.WriteString(effectFileName3, dest);
		}
		string effectPointName3 = value.EffectPointName2;
		if (effectPointName3 != null)
		{
			ProtoWriter.WriteFieldHeader(9, WireType.String, dest);
			ProtoWriter.WriteString(effectPointName3, dest);
		}
		if (value.EffectTimming2.HasValue)
		{
			int value4 = value.EffectTimming2.GetValueOrDefault();
			ProtoWriter.WriteFieldHeader(10, WireType.Variant, dest);
			ProtoWriter.WriteInt32(value4, dest);
		}
		// The two trailing strings follow the same rule as the slot names: null is omitted, and an
		// empty string is written as a zero-length field.
		string characterAnimationName = value.CharacterAnimationName;
		if (characterAnimationName != null)
		{
			ProtoWriter.WriteFieldHeader(11, WireType.String, dest);
			ProtoWriter.WriteString(characterAnimationName, dest);
		}
		string seFileName = value.SeFileName;
		if (seFileName != null)
		{
			ProtoWriter.WriteFieldHeader(12, WireType.String, dest);
			ProtoWriter.WriteString(seFileName, dest);
		}
	}
}
