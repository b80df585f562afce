/*
 * Converts the User model to and from protobuf wire format with protobuf-net's low-level
 * ProtoWriter and ProtoReader, as one part of a partial TypeModel. Write sends each member under a
 * fixed field number, in ascending order. It leaves out scalars at their default and references or
 * nullables that are null, and passes nested models to the matching Write overload inside
 * length-prefixed sub-items. Read loops over field headers, creates the User the first time it is
 * needed, sets scalars, and merges nested messages into instances already on the object through
 * the matching Read overload. Both methods must use the same field number and wire type for each
 * member, or data read back lands in the wrong property or is skipped.
 */
using System;

using ProtoBuf;
using ProtoBuf.Meta;
using ProtoBuf.Serializers;
using Ixvorio.GProject.Client.Models;

	public sealed partial class GodzillaClientSerializer : TypeModel
	{
		/// <summary>
		/// Writes the fields of obj into the current message or sub-item of writer. obj must not be
		/// null, because the first step calls obj.GetType() on it. Nothing is written for a
		/// property that is at its default, so an all-default User produces only the two DateTime
		/// fields that are always sent (5 and 104).
		/// </summary>
		private static void Write(Ixvorio.GProject.Client.Models.User obj, ProtoWriter writer)
		{
			// Requires the exact User type. A derived instance is rejected through
			// ThrowUnexpectedSubtype, because this method knows only User's members and would
			// otherwise drop the subclass's extra data without any sign.
			if(obj.GetType() != typeof(Ixvorio.GProject.Client.Models.User)) TypeModel.ThrowUnexpectedSubtype(typeof(Ixvorio.GProject.Client.Models.User), obj.GetType());
			// The value 0 is never written. When reading, an absent field 1 leaves UserId as the
			// target object already holds it, so 0 and "not sent" look the same on the wire.
			if(obj.UserId != 0L) { ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.UserId, writer); }
			// Only a null Name is skipped. An empty string is not null, so it is still written as
			// field 2 with length 0.
			if(obj.Name != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); ProtoWriter.WriteString(obj.Name, writer); }
			if(obj.Level != 0) { ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.Level, writer); }
			// Lastlogin is written only when it has a value, and BclHelpers encodes the DateTime
			// as a nested message, hence WireType.String. Created, on the next line, has no guard,
			// so field 5 is always written, even when it holds DateTime.MinValue.
			if(obj.Lastlogin != null) { System.DateTime tmp = obj.Lastlogin.Value; ProtoWriter.WriteFieldHeader(4, WireType.String, writer);BclHelpers.WriteDateTime(tmp, writer);}
										{ System.DateTime tmp = obj.Created; ProtoWriter.WriteFieldHeader(5, WireType.String, writer);BclHelpers.WriteDateTime(tmp, writer);}
			// InviteCode is nullable, so 0 is written whenever it has a value, unlike Level or
			// NFriends. The reader can therefore tell "code 0" from "no code". A negative value
			// passed to WriteInt32 takes ten bytes as a varint, because protobuf sign-extends
			// int32 to 64 bits.
			if(obj.InviteCode != null) { int tmp = obj.InviteCode.Value; ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer); ProtoWriter.WriteInt32(tmp, writer);}
			// Same rule as InviteCode, with a long: InvitedBy is written when it has a value,
			// including 0, and is skipped only when null.
			if(obj.InvitedBy != null) { long tmp = obj.InvitedBy.Value; ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer); ProtoWriter.WriteInt64(tmp, writer);}
			if(obj.NFriends != 0) { ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.NFriends, writer); }
			// The value false is the default and is skipped; true is written as varint 1.
			if(obj.TodayReceived != default(bool)) { ProtoWriter.WriteFieldHeader(100, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.TodayReceived, writer); }
			if(obj.TotalBoxLimit != 0) { ProtoWriter.WriteFieldHeader(101, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.TotalBoxLimit, writer); }
			if(obj.UserViewId != 0L) { ProtoWriter.WriteFieldHeader(102, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.UserViewId, writer); }
			// The CurrentServerTime block on the next line has no condition, so field 104 is
			// written on every call. Field 105 is never written.
			if(obj.FriendLimit != 0) { ProtoWriter.WriteFieldHeader(103, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.FriendLimit, writer); }
										{ System.DateTime tmp = obj.CurrentServerTime; ProtoWriter.WriteFieldHeader(104, WireType.String, writer);BclHelpers.WriteDateTime(tmp, writer);}
			// Every nested model follows this order: header with WireType.String, StartSubItem,
			// the Write overload for that nested type, then EndSubItem with the same token.
			// StartSubItem opens a length-delimited region and EndSubItem finishes it with the
			// length of what was written in between. Skipping EndSubItem, or closing the wrong
			// token, leaves the stream malformed.
			if (obj.PvpMatchingRankingTmp != null) { ProtoWriter.WriteFieldHeader(106, WireType.String, writer); SubItemToken subItemToken = ProtoWriter.StartSubItem(obj.PvpMatchingRankingTmp, writer); Write(obj.PvpMatchingRankingTmp, writer); ProtoWriter.EndSubItem(subItemToken, writer); }
			if (obj.Session != null) { ProtoWriter.WriteFieldHeader(107, WireType.String, writer); SubItemToken subItemToken = ProtoWriter.StartSubItem(obj.Session, writer); Write(obj.Session, writer); ProtoWriter.EndSubItem(subItemToken, writer); }
			if (obj.UserDestroyModeTutorial != null) { ProtoWriter.WriteFieldHeader(108, WireType.String, writer); SubItemToken subItemToken = ProtoWriter.StartSubItem(obj.UserDestroyModeTutorial, writer); Write(obj.UserDestroyModeTutorial, writer); ProtoWriter.EndSubItem(subItemToken, writer); }
			if (obj.UserKaijuFavorite != null) { ProtoWriter.WriteFieldHeader(109, WireType.String, writer); SubItemToken subItemToken = ProtoWriter.StartSubItem(obj.UserKaijuFavorite, writer); Write(obj.UserKaijuFavorite, writer); ProtoWriter.EndSubItem(subItemToken, writer); }
			if (obj.UserMissionContinue != null) { ProtoWriter.WriteFieldHeader(110, WireType.String, writer); SubItemToken subItemToken = ProtoWriter.StartSubItem(obj.UserMissionContinue, writer); Write(obj.UserMissionContinue, writer); ProtoWriter.EndSubItem(subItemToken, writer); }
			if (obj.UserMissionData != null) { ProtoWriter.WriteFieldHeader(111, WireType.String, writer); SubItemToken subItemToken = ProtoWriter.StartSubItem(obj.UserMissionData, writer); Write(obj.UserMissionData, writer); ProtoWriter.EndSubItem(subItemToken, writer); }
			if (obj.UserModelChange != null) { ProtoWriter.WriteFieldHeader(112, WireType.String, writer); SubItemToken subItemToken = ProtoWriter.StartSubItem(obj.UserModelChange, writer); Write(obj.UserModelChange, writer); ProtoWriter.EndSubItem(subItemToken, writer); }
			if (obj.UserOgbPaymentStatus != null) { ProtoWriter.WriteFieldHeader(113, WireType.String, writer); SubItemToken subItemToken = ProtoWriter.StartSubItem(obj.UserOgbPaymentStatus, writer); Write(obj.UserOgbPaymentStatus, writer); ProtoWriter.EndSubItem(subItemToken, writer); }
			if (obj.UserPvp != null) { ProtoWriter.WriteFieldHeader(114, WireType.String, writer); SubItemToken subItemToken = ProtoWriter.StartSubItem(obj.UserPvp, writer); Write(obj.UserPvp, writer); ProtoWriter.EndSubItem(subItemToken, writer); }
			if (obj.UserPvpDefenceHistory != null) { ProtoWriter.WriteFieldHeader(115, WireType.String, writer); SubItemToken subItemToken = ProtoWriter.StartSubItem(obj.UserPvpDefenceHistory, writer); Write(obj.UserPvpDefenceHistory, writer); ProtoWriter.EndSubItem(subItemToken, writer); }
			if (obj.UserPvpEventWins != null) { ProtoWriter.WriteFieldHeader(116, WireType.String, writer); SubItemToken subItemToken = ProtoWriter.StartSubItem(obj.UserPvpEventWins, writer); Write(obj.UserPvpEventWins, writer); ProtoWriter.EndSubItem(subItemToken, writer); }
			if (obj.UserPvpHistory != null) { ProtoWriter.WriteFieldHeader(117, WireType.String, writer); SubItemToken subItemToken = ProtoWriter.StartSubItem(obj.UserPvpHistory, writer); Write(obj.UserPvpHistory, writer); ProtoWriter.EndSubItem(subItemToken, writer); }
			if (obj.UserStatus != null) { ProtoWriter.WriteFieldHeader(118, WireType.String, writer); SubItemToken subItemToken = ProtoWriter.StartSubItem(obj.UserStatus, writer); Write(obj.UserStatus, writer); ProtoWriter.EndSubItem(subItemToken, writer); }
			if (obj.UserTutorialEnd != null) { ProtoWriter.WriteFieldHeader(119, WireType.String, writer); SubItemToken subItemToken = ProtoWriter.StartSubItem(obj.UserTutorialEnd, writer); Write(obj.UserTutorialEnd, writer); ProtoWriter.EndSubItem(subItemToken, writer); }
			if (obj.UserView != null) { ProtoWriter.WriteFieldHeader(120, WireType.String, writer); SubItemToken subItemToken = ProtoWriter.StartSubItem(obj.UserView, writer); Write(obj.UserView, writer); ProtoWriter.EndSubItem(subItemToken, writer); }
			if (obj.UserWebFormData02 != null) { ProtoWriter.WriteFieldHeader(121, WireType.String, writer); SubItemToken subItemToken = ProtoWriter.StartSubItem(obj.UserWebFormData02, writer); Write(obj.UserWebFormData02, writer); ProtoWriter.EndSubItem(subItemToken, writer); }
			if (obj.UserWebFormNoahId != null) { ProtoWriter.WriteFieldHeader(122, WireType.String, writer); SubItemToken subItemToken = ProtoWriter.StartSubItem(obj.UserWebFormNoahId, writer); Write(obj.UserWebFormNoahId, writer); ProtoWriter.EndSubItem(subItemToken, writer); }
			// The field numbers jump from 122 to 127, so 123 to 126 are never written. Read treats
			// them as unknown and skips them.
			if (obj.UserBirthday != null) { ProtoWriter.WriteFieldHeader(127, WireType.String, writer); SubItemToken subItemToken = ProtoWriter.StartSubItem(obj.UserBirthday, writer); Write(obj.UserBirthday, writer); ProtoWriter.EndSubItem(subItemToken, writer); }
			// The last field written. Because fields go out in ascending order (1 to 8, 100 to
			// 104, 106 to 122, 127, 128), the output is easy to compare with the case list in
			// Read.
			if (obj.UserCounter != null) { ProtoWriter.WriteFieldHeader(128, WireType.String, writer); SubItemToken subItemToken = ProtoWriter.StartSubItem(obj.UserCounter, writer); Write(obj.UserCounter, writer); ProtoWriter.EndSubItem(subItemToken, writer); }
		}
		/// <summary>
		/// Reads one User from reader. When obj is null, it builds a new User. When obj is an
		/// existing instance, the incoming fields are merged into it, and any property whose field
		/// is absent keeps its current value. The return value is never null.
		/// </summary>
		private static Ixvorio.GProject.Client.Models.User Read(Ixvorio.GProject.Client.Models.User obj, ProtoReader reader)
		{
			int fieldNumber;
			// ReadFieldHeader returns 0 at the end of the input or at the end of the sub-item
			// being read, and that ends the loop. If a field number appears more than once, each
			// occurrence is applied in turn: for a scalar the last value wins, and for a nested
			// model the data is merged again.
			while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch (fieldNumber)
			{
				// Every case first makes sure a target exists. NoteObject records the newly
				// created User with the reader, which protobuf-net uses for object-reference
				// tracking, before any property is set.
				case 1: if(obj==null) {ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.User(), reader);}obj.UserId = reader.ReadInt64(); break;
				// A null result from ReadString does not overwrite Name, so a merged object keeps
				// its earlier Name in that case.
				case 2: if(obj==null) {ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.User(), reader);}string tmp2 = reader.ReadString(); if(tmp2!=null) obj.Name = tmp2; break;
				case 3: if(obj==null) {ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.User(), reader);}obj.Level = reader.ReadInt32(); break;
				// Any field 4 that is present yields a non-null Lastlogin. If field 4 is absent,
				// Lastlogin is not touched, so a fresh object keeps null and a merged one keeps
				// its old value.
				case 4: if(obj==null) {ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.User(), reader);}obj.Lastlogin = new System.DateTime?(BclHelpers.ReadDateTime(reader)); break;
				case 5: if(obj==null) {ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.User(), reader);}obj.Created = BclHelpers.ReadDateTime(reader); break;
				// A field 6 that carries 0 sets InviteCode to 0 and not to null. This matches
				// Write, which sends 0 for a nullable that has a value.
				case 6: if(obj==null) {ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.User(), reader);}obj.InviteCode = new int?(reader.ReadInt32()); break;
				case 7: if(obj==null) {ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.User(), reader);}obj.InvitedBy = new long?(reader.ReadInt64()); break;
				case 8: if(obj==null) {ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.User(), reader);}obj.NFriends = reader.ReadInt32(); break;
				// ReadBoolean turns the varint into a bool. Since Write only ever sends true, a
				// false stored on an existing object is overwritten only by a true.
				case 100: if(obj==null) {ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.User(), reader);}obj.TodayReceived = reader.ReadBoolean(); break;
				case 101: if(obj==null) {ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.User(), reader);}obj.TotalBoxLimit = reader.ReadInt32(); break;
				case 102: if(obj==null) {ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.User(), reader);}obj.UserViewId = reader.ReadInt64(); break;
				case 103: if(obj==null) {ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.User(), reader);}obj.FriendLimit = reader.ReadInt32(); break;
				// Field 104 is written on every call, so a round trip always updates
				// CurrentServerTime.
				case 104: if(obj==null) {ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.User(), reader);}obj.CurrentServerTime = BclHelpers.ReadDateTime(reader); break;
				// Nested merge: the current value of the property is passed to the nested Read as
				// its target. For example, if PvpMatchingRankingTmp already exists and the field
				// carries a single inner field, only that inner field changes and the rest are
				// kept.
				case 106:
					if(obj==null) {ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.User(), reader);} {
						Ixvorio.GProject.Client.Models.PvpMatchingRankingTmp tmp = obj.PvpMatchingRankingTmp;
						// StartSubItem limits reading to the length prefix of this field.
						// EndSubItem then checks that the nested Read stopped exactly at that
						// limit and restores the outer scope, so these two calls must stay paired
						// around the nested Read.
						SubItemToken token = ProtoReader.StartSubItem(reader);
						Ixvorio.GProject.Client.Models.PvpMatchingRankingTmp subTmp = Read(tmp, reader);
						ProtoReader.EndSubItem(token, reader);
						// The property is replaced only when the nested Read returns an object. A
						// nested Read that creates a new instance, because the property was null,
						// stores it here.
						if (subTmp != null) obj.PvpMatchingRankingTmp = subTmp;
					}
					break;
				// Same merge pattern as field 106. It is repeated for each nested model through
				// field 128, each case using its own type and property.
				case 107:
					if(obj==null) {ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.User(), reader);} {
						Ixvorio.GProject.Client.Models.Session tmp = obj.Session;
						SubItemToken token = ProtoReader.StartSubItem(reader);
						Ixvorio.GProject.Client.Models.Session subTmp = Read(tmp, reader);
						ProtoReader.EndSubItem(token, reader);
						if (subTmp != null) obj.Session = subTmp;
					}
					break;
				case 108:
					if(obj==null) {ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.User(), reader);} {
						Ixvorio.GProject.Client.Models.UserDestroyModeTutorial tmp = obj.UserDestroyModeTutorial;
						SubItemToken token = ProtoReader.StartSubItem(reader);
						Ixvorio.GProject.Client.Models.UserDestroyModeTutorial subTmp = Read(tmp, reader);
						ProtoReader.EndSubItem(token, reader);
						if (subTmp != null) obj.UserDestroyModeTutorial = subTmp;
					}
					break;
				case 109:
					if(obj==null) {ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.User(), reader);} {
						Ixvorio.GProject.Client.Models.UserKaijuFavorite tmp = obj.UserKaijuFavorite;
						SubItemToken token = ProtoReader.StartSubItem(reader);
						Ixvorio.GProject.Client.Models.UserKaijuFavorite subTmp = Read(tmp, reader);
						ProtoReader.EndSubItem(token, reader);
						if (subTmp != null) obj.UserKaijuFavorite = subTmp;
					}
					break;
				case 110:
					if(obj==null) {ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.User(), reader);} {
						Ixvorio.GProject.Client.Models.UserMissionContinue tmp = obj.UserMissionContinue;
						SubItemToken token = ProtoReader.StartSubItem(reader);
						Ixvorio.GProject.Client.Models.UserMissionContinue subTmp = Read(tmp, reader);
						ProtoReader.EndSubItem(token, reader);
						if (subTmp != null) obj.UserMissionContinue = subTmp;
					}
					break;
				case 111:
					if(obj==null) {ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.User(), reader);} {
						Ixvorio.GProject.Client.Models.UserMissionData tmp = obj.UserMissionData;
						SubItemToken token = ProtoReader.StartSubItem(reader);
						// Field 113 uses the same scheme as the others; the member name is kept
						// exactly as the model declares it.
						Ixvorio.GProject.Client.Models.UserMissionData subTmp = Read(tmp, reader);
						ProtoReader.EndSubItem(token, reader);
						if (subTmp != null) obj.UserMissionData = subTmp;
					}
					break;
				case 112:
					if(obj==null) {ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.User(), reader);} {
						Ixvorio.GProject.Client.Models.UserModelChange tmp = obj.UserModelChange;
						SubItemToken token = ProtoReader.StartSubItem(reader);
						Ixvorio.GProject.Client.Models.UserModelChange subTmp = Read(tmp, reader);
						ProtoReader.EndSubItem(token, reader);
						if (subTmp != null) obj.UserModelChange = subTmp;
					}
					break;
				case 113:
					if(obj==null) {ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.User(), reader);} {
						Ixvorio.GProject.Client.Models.UserOgbPaymentStatus tmp = obj.UserOgbPaymentStatus;
						SubItemToken token = ProtoReader.StartSubItem(reader);
						Ixvorio.GProject.Client.Models.UserOgbPaymentStatus subTmp = Read(tmp, reader);
						ProtoReader.EndSubItem(token, reader);
						if (subTmp != null) obj.UserOgbPaymentStatus = subTmp;
					}
					break;
				case 114:
					if(obj==null) {ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.User(), reader);} {
						Ixvorio.GProject.Client.Models.UserPvp tmp = obj.UserPvp;
						SubItemToken token = ProtoReader.StartSubItem(reader);
						Ixvorio.GProject.Client.Models.UserPvp subTmp = Read(tmp, reader);
						ProtoReader.EndSubItem(token, reader);
						if (subTmp != null) obj.UserPvp = subTmp;
					}
					break;
				case 115:
					if(obj==null) {ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.User(), reader);} {
						Ixvorio.GProject.Client.Models.UserPvpDefenceHistory tmp = obj.UserPvpDefenceHistory;
						SubItemToken token = ProtoReader.StartSubItem(reader);
						Ixvorio.GProject.Client.Models.UserPvpDefenceHistory subTmp = Read(tmp, reader);
						ProtoReader.EndSubItem(token, reader);
						if (subTmp != null) obj.UserPvpDefenceHistory = subTmp;
					}
					break;
				case 116:
					if(obj==null) {ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.User(), reader);} {
						Ixvorio.GProject.Client.Models.UserPvpEventWins tmp = obj.UserPvpEventWins;
						SubItemToken token = ProtoReader.StartSubItem(reader);
						Ixvorio.GProject.Client.Models.UserPvpEventWins subTmp = Read(tmp, reader);
						ProtoReader.EndSubItem(token, reader);
						if (subTmp != null) obj.UserPvpEventWins = subTmp;
					}
					break;
				case 117:
					if(obj==null) {ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.User(), reader);} {
						Ixvorio.GProject.Client.Models.UserPvpHistory tmp = obj.UserPvpHistory;
						SubItemToken token = ProtoReader.StartSubItem(reader);
						Ixvorio.GProject.Client.Models.UserPvpHistory subTmp = Read(tmp, reader);
						ProtoReader.EndSubItem(token, reader);
						if (subTmp != null) obj.UserPvpHistory = subTmp;
					}
					break;
				case 118:
					if(obj==null) {ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.User(), reader);} {
						Ixvorio.GProject.Client.Models.UserStatus tmp = obj.UserStatus;
						SubItemToken token = ProtoReader.StartSubItem(reader);
						Ixvorio.GProject.Client.Models.UserStatus subTmp = Read(tmp, reader);
						ProtoReader.EndSubItem(token, reader);
						if (subTmp != null) obj.UserStatus = subTmp;
					}
					break;
				case 119:
					if(obj==null) {ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.User(), reader);} {
						Ixvorio.GProject.Client.Models.UserTutorialEnd tmp = obj.UserTutorialEnd;
						SubItemToken token = ProtoReader.StartSubItem(reader);
						Ixvorio.GProject.Client.Models.UserTutorialEnd subTmp = Read(tmp, reader);
						ProtoReader.EndSubItem(token, reader);
						if (subTmp != null) obj.UserTutorialEnd = subTmp;
					}
					break;
				case 120:
					if(obj==null) {ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.User(), reader);} {
						Ixvorio.GProject.Client.Models.UserView tmp = obj.UserView;
						SubItemToken token = ProtoReader.StartSubItem(reader);
						Ixvorio.GProject.Client.Models.UserView subTmp = Read(tmp, reader);
						ProtoReader.EndSubItem(token, reader);
						if (subTmp != null) obj.UserView = subTmp;
					}
					break;
				case 121:
					if(obj==null) {ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.User(), reader);} {
						Ixvorio.GProject.Client.Models.UserWebFormData02 tmp = obj.UserWebFormData02;
						SubItemToken token = ProtoReader.StartSubItem(reader);
						Ixvorio.GProject.Client.Models.UserWebFormData02 subTmp = Read(tmp, reader);
						ProtoReader.EndSubItem(token, reader);
						if (subTmp != null) obj.UserWebFormData02 = subTmp;
					}
					break;
				case 122:
					if(obj==null) {ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.User(), reader);} {
						Ixvorio.GProject.Client.Models.UserWebFormNoahId tmp = obj.UserWebFormNoahId;
						SubItemToken token = ProtoReader.StartSubItem(reader);
						Ixvorio.GProject.Client.Models.UserWebFormNoahId subTmp = Read(tmp, reader);
						ProtoReader.EndSubItem(token, reader);
						if (subTmp != null) obj.UserWebFormNoahId = subTmp;
					}
					break;
				// Field 127 follows 122 with nothing in between, mirroring the gap in Write.
				case 127:
					if(obj==null) {ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.User(), reader);} {
						Ixvorio.GProject.Client.Models.UserBirthday tmp = obj.UserBirthday;
						SubItemToken token = ProtoReader.StartSubItem(reader);
						Ixvorio.GProject.Client.Models.UserBirthday subTmp = Read(tmp, reader);
						ProtoReader.EndSubItem(token, reader);
						if (subTmp != null) obj.UserBirthday = subTmp;
					}
					break;
				// This is the last known field. Any number above it, or any number not listed
				// here, falls through to the default case.
				case 128:
					if(obj==null) {ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.User(), reader);} {
						Ixvorio.GProject.Client.Models.UserCounter tmp = obj.UserCounter;
						SubItemToken token = ProtoReader.StartSubItem(reader);
						Ixvorio.GProject.Client.Models.UserCounter subTmp = Read(tmp, reader);
						ProtoReader.EndSubItem(token, reader);
						if (subTmp != null) obj.UserCounter = subTmp;
					}
					break;
				// This case covers unknown numbers, such as 105, 123 to 126, or anything a newer
				// writer adds. SkipField consumes the value according to its wire type so the loop
				// can continue. The object is still created here, so input made only of unknown
				// fields still yields a User.
				default:
					if(obj==null) {ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.User(), reader);}
					reader.SkipField();
					break;
			}
			// Covers empty input, where the loop body never runs: a null obj is replaced by a new
			// User. This is what makes the return value non-null in every case.
			if(obj==null) {ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.User(), reader);}
			// Returns either the instance passed in, after the merge, or the one created above.
			return obj;
		}
	}

