/*
 * Converts several client model types to and from the protocol buffer wire format by hand, inside
 * a TypeModel subclass built on protobuf-net's ProtoWriter and ProtoReader. Each Write method
 * first rejects any object whose runtime type is not exactly the model type. It then emits the
 * numbered fields in ascending order, leaving out numbers equal to zero and strings that are null,
 * while DateTime fields are always written as nested values through BclHelpers. Each Read method
 * loops over field headers until the reader reports none left, creates the target object lazily,
 * registers it with the reader, and skips unknown field numbers. Read returns a fresh default
 * instance for an empty message, and when given an existing object it overwrites only the fields
 * present in the input.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;
public sealed partial class GodzillaClientSerializer : TypeModel {

	

	/// <summary>
	/// Serializes a UserStatus to dest as fields 1 to 25. obj must be non-null, because GetType is
	/// called on it before anything else. Zero-valued numbers are left out, so the reader sees them
	/// as absent and a freshly created object keeps its default of zero. For example, UserId 5 with
	/// every other number zero yields only field 1 plus the two DateTime fields 11 and 23.
	/// </summary>
	private static void Write(Ixvorio.GProject.Client.Models.UserStatus obj, ProtoBuf.ProtoWriter dest)
	{
	
		// An exact type match is required because only this type's fields are written here. A
		// subclass would have its extra members silently lost, so the model throws instead.
		if((object)obj.GetType()  != (object)typeof(Ixvorio.GProject.Client.Models.UserStatus))
			TypeModel.ThrowUnexpectedSubtype(typeof(Ixvorio.GProject.Client.Models.UserStatus), obj.GetType());
		
			// Field 1 is a varint: the header byte is (1 << 3) | 0 = 8, followed by the 64-bit
			// value in base-128 groups of seven bits.
			if(obj.UserId != 0L)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
				
			ProtoWriter.WriteInt64(obj.UserId, dest);
			}
			
			if(obj.St != 0)
			{
				ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
				
			// Int32 values go out as plain varints, so a negative St would be sign-extended to ten
			// bytes rather than zigzag-encoded.
			ProtoWriter.WriteInt32(obj.St, dest);
			}
			
			if(obj.MaxSt != 0)
			{
				ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
				
			ProtoWriter.WriteInt32(obj.MaxSt, dest);
			}
			
			if(obj.OverSt != 0)
			{
				ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
				
			ProtoWriter.WriteInt32(obj.OverSt, dest);
			}
			
			if(obj.PvpSt != 0)
			{
				ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
				
			ProtoWriter.WriteInt32(obj.PvpSt, dest);
			}
			
			if(obj.MaxPvpSt != 0)
			{
				ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
				
			ProtoWriter.WriteInt32(obj.MaxPvpSt, dest);
			}
			
			if(obj.OverPvpSt != 0)
			{
				ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest);
				
			ProtoWriter.WriteInt32(obj.OverPvpSt, dest);
			}
			
			// Exp and OverExp use WriteInt64, matching ReadInt64 in cases 8 and 9. Changing a
			// property's width means changing both sides together, or the read value no longer
			// fits the property.
			if(obj.Exp != 0L)
			{
				ProtoWriter.WriteFieldHeader(8, WireType.Variant, dest);
				
			ProtoWriter.WriteInt64(obj.Exp, dest);
			}
			
			if(obj.OverExp != 0L)
			{
				ProtoWriter.WriteFieldHeader(9, WireType.Variant, dest);
				
			ProtoWriter.WriteInt64(obj.OverExp, dest);
			}
			
			if(obj.GoldPoint != 0)
			{
				ProtoWriter.WriteFieldHeader(10, WireType.Variant, dest);
				
			ProtoWriter.WriteInt32(obj.GoldPoint, dest);
			}
			
			
				// Unlike the numeric fields, GoldPointSyncTime has no default check, so field 11
				// appears in every encoded UserStatus. Wire type String marks it as
				// length-delimited, giving the header (11 << 3) | 2 = 90, and BclHelpers fills in
				// the nested DateTime value.
				ProtoWriter.WriteFieldHeader((int)11, WireType.String, dest);
				BclHelpers.WriteDateTime(obj.GoldPointSyncTime, dest);
				
			if(obj.MoneyPoint != 0L)
			{
				ProtoWriter.WriteFieldHeader(12, WireType.Variant, dest);
				
			ProtoWriter.WriteInt64(obj.MoneyPoint, dest);
			}
			
			if(obj.LoginCount != 0)
			{
				ProtoWriter.WriteFieldHeader(13, WireType.Variant, dest);
				
			ProtoWriter.WriteInt32(obj.LoginCount, dest);
			}
			
			if(obj.LoginContinuousCount != 0)
			{
				ProtoWriter.WriteFieldHeader(14, WireType.Variant, dest);
				
			ProtoWriter.WriteInt32(obj.LoginContinuousCount, dest);
			}
			
			if(obj.LoginBonusScheduleMasterId != 0L)
			{
				ProtoWriter.WriteFieldHeader(15, WireType.Variant, dest);
				
			ProtoWriter.WriteInt64(obj.LoginBonusScheduleMasterId, dest);
			}
			
			if(obj.LoginBonusCount != 0)
			{
				ProtoWriter.WriteFieldHeader(16, WireType.Variant, dest);
				
			ProtoWriter.WriteInt32(obj.LoginBonusCount, dest);
			}
			
			if(obj.LastStRecoverTime != 0)
			{
				ProtoWriter.WriteFieldHeader(17, WireType.Variant, dest);
				
			ProtoWriter.WriteInt32(obj.LastStRecoverTime, dest);
			}
			
			if(obj.LastPvpStRecoverTime != 0)
			{
				ProtoWriter.WriteFieldHeader(18, WireType.Variant, dest);
				
			ProtoWriter.WriteInt32(obj.LastPvpStRecoverTime, dest);
			}
			
			if(obj.LastLoginBonusReceived != 0)
			{
				ProtoWriter.WriteFieldHeader(19, WireType.Variant, dest);
				
			ProtoWriter.WriteInt32(obj.LastLoginBonusReceived, dest);
			}
			
			if(obj.BoxLimit != 0)
			{
				ProtoWriter.WriteFieldHeader(20, WireType.Variant, dest);
				
			ProtoWriter.WriteInt32(obj.BoxLimit, dest);
			}
			
			if(obj.BoxLimitAdd != 0)
			{
				ProtoWriter.WriteFieldHeader(21, WireType.Variant, dest);
				
			ProtoWriter.WriteInt32(obj.BoxLimitAdd, dest);
			}
			
			if(obj.FriendPoint != 0L)
			{
				ProtoWriter.WriteFieldHeader(22, WireType.Variant, dest);
				
			ProtoWriter.WriteInt64(obj.FriendPoint, dest);
			}
			
			
				// Field 23 is likewise written unconditionally. Its header (23 << 3) | 2 = 186
				// exceeds 127 and so takes two varint bytes.
				ProtoWriter.WriteFieldHeader((int)23, WireType.String, dest);
				BclHelpers.WriteDateTime(obj.LastInfoRead, dest);
				
			// Fields go out in ascending number order, matching the case order in Read, though the
			// reader's switch accepts them in any order.
			if(obj.TutorialState != 0)
			{
				ProtoWriter.WriteFieldHeader(24, WireType.Variant, dest);
				
			ProtoWriter.WriteInt32(obj.TutorialState, dest);
			}
			
			if(obj.InviteCount != 0)
			{
				ProtoWriter.WriteFieldHeader(25, WireType.Variant, dest);
				
			ProtoWriter.WriteInt32(obj.InviteCount, dest);
			}
			
	}

	/// <summary>
	/// Fills obj, or a new UserStatus if obj is null, from source and returns it. Each recognised
	/// field number overwrites the matching property, so a repeated field keeps the last value
	/// read. Properties absent from the input keep whatever value obj already had, which makes
	/// passing an existing instance a merge rather than a reset.
	/// </summary>
	private static Ixvorio.GProject.Client.Models.UserStatus Read(Ixvorio.GProject.Client.Models.UserStatus obj, ProtoBuf.ProtoReader source)
	{
	int num;
		// ReadFieldHeader yields the next field number; zero or below ends the loop at the end of
		// this message.
		while ((num = source.ReadFieldHeader()) > 0)
		{
			switch (num)
			{
				default:
				// The object is created even for an unknown field, so a message made only of
				// unrecognised fields still produces an instance registered with the reader.
				if(obj == null)
					{
					
					var tmp = new Ixvorio.GProject.Client.Models.UserStatus();
					// NoteObject registers the new instance with the reader as soon as it exists,
					// before any of its fields are assigned.
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
					
				}
				
				
				
				// Unknown field numbers are skipped according to their wire type, so extra fields
				// in the input do not stop the rest from being read.
				source.SkipField();
				break;
				
					// Every case repeats the lazy creation because any field may be the first one
					// in the stream.
					case 1:
					if(obj == null)
					{
					
					var tmp = new Ixvorio.GProject.Client.Models.UserStatus();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
					
				}
				{
					{
						obj.UserId = source.ReadInt64();
					}
				}
				break;
			
					case 2:
					if(obj == null)
					{
					
					var tmp = new Ixvorio.GProject.Client.Models.UserStatus();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
					
				}
				{
					{
						obj.St = source.ReadInt32();
					}
				}
				break;
			
					case 3:
					if(obj == null)
					{
					
					var tmp = new Ixvorio.GProject.Client.Models.UserStatus();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
					
				}
				{
					{
						obj.MaxSt = source.ReadInt32();
					}
				}
				break;
			
					case 4:
					if(obj == null)
					{
					
					var tmp = new Ixvorio.GProject.Client.Models.UserStatus();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
					
				}
				{
					{
						obj.OverSt = source.ReadInt32();
					}
				}
				break;
			
					case 5:
					if(obj == null)
					{
					
					var tmp = new Ixvorio.GProject.Client.Models.UserStatus();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
					
				}
				{
					{
						obj.PvpSt = source.ReadInt32();
					}
				}
				break;
			
					case 6:
					if(obj == null)
					{
					
					var tmp = new Ixvorio.GProject.Client.Models.UserStatus();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
					
				}
				{
					{
						obj.MaxPvpSt = source.ReadInt32();
					}
				}
				break;
			
					case 7:
					if(obj == null)
					{
					
					var tmp = new Ixvorio.GProject.Client.Models.UserStatus();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
					
				}
				{
					{
						obj.OverPvpSt = source.ReadInt32();
					}
				}
				break;
			
					case 8:
					if(obj == null)
					{
					
					var tmp = new Ixvorio.GProject.Client.Models.UserStatus();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
					
				}
				{
					{
						obj.Exp = source.ReadInt64();
					}
				}
				break;
			
					case 9:
					if(obj == null)
					{
					
					var tmp = new Ixvorio.GProject.Client.Models.UserStatus();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
					
				}
				{
					{
						obj.OverExp = source.ReadInt64();
					}
				}
				break;
			
					case 10:
					if(obj == null)
					{
					
					var tmp = new Ixvorio.GProject.Client.Models.UserStatus();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
					
				}
				{
					{
						obj.GoldPoint = source.ReadInt32();
					}
				}
				break;
			
					case 11:
					if(obj == null)
					{
					
					var tmp = new Ixvorio.GProject.Client.Models.UserStatus();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
					
				}
				{
					{
						// ReadDateTime consumes the nested value produced by WriteDateTime for
						// field 11. Both sides must stay paired, or the bytes of this field would
						// be misread.
						obj.GoldPointSyncTime = BclHelpers.ReadDateTime(source);
					}
				}
				break;
			
					case 12:
					if(obj == null)
					{
					
					var tmp = new Ixvorio.GProject.Client.Models.UserStatus();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
					
				}
				{
					{
						obj.MoneyPoint = source.ReadInt64();
					}
				}
				break;
			
					case 13:
					if(obj == null)
					{
					
					var tmp = new Ixvorio.GProject.Client.Models.UserStatus();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
					
				}
				{
					{
						obj.LoginCount = source.ReadInt32();
					}
				}
				break;
			
					case 14:
					if(obj == null)
					{
					
					var tmp = new Ixvorio.GProject.Client.Models.UserStatus();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
					
				}
				{
					{
						obj.LoginContinuousCount = source.ReadInt32();
					}
				}
				break;
			
					case 15:
					if(obj == null)
					{
					
					var tmp = new Ixvorio.GProject.Client.Models.UserStatus();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
					
				}
				{
					{
						obj.LoginBonusScheduleMasterId = source.ReadInt64();
					}
				}
				break;
			
					case 16:
					if(obj == null)
					{
					
					var tmp = new Ixvorio.GProject.Client.Models.UserStatus();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
					
				}
				{
					{
						obj.LoginBonusCount = source.ReadInt32();
					}
				}
				break;
			
					case 17:
					if(obj == null)
					{
					
					var tmp = new Ixvorio.GProject.Client.Models.UserStatus();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
					
				}
				{
					{
						obj.LastStRecoverTime = source.ReadInt32();
					}
				}
				break;
			
					case 18:
					if(obj == null)
					{
					
					var tmp = new Ixvorio.GProject.Client.Models.UserStatus();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
					
				}
				{
					{
						obj.LastPvpStRecoverTime = source.ReadInt32();
					}
				}
				break;
			
					case 19:
					if(obj == null)
					{
					
					var tmp = new Ixvorio.GProject.Client.Models.UserStatus();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
					
				}
				{
					{
						obj.LastLoginBonusReceived = source.ReadInt32();
					}
				}
				break;
			
					case 20:
					if(obj == null)
					{
					
					var tmp = new Ixvorio.GProject.Client.Models.UserStatus();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
					
				}
				{
					{
						obj.BoxLimit = source.ReadInt32();
					}
				}
				break;
			
					case 21:
					if(obj == null)
					{
					
					var tmp = new Ixvorio.GProject.Client.Models.UserStatus();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
					
				}
				{
					{
						obj.BoxLimitAdd = source.ReadInt32();
					}
				}
				break;
			
					case 22:
					if(obj == null)
					{
					
					var tmp = new Ixvorio.GProject.Client.Models.UserStatus();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
					
				}
				{
					{
						obj.FriendPoint = source.ReadInt64();
					}
				}
				break;
			
					case 23:
					if(obj == null)
					{
					
					var tmp = new Ixvorio.GProject.Client.Models.UserStatus();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
					
				}
				{
					{
						obj.LastInfoRead = BclHelpers.ReadDateTime(source);
					}
				}
				break;
			
					case 24:
					if(obj == null)
					{
					
					var tmp = new Ixvorio.GProject.Client.Models.UserStatus();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
					
				}
				{
					{
						obj.TutorialState = source.ReadInt32();
					}
				}
				break;
			
					case 25:
					if(obj == null)
					{
					
					var tmp = new Ixvorio.GProject.Client.Models.UserStatus();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
					
				}
				{
					{
						obj.InviteCount = source.ReadInt32();
					}
				}
				break;
			
			}
		}
		
			// obj is still null here only when the input had no fields at all, such as a
			// zero-length message. That case yields a UserStatus with every property at its
			// default.
			if(obj == null)
			{
					
					var tmp = new Ixvorio.GProject.Client.Models.UserStatus();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
					
				}
		
		// When the caller passed an existing object, the returned reference is that same object.
		return obj;
	}

	/// <summary>
	/// Writes UserId as field 1 when it is non-zero, and TutorialEndTime as field 2 always, so even
	/// a default object produces at least the DateTime field.
	/// </summary>
	private static void Write(Ixvorio.GProject.Client.Models.UserTutorialEnd obj, ProtoBuf.ProtoWriter dest)
	{
	
		if((object)obj.GetType()  != (object)typeof(Ixvorio.GProject.Client.Models.UserTutorialEnd))
			TypeModel.ThrowUnexpectedSubtype(typeof(Ixvorio.GProject.Client.Models.UserTutorialEnd), obj.GetType());
		
			if(obj.UserId != 0L)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
				
			ProtoWriter.WriteInt64(obj.UserId, dest);
			}
			
				ProtoWriter.WriteFieldHeader((int)2, WireType.String, dest);
				BclHelpers.WriteDateTime(obj.TutorialEndTime, dest);
				
	}

	/// <summary>
	/// Uses the same lazy-creating loop as for UserStatus over the two fields UserTutorialEnd
	/// carries. Unknown numbers are skipped, and an empty input returns a default instance.
	/// </summary>
	private static Ixvorio.GProject.Client.Models.UserTutorialEnd Read(Ixvorio.GProject.Client.Models.UserTutorialEnd obj, ProtoBuf.ProtoReader source)
	{
	int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			switch (num)
			{
				default:
				if(obj == null)
					{
					
					var tmp = new Ixvorio.GProject.Client.Models.UserTutorialEnd();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
					
				}
				
				
				
				source.SkipField();
				break;
				
					case 1:
					if(obj == null)
					{
					
					var tmp = new Ixvorio.GProject.Client.Models.UserTutorialEnd();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
					
				}
				{
					{
						obj.UserId = source.ReadInt64();
					}
				}
				break;
			
					case 2:
					if(obj == null)
					{
					
					var tmp = new Ixvorio.GProject.Client.Models.UserTutorialEnd();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
					
				}
				{
					{
						// Field 2 must be read with ReadDateTime to match the nested encoding
						// written by BclHelpers.WriteDateTime.
						obj.TutorialEndTime = BclHelpers.ReadDateTime(source);
					}
				}
				break;
			
			}
		}
		
			if(obj == null)
			{
					
					var tmp = new Ixvorio.GProject.Client.Models.UserTutorialEnd();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
					
				}
		
		return obj;
	}

	/// <summary>
	/// Both fields are 64-bit numbers omitted when zero. An object with UserId 0 and UserViewId 0
	/// therefore encodes to zero bytes, which Read turns back into a default UserView.
	/// </summary>
	private static void Write(Ixvorio.GProject.Client.Models.UserView obj, ProtoBuf.ProtoWriter dest)
	{
	
		if((object)obj.GetType()  != (object)typeof(Ixvorio.GProject.Client.Models.UserView))
			TypeModel.ThrowUnexpectedSubtype(typeof(Ixvorio.GProject.Client.Models.UserView), obj.GetType());
		
			if(obj.UserId != 0L)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
				
			ProtoWriter.WriteInt64(obj.UserId, dest);
			}
			
			if(obj.UserViewId != 0L)
			{
				ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
				
			ProtoWriter.WriteInt64(obj.UserViewId, dest);
			}
			
	}

	private static Ixvorio.GProject.Client.Models.UserView Read(Ixvorio.GProject.Client.Models.UserView obj, ProtoBuf.ProtoReader source)
	{
	int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			switch (num)
			{
				default:
				if(obj == null)
					{
					
					var tmp = new Ixvorio.GProject.Client.Models.UserView();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
					
				}
				
				
				
				source.SkipField();
				break;
				
					case 1:
					if(obj == null)
					{
					
					var tmp = new Ixvorio.GProject.Client.Models.UserView();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
					
				}
				{
					{
						obj.UserId = source.ReadInt64();
					}
				}
				break;
			
					case 2:
					if(obj == null)
					{
					
					var tmp = new Ixvorio.GProject.Client.Models.UserView();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
					
				}
				{
					{
						obj.UserViewId = source.ReadInt64();
					}
				}
				break;
			
			}
		}
		
			if(obj == null)
			{
					
					var tmp = new Ixvorio.GProject.Client.Models.UserView();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
					
				}
		
		return obj;
	}

	/// <summary>
	/// FormListValue is guarded by a null test instead of a zero test. A null string is left out,
	/// and any non-null string, however short, is written as field 2 with its byte length first.
	/// </summary>
	private static void Write(Ixvorio.GProject.Client.Models.UserWebFormData02 obj, ProtoBuf.ProtoWriter dest)
	{
	
		if((object)obj.GetType()  != (object)typeof(Ixvorio.GProject.Client.Models.UserWebFormData02))
			TypeModel.ThrowUnexpectedSubtype(typeof(Ixvorio.GProject.Client.Models.UserWebFormData02), obj.GetType());
		
			if(obj.UserId != 0L)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
				
			ProtoWriter.WriteInt64(obj.UserId, dest);
			}
			
			// Wire type String gives field 2 the header (2 << 3) | 2 = 18, followed by the UTF-8
			// length and bytes.
			if(obj.FormListValue != null)
			{
				ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
				
			ProtoWriter.WriteString(obj.FormListValue, dest);
			}
			
	}

	private static Ixvorio.GProject.Client.Models.UserWebFormData02 Read(Ixvorio.GProject.Client.Models.UserWebFormData02 obj, ProtoBuf.ProtoReader source)
	{
	int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			switch (num)
			{
				default:
				if(obj == null)
					{
					
					var tmp = new Ixvorio.GProject.Client.Models.UserWebFormData02();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
					
				}
				
				
				
				source.SkipField();
				break;
				
					case 1:
					if(obj == null)
					{
					
					var tmp = new Ixvorio.GProject.Client.Models.UserWebFormData02();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
					
				}
				{
					{
						obj.UserId = source.ReadInt64();
					}
				}
				break;
			
					case 2:
					if(obj == null)
					{
					
					var tmp = new Ixvorio.GProject.Client.Models.UserWebFormData02();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
					
				}
				{
					{
						// Because of the null check, a read never replaces an existing
						// FormListValue with null. Any string the reader returns is assigned.
						var tmp = source.ReadString();
						if(tmp != null)
						{
							obj.FormListValue = tmp;
						}
					}
				}
				break;
			
			}
		}
		
			if(obj == null)
			{
					
					var tmp = new Ixvorio.GProject.Client.Models.UserWebFormData02();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
					
				}
		
		return obj;
	}

	/// <summary>
	/// Has the same two-field shape as UserView: two Int64 values, each left out when zero.
	/// </summary>
	private static void Write(Ixvorio.GProject.Client.Models.UserWebFormNoahId obj, ProtoBuf.ProtoWriter dest)
	{
	
		if((object)obj.GetType()  != (object)typeof(Ixvorio.GProject.Client.Models.UserWebFormNoahId))
			TypeModel.ThrowUnexpectedSubtype(typeof(Ixvorio.GProject.Client.Models.UserWebFormNoahId), obj.GetType());
		
			if(obj.UserId != 0L)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
				
			ProtoWriter.WriteInt64(obj.UserId, dest);
			}
			
			if(obj.NoahId != 0L)
			{
				ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
				
			ProtoWriter.WriteInt64(obj.NoahId, dest);
			}
			
	}

	/// <summary>
	/// Field 1 sets UserId and field 2 sets NoahId. Other numbers are skipped, and the object is
	/// created lazily as in the other Read methods.
	/// </summary>
	private static Ixvorio.GProject.Client.Models.UserWebFormNoahId Read(Ixvorio.GProject.Client.Models.UserWebFormNoahId obj, ProtoBuf.ProtoReader source)
	{
	int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			switch (num)
			{
				default:
				if(obj == null)
					{
					
					var tmp = new Ixvorio.GProject.Client.Models.UserWebFormNoahId();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
					
				}
				
				
				
				source.SkipField();
				break;
				
					case 1:
					if(obj == null)
					{
					
					var tmp = new Ixvorio.GProject.Client.Models.UserWebFormNoahId();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
					
				}
				{
					{
						obj.UserId = source.ReadInt64();
					}
				}
				break;
			
					case 2:
					if(obj == null)
					{
					
					var tmp = new Ixvorio.GProject.Client.Models.UserWebFormNoahId();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
					
				}
				{
					{
						obj.NoahId = source.ReadInt64();
					}
				}
				break;
			
			}
		}
		
			if(obj == null)
			{
					
					var tmp = new Ixvorio.GProject.Client.Models.UserWebFormNoahId();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
					
				}
		
		return obj;
	}

	/// <summary>
	/// Serializes a WaveMaster as seven varint fields, each omitted when zero, after the same
	/// exact-type check as the other writers.
	/// </summary>
	private static void Write(Ixvorio.GProject.Client.Models.WaveMaster obj, ProtoBuf.ProtoWriter dest)
	{
	
		if((object)obj.GetType()  != (object)typeof(Ixvorio.GProject.Client.Models.WaveMaster))
			TypeModel.ThrowUnexpectedSubtype(typeof(Ixvorio.GProject.Client.Models.WaveMaster), obj.GetType());
		
			if(obj.WaveMasterId != 0L)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
				
			ProtoWriter.WriteInt64(obj.WaveMasterId, dest);
			}
			
			if(obj.WaveGroupId != 0L)
			{
				ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
				
			ProtoWriter.WriteInt64(obj.WaveGroupId, dest);
			}
			
			if(obj.Wave != 0)
			{
				ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
				
			ProtoWriter.WriteInt32(obj.Wave, dest);
			}
			
			// IsFront is a signed byte, so it is widened to int for the zero test and written with
			// WriteSByte. A value of 1 becomes header 32, which is (4 << 3) | 0, followed by the
			// single byte 1.
			if(((int)obj.IsFront) != 0)
			{
				ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
				
			ProtoWriter.WriteSByte(obj.IsFront, dest);
			}
			
			if(obj.WaveEnemyMax != 0)
			{
				ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
				
			ProtoWriter.WriteInt32(obj.WaveEnemyMax, dest);
			}
			
			if(obj.EnemyGroupId != 0L)
			{
				ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
				
			ProtoWriter.WriteInt64(obj.EnemyGroupId, dest);
			}
			
			// Weight is field 7 and the last field. A weight of 300 would encode as header 56
			// followed by the varint bytes 0xAC 0x02.
			if(obj.Weight != 0)
			{
				ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest);
				
			ProtoWriter.WriteInt32(obj.Weight, dest);
			}
			
	}
}
