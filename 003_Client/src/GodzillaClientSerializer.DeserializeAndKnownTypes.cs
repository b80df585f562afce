/*
 * Maps 132 model types to the integer keys 0 through 131 and, given a key, passes an existing
 * instance and a protobuf-net ProtoReader to the Read overload for the matching type. The static
 * constructor fills the static knownTypes dictionary with the type-to-key pairs once, before the
 * class is first used. The overridden Deserialize method does the reverse lookup, from key to
 * type, through nested switches. In the shown code, each type's value in knownTypes equals the
 * case label in Deserialize that casts to that same type. Keeping the two in step means a key
 * names one type in both directions.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using Ixvorio.GProject.Client.Models;
using Ixvorio.GProject.Client.Models.Gacha;

/// <summary>
/// Reflection を行わず効率よくシリアライズを行うための専用シリアライザークラス.
/// ジェネレーターで自動生成する。手動での編集禁止
/// </summary>
public sealed partial class GodzillaClientSerializer : global::ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// デシリアライズ
    /// </summary>
    protected override object Deserialize(int num, object value, ProtoReader source)
    {
        // The key is copied once and never modified, so the bucket switch and the inner switches
        // all compare against the same original value.
        int knownTypeHeader = num;
        // Integer division splits the keys into buckets of 128, so each inner switch handles a
        // contiguous run of labels. Keys 0 through 127 give 0, and keys 128 through 131 give 1.
        // For example, num 130 gives 130 / 128 = 1, which selects the second bucket, where case
        // 130 reads a WaveMaster. Any key of 256 or more gives 2 or higher, matches no bucket, and
        // falls through to the null return.
        switch (knownTypeHeader / 128)
        {
            // C# integer division truncates toward zero, so a negative key from -127 to -1 also
            // yields 0 and lands in this bucket. The inner switch has no negative labels, so such
            // a key reaches the break and then the null return. A key of -128 or lower gives a
            // negative quotient, skips both buckets and returns null directly.
            case 0:
                {
                    // The inner switch matches the full key, not the remainder after division.
                    // That is why the labels here run 0 through 127 and the next bucket's labels
                    // start at 128.
                    switch (knownTypeHeader)
                    {
                        // Each case casts value to the type registered under the same number in
                        // the static constructor. It then returns whatever the Read overload for
                        // that type produces from source. A value of an unrelated type makes the
                        // cast throw InvalidCastException before anything is read.
                        case 0:
                            return Read((AchievementNewMaster)value, source);
                        case 1:
                            return Read((AchievementOptPointWeekMaster)value, source);
                        case 2:
                            return Read((AchievementPvpMaster)value, source);
                        case 3:
                            return Read((AchievementSerial)value, source);
                        case 4:
                            return Read((AchievementSerialMaster)value, source);
                        case 5:
                            return Read((AreaEventMaster)value, source);
                        case 6:
                            return Read((AreaInfoMaster)value, source);
                        case 7:
                            return Read((AreaMaster)value, source);
                        case 8:
                            return Read((AwakeItemMaster)value, source);
                        case 9:
                            return Read((AwakePatternMaster)value, source);
                        case 10:
                            return Read((BannerMaster)value, source);
                        case 11:
                            return Read((BlockMaster)value, source);
                        case 12:
                            return Read((CharacterMaster)value, source);
                        case 13:
                            return Read((CostRankRateMaster)value, source);
                        case 14:
                            return Read((DestroyModeDropMaster)value, source);
                        case 15:
                            return Read((DestroyModeRankMaster)value, source);
                        case 16:
                            return Read((DestroyObjectMaster)value, source);
                        case 17:
                            return Read((DestroyObjectWeightMaster)value, source);
                        case 18:
                            // Device is written with its full namespace here and in the
                            // registration for key 18. Both the cast and the typeof therefore name
                            // the same model type, whatever other namespaces are imported at the
                            // top.
                            return Read((Ixvorio.GProject.Client.Models.Device)value, source);
                        case 19:
                            return Read((DownloadList2Master)value, source);
                        case 20:
                            return Read((DownloadListMaster)value, source);
                        case 21:
                            return Read((DownloadMastersMaster)value, source);
                        case 22:
                            return Read((EffectMaster)value, source);
                        case 23:
                            return Read((EnemyMaster)value, source);
                        case 24:
                            return Read((EventKeywordMaster)value, source);
                        case 25:
                            return Read((EventMissionMaster)value, source);
                        case 26:
                            return Read((EventSerial)value, source);
                        case 27:
                            return Read((EventSerialMaster)value, source);
                        case 28:
                            return Read((EventSerialRewardMaster)value, source);
                        case 29:
                            return Read((EventTrainingMaster)value, source);
                        case 30:
                            return Read((GachaBonusMaster)value, source);
                        case 31:
                            return Read((GachaLimitDayMaster)value, source);
                        case 32:
                            return Read((GachaLimitedOpenMaster)value, source);
                        case 33:
                            return Read((GachaLimitMaster)value, source);
                        case 34:
                            return Read((GachaLockMaster)value, source);
                        case 35:
                            return Read((GachaLockMonsterMaster)value, source);
                        case 36:
                            return Read((GachaMaster)value, source);
                        case 37:
                            return Read((GachaMonsterMaster)value, source);
                        case 38:
                            return Read((GachaRecommendMaster)value, source);
                        case 39:
                            return Read((InitialKaijuMaster)value, source);
                        case 40:
                            return Read((ItemChangeMaster)value, source);
                        case 41:
                            return Read((ItemMaster)value, source);
                        case 42:
                            return Read((KaijuEnemyMaster)value, source);
                        case 43:
                            return Read((KaijuGwaveMaster)value, source);
                        case 44:
                            return Read((KaijuLevelMaster)value, source);
                        case 45:
                            return Read((KaijuMaster)value, source);
                        case 46:
                            return Read((KaijuMaterialExpExtraRateMaster)value, source);
                        case 47:
                            return Read((KeyWordItemMaster)value, source);
                        case 48:
                            return Read((LockOrderMaster)value, source);
                        case 49:
                            return Read((LoginBonusBeginnerMaster)value, source);
                        case 50:
                            return Read((LoginBonusElapseMaster)value, source);
                        case 51:
                            return Read((LoginBonusMaster)value, source);
                        case 52:
                            return Read((LoginBonusScheduleMaster)value, source);
                        case 53:
                            return Read((LoginChallenge)value, source);
                        case 54:
                            return Read((LoginComebackMaster)value, source);
                        case 55:
                            return Read((MissionDropMaster)value, source);
                        case 56:
                            return Read((NaviCommentMaster)value, source);
                        case 57:
                            return Read((OgbNewsBonusMaster)value, source);
                        case 58:
                            return Read((PaymentItemMaster)value, source);
                        case 59:
                            return Read((PlayerLevelMaster)value, source);
                        case 60:
                            return Read((PointBonusMaster)value, source);
                        case 61:
                            return Read((PointEventMaster)value, source);
                        case 62:
                            return Read((PointMaster)value, source);
                        case 63:
                            return Read((PointNaviCommentMaster)value, source);
                        case 64:
                            return Read((PointNaviMaster)value, source);
                        case 65:
                            return Read((PowerCoreBonusPatternMaster)value, source);
                        case 66:
                            return Read((PowerCoreCostMaster)value, source);
                        case 67:
                            return Read((PowerCoreMaster)value, source);
                        case 68:
                            return Read((PvpBonusMaster)value, source);
                        case 69:
                            return Read((PvpMaster)value, source);
                        case 70:
                            return Read((PvpMatchingMaster)value, source);
                        case 71:
                            return Read((PvpMatchingRankingTmp)value, source);
                        case 72:
                            return Read((RewardGroupMaster)value, source);
                        case 73:
                            return Read((RewardItemMaster)value, source);
                        case 74:
                            return Read((Session)value, source);
                        case 75:
                            return Read((ShopBonusDetailMaster)value, source);
                        case 76:
                            return Read((ShopBonusMaster)value, source);
                        case 77:
                            return Read((ShopDisplayMaster)value, source);
                        case 78:
                            return Read((ShopItemGroupMaster)value, source);
                        case 79:
                            return Read((SkillCalcMaster)value, source);
                        case 80:
                            return Read((SkillDetailMaster)value, source);
                        case 81:
                            return Read((SkillLevelMaster)value, source);
                        case 82:
                            return Read((SkillListMaster)value, source);
                        case 83:
                            return Read((SkillMaster)value, source);
                        case 84:
                            return Read((SkillNameMaster)value, source);
                        case 85:
                            return Read((SkillStatusMaster)value, source);
                        case 86:
                            return Read((SkillTargetMaster)value, source);
                        case 87:
                            return Read((SpSkillListMaster)value, source);
                        case 88:
                            return Read((TargetElementMaster)value, source);
                        case 89:
                            return Read((User)value, source);
                        case 90:
                            return Read((UserAchievementSerialHistory)value, source);
                        case 91:
                            return Read((UserActionLog)value, source);
                        case 92:
                            return Read((UserBirthday)value, source);
                        case 93:
                            return Read((UserComment)value, source);
                        case 94:
                            return Read((UserCounter)value, source);
                        case 95:
                            return Read((UserDestroyModeTutorial)value, source);
                        case 96:
                            return Read((UserFriend)value, source);
                        case 97:
                            return Read((UserGachaLimit)value, source);
                        case 98:
                            return Read((UserGachaLimitDay)value, source);
                        case 99:
                            return Read((UserHello)value, source);
                        case 100:
                            return Read((UserItemList)value, source);
                        case 101:
                            return Read((UserKaiju)value, source);
                        case 102:
                            return Read((UserKaijuBook)value, source);
                        case 103:
                            return Read((UserKaijuFavorite)value, source);
                        case 104:
                            return Read((UserKaijuLock)value, source);
                        case 105:
                            return Read((UserKaijuSkillLevel)value, source);
                        case 106:
                            return Read((UserKeyWordItem)value, source);
                        case 107:
                            return Read((UserMission)value, source);
                        case 108:
                            return Read((UserMissionContinue)value, source);
                        case 109:
                            return Read((UserMissionData)value, source);
                        case 110:
                            return Read((UserMissionFriend)value, source);
                        case 111:
                            return Read((UserModelChange)value, source);
                        case 112:
                            return Read((UserNews)value, source);
                        case 113:
                            return Read((UserOgbNewsBonus)value, source);
                        case 114:
                            return Read((UserOgbPaymentStatus)value, source);
                        case 115:
                            return Read((UserPowerCore)value, source);
                        case 116:
                            return Read((UserPresent)value, source);
                        case 117:
                            return Read((UserPvp)value, source);
                        case 118:
                            return Read((UserPvpDayHistory)value, source);
                        case 119:
                            return Read((UserPvpDefenceDayHistory)value, source);
                        case 120:
                            return Read((UserPvpDefenceDeck)value, source);
                        case 121:
                            return Read((UserPvpDefenceHistory)value, source);
                        case 122:
                            return Read((UserPvpEventWins)value, source);
                        case 123:
                            return Read((UserPvpHistory)value, source);
                        case 124:
                            return Read((UserShopHistory)value, source);
                        case 125:
                            return Read((UserStatus)value, source);
                        case 126:
                            return Read((UserTutorialEnd)value, source);
                        case 127:
                            // 127 is the highest key whose quotient by 128 is 0. Every label from
                            // 0 to 127 is present in this bucket, so no non-negative key reaching
                            // it is left unmatched.
                            return Read((UserView)value, source);
                    }
                    // Because every label from 0 to 127 is handled above, only a negative key
                    // between -127 and -1 gets here. Control then leaves the outer switch and
                    // reaches the null return.
                    break;
                }
            // Keys 128 through 255 all divide to 1, but only the four keys 128 through 131 have
            // labels in this bucket.
            case 1:
                {
                    switch (knownTypeHeader)
                    {
                        case 128:
                            return Read((UserWebFormData02)value, source);
                        case 129:
                            return Read((UserWebFormNoahId)value, source);
                        case 130:
                            return Read((WaveMaster)value, source);
                        case 131:
                            // 131 is the highest key in use, matching the last registration in the
                            // static constructor.
                            return Read((WorldMaster)value, source);
                    }
                    // Reached for keys 132 through 255, which have no registered type. Control
                    // leaves the outer switch and null is returned.
                    break;
                }
        }

        // Every key outside 0 through 131 ends here without any call on source. For those keys the
        // reader is not advanced and nothing is read into value.
        return null;
    }

    /// <summary>
    /// 静的コンストラクタ
    /// </summary>
    static GodzillaClientSerializer()
    {
        // The capacity of 132 equals the number of Add calls that follow, so the dictionary does
        // not have to grow while it is being filled. A static constructor runs at most once per
        // application domain. The table is therefore built once and shared by every instance and
        // every call that reads knownTypes.
        knownTypes = new Dictionary<System.Type, int>(132);
        // Keys start at 0 and rise by one in the same order as the Deserialize cases, so each key
        // also equals the type's position in this list. Dictionary.Add throws ArgumentException on
        // a repeated type. An exception thrown inside a static constructor surfaces as
        // TypeInitializationException, and the class then stays unusable, so each type may be
        // added only once.
        knownTypes.Add(typeof(AchievementNewMaster), 0);
        knownTypes.Add(typeof(AchievementOptPointWeekMaster), 1);
        knownTypes.Add(typeof(AchievementPvpMaster), 2);
        knownTypes.Add(typeof(AchievementSerial), 3);
        knownTypes.Add(typeof(AchievementSerialMaster), 4);
        knownTypes.Add(typeof(AreaEventMaster), 5);
        knownTypes.Add(typeof(AreaInfoMaster), 6);
        knownTypes.Add(typeof(AreaMaster), 7);
        knownTypes.Add(typeof(AwakeItemMaster), 8);
        knownTypes.Add(typeof(AwakePatternMaster), 9);
        knownTypes.Add(typeof(BannerMaster), 10);
        knownTypes.Add(typeof(BlockMaster), 11);
        knownTypes.Add(typeof(CharacterMaster), 12);
        knownTypes.Add(typeof(CostRankRateMaster), 13);
        knownTypes.Add(typeof(DestroyModeDropMaster), 14);
        knownTypes.Add(typeof(DestroyModeRankMaster), 15);
        knownTypes.Add(typeof(DestroyObjectMaster), 16);
        knownTypes.Add(typeof(DestroyObjectWeightMaster), 17);
        // Registered with its full namespace, matching the cast in case 18, so key 18 refers to
        // the same Device type in both places.
        knownTypes.Add(typeof(Ixvorio.GProject.Client.Models.Device), 18);
        knownTypes.Add(typeof(DownloadList2Master), 19);
        knownTypes.Add(typeof(DownloadListMaster), 20);
        knownTypes.Add(typeof(DownloadMastersMaster), 21);
        knownTypes.Add(typeof(EffectMaster), 22);
        knownTypes.Add(typeof(EnemyMaster), 23);
        knownTypes.Add(typeof(EventKeywordMaster), 24);
        knownTypes.Add(typeof(EventMissionMaster), 25);
        knownTypes.Add(typeof(EventSerial), 26);
        knownTypes.Add(typeof(EventSerialMaster), 27);
        knownTypes.Add(typeof(EventSerialRewardMaster), 28);
        knownTypes.Add(typeof(EventTrainingMaster), 29);
        knownTypes.Add(typeof(GachaBonusMaster), 30);
        knownTypes.Add(typeof(GachaLimitDayMaster), 31);
        knownTypes.Add(typeof(GachaLimitedOpenMaster), 32);
        knownTypes.Add(typeof(GachaLimitMaster), 33);
        knownTypes.Add(typeof(GachaLockMaster), 34);
        knownTypes.Add(typeof(GachaLockMonsterMaster), 35);
        knownTypes.Add(typeof(GachaMaster), 36);
        knownTypes.Add(typeof(GachaMonsterMaster), 37);
        knownTypes.Add(typeof(GachaRecommendMaster), 38);
        knownTypes.Add(typeof(InitialKaijuMaster), 39);
        knownTypes.Add(typeof(ItemChangeMaster), 40);
        knownTypes.Add(typeof(ItemMaster), 41);
        knownTypes.Add(typeof(KaijuEnemyMaster), 42);
        knownTypes.Add(typeof(KaijuGwaveMaster), 43);
        knownTypes.Add(typeof(KaijuLevelMaster), 44);
        knownTypes.Add(typeof(KaijuMaster), 45);
        knownTypes.Add(typeof(KaijuMaterialExpExtraRateMaster), 46);
        knownTypes.Add(typeof(KeyWordItemMaster), 47);
        knownTypes.Add(typeof(LockOrderMaster), 48);
        knownTypes.Add(typeof(LoginBonusBeginnerMaster), 49);
        knownTypes.Add(typeof(LoginBonusElapseMaster), 50);
        knownTypes.Add(typeof(LoginBonusMaster), 51);
        knownTypes.Add(typeof(LoginBonusScheduleMaster), 52);
        knownTypes.Add(typeof(LoginChallenge), 53);
        knownTypes.Add(typeof(LoginComebackMaster), 54);
        knownTypes.Add(typeof(MissionDropMaster), 55);
        knownTypes.Add(typeof(NaviCommentMaster), 56);
        knownTypes.Add(typeof(OgbNewsBonusMaster), 57);
        knownTypes.Add(typeof(PaymentItemMaster), 58);
        knownTypes.Add(typeof(PlayerLevelMaster), 59);
        knownTypes.Add(typeof(PointBonusMaster), 60);
        knownTypes.Add(typeof(PointEventMaster), 61);
        knownTypes.Add(typeof(PointMaster), 62);
        knownTypes.Add(typeof(PointNaviCommentMaster), 63);
        knownTypes.Add(typeof(PointNaviMaster), 64);
        knownTypes.Add(typeof(PowerCoreBonusPatternMaster), 65);
        knownTypes.Add(typeof(PowerCoreCostMaster), 66);
        knownTypes.Add(typeof(PowerCoreMaster), 67);
        knownTypes.Add(typeof(PvpBonusMaster), 68);
        knownTypes.Add(typeof(PvpMaster), 69);
        knownTypes.Add(typeof(PvpMatchingMaster), 70);
        knownTypes.Add(typeof(PvpMatchingRankingTmp), 71);
        knownTypes.Add(typeof(RewardGroupMaster), 72);
        knownTypes.Add(typeof(RewardItemMaster), 73);
        knownTypes.Add(typeof(Session), 74);
        knownTypes.Add(typeof(ShopBonusDetailMaster), 75);
        knownTypes.Add(typeof(ShopBonusMaster), 76);
        knownTypes.Add(typeof(ShopDisplayMaster), 77);
        knownTypes.Add(typeof(ShopItemGroupMaster), 78);
        knownTypes.Add(typeof(SkillCalcMaster), 79);
        knownTypes.Add(typeof(SkillDetailMaster), 80);
        knownTypes.Add(typeof(SkillLevelMaster), 81);
        knownTypes.Add(typeof(SkillListMaster), 82);
        knownTypes.Add(typeof(SkillMaster), 83);
        knownTypes.Add(typeof(SkillNameMaster), 84);
        knownTypes.Add(typeof(SkillStatusMaster), 85);
        knownTypes.Add(typeof(SkillTargetMaster), 86);
        knownTypes.Add(typeof(SpSkillListMaster), 87);
        knownTypes.Add(typeof(TargetElementMaster), 88);
        // A key is tied to its type only by this Add call and the matching case label in
        // Deserialize. Changing the number here without changing the case makes the two disagree,
        // so Deserialize would cast to a different type than the one registered.
        knownTypes.Add(typeof(User), 89);
        knownTypes.Add(typeof(UserAchievementSerialHistory), 90);
        knownTypes.Add(typeof(UserActionLog), 91);
        knownTypes.Add(typeof(UserBirthday), 92);
        knownTypes.Add(typeof(UserComment), 93);
        knownTypes.Add(typeof(UserCounter), 94);
        knownTypes.Add(typeof(UserDestroyModeTutorial), 95);
        knownTypes.Add(typeof(UserFriend), 96);
        knownTypes.Add(typeof(UserGachaLimit), 97);
        knownTypes.Add(typeof(UserGachaLimitDay), 98);
        knownTypes.Add(typeof(UserHello), 99);
        knownTypes.Add(typeof(UserItemList), 100);
        knownTypes.Add(typeof(UserKaiju), 101);
        knownTypes.Add(typeof(UserKaijuBook), 102);
        knownTypes.Add(typeof(UserKaijuFavorite), 103);
        knownTypes.Add(typeof(UserKaijuLock), 104);
        knownTypes.Add(typeof(UserKaijuSkillLevel), 105);
        knownTypes.Add(typeof(UserKeyWordItem), 106);
        knownTypes.Add(typeof(UserMission), 107);
        knownTypes.Add(typeof(UserMissionContinue), 108);
        knownTypes.Add(typeof(UserMissionData), 109);
        knownTypes.Add(typeof(UserMissionFriend), 110);
        knownTypes.Add(typeof(UserModelChange), 111);
        knownTypes.Add(typeof(UserNews), 112);
        knownTypes.Add(typeof(UserOgbNewsBonus), 113);
        knownTypes.Add(typeof(UserOgbPaymentStatus), 114);
        knownTypes.Add(typeof(UserPowerCore), 115);
        knownTypes.Add(typeof(UserPresent), 116);
        knownTypes.Add(typeof(UserPvp), 117);
        knownTypes.Add(typeof(UserPvpDayHistory), 118);
        knownTypes.Add(typeof(UserPvpDefenceDayHistory), 119);
        knownTypes.Add(typeof(UserPvpDefenceDeck), 120);
        knownTypes.Add(typeof(UserPvpDefenceHistory), 121);
        knownTypes.Add(typeof(UserPvpEventWins), 122);
        knownTypes.Add(typeof(UserPvpHistory), 123);
        knownTypes.Add(typeof(UserShopHistory), 124);
        knownTypes.Add(typeof(UserStatus), 125);
        knownTypes.Add(typeof(UserTutorialEnd), 126);
        // Key 127 is the last key that Deserialize finds in its first bucket.
        knownTypes.Add(typeof(UserView), 127);
        // Key 128 is the first key that Deserialize finds in its second bucket, since 128 / 128 is
        // 1.
        knownTypes.Add(typeof(UserWebFormData02), 128);
        knownTypes.Add(typeof(UserWebFormNoahId), 129);
        knownTypes.Add(typeof(WaveMaster), 130);
        // This is the highest key. A further type would take 132, and it would need a matching
        // case 132 inside the second bucket of Deserialize and the capacity above raised to 133.
        knownTypes.Add(typeof(WorldMaster), 131);
    }
}
