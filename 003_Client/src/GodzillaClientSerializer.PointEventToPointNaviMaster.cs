  public sealed partial class GodzillaClientSerializer : ProtoBuf.Meta.TypeModel
  {
    /// <summary>
    /// Builds or fills a PointEventMaster from the reader's current message. When obj is non-null,
    /// each field found on the wire is assigned onto it, and any field missing from the stream
    /// keeps the object's existing value. When obj is null, a new instance is created lazily. The
    /// result is never null: even a message with no fields yields a fresh object. If a field number
    /// appears twice, the later assignment overwrites the earlier one.
    /// </summary>
    private static Ixvorio.GProject.Client.Models.PointEventMaster Read(Ixvorio.GProject.Client.Models.PointEventMaster obj, ProtoBuf.ProtoReader reader)
    {
      int num;
      // ReadFieldHeader gives the next field number and returns zero or less once the current
      // message ends, which ends the loop. Each branch below reads exactly one value and then
      // continues, so fields may arrive in any order.
      while ((num = reader.ReadFieldHeader()) > 0) {
        if (num == 1) {
          // This guard is repeated in every branch because the instance must exist before a value
          // can be assigned to it. It runs at most once: after the first branch sets obj, every
          // later guard is false. NoteObject hands the new instance to the reader before any field
          // is stored into it.
          if (((object)obj) == null) {
            Ixvorio.GProject.Client.Models.PointEventMaster tmp_1 = new Ixvorio.GProject.Client.Models.PointEventMaster();
            ProtoBuf.ProtoReader.NoteObject(tmp_1, reader);
            obj = tmp_1;
          }
          // Field 1 is read as a 64-bit varint. A field 1 that never appears leaves
          // PointEventMasterId at whatever the object already held, or at the constructor default
          // for a new instance.
          long tmp_2 = reader.ReadInt64();
          obj.PointEventMasterId = tmp_2;
          continue;
        }
        if (num == 2) {
          if (((object)obj) == null) {
            Ixvorio.GProject.Client.Models.PointEventMaster tmp_1 = new Ixvorio.GProject.Client.Models.PointEventMaster();
            ProtoBuf.ProtoReader.NoteObject(tmp_1, reader);
            obj = tmp_1;
          }
          // PointMasterId is field 2 in this message. It is field 1 in PointMaster's own encoding,
          // and field numbers are specific to each message type.
          long tmp_2 = reader.ReadInt64();
          obj.PointMasterId = tmp_2;
          continue;
        }
        if (num == 3) {
          if (((object)obj) == null) {
            Ixvorio.GProject.Client.Models.PointEventMaster tmp_1 = new Ixvorio.GProject.Client.Models.PointEventMaster();
            ProtoBuf.ProtoReader.NoteObject(tmp_1, reader);
            obj = tmp_1;
          }
          // Fields 3 and 4 hold DateTime values, so they are decoded through protobuf-net's
          // BclHelpers rather than a primitive read. The encoding must match the one the writer
          // used for StartDate and EndDate.
          System.DateTime tmp_2 = ProtoBuf.BclHelpers.ReadDateTime(reader);
          obj.StartDate = tmp_2;
          continue;
        }
        if (num == 4) {
          if (((object)obj) == null) {
            Ixvorio.GProject.Client.Models.PointEventMaster tmp_1 = new Ixvorio.GProject.Client.Models.PointEventMaster();
            ProtoBuf.ProtoReader.NoteObject(tmp_1, reader);
            obj = tmp_1;
          }
          System.DateTime tmp_2 = ProtoBuf.BclHelpers.ReadDateTime(reader);
          obj.EndDate = tmp_2;
          continue;
        }
        if (num == 5) {
          if (((object)obj) == null) {
            Ixvorio.GProject.Client.Models.PointEventMaster tmp_1 = new Ixvorio.GProject.Client.Models.PointEventMaster();
            ProtoBuf.ProtoReader.NoteObject(tmp_1, reader);
            obj = tmp_1;
          }
          // Fields 5 through 9 are plain 32-bit varints assigned straight to their properties with
          // no range checks. Any int, including a negative one, is accepted as StartHour, EndHour,
          // Weekday, EventType or Param.
          int tmp_2 = reader.ReadInt32();
          obj.StartHour = tmp_2;
          continue;
        }
        if (num == 6) {
          if (((object)obj) == null) {
            Ixvorio.GProject.Client.Models.PointEventMaster tmp_1 = new Ixvorio.GProject.Client.Models.PointEventMaster();
            ProtoBuf.ProtoReader.NoteObject(tmp_1, reader);
            obj = tmp_1;
          }
          int tmp_2 = reader.ReadInt32();
          obj.EndHour = tmp_2;
          continue;
        }
        if (num == 7) {
          if (((object)obj) == null) {
            Ixvorio.GProject.Client.Models.PointEventMaster tmp_1 = new Ixvorio.GProject.Client.Models.PointEventMaster();
            ProtoBuf.ProtoReader.NoteObject(tmp_1, reader);
            obj = tmp_1;
          }
          int tmp_2 = reader.ReadInt32();
          obj.Weekday = tmp_2;
          continue;
        }
        if (num == 8) {
          if (((object)obj) == null) {
            Ixvorio.GProject.Client.Models.PointEventMaster tmp_1 = new Ixvorio.GProject.Client.Models.PointEventMaster();
            ProtoBuf.ProtoReader.NoteObject(tmp_1, reader);
            obj = tmp_1;
          }
          int tmp_2 = reader.ReadInt32();
          obj.EventType = tmp_2;
          continue;
        }
        if (num == 9) {
          if (((object)obj) == null) {
            Ixvorio.GProject.Client.Models.PointEventMaster tmp_1 = new Ixvorio.GProject.Client.Models.PointEventMaster();
            ProtoBuf.ProtoReader.NoteObject(tmp_1, reader);
            obj = tmp_1;
          }
          int tmp_2 = reader.ReadInt32();
          obj.Param = tmp_2;
          continue;
        }
        // An unrecognised field number still forces the instance into existence, so a message that
        // contains only unknown fields returns an object rather than null.
        if (((object)obj) == null) {
          Ixvorio.GProject.Client.Models.PointEventMaster tmp_1 = new Ixvorio.GProject.Client.Models.PointEventMaster();
          ProtoBuf.ProtoReader.NoteObject(tmp_1, reader);
          obj = tmp_1;
        }
        // SkipField consumes the unknown field's payload according to its wire type. Without it,
        // the next ReadFieldHeader would start in the middle of that payload. Skipping lets this
        // reader accept messages that carry field numbers it does not know.
        reader.SkipField();
      }
      // This is reached with obj still null only when the loop never ran, for example an empty
      // message with no supplied object. It guarantees the non-null return.
      if (((object)obj) == null) {
        Ixvorio.GProject.Client.Models.PointEventMaster tmp_1 = new Ixvorio.GProject.Client.Models.PointEventMaster();
        ProtoBuf.ProtoReader.NoteObject(tmp_1, reader);
        obj = tmp_1;
      }
      // When a non-null obj was passed in, the same reference comes back with its fields updated.
      // When null was passed, the caller receives the newly created instance.
      return obj;
    }
    /// <summary>
    /// Serialises a PointMaster as fields 1 to 23 in ascending number order, pairing with the
    /// PointMaster Read below, which uses the same numbers and widths. Numeric fields equal to zero
    /// and string fields equal to null are left out entirely. A reader merging into an existing
    /// object therefore keeps that object's old value instead of receiving zero or null.
    /// Precondition: obj must not be null, because GetType is called on it first.
    /// </summary>
    private static void Write(Ixvorio.GProject.Client.Models.PointMaster obj, ProtoBuf.ProtoWriter writer)
    {
      // Only the exact PointMaster type is accepted. An instance of a derived class makes
      // ThrowUnexpectedSubtype throw, instead of being written without the derived class's extra
      // members.
      if (((object)obj).GetType() != typeof(Ixvorio.GProject.Client.Models.PointMaster)) {
        ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Ixvorio.GProject.Client.Models.PointMaster), ((object)obj).GetType());
      }
      // A zero id produces no bytes. For a value of 5, the output is header byte 8 (field 1
      // shifted left three bits, with wire type 0), followed by the single varint byte 5.
      long tmp_1 = obj.PointMasterId;
      if (tmp_1 != 0) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt64(tmp_1, writer);
      }
      // Only null is skipped. An empty string is still written as field 2 with length zero, so the
      // reader assigns "" rather than treating the field as absent.
      string tmp_2 = obj.NextPoint;
      if (tmp_2 != null) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
        ProtoBuf.ProtoWriter.WriteString(tmp_2, writer);
      }
      string tmp_3 = obj.Name;
      if (tmp_3 != null) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
        ProtoBuf.ProtoWriter.WriteString(tmp_3, writer);
      }
      long tmp_4 = obj.AreaMasterId;
      if (tmp_4 != 0) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt64(tmp_4, writer);
      }
      int tmp_5 = obj.Difficult;
      if (tmp_5 != 0) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(tmp_5, writer);
      }
      // WaveGroupId, like fields 1, 4, 16 and 17, is written with WriteInt64. The reader must use
      // ReadInt64 for the same numbers to match these widths.
      long tmp_6 = obj.WaveGroupId;
      if (tmp_6 != 0) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt64(tmp_6, writer);
      }
      int tmp_7 = obj.St;
      if (tmp_7 != 0) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(tmp_7, writer);
      }
      int tmp_8 = obj.FriendNum;
      if (tmp_8 != 0) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(tmp_8, writer);
      }
      int tmp_9 = obj.Berserk;
      if (tmp_9 != 0) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(tmp_9, writer);
      }
      int tmp_10 = obj.Cunning;
      if (tmp_10 != 0) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(tmp_10, writer);
      }
      int tmp_11 = obj.Carefully;
      if (tmp_11 != 0) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(11, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(tmp_11, writer);
      }
      int tmp_12 = obj.Wild;
      if (tmp_12 != 0) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(12, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(tmp_12, writer);
      }
      int tmp_13 = obj.Noble;
      if (tmp_13 != 0) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(13, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(tmp_13, writer);
      }
      int tmp_14 = obj.ExpUser;
      if (tmp_14 != 0) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(14, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(tmp_14, writer);
      }
      int tmp_15 = obj.DestroyModeRate;
      if (tmp_15 != 0) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(15, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(tmp_15, writer);
      }
      // From field 16 on, the header no longer fits in one varint byte. 16 shifted left three bits
      // is 128, which encodes as two bytes, so each of these later fields costs one extra byte
      // when present.
      long tmp_16 = obj.DestroyObjectGroupId;
      if (tmp_16 != 0) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(16, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt64(tmp_16, writer);
      }
      long tmp_17 = obj.DropGroupId;
      if (tmp_17 != 0) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(17, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt64(tmp_17, writer);
      }
      int tmp_18 = obj.DropGoldPointRate;
      if (tmp_18 != 0) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(18, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(tmp_18, writer);
      }
      int tmp_19 = obj.DropGoldPointMax;
      if (tmp_19 != 0) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(19, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(tmp_19, writer);
      }
      int tmp_20 = obj.DropStRate;
      if (tmp_20 != 0) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(20, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(tmp_20, writer);
      }
      int tmp_21 = obj.DropStMax;
      if (tmp_21 != 0) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(21, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(tmp_21, writer);
      }
      // IsChallengeCheck is an int, not a bool, so any non-zero value is written as-is, not only
      // 1.
      int tmp_22 = obj.IsChallengeCheck;
      if (tmp_22 != 0) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(22, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(tmp_22, writer);
      }
      // Field 23 with the length-delimited wire type gives a header value of 23×8+2 = 186. That
      // header is written as two varint bytes, followed by the length and UTF-8 bytes of
      // BgFileName.
      string tmp_23 = obj.BgFileName;
      if (tmp_23 != null) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(23, ProtoBuf.WireType.String, writer);
        ProtoBuf.ProtoWriter.WriteString(tmp_23, writer);
      }
    }
    /// <summary>
    /// Mirror of the PointMaster writer: reads fields 1 to 23 with the same numbers and widths. It
    /// merges into obj when one is supplied and creates a new instance otherwise, and it always
    /// returns a non-null object. Duplicate fields resolve to the last value read.
    /// </summary>
    private static Ixvorio.GProject.Client.Models.PointMaster Read(Ixvorio.GProject.Client.Models.PointMaster obj, ProtoBuf.ProtoReader reader)
    {
      int num;
      // The loop ends when ReadFieldHeader reports the end of the message. Field order on the wire
      // does not matter, because each number is tested independently.
      while ((num = reader.ReadFieldHeader()) > 0) {
        if (num == 1) {
          if (((object)obj) == null) {
            Ixvorio.GProject.Client.Models.PointMaster tmp_1 = new Ixvorio.GProject.Client.Models.PointMaster();
            ProtoBuf.ProtoReader.NoteObject(tmp_1, reader);
            obj = tmp_1;
          }
          long tmp_2 = reader.ReadInt64();
          obj.PointMasterId = tmp_2;
          continue;
        }
        if (num == 2) {
          if (((object)obj) == null) {
            Ixvorio.GProject.Client.Models.PointMaster tmp_1 = new Ixvorio.GProject.Client.Models.PointMaster();
            ProtoBuf.ProtoReader.NoteObject(tmp_1, reader);
            obj = tmp_1;
          }
          // The null check means a null result from ReadString never overwrites an existing
          // NextPoint. An empty string is still assigned.
          string tmp_2 = reader.ReadString();
          if (tmp_2 != null) {
            obj.NextPoint = tmp_2;
          }
          continue;
        }
        if (num == 3) {
          if (((object)obj) == null) {
            Ixvorio.GProject.Client.Models.PointMaster tmp_1 = new Ixvorio.GProject.Client.Models.PointMaster();
            ProtoBuf.ProtoReader.NoteObject(tmp_1, reader);
            obj = tmp_1;
          }
          string tmp_2 = reader.ReadString();
          if (tmp_2 != null) {
            obj.Name = tmp_2;
          }
          continue;
        }
        if (num == 4) {
          if (((object)obj) == null) {
            Ixvorio.GProject.Client.Models.PointMaster tmp_1 = new Ixvorio.GProject.Client.Models.PointMaster();
            ProtoBuf.ProtoReader.NoteObject(tmp_1, reader);
            obj = tmp_1;
          }
          // Fields 4, 6, 16 and 17 are read with ReadInt64 to match the writer's WriteInt64 calls.
          // Changing one side's width without the other would make the two disagree.
          long tmp_2 = reader.ReadInt64();
          obj.AreaMasterId = tmp_2;
          continue;
        }
        if (num == 5) {
          if (((object)obj) == null) {
            Ixvorio.GProject.Client.Models.PointMaster tmp_1 = new Ixvorio.GProject.Client.Models.PointMaster();
            ProtoBuf.ProtoReader.NoteObject(tmp_1, reader);
            obj = tmp_1;
          }
          int tmp_2 = reader.ReadInt32();
          obj.Difficult = tmp_2;
          continue;
        }
        if (num == 6) {
          if (((object)obj) == null) {
            Ixvorio.GProject.Client.Models.PointMaster tmp_1 = new Ixvorio.GProject.Client.Models.PointMaster();
            ProtoBuf.ProtoReader.NoteObject(tmp_1, reader);
            obj = tmp_1;
          }
          long tmp_2 = reader.ReadInt64();
          obj.WaveGroupId = tmp_2;
          continue;
        }
        if (num == 7) {
          if (((object)obj) == null) {
            Ixvorio.GProject.Client.Models.PointMaster tmp_1 = new Ixvorio.GProject.Client.Models.PointMaster();
            ProtoBuf.ProtoReader.NoteObject(tmp_1, reader);
            obj = tmp_1;
          }
          int tmp_2 = reader.ReadInt32();
          obj.St = tmp_2;
          continue;
        }
        if (num == 8) {
          if (((object)obj) == null) {
            Ixvorio.GProject.Client.Models.PointMaster tmp_1 = new Ixvorio.GProject.Client.Models.PointMaster();
            ProtoBuf.ProtoReader.NoteObject(tmp_1, reader);
            obj = tmp_1;
          }
          int tmp_2 = reader.ReadInt32();
          obj.FriendNum = tmp_2;
          continue;
        }
        if (num == 9) {
          if (((object)obj) == null) {
            Ixvorio.GProject.Client.Models.PointMaster tmp_1 = new Ixvorio.GProject.Client.Models.PointMaster();
            ProtoBuf.ProtoReader.NoteObject(tmp_1, reader);
            obj = tmp_1;
          }
          int tmp_2 = reader.ReadInt32();
          obj.Berserk = tmp_2;
          continue;
        }
        if (num == 10) {
          if (((object)obj) == null) {
            Ixvorio.GProject.Client.Models.PointMaster tmp_1 = new Ixvorio.GProject.Client.Models.PointMaster();
            ProtoBuf.ProtoReader.NoteObject(tmp_1, reader);
            obj = tmp_1;
          }
          int tmp_2 = reader.ReadInt32();
          obj.Cunning = tmp_2;
          continue;
        }
        if (num == 11) {
          if (((object)obj) == null) {
            Ixvorio.GProject.Client.Models.PointMaster tmp_1 = new Ixvorio.GProject.Client.Models.PointMaster();
            ProtoBuf.ProtoReader.NoteObject(tmp_1, reader);
            obj = tmp_1;
          }
          int tmp_2 = reader.ReadInt32();
          obj.Carefully = tmp_2;
          continue;
        }
        if (num == 12) {
          if (((object)obj) == null) {
            Ixvorio.GProject.Client.Models.PointMaster tmp_1 = new Ixvorio.GProject.Client.Models.PointMaster();
            ProtoBuf.ProtoReader.NoteObject(tmp_1, reader);
            obj = tmp_1;
          }
          int tmp_2 = reader.ReadInt32();
          obj.Wild = tmp_2;
          continue;
        }
        if (num == 13) {
          if (((object)obj) == null) {
            Ixvorio.GProject.Client.Models.PointMaster tmp_1 = new Ixvorio.GProject.Client.Models.PointMaster();
            ProtoBuf.ProtoReader.NoteObject(tmp_1, reader);
            obj = tmp_1;
          }
          int tmp_2 = reader.ReadInt32();
          obj.Noble = tmp_2;
          continue;
        }
        if (num == 14) {
          if (((object)obj) == null) {
            Ixvorio.GProject.Client.Models.PointMaster tmp_1 = new Ixvorio.GProject.Client.Models.PointMaster();
            ProtoBuf.ProtoReader.NoteObject(tmp_1, reader);
            obj = tmp_1;
          }
          int tmp_2 = reader.ReadInt32();
          obj.ExpUser = tmp_2;
          continue;
        }
        if (num == 15) {
          if (((object)obj) == null) {
            Ixvorio.GProject.Client.Models.PointMaster tmp_1 = new Ixvorio.GProject.Client.Models.PointMaster();
            ProtoBuf.ProtoReader.NoteObject(tmp_1, reader);
            obj = tmp_1;
          }
          int tmp_2 = reader.ReadInt32();
          obj.DestroyModeRate = tmp_2;
          continue;
        }
        if (num == 16) {
          if (((object)obj) == null) {
            Ixvorio.GProject.Client.Models.PointMaster tmp_1 = new Ixvorio.GProject.Client.Models.PointMaster();
            ProtoBuf.ProtoReader.NoteObject(tmp_1, reader);
            obj = tmp_1;
          }
          long tmp_2 = reader.ReadInt64();
          obj.DestroyObjectGroupId = tmp_2;
          continue;
        }
        if (num == 17) {
          if (((object)obj) == null) {
            Ixvorio.GProject.Client.Models.PointMaster tmp_1 = new Ixvorio.GProject.Client.Models.PointMaster();
            ProtoBuf.ProtoReader.NoteObject(tmp_1, reader);
            obj = tmp_1;
          }
          long tmp_2 = reader.ReadInt64();
          obj.DropGroupId = tmp_2;
          continue;
        }
        if (num == 18) {
          if (((object)obj) == null) {
            Ixvorio.GProject.Client.Models.PointMaster tmp_1 = new Ixvorio.GProject.Client.Models.PointMaster();
            ProtoBuf.ProtoReader.NoteObject(tmp_1, reader);
            obj = tmp_1;
          }
          int tmp_2 = reader.ReadInt32();
          obj.DropGoldPointRate = tmp_2;
          continue;
        }
        if (num == 19) {
          if (((object)obj) == null) {
            Ixvorio.GProject.Client.Models.PointMaster tmp_1 = new Ixvorio.GProject.Client.Models.PointMaster();
            ProtoBuf.ProtoReader.NoteObject(tmp_1, reader);
            obj = tmp_1;
          }
          int tmp_2 = reader.ReadInt32();
          obj.DropGoldPointMax = tmp_2;
          continue;
        }
        if (num == 20) {
          if (((object)obj) == null) {
            Ixvorio.GProject.Client.Models.PointMaster tmp_1 = new Ixvorio.GProject.Client.Models.PointMaster();
            ProtoBuf.ProtoReader.NoteObject(tmp_1, reader);
            obj = tmp_1;
          }
          int tmp_2 = reader.ReadInt32();
          obj.DropStRate = tmp_2;
          continue;
        }
        if (num == 21) {
          if (((object)obj) == null) {
            Ixvorio.GProject.Client.Models.PointMaster tmp_1 = new Ixvorio.GProject.Client.Models.PointMaster();
            ProtoBuf.ProtoReader.NoteObject(tmp_1, reader);
            obj = tmp_1;
          }
          int tmp_2 = reader.ReadInt32();
          obj.DropStMax = tmp_2;
          continue;
        }
        if (num == 22) {
          if (((object)obj) == null) {
            Ixvorio.GProject.Client.Models.PointMaster tmp_1 = new Ixvorio.GProject.Client.Models.PointMaster();
            ProtoBuf.ProtoReader.NoteObject(tmp_1, reader);
            obj = tmp_1;
          }
          int tmp_2 = reader.ReadInt32();
          obj.IsChallengeCheck = tmp_2;
          continue;
        }
        if (num == 23) {
          if (((object)obj) == null) {
            Ixvorio.GProject.Client.Models.PointMaster tmp_1 = new Ixvorio.GProject.Client.Models.PointMaster();
            ProtoBuf.ProtoReader.NoteObject(tmp_1, reader);
            obj = tmp_1;
          }
          // Field 23 is the highest known number here. Anything above it, or any gap number, falls
          // through to the skip path below.
          string tmp_2 = reader.ReadString();
          if (tmp_2 != null) {
            obj.BgFileName = tmp_2;
          }
          continue;
        }
        // As in the other readers, an unknown field still creates the instance before SkipField
        // discards its payload.
        if (((object)obj) == null) {
          Ixvorio.GProject.Client.Models.PointMaster tmp_1 = new Ixvorio.GProject.Client.Models.PointMaster();
          ProtoBuf.ProtoReader.NoteObject(tmp_1, reader);
          obj = tmp_1;
        }
        reader.SkipField();
      }
      // A PointMaster message with no fields at all still returns an instance that holds only
      // constructor defaults.
      if (((object)obj) == null) {
        Ixvorio.GProject.Client.Models.PointMaster tmp_1 = new Ixvorio.GProject.Client.Models.PointMaster();
        ProtoBuf.ProtoReader.NoteObject(tmp_1, reader);
        obj = tmp_1;
      }
      return obj;
    }
    /// <summary>
    /// Writes the two fields of a PointNaviCommentMaster, the id and then the comment. A zero id
    /// and a null comment are skipped. The Read overload below decodes the same numbers. obj must
    /// be non-null and exactly this type, or the check below throws.
    /// </summary>
    private static void Write(Ixvorio.GProject.Client.Models.PointNaviCommentMaster obj, ProtoBuf.ProtoWriter writer)
    {
      if (((object)obj).GetType() != typeof(Ixvorio.GProject.Client.Models.PointNaviCommentMaster)) {
        ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Ixvorio.GProject.Client.Models.PointNaviCommentMaster), ((object)obj).GetType());
      }
      long tmp_1 = obj.PointNaviMasterId;
      if (tmp_1 != 0) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt64(tmp_1, writer);
      }
      // An empty comment is written as a zero-length field 2. Only null is omitted.
      string tmp_2 = obj.PointNaviComment;
      if (tmp_2 != null) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
        ProtoBuf.ProtoWriter.WriteString(tmp_2, writer);
      }
    }
    /// <summary>
    /// Merges the id and comment into obj, or into a new instance when obj is null. Unknown fields
    /// are skipped, and an empty message yields a fresh object with default values.
    /// </summary>
    private static Ixvorio.GProject.Client.Models.PointNaviCommentMaster Read(Ixvorio.GProject.Client.Models.PointNaviCommentMaster obj, ProtoBuf.ProtoReader reader)
    {
      int num;
      while ((num = reader.ReadFieldHeader()) > 0) {
        if (num == 1) {
          if (((object)obj) == null) {
            Ixvorio.GProject.Client.Models.PointNaviCommentMaster tmp_1 = new Ixvorio.GProject.Client.Models.PointNaviCommentMaster();
            ProtoBuf.ProtoReader.NoteObject(tmp_1, reader);
            obj = tmp_1;
          }
          long tmp_2 = reader.ReadInt64();
          obj.PointNaviMasterId = tmp_2;
          continue;
        }
        if (num == 2) {
          if (((object)obj) == null) {
            Ixvorio.GProject.Client.Models.PointNaviCommentMaster tmp_1 = new Ixvorio.GProject.Client.Models.PointNaviCommentMaster();
            ProtoBuf.ProtoReader.NoteObject(tmp_1, reader);
            obj = tmp_1;
          }
          // The null check stops a null read from clearing PointNaviComment on a supplied object.
          string tmp_2 = reader.ReadString();
          if (tmp_2 != null) {
            obj.PointNaviComment = tmp_2;
          }
          continue;
        }
        if (((object)obj) == null) {
          Ixvorio.GProject.Client.Models.PointNaviCommentMaster tmp_1 = new Ixvorio.GProject.Client.Models.PointNaviCommentMaster();
          ProtoBuf.ProtoReader.NoteObject(tmp_1, reader);
          obj = tmp_1;
        }
        reader.SkipField();
      }
      if (((object)obj) == null) {
        Ixvorio.GProject.Client.Models.PointNaviCommentMaster tmp_1 = new Ixvorio.GProject.Client.Models.PointNaviCommentMaster();
        ProtoBuf.ProtoReader.NoteObject(tmp_1, reader);
        obj = tmp_1;
      }
      // When obj was supplied, the same reference is returned after merging.
      return obj;
    }
    /// <summary>
    /// Writes the six PointNaviMaster fields in field order 1 to 6, omitting any that are zero. All
    /// six use the varint wire type, so each present field costs one header byte plus one to ten
    /// value bytes.
    /// </summary>
    private static void Write(Ixvorio.GProject.Client.Models.PointNaviMaster obj, ProtoBuf.ProtoWriter writer)
    {
      // Same exact-type check as in the other writers: a derived instance throws instead of being
      // written as its base type.
      if (((object)obj).GetType() != typeof(Ixvorio.GProject.Client.Models.PointNaviMaster)) {
        ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Ixvorio.GProject.Client.Models.PointNaviMaster), ((object)obj).GetType());
      }
      long tmp_1 = obj.PointNaviMasterId;
      if (tmp_1 != 0) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt64(tmp_1, writer);
      }
      // PointMasterId is field 2 here but field 1 in PointMaster's own encoding. Changing either
      // number would make this writer and its reader disagree unless both change together.
      long tmp_2 = obj.PointMasterId;
      if (tmp_2 != 0) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt64(tmp_2, writer);
      }
      // A negative int given to WriteInt32 is sign-extended to a ten-byte varint. A negative
      // NaviCharaId, CutInType, DisplayType or Position therefore costs far more bytes than a
      // small positive one.
      int tmp_3 = obj.NaviCharaId;
      if (tmp_3 != 0) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(tmp_3, writer);
      }
      int tmp_4 = obj.CutInType;
      if (tmp_4 != 0) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(tmp_4, writer);
      }
      int tmp_5 = obj.DisplayType;
      if (tmp_5 != 0) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(tmp_5, writer);
      }
      int tmp_6 = obj.Position;
      if (tmp_6 != 0) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(tmp_6, writer);
      }
    }
    /// <summary>
    /// Reads the six PointNaviMaster fields, merging into obj when one is given. Fields 1 and 2 are
    /// 64-bit and fields 3 to 6 are 32-bit, matching the writer above.
    /// </summary>
    private static Ixvorio.GProject.Client.Models.PointNaviMaster Read(Ixvorio.GProject.Client.Models.PointNaviMaster obj, ProtoBuf.ProtoReader reader)
    {
      int num;
      // The loop stops when ReadFieldHeader reports the end of the message. Each matched branch
      // reads one value and moves on to the next header.
      while ((num = reader.ReadFieldHeader()) > 0) {
        if (num == 1) {
          if (((object)obj) == null) {
            Ixvorio.GProject.Client.Models.PointNaviMaster tmp_1 = new Ixvorio.GProject.Client.Models.PointNaviMaster();
            ProtoBuf.ProtoReader.NoteObject(tmp_1, reader);
            obj = tmp_1;
          }
          long tmp_2 = reader.ReadInt64();
          obj.PointNaviMasterId = tmp_2;
          continue;
        }
        if (num == 2) {
          if (((object)obj) == null) {
            Ixvorio.GProject.Client.Models.PointNaviMaster tmp_1 = new Ixvorio.GProject.Client.Models.PointNaviMaster();
            ProtoBuf.ProtoReader.NoteObject(tmp_1, reader);
            obj = tmp_1;
          }
          long tmp_2 = reader.ReadInt64();
          obj.PointMasterId = tmp_2;
          continue;
        }
        if (num == 3) {
          if (((object)obj) == null) {
            Ixvorio.GProject.Client.Models.PointNaviMaster tmp_1 = new Ixvorio.GProject.Client.Models.PointNaviMaster();
            ProtoBuf.ProtoReader.NoteObject(tmp_1, reader);
            obj = tmp_1;
          }
          int tmp_2 = reader.ReadInt32();
          obj.NaviCharaId = tmp_2;
          continue;
        }
        if (num == 4) {
          if (((object)obj) == null) {
            Ixvorio.GProject.Client.Models.PointNaviMaster tmp_1 = new Ixvorio.GProject.Client.Models.PointNaviMaster();
            ProtoBuf.ProtoReader.NoteObject(tmp_1, reader);
            obj = tmp_1;
          }
          int tmp_2 = reader.ReadInt32();
          obj.CutInType = tmp_2;
          continue;
        }
        if (num == 5) {
          if (((object)obj) == null) {
            Ixvorio.GProject.Client.Models.PointNaviMaster tmp_1 = new Ixvorio.GProject.Client.Models.PointNaviMaster();
            ProtoBuf.ProtoReader.NoteObject(tmp_1, reader);
            obj = tmp_1;
          }
          int tmp_2 = reader.ReadInt32();
          obj.DisplayType = tmp_2;
          continue;
        }
        if (num == 6) {
          if (((object)obj) == null) {
            Ixvorio.GProject.Client.Models.PointNaviMaster tmp_1 = new Ixvorio.GProject.Client.Models.PointNaviMaster();
            ProtoBuf.ProtoReader.NoteObject(tmp_1, reader);
            obj = tmp_1;
          }
          int tmp_2 = reader.ReadInt32();
          obj.Position = tmp_2;
          continue;
        }
        // An unknown field number still creates the instance, and then SkipField consumes that
        // field's payload so the next header is read from the correct position.
        if (((object)obj) == null) {
          Ixvorio.GProject.Client.Models.PointNaviMaster tmp_1 = new Ixvorio.GProject.Client.Models.PointNaviMaster();
          ProtoBuf.ProtoReader.NoteObject(tmp_1, reader);
          obj = tmp_1;
        }
        reader.SkipField();
      }
      // This makes sure an empty PointNaviMaster message returns a new instance rather than null.
      if (((object)obj) == null) {
        Ixvorio.GProject.Client.Models.PointNaviMaster tmp_1 = new Ixvorio.GProject.Client.Models.PointNaviMaster();
        ProtoBuf.ProtoReader.NoteObject(tmp_1, reader);
        obj = tmp_1;
      }
      return obj;
    }
  }
