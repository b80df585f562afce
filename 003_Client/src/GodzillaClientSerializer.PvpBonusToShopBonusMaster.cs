public sealed partial class GodzillaClientSerializer : ProtoBuf.Meta.TypeModel {
	/// <summary>
	/// Reads a PvpBonusMaster field by field until ReadFieldHeader returns zero, which marks the
	/// end of the message. If the caller passes an object, only the fields present on the wire
	/// overwrite its properties, and the rest keep their current values. Otherwise a new instance
	/// is filled. Fields 1 to 3 are read as int64 and field 4 as int32. Wire order does not matter,
	/// and a repeated number simply overwrites: fields 4=5 then 4=7 leave BonusWeight at 7.
	/// </summary>
	private static Ixvorio.GProject.Client.Models.PvpBonusMaster Read(Ixvorio.GProject.Client.Models.PvpBonusMaster obj, ProtoBuf.ProtoReader reader) {
		int fieldNumber;
		while ((fieldNumber = reader.ReadFieldHeader()) > 0) {
			switch (fieldNumber) {
				case 1: {
					// The instance is created only when the first field arrives, and it is
					// registered with NoteObject before any value is stored, so the reader's
					// object tracking knows it from the start. The same block recurs in every
					// branch because any field number may come first.
					if (obj == null) {
						var __typed = new Ixvorio.GProject.Client.Models.PvpBonusMaster();
						global::ProtoBuf.ProtoReader.NoteObject(__typed, reader);
						obj = __typed;
					}
					var actual = reader.ReadInt64();
					obj.PvpBonusMasterId = actual;
					// continue goes straight back to the next header and bypasses SkipField below.
					// If a known case fell through, SkipField would run after the value had
					// already been read and would consume bytes that belong to the following
					// field.
					continue;
				}
				case 2: {
					if (obj == null) {
						var __typed = new Ixvorio.GProject.Client.Models.PvpBonusMaster();
						global::ProtoBuf.ProtoReader.NoteObject(__typed, reader);
						obj = __typed;
					}
					var actual = reader.ReadInt64();
					obj.PvpMatchingGroup = actual;
					continue;
				}
				case 3: {
					if (obj == null) {
						var __typed = new Ixvorio.GProject.Client.Models.PvpBonusMaster();
						global::ProtoBuf.ProtoReader.NoteObject(__typed, reader);
						obj = __typed;
					}
					var actual = reader.ReadInt64();
					obj.RewardGroupMasterId = actual;
					continue;
				}
				case 4: {
					if (obj == null) {
						var __typed = new Ixvorio.GProject.Client.Models.PvpBonusMaster();
						global::ProtoBuf.ProtoReader.NoteObject(__typed, reader);
						obj = __typed;
					}
					var actual = reader.ReadInt32();
					obj.BonusWeight = actual;
					continue;
				}
			}
			// Field numbers with no case end up here. The object is still created, so a message
			// made only of unknown fields returns an instance. SkipField then discards the payload
			// according to its wire type, which lets this reader accept messages that carry extra
			// fields.
			if (obj == null) {
				var __typed = new Ixvorio.GProject.Client.Models.PvpBonusMaster();
				global::ProtoBuf.ProtoReader.NoteObject(__typed, reader);
				obj = __typed;
			}
			reader.SkipField();
		}
		// This runs when the stream held no fields at all, for example a zero-length payload.
		// Creating the object here means the method never returns null.
		if (obj == null) {
			var __typed = new Ixvorio.GProject.Client.Models.PvpBonusMaster();
			global::ProtoBuf.ProtoReader.NoteObject(__typed, reader);
			obj = __typed;
		}
		return obj;
	}
	/// <summary>
	/// Writes a PvpMaster as field 1 (an int64 varint) and fields 2 and 3 (DateTime values through
	/// BclHelpers). The exact-type check runs before anything is written, so a subclass instance
	/// throws through ThrowUnexpectedSubtype rather than producing partial output without the
	/// subclass's data.
	/// </summary>
	private static void Write(Ixvorio.GProject.Client.Models.PvpMaster obj, ProtoBuf.ProtoWriter writer) {
		if (obj.GetType() != (System.Type)typeof(Ixvorio.GProject.Client.Models.PvpMaster)) { ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Ixvorio.GProject.Client.Models.PvpMaster), obj.GetType()); }
		{
			var value = obj.PvpMasterId;
			// Zero is the protobuf default, so a PvpMasterId of 0 writes nothing at all. The
			// reader then leaves the property at whatever the target object already holds.
			if (value != default(long)) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt64(value, writer);
			}
		}
		{
			// Unlike the numeric fields, StartTime and EndTime have no default check, so both are
			// written every time, even when they equal default(DateTime). A PvpMaster from this
			// writer therefore always carries fields 2 and 3.
			var value = obj.StartTime;
			// WireType.String is the length-delimited form that BclHelpers.WriteDateTime produces.
			// ReadDateTime on the read side expects that same form under the same field numbers.
			ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
			ProtoBuf.BclHelpers.WriteDateTime(value, writer);
		}
		{
			var value = obj.EndTime;
			ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
			ProtoBuf.BclHelpers.WriteDateTime(value, writer);
		}
	}
	/// <summary>
	/// Counterpart of the write above: 1 maps to PvpMasterId, 2 to StartTime and 3 to EndTime.
	/// Changing a number on only one side would send a value into the wrong property or into
	/// SkipField.
	/// </summary>
	private static Ixvorio.GProject.Client.Models.PvpMaster Read(Ixvorio.GProject.Client.Models.PvpMaster obj, ProtoBuf.ProtoReader reader) {
		int fieldNumber;
		while ((fieldNumber = reader.ReadFieldHeader()) > 0) {
			switch (fieldNumber) {
				case 1: {
					if (obj == null) {
						var __typed = new Ixvorio.GProject.Client.Models.PvpMaster();
						global::ProtoBuf.ProtoReader.NoteObject(__typed, reader);
						obj = __typed;
					}
					var actual = reader.ReadInt64();
					obj.PvpMasterId = actual;
					continue;
				}
				case 2: {
					if (obj == null) {
						var __typed = new Ixvorio.GProject.Client.Models.PvpMaster();
						global::ProtoBuf.ProtoReader.NoteObject(__typed, reader);
						obj = __typed;
					}
					// ReadDateTime consumes the whole length-delimited value, so this case needs
					// no extra skip before continuing.
					var actual = ProtoBuf.BclHelpers.ReadDateTime(reader);
					obj.StartTime = actual;
					continue;
				}
				case 3: {
					if (obj == null) {
						var __typed = new Ixvorio.GProject.Client.Models.PvpMaster();
						global::ProtoBuf.ProtoReader.NoteObject(__typed, reader);
						obj = __typed;
					}
					var actual = ProtoBuf.BclHelpers.ReadDateTime(reader);
					obj.EndTime = actual;
					continue;
				}
			}
			if (obj == null) {
				var __typed = new Ixvorio.GProject.Client.Models.PvpMaster();
				global::ProtoBuf.ProtoReader.NoteObject(__typed, reader);
				obj = __typed;
			}
			reader.SkipField();
		}
		if (obj == null) {
			var __typed = new Ixvorio.GProject.Client.Models.PvpMaster();
			global::ProtoBuf.ProtoReader.NoteObject(__typed, reader);
			obj = __typed;
		}
		return obj;
	}
	/// <summary>
	/// Writes PvpMatchingMaster as five varint fields, each omitted when its value is zero. For
	/// example, PvpMatchingGroup 3, StartRanking 0, EndRanking 10, PartyPoint 0 and ExpUser 0
	/// produce only fields 1 and 3. Reading that into an existing object sets just those two
	/// properties and leaves the other three unchanged.
	/// </summary>
	private static void Write(Ixvorio.GProject.Client.Models.PvpMatchingMaster obj, ProtoBuf.ProtoWriter writer) {
		if (obj.GetType() != (System.Type)typeof(Ixvorio.GProject.Client.Models.PvpMatchingMaster)) { ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Ixvorio.GProject.Client.Models.PvpMatchingMaster), obj.GetType()); }
		{
			var value = obj.PvpMatchingGroup;
			if (value != default(long)) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt64(value, writer);
			}
		}
		{
			var value = obj.StartRanking;
			if (value != default(int)) {
				// An int32 written as a varint is sign-extended when negative. A StartRanking of
				// -1 therefore costs ten bytes after the header, while 1 costs a single byte.
				ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(value, writer);
			}
		}
		{
			var value = obj.EndRanking;
			if (value != default(int)) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(value, writer);
			}
		}
		{
			var value = obj.PartyPoint;
			if (value != default(int)) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(value, writer);
			}
		}
		{
			var value = obj.ExpUser;
			if (value != default(int)) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(value, writer);
			}
		}
	}
	/// <summary>
	/// Field 1 is read with ReadInt64 and fields 2 to 5 with ReadInt32, matching the widths the
	/// writer above uses. A change of type on one side must be repeated on the other, or values
	/// will be read at the wrong width.
	/// </summary>
	private static Ixvorio.GProject.Client.Models.PvpMatchingMaster Read(Ixvorio.GProject.Client.Models.PvpMatchingMaster obj, ProtoBuf.ProtoReader reader) {
		int fieldNumber;
		while ((fieldNumber = reader.ReadFieldHeader()) > 0) {
			switch (fieldNumber) {
				case 1: {
					if (obj == null) {
						var __typed = new Ixvorio.GProject.Client.Models.PvpMatchingMaster();
						global::ProtoBuf.ProtoReader.NoteObject(__typed, reader);
						obj = __typed;
					}
					var actual = reader.ReadInt64();
					obj.PvpMatchingGroup = actual;
					continue;
				}
				case 2: {
					if (obj == null) {
						var __typed = new Ixvorio.GProject.Client.Models.PvpMatchingMaster();
						global::ProtoBuf.ProtoReader.NoteObject(__typed, reader);
						obj = __typed;
					}
					var actual = reader.ReadInt32();
					obj.StartRanking = actual;
					continue;
				}
				case 3: {
					if (obj == null) {
						var __typed = new Ixvorio.GProject.Client.Models.PvpMatchingMaster();
						global::ProtoBuf.ProtoReader.NoteObject(__typed, reader);
						obj = __typed;
					}
					var actual = reader.ReadInt32();
					obj.EndRanking = actual;
					continue;
				}
				case 4: {
					if (obj == null) {
						var __typed = new Ixvorio.GProject.Client.Models.PvpMatchingMaster();
						global::ProtoBuf.ProtoReader.NoteObject(__typed, reader);
						obj = __typed;
					}
					var actual = reader.ReadInt32();
					obj.PartyPoint = actual;
					continue;
				}
				case 5: {
					if (obj == null) {
						var __typed = new Ixvorio.GProject.Client.Models.PvpMatchingMaster();
						global::ProtoBuf.ProtoReader.NoteObject(__typed, reader);
						obj = __typed;
					}
					var actual = reader.ReadInt32();
					obj.ExpUser = actual;
					continue;
				}
			}
			// Any number other than 1 to 5 ends up here and is skipped, so a newer message with
			// more ranking fields still reads cleanly.
			if (obj == null) {
				var __typed = new Ixvorio.GProject.Client.Models.PvpMatchingMaster();
				global::ProtoBuf.ProtoReader.NoteObject(__typed, reader);
				obj = __typed;
			}
			reader.SkipField();
		}
		if (obj == null) {
			var __typed = new Ixvorio.GProject.Client.Models.PvpMatchingMaster();
			global::ProtoBuf.ProtoReader.NoteObject(__typed, reader);
			obj = __typed;
		}
		return obj;
	}
	/// <summary>
	/// Writes two varint fields, UserId as 1 and DummyPartyPoint as 2, and skips each when it is
	/// zero. An instance with both values at zero serialises to no bytes and comes back through the
	/// final fallback in Read as a fresh object.
	/// </summary>
	private static void Write(Ixvorio.GProject.Client.Models.PvpMatchingRankingTmp obj, ProtoBuf.ProtoWriter writer) {
		if (obj.GetType() != (System.Type)typeof(Ixvorio.GProject.Client.Models.PvpMatchingRankingTmp)) { ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Ixvorio.GProject.Client.Models.PvpMatchingRankingTmp), obj.GetType()); }
		{
			var value = obj.UserId;
			if (value != default(long)) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt64(value, writer);
			}
		}
		{
			var value = obj.DummyPartyPoint;
			if (value != default(int)) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(value, writer);
			}
		}
	}
	/// <summary>
	/// Reads the two fields written above. Any other field number is passed to SkipField, and an
	/// empty stream still yields a new instance.
	/// </summary>
	private static Ixvorio.GProject.Client.Models.PvpMatchingRankingTmp Read(Ixvorio.GProject.Client.Models.PvpMatchingRankingTmp obj, ProtoBuf.ProtoReader reader) {
		int fieldNumber;
		while ((fieldNumber = reader.ReadFieldHeader()) > 0) {
			switch (fieldNumber) {
				case 1: {
					if (obj == null) {
						var __typed = new Ixvorio.GProject.Client.Models.PvpMatchingRankingTmp();
						global::ProtoBuf.ProtoReader.NoteObject(__typed, reader);
						obj = __typed;
					}
					var actual = reader.ReadInt64();
					obj.UserId = actual;
					continue;
				}
				case 2: {
					if (obj == null) {
						var __typed = new Ixvorio.GProject.Client.Models.PvpMatchingRankingTmp();
						global::ProtoBuf.ProtoReader.NoteObject(__typed, reader);
						obj = __typed;
					}
					var actual = reader.ReadInt32();
					obj.DummyPartyPoint = actual;
					continue;
				}
			}
			if (obj == null) {
				var __typed = new Ixvorio.GProject.Client.Models.PvpMatchingRankingTmp();
				global::ProtoBuf.ProtoReader.NoteObject(__typed, reader);
				obj = __typed;
			}
			reader.SkipField();
		}
		if (obj == null) {
			var __typed = new Ixvorio.GProject.Client.Models.PvpMatchingRankingTmp();
			global::ProtoBuf.ProtoReader.NoteObject(__typed, reader);
			obj = __typed;
		}
		return obj;
	}
	/// <summary>
	/// Writes RewardGroupMaster by mixing varints (fields 1 and 4) with strings (fields 2, 3 and
	/// 5). Numbers are omitted at zero, but strings are omitted only when null.
	/// </summary>
	private static void Write(Ixvorio.GProject.Client.Models.RewardGroupMaster obj, ProtoBuf.ProtoWriter writer) {
		if (obj.GetType() != (System.Type)typeof(Ixvorio.GProject.Client.Models.RewardGroupMaster)) { ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Ixvorio.GProject.Client.Models.RewardGroupMaster), obj.GetType()); }
		{
			var value = obj.RewardGroupMasterId;
			if (value != default(long)) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt64(value, writer);
			}
		}
		{
			var value = obj.RewardTitle;
			// An empty RewardTitle is not null, so it is still written as a header and a zero
			// length. Only null leaves the field out.
			if (value != null) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
				ProtoBuf.ProtoWriter.WriteString(value, writer);
			}
		}
		{
			var value = obj.Description;
			if (value != null) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
				ProtoBuf.ProtoWriter.WriteString(value, writer);
			}
		}
		{
			var value = obj.Limit;
			if (value != default(int)) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(value, writer);
			}
		}
		{
			var value = obj.ImageName;
			if (value != null) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, writer);
				ProtoBuf.ProtoWriter.WriteString(value, writer);
			}
		}
	}
	/// <summary>
	/// Reads the five RewardGroupMaster fields. The string cases differ from the numeric ones in
	/// that the value is checked before it is assigned.
	/// </summary>
	private static Ixvorio.GProject.Client.Models.RewardGroupMaster Read(Ixvorio.GProject.Client.Models.RewardGroupMaster obj, ProtoBuf.ProtoReader reader) {
		int fieldNumber;
		while ((fieldNumber = reader.ReadFieldHeader()) > 0) {
			switch (fieldNumber) {
				case 1: {
					if (obj == null) {
						var __typed = new Ixvorio.GProject.Client.Models.RewardGroupMaster();
						global::ProtoBuf.ProtoReader.NoteObject(__typed, reader);
						obj = __typed;
					}
					var actual = reader.ReadInt64();
					obj.RewardGroupMasterId = actual;
					continue;
				}
				case 2: {
					if (obj == null) {
						var __typed = new Ixvorio.GProject.Client.Models.RewardGroupMaster();
						global::ProtoBuf.ProtoReader.NoteObject(__typed, reader);
						obj = __typed;
					}
					var actual = reader.ReadString();
					// With this guard, a null result from ReadString never replaces the title
					// already on obj. Any non-null string, even an empty one, does replace it.
					if (actual != null) {
						obj.RewardTitle = actual;
					}
					continue;
				}
				case 3: {
					if (obj == null) {
						var __typed = new Ixvorio.GProject.Client.Models.RewardGroupMaster();
						global::ProtoBuf.ProtoReader.NoteObject(__typed, reader);
						obj = __typed;
					}
					var actual = reader.ReadString();
					if (actual != null) {
						obj.Description = actual;
					}
					continue;
				}
				case 4: {
					if (obj == null) {
						var __typed = new Ixvorio.GProject.Client.Models.RewardGroupMaster();
						global::ProtoBuf.ProtoReader.NoteObject(__typed, reader);
						obj = __typed;
					}
					var actual = reader.ReadInt32();
					obj.Limit = actual;
					continue;
				}
				case 5: {
					if (obj == null) {
						var __typed = new Ixvorio.GProject.Client.Models.RewardGroupMaster();
						global::ProtoBuf.ProtoReader.NoteObject(__typed, reader);
						obj = __typed;
					}
					var actual = reader.ReadString();
					if (actual != null) {
						obj.ImageName = actual;
					}
					continue;
				}
			}
			if (obj == null) {
				var __typed = new Ixvorio.GProject.Client.Models.RewardGroupMaster();
				global::ProtoBuf.ProtoReader.NoteObject(__typed, reader);
				obj = __typed;
			}
			// Unknown numbers are skipped rather than rejected, which keeps the loop in step with
			// the stream.
			reader.SkipField();
		}
		if (obj == null) {
			var __typed = new Ixvorio.GProject.Client.Models.RewardGroupMaster();
			global::ProtoBuf.ProtoReader.NoteObject(__typed, reader);
			obj = __typed;
		}
		return obj;
	}
	/// <summary>
	/// Writes seven fields: 1, 2, 3, 5 and 6 as int64 varints, 4 as an int32 varint and 7 as a
	/// string. Each numeric field is left out at zero and ImageName is left out when null, so a
	/// RewardItemMaster with only ItemMasterId 12 and ItemNum 3 set writes just fields 3 and 4.
	/// </summary>
	private static void Write(Ixvorio.GProject.Client.Models.RewardItemMaster obj, ProtoBuf.ProtoWriter writer) {
		if (obj.GetType() != (System.Type)typeof(Ixvorio.GProject.Client.Models.RewardItemMaster)) { ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Ixvorio.GProject.Client.Models.RewardItemMaster), obj.GetType()); }
		{
			var value = obj.RewardGroupMasterId;
			if (value != default(long)) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt64(value, writer);
			}
		}
		{
			var value = obj.RewardItemId;
			if (value != default(long)) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt64(value, writer);
			}
		}
		{
			var value = obj.ItemMasterId;
			if (value != default(long)) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt64(value, writer);
			}
		}
		{
			var value = obj.ItemNum;
			if (value != default(int)) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(value, writer);
			}
		}
		{
			// Param1 and Param2 follow ItemNum as fields 5 and 6, both 64-bit. The reader must
			// keep these numbers and widths in the same order.
			var value = obj.Param1;
			if (value != default(long)) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt64(value, writer);
			}
		}
		{
			var value = obj.Param2;
			if (value != default(long)) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt64(value, writer);
			}
		}
		{
			var value = obj.ImageName;
			if (value != null) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, writer);
				ProtoBuf.ProtoWriter.WriteString(value, writer);
			}
		}
	}
	/// <summary>
	/// Reads the seven RewardItemMaster fields. ItemNum is the only 32-bit number, arriving as
	/// field 4 and read with ReadInt32, while every other numeric field uses ReadInt64.
	/// </summary>
	private static Ixvorio.GProject.Client.Models.RewardItemMaster Read(Ixvorio.GProject.Client.Models.RewardItemMaster obj, ProtoBuf.ProtoReader reader) {
		int fieldNumber;
		while ((fieldNumber = reader.ReadFieldHeader()) > 0) {
			switch (fieldNumber) {
				case 1: {
					if (obj == null) {
						var __typed = new Ixvorio.GProject.Client.Models.RewardItemMaster();
						global::ProtoBuf.ProtoReader.NoteObject(__typed, reader);
						obj = __typed;
					}
					var actual = reader.ReadInt64();
					obj.RewardGroupMasterId = actual;
					continue;
				}
				case 2: {
					if (obj == null) {
						var __typed = new Ixvorio.GProject.Client.Models.RewardItemMaster();
						global::ProtoBuf.ProtoReader.NoteObject(__typed, reader);
						obj = __typed;
					}
					var actual = reader.ReadInt64();
					obj.RewardItemId = actual;
					continue;
				}
				case 3: {
					if (obj == null) {
						var __typed = new Ixvorio.GProject.Client.Models.RewardItemMaster();
						global::ProtoBuf.ProtoReader.NoteObject(__typed, reader);
						obj = __typed;
					}
					var actual = reader.ReadInt64();
					obj.ItemMasterId = actual;
					continue;
				}
				case 4: {
					if (obj == null) {
						var __typed = new Ixvorio.GProject.Client.Models.RewardItemMaster();
						global::ProtoBuf.ProtoReader.NoteObject(__typed, reader);
						obj = __typed;
					}
					var actual = reader.ReadInt32();
					obj.ItemNum = actual;
					continue;
				}
				case 5: {
					if (obj == null) {
						var __typed = new Ixvorio.GProject.Client.Models.RewardItemMaster();
						global::ProtoBuf.ProtoReader.NoteObject(__typed, reader);
						obj = __typed;
					}
					var actual = reader.ReadInt64();
					obj.Param1 = actual;
					continue;
				}
				case 6: {
					if (obj == null) {
						var __typed = new Ixvorio.GProject.Client.Models.RewardItemMaster();
						global::ProtoBuf.ProtoReader.NoteObject(__typed, reader);
						obj = __typed;
					}
					var actual = reader.ReadInt64();
					obj.Param2 = actual;
					continue;
				}
				case 7: {
					if (obj == null) {
						var __typed = new Ixvorio.GProject.Client.Models.RewardItemMaster();
						global::ProtoBuf.ProtoReader.NoteObject(__typed, reader);
						obj = __typed;
					}
					// As in the other string cases, a null read leaves ImageName unchanged.
					var actual = reader.ReadString();
					if (actual != null) {
						obj.ImageName = actual;
					}
					continue;
				}
			}
			if (obj == null) {
				var __typed = new Ixvorio.GProject.Client.Models.RewardItemMaster();
				global::ProtoBuf.ProtoReader.NoteObject(__typed, reader);
				obj = __typed;
			}
			reader.SkipField();
		}
		if (obj == null) {
			var __typed = new Ixvorio.GProject.Client.Models.RewardItemMaster();
			global::ProtoBuf.ProtoReader.NoteObject(__typed, reader);
			obj = __typed;
		}
		return obj;
	}
	/// <summary>
	/// Writes Session with UserId as varint field 1, skipped at zero, and SessionId as string field
	/// 2, skipped when null. A Session with both unset produces no output.
	/// </summary>
	private static void Write(Ixvorio.GProject.Client.Models.Session obj, ProtoBuf.ProtoWriter writer) {
		if (obj.GetType() != (System.Type)typeof(Ixvorio.GProject.Client.Models.Session)) { ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Ixvorio.GProject.Client.Models.Session), obj.GetType()); }
		{
			var value = obj.UserId;
			if (value != default(long)) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt64(value, writer);
			}
		}
		{
			var value = obj.SessionId;
			if (value != null) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
				ProtoBuf.ProtoWriter.WriteString(value, writer);
			}
		}
	}
	/// <summary>
	/// Passing an existing Session merges into it. A message that holds only field 2 updates
	/// SessionId and keeps the object's current UserId. A null argument gets a new instance, and an
	/// empty stream still returns one.
	/// </summary>
	private static Ixvorio.GProject.Client.Models.Session Read(Ixvorio.GProject.Client.Models.Session obj, ProtoBuf.ProtoReader reader) {
		int fieldNumber;
		while ((fieldNumber = reader.ReadFieldHeader()) > 0) {
			switch (fieldNumber) {
				case 1: {
					if (obj == null) {
						var __typed = new Ixvorio.GProject.Client.Models.Session();
						global::ProtoBuf.ProtoReader.NoteObject(__typed, reader);
						obj = __typed;
					}
					var actual = reader.ReadInt64();
					obj.UserId = actual;
					continue;
				}
				case 2: {
					if (obj == null) {
						var __typed = new Ixvorio.GProject.Client.Models.Session();
						global::ProtoBuf.ProtoReader.NoteObject(__typed, reader);
						obj = __typed;
					}
					var actual = reader.ReadString();
					if (actual != null) {
						obj.SessionId = actual;
					}
					continue;
				}
			}
			if (obj == null) {
				var __typed = new Ixvorio.GProject.Client.Models.Session();
				global::ProtoBuf.ProtoReader.NoteObject(__typed, reader);
				obj = __typed;
			}
			reader.SkipField();
		}
		if (obj == null) {
			var __typed = new Ixvorio.GProject.Client.Models.Session();
			global::ProtoBuf.ProtoReader.NoteObject(__typed, reader);
			obj = __typed;
		}
		return obj;
	}
	/// <summary>
	/// Writes ShopBonusDetailMaster with ShopBonusMasterId as field 1, ProductId as string field 2
	/// and RewardGroupMasterId as field 3. The two ids are skipped at zero and ProductId is skipped
	/// when null.
	/// </summary>
	private static void Write(Ixvorio.GProject.Client.Models.ShopBonusDetailMaster obj, ProtoBuf.ProtoWriter writer) {
		if (obj.GetType() != (System.Type)typeof(Ixvorio.GProject.Client.Models.ShopBonusDetailMaster)) { ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Ixvorio.GProject.Client.Models.ShopBonusDetailMaster), obj.GetType()); }
		{
			var value = obj.ShopBonusMasterId;
			if (value != default(long)) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt64(value, writer);
			}
		}
		{
			var value = obj.ProductId;
			if (value != null) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
				ProtoBuf.ProtoWriter.WriteString(value, writer);
			}
		}
		{
			var value = obj.RewardGroupMasterId;
			if (value != default(long)) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt64(value, writer);
			}
		}
	}
	/// <summary>
	/// Reads the three ShopBonusDetailMaster fields using the same numbers as the writer. ProductId
	/// keeps its current value if ReadString yields null.
	/// </summary>
	private static Ixvorio.GProject.Client.Models.ShopBonusDetailMaster Read(Ixvorio.GProject.Client.Models.ShopBonusDetailMaster obj, ProtoBuf.ProtoReader reader) {
		int fieldNumber;
		while ((fieldNumber = reader.ReadFieldHeader()) > 0) {
			switch (fieldNumber) {
				case 1: {
					if (obj == null) {
						var __typed = new Ixvorio.GProject.Client.Models.ShopBonusDetailMaster();
						global::ProtoBuf.ProtoReader.NoteObject(__typed, reader);
						obj = __typed;
					}
					var actual = reader.ReadInt64();
					obj.ShopBonusMasterId = actual;
					continue;
				}
				case 2: {
					if (obj == null) {
						var __typed = new Ixvorio.GProject.Client.Models.ShopBonusDetailMaster();
						global::ProtoBuf.ProtoReader.NoteObject(__typed, reader);
						obj = __typed;
					}
					var actual = reader.ReadString();
					if (actual != null) {
						obj.ProductId = actual;
					}
					continue;
				}
				case 3: {
					if (obj == null) {
						var __typed = new Ixvorio.GProject.Client.Models.ShopBonusDetailMaster();
						global::ProtoBuf.ProtoReader.NoteObject(__typed, reader);
						obj = __typed;
					}
					var actual = reader.ReadInt64();
					obj.RewardGroupMasterId = actual;
					continue;
				}
			}
			if (obj == null) {
				var __typed = new Ixvorio.GProject.Client.Models.ShopBonusDetailMaster();
				global::ProtoBuf.ProtoReader.NoteObject(__typed, reader);
				obj = __typed;
			}
			reader.SkipField();
		}
		if (obj == null) {
			var __typed = new Ixvorio.GProject.Client.Models.ShopBonusDetailMaster();
			global::ProtoBuf.ProtoReader.NoteObject(__typed, reader);
			obj = __typed;
		}
		return obj;
	}
	/// <summary>
	/// Uses the same layout as PvpMaster: the id is field 1 and is skipped at zero, while StartTime
	/// and EndTime are fields 2 and 3 and are always written.
	/// </summary>
	private static void Write(Ixvorio.GProject.Client.Models.ShopBonusMaster obj, ProtoBuf.ProtoWriter writer) {
		if (obj.GetType() != (System.Type)typeof(Ixvorio.GProject.Client.Models.ShopBonusMaster)) { ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Ixvorio.GProject.Client.Models.ShopBonusMaster), obj.GetType()); }
		{
			var value = obj.ShopBonusMasterId;
			if (value != default(long)) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt64(value, writer);
			}
		}
		{
			var value = obj.StartTime;
			ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
			ProtoBuf.BclHelpers.WriteDateTime(value, writer);
		}
		{
			var value = obj.EndTime;
			ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
			ProtoBuf.BclHelpers.WriteDateTime(value, writer);
		}
	}
	/// <summary>
	/// Reads ShopBonusMaster. The two DateTime fields go through BclHelpers.ReadDateTime to match
	/// the writer's BclHelpers.WriteDateTime.
	/// </summary>
	private static Ixvorio.GProject.Client.Models.ShopBonusMaster Read(Ixvorio.GProject.Client.Models.ShopBonusMaster obj, ProtoBuf.ProtoReader reader) {
		int fieldNumber;
		while ((fieldNumber = reader.ReadFieldHeader()) > 0) {
			switch (fieldNumber) {
				case 1: {
					if (obj == null) {
						var __typed = new Ixvorio.GProject.Client.Models.ShopBonusMaster();
						global::ProtoBuf.ProtoReader.NoteObject(__typed, reader);
						obj = __typed;
					}
					var actual = reader.ReadInt64();
					obj.ShopBonusMasterId = actual;
					continue;
				}
				case 2: {
					if (obj == null) {
						var __typed = new Ixvorio.GProject.Client.Models.ShopBonusMaster();
						global::ProtoBuf.ProtoReader.NoteObject(__typed, reader);
						obj = __typed;
					}
					var actual = ProtoBuf.BclHelpers.ReadDateTime(reader);
					obj.StartTime = actual;
					continue;
				}
				case 3: {
					if (obj == null) {
						var __typed = new Ixvorio.GProject.Client.Models.ShopBonusMaster();
						global::ProtoBuf.ProtoReader.NoteObject(__typed, reader);
						obj = __typed;
					}
					var actual = ProtoBuf.BclHelpers.ReadDateTime(reader);
					obj.EndTime = actual;
					continue;
				}
			}
			if (obj == null) {
				var __typed = new Ixvorio.GProject.Client.Models.ShopBonusMaster();
				global::ProtoBuf.ProtoReader.NoteObject(__typed, reader);
				obj = __typed;
			}
			reader.SkipField();
		}
		// This covers an empty stream with a null argument, so the caller always receives a
		// ShopBonusMaster that has been registered with the reader.
		if (obj == null) {
			var __typed = new Ixvorio.GProject.Client.Models.ShopBonusMaster();
			global::ProtoBuf.ProtoReader.NoteObject(__typed, reader);
			obj = __typed;
		}
		return obj;
	}
}
