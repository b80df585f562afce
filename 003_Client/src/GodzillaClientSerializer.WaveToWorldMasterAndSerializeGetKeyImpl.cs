/*
 * Decodes and encodes protobuf messages for two model types and routes encoding for many types by
 * an integer key. Each Read method loops over field headers from a ProtoReader, creates the target
 * object only once it is needed, assigns each field it recognises by number and skips the rest.
 * The WorldMaster writer emits only fields that hold a non-default value. GetKeyImpl turns a
 * runtime Type into an integer through the knownTypes lookup, and Serialize switches on that same
 * key to pick the matching typed Write overload. The numbering in knownTypes and the cases in
 * Serialize must therefore agree.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class GodzillaClientSerializer : TypeModel
{
    /// <summary>
    /// Reads one WaveMaster message and merges it into obj, or into a new instance when obj is
    /// null. Field numbers map as 1 WaveMasterId, 2 WaveGroupId, 3 Wave, 4 IsFront, 5 WaveEnemyMax,
    /// 6 EnemyGroupId and 7 Weight. A field absent from the stream leaves that property as it was,
    /// so passing an existing object overlays only the fields present.
    /// </summary>
    private static Ixvorio.GProject.Client.Models.WaveMaster Read(
        Ixvorio.GProject.Client.Models.WaveMaster obj,
        ProtoReader source)
    {
        int fieldNumber;
        // ReadFieldHeader returns the next field number and keeps its wire type for the following
        // read call. It returns zero at the end of the message, which ends the loop.
        while ((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                case 1:
                    // Every case, including default, creates and registers the object before its
                    // first assignment, so whichever field arrives first triggers construction.
                    // NoteObject records the new instance with the reader for reference tracking.
                    if (obj == null)
                        ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.WaveMaster(), source);
                    // Each case assigns rather than accumulates, so if field 1 appears twice in
                    // one message the later value overwrites the earlier one.
                    long num1 = source.ReadInt64();
                    obj.WaveMasterId = num1;
                    continue;
                case 2:
                    if (obj == null)
                        ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.WaveMaster(), source);
                    // Field 2 uses the same 64-bit read as field 1 and is assigned directly.
                    long num2 = source.ReadInt64();
                    obj.WaveGroupId = num2;
                    continue;
                case 3:
                    if (obj == null)
                        ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.WaveMaster(), source);
                    // Fields 3, 5 and 7 are read as 32-bit integers and stored with no range check
                    // in this method.
                    int num3 = source.ReadInt32();
                    obj.Wave = num3;
                    continue;
                case 4:
                    if (obj == null)
                        ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.WaveMaster(), source);
                    // Field 4 is read as a signed byte, so the value stored in IsFront lies in the
                    // range -128 to 127.
                    sbyte num4 = source.ReadSByte();
                    obj.IsFront = num4;
                    continue;
                case 5:
                    if (obj == null)
                        ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.WaveMaster(), source);
                    int num5 = source.ReadInt32();
                    obj.WaveEnemyMax = num5;
                    continue;
                case 6:
                    if (obj == null)
                        ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.WaveMaster(), source);
                    // Field 6 is another 64-bit read, the same wire handling as fields 1 and 2.
                    long num6 = source.ReadInt64();
                    obj.EnemyGroupId = num6;
                    continue;
                case 7:
                    if (obj == null)
                        ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.WaveMaster(), source);
                    int num7 = source.ReadInt32();
                    obj.Weight = num7;
                    continue;
                // Unknown field numbers still force construction of the object before the payload
                // is discarded.
                default:
                    if (obj == null)
                        ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.WaveMaster(), source);
                    // SkipField consumes the payload according to the wire type recorded by the
                    // last header. Without it, the next ReadFieldHeader would start reading in the
                    // middle of that payload.
                    source.SkipField();
                    continue;
            }
        }
        // When the message has no fields and obj was null, this still returns a non-null result: a
        // zero-length message yields a freshly constructed WaveMaster.
        if (obj == null)
            ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.WaveMaster(), source);
        return obj;
    }

    /// <summary>
    /// Encodes a WorldMaster as protobuf fields 1 and 2, the same numbers the WorldMaster reader
    /// below consumes. For WorldMasterId = 5 and Name = "A", the bytes are 0x08 0x05 for field 1
    /// (tag 1&lt;&lt;3 | 0, then the varint) and 0x12 0x01 0x41 for field 2 (tag 2&lt;&lt;3 | 2,
    /// length 1, then the UTF-8 byte).
    /// </summary>
    private static void Write(Ixvorio.GProject.Client.Models.WorldMaster obj, ProtoWriter dest)
    {
        // The runtime type must be exactly WorldMaster, because only WorldMaster's two fields are
        // encoded here. ThrowUnexpectedSubtype throws, so nothing is written for a derived type.
        if ((object) obj.GetType() != typeof (Ixvorio.GProject.Client.Models.WorldMaster))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof (Ixvorio.GProject.Client.Models.WorldMaster), 
                obj.GetType());
        }
        long num1 = obj.WorldMasterId;
        // A zero id is left out, which follows the protobuf convention of omitting default values.
        // On reading, an absent field 1 leaves WorldMasterId at whatever the target already holds.
        if (num1 != 0L)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            ProtoWriter.WriteInt64(num1, dest);
        }
        string name = obj.Name;
        // A null Name writes nothing for field 2 and ends the method. Since field 2 is the last
        // one, returning early skips no other output.
        if (name == null)
            return;
        // Field 2 uses the length-delimited wire type, so WriteString emits the byte length before
        // the UTF-8 text.
        ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
        ProtoWriter.WriteString(name, dest);
    }

    /// <summary>
    /// Reads a WorldMaster message into obj in the same way the WaveMaster reader works. Fields 1
    /// and 2 are assigned, every other field number is skipped, and the object is created only when
    /// first needed.
    /// </summary>
    private static Ixvorio.GProject.Client.Models.WorldMaster Read(
        Ixvorio.GProject.Client.Models.WorldMaster obj,
        ProtoReader source)
    {
        int fieldNumber;
        // Same header loop as in the WaveMaster reader: each header gives the field number, and
        // zero ends the message.
        while ((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                case 1:
                    if (obj == null)
                        ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.WorldMaster(), source);
                    long num1 = source.ReadInt64();
                    obj.WorldMasterId = num1;
                    continue;
                case 2:
                    if (obj == null)
                        ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.WorldMaster(), source);
                    string str = source.ReadString();
                    // The null check keeps an existing Name in place if ReadString yields null.
                    // Otherwise the decoded text replaces whatever Name held before.
                    if (str != null)
                    {
                        obj.Name = str;
                        continue;
                    }
                    continue;
                // As in the WaveMaster reader, an unknown field still creates the object and its
                // payload is skipped so the next header reads from the right position.
                default:
                    if (obj == null)
                        ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.WorldMaster(), source);
                    source.SkipField();
                    continue;
            }
        }
        // Guarantees a non-null return for an empty message, matching the WaveMaster reader.
        if (obj == null)
            ProtoReader.NoteObject(obj = new Ixvorio.GProject.Client.Models.WorldMaster(), source);
        return obj;
    }

    /// <summary>
    /// Maps a runtime type to its serializer key through the knownTypes lookup. The key it returns
    /// is the value Serialize switches on, so each type's entry must equal the case number of its
    /// Write call below.
    /// </summary>
    protected override int GetKeyImpl(Type type)
    {
        int num;
        // TryGetValue yields the stored key when the type is present. Any type not in the lookup
        // gets -1, which matches no case in Serialize.
        return knownTypes.TryGetValue(type, out num) ? num : -1;
    }

    /// <summary>
    /// Dispatches an object to the Write overload for its key. For example, if knownTypes gives
    /// WorldMaster the key 131, a WorldMaster instance reaches the WorldMaster writer above through
    /// the last case.
    /// </summary>
    protected override void Serialize(int key, object value, ProtoWriter dest)
    {
        // Each case casts value to the type its key names, so a key paired with an object of
        // another type raises InvalidCastException at the cast, before any bytes are written. A
        // key outside 0 to 131, including -1, matches no case, and the method returns without
        // writing anything.
        switch (key)
        {
            // The key only has to agree with knownTypes. It is unrelated to any protobuf field
            // number that appears on the wire.
            case 0:
                Write((Ixvorio.GProject.Client.Models.AchievementNewMaster) value, dest);
                break;
            case 1:
                Write((Ixvorio.GProject.Client.Models.AchievementOptPointWeekMaster) value, dest);
                break;
            case 2:
                Write((Ixvorio.GProject.Client.Models.AchievementPvpMaster) value, dest);
                break;
            case 3:
                Write((Ixvorio.GProject.Client.Models.AchievementSerial) value, dest);
                break;
            case 4:
                Write((Ixvorio.GProject.Client.Models.AchievementSerialMaster) value, dest);
                break;
            case 5:
                Write((Ixvorio.GProject.Client.Models.AreaEventMaster) value, dest);
                break;
            case 6:
                Write((Ixvorio.GProject.Client.Models.AreaInfoMaster) value, dest);
                break;
            case 7:
                Write((Ixvorio.GProject.Client.Models.AreaMaster) value, dest);
                break;
            case 8:
                Write((Ixvorio.GProject.Client.Models.AwakeItemMaster) value, dest);
                break;
            case 9:
                Write((Ixvorio.GProject.Client.Models.AwakePatternMaster) value, dest);
                break;
            case 10:
                Write((Ixvorio.GProject.Client.Models.BannerMaster) value, dest);
                break;
            case 11:
                Write((Ixvorio.GProject.Client.Models.BlockMaster) value, dest);
                break;
            case 12:
                Write((Ixvorio.GProject.Client.Models.CharacterMaster) value, dest);
                break;
            case 13:
                Write((Ixvorio.GProject.Client.Models.CostRankRateMaster) value, dest);
                break;
            case 14:
                Write((Ixvorio.GProject.Client.Models.DestroyModeDropMaster) value, dest);
                break;
            case 15:
                Write((Ixvorio.GProject.Client.Models.DestroyModeRankMaster) value, dest);
                break;
            case 16:
                Write((Ixvorio.GProject.Client.Models.DestroyObjectMaster) value, dest);
                break;
            case 17:
                Write((Ixvorio.GProject.Client.Models.DestroyObjectWeightMaster) value, dest);
                break;
            case 18:
                Write((Ixvorio.GProject.Client.Models.Device) value, dest);
                break;
            case 19:
                Write((Ixvorio.GProject.Client.Models.DownloadList2Master) value, dest);
                break;
            case 20:
                Write((Ixvorio.GProject.Client.Models.DownloadListMaster) value, dest);
                break;
            case 21:
                Write((Ixvorio.GProject.Client.Models.DownloadMastersMaster) value, dest);
                break;
            case 22:
                Write((Ixvorio.GProject.Client.Models.EffectMaster) value, dest);
                break;
            case 23:
                Write((Ixvorio.GProject.Client.Models.EnemyMaster) value, dest);
                break;
            case 24:
                Write((Ixvorio.GProject.Client.Models.EventKeywordMaster) value, dest);
                break;
            case 25:
                Write((Ixvorio.GProject.Client.Models.EventMissionMaster) value, dest);
                break;
            case 26:
                Write((Ixvorio.GProject.Client.Models.EventSerial) value, dest);
                break;
            case 27:
                Write((Ixvorio.GProject.Client.Models.EventSerialMaster) value, dest);
                break;
            case 28:
                Write((Ixvorio.GProject.Client.Models.EventSerialRewardMaster) value, dest);
                break;
            case 29:
                Write((Ixvorio.GProject.Client.Models.EventTrainingMaster) value, dest);
                break;
            case 30:
                // Keys 30 to 38 select types from the nested Gacha namespace. They are dispatched
                // the same way as the other keys, each case casting value and calling its own
                // Write overload.
                Write((Ixvorio.GProject.Client.Models.Gacha.GachaBonusMaster) value, dest);
                break;
            case 31:
                Write((Ixvorio.GProject.Client.Models.Gacha.GachaLimitDayMaster) value, dest);
                break;
            case 32:
                Write((Ixvorio.GProject.Client.Models.Gacha.GachaLimitedOpenMaster) value, dest);
                break;
            case 33:
                Write((Ixvorio.GProject.Client.Models.Gacha.GachaLimitMaster) value, dest);
                break;
            case 34:
                Write((Ixvorio.GProject.Client.Models.Gacha.GachaLockMaster) value, dest);
                break;
            case 35:
                Write((Ixvorio.GProject.Client.Models.Gacha.GachaLockMonsterMaster) value, dest);
                break;
            case 36:
                Write((Ixvorio.GProject.Client.Models.Gacha.GachaMaster) value, dest);
                break;
            case 37:
                Write((Ixvorio.GProject.Client.Models.Gacha.GachaMonsterMaster) value, dest);
                break;
            case 38:
                Write((Ixvorio.GProject.Client.Models.Gacha.GachaRecommendMaster) value, dest);
                break;
            case 39:
                Write((Ixvorio.GProject.Client.Models.InitialKaijuMaster) value, dest);
                break;
            case 40:
                Write((Ixvorio.GProject.Client.Models.ItemChangeMaster) value, dest);
                break;
            case 41:
                Write((Ixvorio.GProject.Client.Models.ItemMaster) value, dest);
                break;
            case 42:
                Write((Ixvorio.GProject.Client.Models.KaijuEnemyMaster) value, dest);
                break;
            case 43:
                Write((Ixvorio.GProject.Client.Models.KaijuGwaveMaster) value, dest);
                break;
            case 44:
                Write((Ixvorio.GProject.Client.Models.KaijuLevelMaster) value, dest);
                break;
            case 45:
                Write((Ixvorio.GProject.Client.Models.KaijuMaster) value, dest);
                break;
            case 46:
                Write((Ixvorio.GProject.Client.Models.KaijuMaterialExpExtraRateMaster) value, dest);
                break;
            case 47:
                Write((Ixvorio.GProject.Client.Models.KeyWordItemMaster) value, dest);
                break;
            case 48:
                Write((Ixvorio.GProject.Client.Models.LockOrderMaster) value, dest);
                break;
            case 49:
                Write((Ixvorio.GProject.Client.Models.LoginBonusBeginnerMaster) value, dest);
                break;
            case 50:
                Write((Ixvorio.GProject.Client.Models.LoginBonusElapseMaster) value, dest);
                break;
            case 51:
                Write((Ixvorio.GProject.Client.Models.LoginBonusMaster) value, dest);
                break;
            case 52:
                Write((Ixvorio.GProject.Client.Models.LoginBonusScheduleMaster) value, dest);
                break;
            case 53:
                Write((Ixvorio.GProject.Client.Models.LoginChallenge) value, dest);
                break;
            case 54:
                Write((Ixvorio.GProject.Client.Models.LoginComebackMaster) value, dest);
                break;
            case 55:
                Write((Ixvorio.GProject.Client.Models.MissionDropMaster) value, dest);
                break;
            case 56:
                Write((Ixvorio.GProject.Client.Models.NaviCommentMaster) value, dest);
                break;
            case 57:
                Write((Ixvorio.GProject.Client.Models.OgbNewsBonusMaster) value, dest);
                break;
            case 58:
                Write((Ixvorio.GProject.Client.Models.PaymentItemMaster) value, dest);
                break;
            case 59:
                Write((Ixvorio.GProject.Client.Models.PlayerLevelMaster) value, dest);
                break;
            case 60:
                Write((Ixvorio.GProject.Client.Models.PointBonusMaster) value, dest);
                break;
            case 61:
                Write((Ixvorio.GProject.Client.Models.PointEventMaster) value, dest);
                break;
            case 62:
                Write((Ixvorio.GProject.Client.Models.PointMaster) value, dest);
                break;
            case 63:
                Write((Ixvorio.GProject.Client.Models.PointNaviCommentMaster) value, dest);
                break;
            case 64:
                Write((Ixvorio.GProject.Client.Models.PointNaviMaster) value, dest);
                break;
            case 65:
                Write((Ixvorio.GProject.Client.Models.PowerCoreBonusPatternMaster) value, dest);
                break;
            case 66:
                Write((Ixvorio.GProject.Client.Models.PowerCoreCostMaster) value, dest);
                break;
            case 67:
                Write((Ixvorio.GProject.Client.Models.PowerCoreMaster) value, dest);
                break;
            case 68:
                Write((Ixvorio.GProject.Client.Models.PvpBonusMaster) value, dest);
                break;
            case 69:
                Write((Ixvorio.GProject.Client.Models.PvpMaster) value, dest);
                break;
            case 70:
                Write((Ixvorio.GProject.Client.Models.PvpMatchingMaster) value, dest);
                break;
            case 71:
                Write((Ixvorio.GProject.Client.Models.PvpMatchingRankingTmp) value, dest);
                break;
            case 72:
                Write((Ixvorio.GProject.Client.Models.RewardGroupMaster) value, dest);
                break;
            case 73:
                Write((Ixvorio.GProject.Client.Models.RewardItemMaster) value, dest);
                break;
            case 74:
                Write((Ixvorio.GProject.Client.Models.Session) value, dest);
                break;
            case 75:
                Write((Ixvorio.GProject.Client.Models.ShopBonusDetailMaster) value, dest);
                break;
            case 76:
                Write((Ixvorio.GProject.Client.Models.ShopBonusMaster) value, dest);
                break;
            case 77:
                Write((Ixvorio.GProject.Client.Models.ShopDisplayMaster) value, dest);
                break;
            case 78:
                Write((Ixvorio.GProject.Client.Models.ShopItemGroupMaster) value, dest);
                break;
            case 79:
                Write((Ixvorio.GProject.Client.Models.SkillCalcMaster) value, dest);
                break;
            case 80:
                Write((Ixvorio.GProject.Client.Models.SkillDetailMaster) value, dest);
                break;
            case 81:
                Write((Ixvorio.GProject.Client.Models.SkillLevelMaster) value, dest);
                break;
            case 82:
                Write((Ixvorio.GProject.Client.Models.SkillListMaster) value, dest);
                break;
            case 83:
                Write((Ixvorio.GProject.Client.Models.SkillMaster) value, dest);
                break;
            case 84:
                Write((Ixvorio.GProject.Client.Models.SkillNameMaster) value, dest);
                break;
            case 85:
                Write((Ixvorio.GProject.Client.Models.SkillStatusMaster) value, dest);
                break;
            case 86:
                Write((Ixvorio.GProject.Client.Models.SkillTargetMaster) value, dest);
                break;
            case 87:
                Write((Ixvorio.GProject.Client.Models.SpSkillListMaster) value, dest);
                break;
            case 88:
                Write((Ixvorio.GProject.Client.Models.TargetElementMaster) value, dest);
                break;
            case 89:
                Write((Ixvorio.GProject.Client.Models.User) value, dest);
                break;
            case 90:
                Write((Ixvorio.GProject.Client.Models.UserAchievementSerialHistory) value, dest);
                break;
            case 91:
                Write((Ixvorio.GProject.Client.Models.UserActionLog) value, dest);
                break;
            case 92:
                Write((Ixvorio.GProject.Client.Models.UserBirthday) value, dest);
                break;
            case 93:
                Write((Ixvorio.GProject.Client.Models.UserComment) value, dest);
                break;
            case 94:
                Write((Ixvorio.GProject.Client.Models.UserCounter) value, dest);
                break;
            case 95:
                Write((Ixvorio.GProject.Client.Models.UserDestroyModeTutorial) value, dest);
                break;
            case 96:
                Write((Ixvorio.GProject.Client.Models.UserFriend) value, dest);
                break;
            case 97:
                Write((Ixvorio.GProject.Client.Models.UserGachaLimit) value, dest);
                break;
            case 98:
                Write((Ixvorio.GProject.Client.Models.UserGachaLimitDay) value, dest);
                break;
            case 99:
                Write((Ixvorio.GProject.Client.Models.UserHello) value, dest);
                break;
            case 100:
                Write((Ixvorio.GProject.Client.Models.UserItemList) value, dest);
                break;
            case 101:
                Write((Ixvorio.GProject.Client.Models.UserKaiju) value, dest);
                break;
            case 102:
                Write((Ixvorio.GProject.Client.Models.UserKaijuBook) value, dest);
                break;
            case 103:
                Write((Ixvorio.GProject.Client.Models.UserKaijuFavorite) value, dest);
                break;
            case 104:
                Write((Ixvorio.GProject.Client.Models.UserKaijuLock) value, dest);
                break;
            case 105:
                Write((Ixvorio.GProject.Client.Models.UserKaijuSkillLevel) value, dest);
                break;
            case 106:
                Write((Ixvorio.GProject.Client.Models.UserKeyWordItem) value, dest);
                break;
            case 107:
                Write((Ixvorio.GProject.Client.Models.UserMission) value, dest);
                break;
            case 108:
                Write((Ixvorio.GProject.Client.Models.UserMissionContinue) value, dest);
                break;
            case 109:
                Write((Ixvorio.GProject.Client.Models.UserMissionData) value, dest);
                break;
            case 110:
                Write((Ixvorio.GProject.Client.Models.UserMissionFriend) value, dest);
                break;
            case 111:
                Write((Ixvorio.GProject.Client.Models.UserModelChange) value, dest);
                break;
            case 112:
                Write((Ixvorio.GProject.Client.Models.UserNews) value, dest);
                break;
            case 113:
                Write((Ixvorio.GProject.Client.Models.UserOgbNewsBonus) value, dest);
                break;
            case 114:
                Write((Ixvorio.GProject.Client.Models.UserOgbPaymentStatus) value, dest);
                break;
            case 115:
                Write((Ixvorio.GProject.Client.Models.UserPowerCore) value, dest);
                break;
            case 116:
                Write((Ixvorio.GProject.Client.Models.UserPresent) value, dest);
                break;
            case 117:
                Write((Ixvorio.GProject.Client.Models.UserPvp) value, dest);
                break;
            case 118:
                Write((Ixvorio.GProject.Client.Models.UserPvpDayHistory) value, dest);
                break;
            case 119:
                Write((Ixvorio.GProject.Client.Models.UserPvpDefenceDayHistory) value, dest);
                break;
            case 120:
                Write((Ixvorio.GProject.Client.Models.UserPvpDefenceDeck) value, dest);
                break;
            case 121:
                Write((Ixvorio.GProject.Client.Models.UserPvpDefenceHistory) value, dest);
                break;
            case 122:
                Write((Ixvorio.GProject.Client.Models.UserPvpEventWins) value, dest);
                break;
            case 123:
                Write((Ixvorio.GProject.Client.Models.UserPvpHistory) value, dest);
                break;
            case 124:
                Write((Ixvorio.GProject.Client.Models.UserShopHistory) value, dest);
                break;
            case 125:
                Write((Ixvorio.GProject.Client.Models.UserStatus) value, dest);
                break;
            case 126:
                Write((Ixvorio.GProject.Client.Models.UserTutorialEnd) value, dest);
                break;
            case 127:
                Write((Ixvorio.GProject.Client.Models.UserView) value, dest);
                break;
            case 128:
                Write((Ixvorio.GProject.Client.Models.UserWebFormData02) value, dest);
                break;
            case 129:
                Write((Ixvorio.GProject.Client.Models.UserWebFormNoahId) value, dest);
                break;
            case 130:
                Write((Ixvorio.GProject.Client.Models.WaveMaster) value, dest);
                break;
            // Key 131 routes to the WorldMaster writer above, whose field numbers 1 and 2 match
            // the WorldMaster reader. A value written here therefore reads back with the same
            // WorldMasterId and, when Name was non-null, the same Name.
            case 131:
                Write((Ixvorio.GProject.Client.Models.WorldMaster) value, dest);
                break;
        }
    }
}
