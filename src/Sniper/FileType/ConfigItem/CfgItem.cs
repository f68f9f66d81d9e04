/*
 * Defines configuration row classes that derive from ConfigItem and turn raw table text into typed
 * fields, lists and ComItem triples of type, id and count. Plain public fields hold single values.
 * Write-only string properties receive cell text, split it with ConfigItem's separators (valSPs
 * inside an entry, valDoubleSP between entries, valThreeSP between upgrade tiers) and the StrSplit
 * helper, then fill lists or ComItem objects. Most setters catch parse errors, log them through
 * DebuggerUtil with the row's m_Id, and keep whatever was parsed before the error; a few have no
 * catch and let the exception reach the caller. Gun and part rows expose level lookups that clamp
 * a level into their parsed upgrade-cost tables, and box and part subclasses preset m_BoxType in
 * constructors or tag m_PartType when their attributes are assigned.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Sniper.Pool;

namespace Sniper.FileType.ConfigItem
{
    /// <summary>
    /// 子弹
    /// </summary>
    public class BulletCfgItem : ConfigItem
    {
        public string m_Name;
        public string m_Des;
        public int m_Tier;
        public int m_Quality;
        public float m_Antiwind;        //抗风值（0~100%）
        public int m_EffectId;          //屏幕特效
        public int m_ModelId;
        public int m_MatId;
        public int m_IconId;
        public int m_Access;            //获取方式 1-成就 2-竞技奖励 3-免费箱 4-商店
        public int m_QualityPId;
        public string m_QualityDesLId;
        public int m_EffectModelId;
        public int m_EffectWindyModelId;
        public int m_HitEffectModelId;

        /// <summary>
        /// Write-only: each assignment discards the previous StoreIdList and builds a new one. The
        /// text is cut into entries with StrSplit on valDoubleSP, and each entry is split on valSPs
        /// into three integers that become a ComItem in type, id, count order. An entry with fewer
        /// than three pieces or a non-integer piece throws, the catch turns that into a log line,
        /// and entries parsed before that point stay in the new list.
        /// </summary>
        public string m_StoreId
        {
            set
            {
                try
                {
                    StoreIdList = new List<ComItem>();
                    string _stor = value;
                    string[] _stores = StrSplit(_stor, ConfigItem.valDoubleSP);
                    for (int i = 0, max = _stores.Length; i < max; i++)
                    {
                        string[] _str = _stores[i].Split(ConfigItem.valSPs);
                        StoreIdList.Add(new ComItem(int.Parse(_str[0]), int.Parse(_str[1]), int.Parse(_str[2])));
                    }
                }
                catch (Exception e)
                {
                    DebuggerUtil.LogError("BulletCfgItem m_StoreId " + m_Id + " error!!！" + e.Message);
                }
            }
        }
        /// <summary>
        /// Null until m_StoreId is first assigned, so readers must handle a row whose store text
        /// was never set.
        /// </summary>
        public List<ComItem> StoreIdList;
    }

    /// <summary>
    /// 枪械
    /// </summary>
    public class GunCfgItem : ConfigItem
    {

        public string m_Name;
        public int m_ModelId;

        public string m_Des;
        public int m_Tier;
        public int m_Quality;
        public int m_canUpgrade;
        public int m_LvToplimit; //枪械等级上限
        public int m_IconId;

        /// <summary>
        /// Tiers are separated by valThreeSP. Within a tier, the money cost and the card cost are
        /// separated by valDoubleSP, and each cost is a type, id, count triple split on valSPs.
        /// Tier i becomes index i in both private cost lists, which UpgradeCostsMoney and
        /// UpgradeCostsCard read by level. A tier with fewer than two halves is logged and skipped,
        /// so later tiers shift down one index. There is no catch here, so a non-integer or short
        /// triple throws to whoever assigns the property.
        /// </summary>
        public string m_UpgradeCosts
        {
            set
            {
                string UpgradeCosts = value;
                string[] UpgradeCostsArray;
                UpgradeCostsArray = StrSplit(UpgradeCosts, ConfigItem.valThreeSP);
                for (int i = 0; i < UpgradeCostsArray.Length; i++)
                {
                    string[] UpgradeCostsdual = StrSplit(UpgradeCostsArray[i], ConfigItem.valDoubleSP);
                    if (UpgradeCostsdual != null && UpgradeCostsdual.Length >= 2)
                    {
                        string[] _money = UpgradeCostsdual[0].Split(ConfigItem.valSPs);
                        ComItem Money = new ComItem();
                        Money.m_Type = int.Parse(_money[0]);
                        Money.m_Id = int.Parse(_money[1]);
                        Money.m_Num = int.Parse(_money[2]);
                        string[] _Card = UpgradeCostsdual[1].Split(ConfigItem.valSPs);
                        ComItem Card = new ComItem();
                        Card.m_Type = int.Parse(_Card[0]);
                        Card.m_Id = int.Parse(_Card[1]);
                        Card.m_Num = int.Parse(_Card[2]);
                        // Both costs are added only after both triples have parsed, so the money
                        // and card lists always keep the same length and hold the same tier at
                        // each index.
                        UpgradeCostsMoneyList.Add(Money);
                        UpgradeCostsCardList.Add(Card);
                    }
                    else
                    {
                        DebuggerUtil.LogError("GunCfgItem " + m_Id + "UpgradeCosts error");
                    }
                }
            }
        }

        /// <summary>
        /// Filled only by m_UpgradeCosts and read only through the level-restraining accessors
        /// below; the index is the upgrade step.
        /// </summary>
        private List<ComItem> UpgradeCostsMoneyList = new List<ComItem>();
        private List<ComItem> UpgradeCostsCardList = new List<ComItem>();

        /// <summary>
        /// These four lists are filled together by m_Attributes; for well-formed text, index i in
        /// each list belongs to the same attribute entry.
        /// </summary>
        public List<int> MagazineList = new List<int>();
        public List<float> PowerList = new List<float>();
        public List<float> OffsetStartList = new List<float>();
        public List<float> OffsetDegreeList = new List<float>();

        /// <summary>
        /// Entries are separated by valDoubleSP, and each holds four pieces split on valSPs: an
        /// integer for MagazineList and three floats for PowerList, OffsetStartList and
        /// OffsetDegreeList. The floats use the invariant culture, so "0.25" parses as 0.25 even
        /// where the device locale expects a decimal comma. Values are appended, so a second
        /// assignment extends the lists instead of replacing them. A parse error is logged and ends
        /// the loop, keeping the values read before it.
        /// </summary>
        public string m_Attributes
        {
            set
            {
                try
                {
                    string attributeArray = value;
                    string[] attribute = StrSplit(attributeArray, ConfigItem.valDoubleSP);
                    for (int i = 0; i < attribute.Length; i++)
                    {
                        string[] attr = attribute[i].Split(ConfigItem.valSPs);
                        MagazineList.Add(int.Parse(attr[0]));
                        PowerList.Add(float.Parse(attr[1], CultureInfo.InvariantCulture));
                        OffsetStartList.Add(float.Parse(attr[2], CultureInfo.InvariantCulture));
                        OffsetDegreeList.Add(float.Parse(attr[3], CultureInfo.InvariantCulture));
                    }
                }
                catch (Exception e)
                {
                    DebuggerUtil.LogError("GunCfgItem " + m_Id + "Attibutes error !!! " + e.Message);
                }
            }
        }

        /// <summary>
        /// Splits on valSPs only, not valDoubleSP, and appends each integer to MatIdList. There is
        /// no catch, so an empty or non-numeric piece throws out of the setter after the earlier
        /// ids have been added.
        /// </summary>
        public string m_MatId
        {
            set
            {
                string[] _mat = value.Split(ConfigItem.valSPs);
                for (int i = 0; i < _mat.Length; i++)
                {
                    MatIdList.Add(int.Parse(_mat[i]));
                }

            }
        }
        public List<int> MatIdList = new List<int>();     // 枪模型 8-10
        /// <summary>
        /// 修正等级范围
        /// </summary>
        /// <param name="lv"></param>
        /// <returns></returns>
        private int RestrainUpgradeLv(int lv)
        {
            // Levels at or past the cap become m_LvToplimit - 2, the highest index handed out, and
            // negatives become 0. With m_LvToplimit 10, lv 9 gives 8, lv 8 stays 8 because 9 < 10,
            // and lv -3 gives 0. With m_LvToplimit 1 or 0 the cap case yields -1 or -2, which the
            // next line raises to 0.
            if (lv + 1 >= m_LvToplimit)
            {
                lv = m_LvToplimit - 2;
            }
            lv = lv >= 0 ? lv : 0;
            return lv;
        }
        /// <summary>
        /// Restrains lv, then logs and clamps it to the last index if the list is shorter than the
        /// level needs. With m_LvToplimit 10 and five parsed tiers, lv 7 stays 7, is not below
        /// Count 5, is logged and clamped to 4, so tier 4 is returned. An empty list also logs and
        /// then returns null, so callers must check the result for null.
        /// </summary>
        public ComItem UpgradeCostsMoney(int lv)
        {
            lv = RestrainUpgradeLv(lv);
            if (lv >= UpgradeCostsMoneyList.Count || UpgradeCostsMoneyList.Count == 0)
            {
                DebuggerUtil.LogError("Gun Id " + m_Id + "UpgradeCostsMoneyList Data error !!!");
                // When the list is empty, Clamp receives a maximum of -1; that value is never
                // used, because the Count check below returns null first.
                lv = UnityEngine.Mathf.Clamp(lv, 0, UpgradeCostsMoneyList.Count - 1);
            }
            if (UpgradeCostsMoneyList.Count > 0)
            {
                return UpgradeCostsMoneyList[lv];
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Card counterpart of UpgradeCostsMoney. Because m_UpgradeCosts fills both lists in step,
        /// the same lv returns the money half and the card half of one tier.
        /// </summary>
        public ComItem UpgradeCostsCard(int lv)
        {
            lv = RestrainUpgradeLv(lv);
            if (lv >= UpgradeCostsCardList.Count || UpgradeCostsCardList.Count == 0)
            {
                DebuggerUtil.LogError("Gun Id " + m_Id + "UpgradeCostsCardList Data error !!!");
                lv = UnityEngine.Mathf.Clamp(lv, 0, UpgradeCostsCardList.Count - 1);
            }
            if (UpgradeCostsCardList.Count > 0)
            {
                return UpgradeCostsCardList[lv];
            }
            else
            {
                return null;
            }
        }

    }

    /// <summary>
    /// 角色
    /// </summary>
    public class RoleCfgItem : ConfigItem
    {
        public string m_Name;
        public int m_HeadMatId;
        public int m_GloveMatId;
        public int m_BodyMatId;
        public int m_HeadId;

        //新增属性
        public int m_Sex;                   //0=男：1=女

    }

    /// <summary>
    /// 回合
    /// </summary>
    public class RoundCfgItem : ConfigItem
    {
        public string m_Name;
        public int m_MatId;


        /// <summary>
        /// Null until m_RoundNumber is first assigned; the setter creates it on demand and then
        /// appends, so repeated assignments accumulate values.
        /// </summary>
        public List<int> RoundNumber;
        /// <summary>
        /// Splits on valSPs and appends each integer. There is no catch, so a non-integer piece
        /// throws and leaves the values before it in the list.
        /// </summary>
        public string m_RoundNumber
        {
            set
            {
                if (RoundNumber == null)
                {
                    RoundNumber = new List<int>();
                }
                string[] _numbers = value.Split(ConfigItem.valSPs);
                for (int i = 0; i < _numbers.Length; i++)
                {
                    RoundNumber.Add(int.Parse(_numbers[i]));
                }
            }
        }

        /// <summary>
        /// Same lazy creation and append rules as RoundNumber. The two lists are filled by separate
        /// setters, so nothing here checks that their lengths match.
        /// </summary>
        public List<int> RoundIndex;
        public string m_RoundIndex
        {
            set
            {
                if (RoundIndex == null)
                {
                    RoundIndex = new List<int>();
                }
                string[] _rounds = value.Split(ConfigItem.valSPs);
                for (int i = 0; i < _rounds.Length; i++)
                {
                    RoundIndex.Add(int.Parse(_rounds[i]));
                }
            }
        }
    }

    /// <summary>
    /// 目标
    /// </summary>
    public class TargetCfgItem : ConfigItem
    {
        public string m_Name;
        public List<int> RoundId;
        /// <summary>
        /// Creates RoundId on first use and appends the integers split on valSPs. There is no
        /// catch, so bad input throws after the earlier values have been kept.
        /// </summary>
        public string m_RoundId
        {
            set
            {
                if (RoundId == null)
                {
                    RoundId = new List<int>();
                }
                string[] _rounds = value.Split(ConfigItem.valSPs);
                for (int i = 0; i < _rounds.Length; i++)
                {
                    RoundId.Add(int.Parse(_rounds[i]));
                }
            }
        }
    }


    /// <summary>
    /// 靶车轨迹
    /// </summary>
    public class TargetCarrierCfgItem : ConfigItem
    {
        public string m_Name;
    }

    /// <summary>
    /// 竞技场
    /// </summary>
    public class ArenaCfgItem : ConfigItem
    {
        public int m_Tier;
        public int m_RoomType;          //0自由1竞技
        public int m_RoomId;            //准备界面id
        public int m_MatchRoomId;       //比赛界面id
        public string m_Name;
        public string m_Des;
        public int m_SceneId;
        public int m_TargetInitOffset;
        public int m_TargetDstChange;
        public int m_CupMax;
        public int m_WinCup;
        public int m_LoseCup;
        public int m_WindMin;
        public int m_WindMax;
        public int m_RoundTime;
        public int m_MatchTime;
        public int m_TargetNum;         //靶标数量
        public int m_VideoIncentiveId;  //奖励翻倍

        /// <summary>
        /// This and the other list setters of ArenaCfgItem share one pattern: split on valSPs,
        /// parse each piece as an integer and append it to a list created with the object. A parse
        /// error is caught, logged and ends the loop, so the list keeps the values before the bad
        /// piece. Each setter fills its list on its own; no code here checks that the target lists
        /// have matching lengths or agree with m_TargetNum.
        /// </summary>
        public string m_TargetIds
        {
            set
            {
                try
                {
                    string targetIds = value;
                    string[] targetIdArray = targetIds.Split(ConfigItem.valSPs);
                    for (int i = 0; i < targetIdArray.Length; i++)
                    {
                        TargetIdsList.Add(int.Parse(targetIdArray[i]));
                    }

                }
                catch (Exception e)
                {
                    DebuggerUtil.LogError("ArenalCfgItem m_TargetIds " + m_Id + " error !!! " + e.Message);
                }
            }
        }
        public List<int> TargetIdsList = new List<int>();
        /// <summary>
        /// Same rules as m_TargetIds, writing to CarrierIdsList; a second assignment appends to the
        /// ids already present.
        /// </summary>
        public string m_CarrierIds
        {
            set
            {
                try
                {
                    string CarrierIds = value;
                    string[] CarrierArray = CarrierIds.Split(ConfigItem.valSPs);
                    for (int i = 0; i < CarrierArray.Length; i++)
                    {
                        CarrierIdsList.Add(int.Parse(CarrierArray[i]));
                    }
                }
                catch (Exception e)
                {
                    DebuggerUtil.LogError("ArenalCfgItem m_CarrierIds " + m_Id + " error!!! " + e.Message);
                }
            }
        }
        public List<int> CarrierIdsList = new List<int>();
        public string m_TargetInitDstIds
        {
            set
            {
                try
                {
                    string InitIds = value;
                    string[] targetInitArray = InitIds.Split(ConfigItem.valSPs);
                    for (int i = 0; i < targetInitArray.Length; i++)
                    {
                        TargetInitDstIdsList.Add(int.Parse(targetInitArray[i]));
                    }
                }
                catch (Exception e)
                {
                    DebuggerUtil.LogError("ArenalCfgItem m_TargetInitDstIds " + m_Id + " error !!! " + e.Message);
                }
            }
        }
        public List<int> TargetInitDstIdsList = new List<int>();
        public string m_TargetMovTypes
        {
            set
            {
                try
                {
                    string targetMovTypes = value;
                    string[] targetMovTypesArray = targetMovTypes.Split(ConfigItem.valSPs);
                    for (int i = 0; i < targetMovTypesArray.Length; i++)
                    {
                        TargetMovTypesList.Add(int.Parse(targetMovTypesArray[i]));
                    }

                }
                catch (Exception e)
                {
                    DebuggerUtil.LogError("ArenalCfgItem m_TargetMovTypes " + m_Id + " error!!! " + e.Message);
                }
            }
        }
        public List<int> TargetMovTypesList = new List<int>();
        /// <summary>
        /// Unlike its neighbours, this catch passes the exception object to LogException instead of
        /// appending its message to the error text. Speeds are parsed as integers, so a piece such
        /// as "1.5" fails and stops the loop.
        /// </summary>
        public string m_TargetMovSpeeds
        {
            set
            {
                try
                {
                    string targetMovSpeeds = value;
                    string[] targetMovSpeedsArray = targetMovSpeeds.Split(ConfigItem.valSPs);
                    for (int i = 0; i < targetMovSpeedsArray.Length; i++)
                    {
                        TargetMovSpeedsList.Add(int.Parse(targetMovSpeedsArray[i]));
                    }
                }
                catch (Exception e)
                {
                    DebuggerUtil.LogError("ArenalCfgItem m_TargetMovSpeeds " + m_Id + " error");
                    DebuggerUtil.LogException(e);
                }
            }
        }
        public List<int> TargetMovSpeedsList = new List<int>();
        public string m_TargetMovDirs
        {
            set
            {
                try
                {
                    string targetMovDirs = value;
                    string[] targetMovDirsArray = targetMovDirs.Split(ConfigItem.valSPs);
                    for (int i = 0; i < targetMovDirsArray.Length; i++)
                    {
                        TargetMovDirsList.Add(int.Parse(targetMovDirsArray[i]));
                    }

                }
                catch (Exception e)
                {
                    DebuggerUtil.LogError("ArenalCfgItem m_TargetMovDirs " + m_Id + " error !!! " + e.Message);
                }
            }
        }
        public List<int> TargetMovDirsList = new List<int>();
        public ComItem m_UnlockCondsItem = new ComItem();
        /// <summary>
        /// Fills the pre-created m_UnlockCondsItem in place from a type, id, count triple; pieces
        /// beyond the third are ignored. On failure, fields parsed before the bad piece stay set
        /// and the rest keep their earlier values, so the item can be left partly filled.
        /// </summary>
        public string m_UnlockConds
        {
            set
            {
                try
                {
                    string unlockConds = value;
                    string[] unlockCondsArray = unlockConds.Split(ConfigItem.valSPs);
                    m_UnlockCondsItem.m_Type = int.Parse(unlockCondsArray[0]);
                    m_UnlockCondsItem.m_Id = int.Parse(unlockCondsArray[1]);
                    m_UnlockCondsItem.m_Num = int.Parse(unlockCondsArray[2]);
                }
                catch (Exception e)
                {
                    DebuggerUtil.LogError("ArenalCfgItem m_UnlockConds " + m_Id + " error !!! " + e.Message);
                }
            }
        }
        public ComItem m_EntryFeesItem = new ComItem();
        /// <summary>
        /// Same in-place triple parsing as m_UnlockConds, into m_EntryFeesItem, with the same
        /// partial-fill result on a parse error.
        /// </summary>
        public string m_EntryFees
        {
            set
            {
                try
                {
                    string entryFees = value;
                    string[] entryFeesArray = entryFees.Split(ConfigItem.valSPs);
                    m_EntryFeesItem.m_Type = int.Parse(entryFeesArray[0]);
                    m_EntryFeesItem.m_Id = int.Parse(entryFeesArray[1]);
                    m_EntryFeesItem.m_Num = int.Parse(entryFeesArray[2]);
                }
                catch (Exception e)
                {
                    DebuggerUtil.LogError("ArenalCfgItem m_EntryFees " + m_Id + " error" + e.Message);
                }
            }
        }
        public int m_ScenePId;
        public int m_TitlePId;          //称号
        public int m_BoxIcon;
    }

    /// <summary>
    /// 每日登录奖励
    /// </summary>
    public class DailyLoginRewardCfgItem : ConfigItem
    {
        public int m_NthDay;
        public int m_Tier;              //节点排序
        public int m_VideoIncentiveId;  //每日登录奖励双倍视屏
        /// <summary>
        /// Parses one type, id, count triple into the existing m_RewardsItem; extra pieces are
        /// ignored. A second assignment overwrites the fields instead of adding a reward, and on a
        /// parse error the fields read so far stay set.
        /// </summary>
        public string m_Rewards
        {
            set
            {
                try
                {
                    string rewards = value;
                    string[] rewardsArray = rewards.Split(ConfigItem.valSPs);
                    m_RewardsItem.m_Type = int.Parse(rewardsArray[0]);
                    m_RewardsItem.m_Id = int.Parse(rewardsArray[1]);
                    m_RewardsItem.m_Num = int.Parse(rewardsArray[2]);
                }
                catch (Exception e)
                {
                    DebuggerUtil.LogError("DailyLoginRewardCfgItem m_Rewards " + m_Id + " error" + e.Message);
                }
            }
        }
        public ComItem m_RewardsItem = new ComItem();
    }

    /// <summary>
    /// 世界排行榜排名奖励
    /// </summary>
    public class WorldLdbdRewardCfgItem : ConfigItem
    {
        /// <summary>
        /// Stored as long. This class keeps the bounds as given and does no range check, such as
        /// whether m_MinRank exceeds m_MaxRank.
        /// </summary>
        public long m_MinRank;
        public long m_MaxRank;
        /// <summary>
        /// Same single-triple parsing into m_RewardsItem as DailyLoginRewardCfgItem.m_Rewards, with
        /// errors caught and logged with the row id.
        /// </summary>
        public string m_Rewards
        {
            set
            {
                try
                {
                    string rewards = value;
                    string[] rewardsArray = rewards.Split(ConfigItem.valSPs);
                    m_RewardsItem.m_Type = int.Parse(rewardsArray[0]);
                    m_RewardsItem.m_Id = int.Parse(rewardsArray[1]);
                    m_RewardsItem.m_Num = int.Parse(rewardsArray[2]);
                }
                catch (Exception e)
                {
                    DebuggerUtil.LogError("WorldLdbdRewardCfgItem m_Rewards " + m_Id + " error" + e.Message);
                }
            }
        }

        public ComItem m_RewardsItem = new ComItem();
        public long m_Time;
        public string m_TitleLId;
        public int m_BadgeIcon;
        public int m_BadgeLevel;

    }


    /// <summary>
    /// 成就
    /// </summary>
    public class AchCfgItem : ConfigItem
    {
        public string m_VisitName;
        public string m_Name;
        public string m_Des;
        /// <summary>
        /// m_NextId and m_PreId are plain integers; nothing in this class resolves them or checks
        /// them against other rows.
        /// </summary>
        public int m_NextId;
        public int m_PreId;
        public int m_Target;
        public int m_AchTypeIcon;
        public int m_DifcltLv;
        /// <summary>
        /// Overwrites the fields of m_RewardsItem from one triple; an error is caught and logged,
        /// and any fields parsed before it stay set.
        /// </summary>
        public string m_Rewards
        {
            set
            {
                try
                {
                    string rewards = value;
                    string[] rewardsArray = rewards.Split(ConfigItem.valSPs);
                    m_RewardsItem.m_Type = int.Parse(rewardsArray[0]);
                    m_RewardsItem.m_Id = int.Parse(rewardsArray[1]);
                    m_RewardsItem.m_Num = int.Parse(rewardsArray[2]);
                }
                catch (Exception e)
                {
                    DebuggerUtil.LogError("AchCfgItem m_Rewards " + m_Id + " error" + e.Message);
                }

            }
        }
        public ComItem m_RewardsItem = new ComItem();
        public int m_Valid;
        public int m_Show;
        public int m_Last;
    }

    /// <summary>
    /// 语言
    /// </summary>
    public class LanguageCfgItem : ConfigItem
    {
        public string m_NameId;
        public string m_Chinese;
        public string m_Japanese;
        /// <summary>
        /// Holds the raw cell text. Only m_English applies placeholder replacement, while m_Chinese
        /// and m_Japanese are returned exactly as stored.
        /// </summary>
        private string english;
        public string m_English
        {
            // The work is done on every read: the comma placeholder is first turned back into a
            // comma, then the double-quote placeholder into a double quote, and EnterReplace runs
            // on that result. The setter stores the text unchanged, so repeated reads repeat all
            // three replacements.
            get { return EnterReplace(StrReplace(StrReplace(english, ConfigItem.valCommaReplace, ConfigItem.valComma), ConfigItem.valDoubleQuotesReplace, ConfigItem.valDoubleQuotes)); }
            set { english = value; }
        }
    }

    /// <summary>
    /// 自动抓取图片
    /// </summary>
    public class IDDCfgItem : ConfigItem
    {
        public string m_IDD;
        private string des;
        public string m_Des
        {
            // As with LanguageCfgItem.m_English, the stored text is transformed on each read, here
            // by CommaReplace followed by EnterReplace; the setter stores the value unchanged.
            get { return EnterReplace(CommaReplace(des)); }
            set { des = value; }
        }
    }

    /// <summary>
    /// 脏话库
    /// </summary>
    public class SwearWordCfgItem : ConfigItem
    {
        public string m_Des;
    }

    /// <summary>
    /// 机器人库
    /// </summary>
    public class RobotNameCfgItem : ConfigItem
    {
        public string m_Name;
    }

    /// <summary>
    /// 宝箱基类
    /// </summary>
    public class BoxCfgItem : ConfigItem
    {
        public string m_Name;
        public int m_Quality;
        public int m_Tier;
        public long m_OpenTime;
        public int m_DropPackId;
        public int m_ModelId;       // 模型
        public int m_IconId;        // 图标
        public int m_BoxType;       // 101-成就 102-免费 100-对战
        public int m_CoinNumRandom; // 百分比数据  40%-60% player must random this rate
        /// <summary>
        /// The exact text "-1" is treated as no value: parsing is skipped, and
        /// m_ImmediatelyOpenCostItem keeps its default field values. Any other text must be a type,
        /// id, count triple; a bad piece is caught, logged with the id and the exception, and
        /// leaves the fields parsed before it set.
        /// </summary>
        public string m_ImmediatelyOpenCost
        {
            set
            {
                try
                {
                    if (!value.Equals("-1"))
                    {
                        string m_ImmediatelyOpen = value;
                        string[] m_ImmediatelyOpenArray = m_ImmediatelyOpen.Split(ConfigItem.valSPs);
                        m_ImmediatelyOpenCostItem.m_Type = int.Parse(m_ImmediatelyOpenArray[0]);
                        m_ImmediatelyOpenCostItem.m_Id = int.Parse(m_ImmediatelyOpenArray[1]);
                        m_ImmediatelyOpenCostItem.m_Num = int.Parse(m_ImmediatelyOpenArray[2]);
                    }
                }
                catch (Exception e)
                {
                    DebuggerUtil.LogError(" BoxCfgItem " + m_Id + " m_ImmediatelyOpenCost  error!!!!");
                    DebuggerUtil.LogException(e);
                }
            }
        }
        public ComItem m_ImmediatelyOpenCostItem = new ComItem();
        /// <summary>
        /// Reads a type, id, count triple into m_CoinNumItem, plus an optional fourth integer into
        /// m_CoinNumRandom. With the pieces 1, 2, 100 and 40 the count is 100 and m_CoinNumRandom
        /// becomes 40. With only three pieces m_CoinNumRandom keeps whatever it held, which is 0
        /// for a new object.
        /// </summary>
        public string m_CoinNum
        {
            set
            {
                try
                {
                    string m_Coin = value;
                    string[] m_CoinArray = m_Coin.Split(ConfigItem.valSPs);
                    m_CoinNumItem.m_Type = int.Parse(m_CoinArray[0]);
                    m_CoinNumItem.m_Id = int.Parse(m_CoinArray[1]);
                    m_CoinNumItem.m_Num = int.Parse(m_CoinArray[2]);
                    if (m_CoinArray.Length >= 4)
                    {
                        m_CoinNumRandom = int.Parse(m_CoinArray[3]);
                    }
                }
                catch (Exception e)
                {
                    DebuggerUtil.LogError(" VsBoxCfgItem " + m_Id + " m_CoinNum  error!!!!");
                    DebuggerUtil.LogException(e);
                }
            }
        }
        public ComItem m_CoinNumItem = new ComItem();
        /// <summary>
        /// Entries are separated by valDoubleSP, and each needs four pieces: a type, id, count
        /// triple appended to CardKindList and a fourth integer appended to CardKindRandonList. For
        /// well-formed text the two lists are parallel by index. Values are appended across
        /// assignments, and a parse error is logged and stops the loop.
        /// </summary>
        public string m_CardKind
        {
            set
            {
                try
                {
                    string m_card = value;
                    string[] _cards = StrSplit(m_card, ConfigItem.valDoubleSP);
                    for (int i = 0; i < _cards.Length; i++)
                    {
                        string[] _card = _cards[i].Split(ConfigItem.valSPs);
                        CardKindList.Add(new ComItem(int.Parse(_card[0]), int.Parse(_card[1]), int.Parse(_card[2])));
                        CardKindRandonList.Add(int.Parse(_card[3]));
                    }
                }
                catch (Exception e)
                {
                    DebuggerUtil.LogError(" VsBoxCfgItem " + m_Id + " m_CardKind  error!!!!");
                    DebuggerUtil.LogException(e);
                }
            }
        }
        public List<ComItem> CardKindList = new List<ComItem>();
        public List<int> CardKindRandonList = new List<int>();
        /// <summary>
        /// Same four-piece entry format as m_CardKind, feeding CardNumList and CardNumRandomList in
        /// parallel, with the same append and error rules.
        /// </summary>
        public string m_CardNum
        {
            set
            {
                try
                {
                    string m_cardNum = value;
                    string[] _cardNums = StrSplit(m_cardNum, ConfigItem.valDoubleSP);
                    for (int i = 0; i < _cardNums.Length; i++)
                    {
                        string[] _cardNum = _cardNums[i].Split(ConfigItem.valSPs);
                        CardNumList.Add(new ComItem(int.Parse(_cardNum[0]), int.Parse(_cardNum[1]), int.Parse(_cardNum[2])));
                        CardNumRandomList.Add(int.Parse(_cardNum[3]));
                    }
                }
                catch (Exception e)
                {
                    DebuggerUtil.LogError(" VsBoxCfgItem " + m_Id + " m_CardNum  error!!!!");
                    DebuggerUtil.LogException(e);
                }
            }
        }
        public List<ComItem> CardNumList = new List<ComItem>();
        public List<int> CardNumRandomList = new List<int>();
        /// <summary>
        /// Starts at -1 rather than 0, so a row that never assigns it reads as -1.
        /// </summary>
        public int m_VideoIncentiveId = -1;
    }

    /// <summary>
    /// 成就箱
    /// </summary>
    public class AccWinBoxCfgItem : BoxCfgItem
    {
        /// <summary>
        /// Runs after BoxCfgItem's field initialisers and presets m_BoxType to 101. The field is
        /// public, so a later assignment can still change it.
        /// </summary>
        public AccWinBoxCfgItem()
        {
            m_BoxType = 101;
        }
    }

    /// <summary>
    /// 免费箱
    /// </summary>
    public class ComBoxCfgItem : BoxCfgItem
    {
        /// <summary>
        /// Presets m_BoxType to 103. The other box subclasses use 100, 101 and 102, so each
        /// subclass starts with a distinct type.
        /// </summary>
        public ComBoxCfgItem()
        {
            m_BoxType = 103;
        }
    }

    /// <summary>
    /// 免费箱
    /// </summary>
    public class FreeBoxCfgItem : BoxCfgItem
    {
        /// <summary>
        /// Presets m_BoxType to 102 when the object is created.
        /// </summary>
        public FreeBoxCfgItem()
        {
            m_BoxType = 102;
        }
    }

    /// <summary>
    /// VS箱
    /// </summary>
    public class VsBoxCfgItem : BoxCfgItem
    {
        /// <summary>
        /// Presets m_BoxType to 100 when the object is created.
        /// </summary>
        public VsBoxCfgItem()
        {
            m_BoxType = 100;
        }
    }

    /// <summary>
    /// 宝箱奖励基类
    /// </summary>
    public class BoxRewardCgfItem : ConfigItem
    {
        public int m_Tier;
        public string m_Rewards
        {
            set
            {
                string m_reward = value;
                string[] _reward = m_reward.Split(ConfigItem.valSPs);
                // Each assignment replaces m_RewardsItem with a new ComItem built from the first
                // three pieces, so m_RewardsItem stays null until this setter runs. There is no
                // catch: a short or non-numeric value throws and leaves the previous item in
                // place.
                m_RewardsItem = new ComItem(int.Parse(_reward[0]), int.Parse(_reward[1]), int.Parse(_reward[2]));
            }
        }
        public ComItem m_RewardsItem;
        public int m_TargetNum;
        public int m_RefreshType;
        public long m_RefreshTime;
    }

    /// <summary>
    ///成就奖励
    /// </summary>
    public class AccWinRewardCfgItem : BoxRewardCgfItem
    {

    }

    /// <summary>
    /// 奖励
    /// </summary>
    public class CycleTimeRewardCfgItem : BoxRewardCgfItem
    {

    }

    /// <summary>
    /// 配件
    /// </summary>
    public class PartCfgItem : ConfigItem
    {
        public string m_Name;
        public string m_Des;
        public int m_Tier;
        public int m_Quality;
        public int m_CanUpgrade;
        public int m_LvToplimit;        //配件等级上限
        public int m_ModelId;           //模型、材质、图标
        public int m_MatId;
        public int m_IconId;
        public int m_PartType;

        /// <summary>
        /// Same tier format as GunCfgItem.m_UpgradeCosts, but here a tier with fewer than two
        /// halves is skipped without a log line, and parse errors are caught and logged with the
        /// id. Money and card entries are added only after both triples parse, so the two lists
        /// keep equal length even when a later tier fails.
        /// </summary>
        public string m_UpgradeCosts
        {
            set
            {
                try
                {
                    string UpgradeCosts = value;
                    string[] UpgradeCostsArray;
                    UpgradeCostsArray = StrSplit(UpgradeCosts, ConfigItem.valThreeSP);
                    for (int i = 0; i < UpgradeCostsArray.Length; i++)
                    {
                        string[] UpgradeCostsdual = StrSplit(UpgradeCostsArray[i], ConfigItem.valDoubleSP);
                        if (UpgradeCostsdual != null && UpgradeCostsdual.Length >= 2)
                        {
                            string[] _money = UpgradeCostsdual[0].Split(ConfigItem.valSPs);

                            ComItem Money = new ComItem();
                            Money.m_Type = int.Parse(_money[0]);
                            Money.m_Id = int.Parse(_money[1]);
                            Money.m_Num = int.Parse(_money[2]);
                            string[] _Card = UpgradeCostsdual[1].Split(ConfigItem.valSPs);
                            ComItem Card = new ComItem();
                            Card.m_Type = int.Parse(_Card[0]);
                            Card.m_Id = int.Parse(_Card[1]);
                            Card.m_Num = int.Parse(_Card[2]);
                            UpgradeCostsMoneyList.Add(Money);
                            UpgradeCostsCardList.Add(Card);

                        }
                    }
                }
                catch (Exception e)
                {
                    DebuggerUtil.LogError("PartItemCfg m_UpgradeCosts " + m_Id + " error !!! " + e.Message);
                }
            }
        }
        private List<ComItem> UpgradeCostsMoneyList = new List<ComItem>();
        private List<ComItem> UpgradeCostsCardList = new List<ComItem>();
       
        /// <summary>
        /// 修正等级范围
        /// </summary>
        /// <param name="lv"></param>
        /// <returns></returns>
        private int RestrainUpgradeLv(int lv)
        {
            // Only levels at or past the cap are changed, to m_LvToplimit - 2 floored at 0; levels
            // below the cap, negative ones included, are returned as given. With m_LvToplimit 5,
            // lv 4 or 7 gives 3, and lv 2 stays 2.
            if (lv + 1 >= m_LvToplimit)
            {
                lv = m_LvToplimit - 2 >= 0 ? m_LvToplimit - 2 : 0;
            }
            return lv;
        }
        /// <summary>
        /// Same lookup as GunCfgItem.UpgradeCostsMoney: restrain the level, log and clamp it into
        /// the list if the list is short, and return null only when the list is empty. The log line
        /// includes m_PartType, which is 0 unless a subclass's m_Attributes setter has run.
        /// </summary>
        public ComItem UpgradeCostsMoney(int lv)
        {
            lv = RestrainUpgradeLv(lv);
            if (lv >= UpgradeCostsMoneyList.Count || UpgradeCostsMoneyList.Count == 0)
            {
                DebuggerUtil.LogError("Part Id " + m_Id + " PartType = " + m_PartType + "UpgradeCostsMoneyList Data error !!!");
                lv = UnityEngine.Mathf.Clamp(lv, 0, UpgradeCostsMoneyList.Count - 1);
            }
            if (UpgradeCostsMoneyList.Count > 0)
            {
                return UpgradeCostsMoneyList[lv];
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Card counterpart of UpgradeCostsMoney; the same lv indexes the same tier in both lists
        /// because m_UpgradeCosts fills them in step.
        /// </summary>
        public ComItem UpgradeCostsCard(int lv)
        {
            lv = RestrainUpgradeLv(lv);
            if (lv >= UpgradeCostsCardList.Count || UpgradeCostsCardList.Count == 0)
            {
                DebuggerUtil.LogError("Part Id " + m_Id + " PartType = " + m_PartType + "UpgradeCostsCardList Data error !!!");
                lv = UnityEngine.Mathf.Clamp(lv, 0, UpgradeCostsCardList.Count - 1);
            }
            if (UpgradeCostsCardList.Count > 0)
            {
                return UpgradeCostsCardList[lv];
            }
            else
            {
                return null;
            }
        }
    }

    /// <summary>
    /// 瞄抱
    /// </summary>
    public class SightCfgItem : PartCfgItem
    {
        public int m_LensMatId;         //镜片材质
        public List<int> ZoomList = new List<int>();
        /// <summary>
        /// Assigning attributes also tags the row with m_PartType 1. The tag is set before parsing,
        /// so it holds even if parsing then fails. Entries are separated by valDoubleSP, and each
        /// is one integer appended to ZoomList.
        /// </summary>
        public string m_Attributes
        {
            set
            {
                try
                {
                    m_PartType = 1;
                    string attributeArray = value;
                    string[] attribute = StrSplit(attributeArray, ConfigItem.valDoubleSP);
                    for (int i = 0; i < attribute.Length; i++)
                    {
                        ZoomList.Add(int.Parse(attribute[i]));
                    }

                }
                catch (Exception e)
                {
                    DebuggerUtil.LogError("SightCfgItem m_Attributes " + m_Id + " error !!! " + e.Message);
                }
            }
        }
    }

    /// <summary>
    /// 枪托
    /// </summary>
    public class CheekpieceCfgItem : PartCfgItem
    {
        public List<float> MoveStabilityList = new List<float>();
        /// <summary>
        /// Tags m_PartType 2, then appends one invariant-culture float per valDoubleSP entry to
        /// MoveStabilityList, so decimal points parse the same under any device locale.
        /// </summary>
        public string m_Attributes
        {
            set
            {
                try
                {
                    m_PartType = 2;
                    string attributeArray = value;
                    string[] attribute = StrSplit(attributeArray, ConfigItem.valDoubleSP);
                    for (int i = 0; i < attribute.Length; i++)
                    {
                        MoveStabilityList.Add(float.Parse(attribute[i], CultureInfo.InvariantCulture));
                    }

                }
                catch (Exception e)
                {
                    DebuggerUtil.LogError("CheekpieceCfgItem m_Attributes " + m_Id + " error !!! " + e.Message);
                }
            }
        }
    }

    /// <summary>
    /// 护木
    /// </summary>
    public class HandleCfgItem : PartCfgItem
    {
        public List<int> HoldStabilityList = new List<int>();
        /// <summary>
        /// Tags m_PartType 3. Each valDoubleSP entry must be an integer for HoldStabilityList, so a
        /// decimal value fails to parse, is logged, and stops the loop.
        /// </summary>
        public string m_Attributes
        {
            set
            {
                try
                {
                    m_PartType = 3;
                    string attributeArray = value;
                    string[] attribute = StrSplit(attributeArray, ConfigItem.valDoubleSP);
                    for (int i = 0; i < attribute.Length; i++)
                    {
                        HoldStabilityList.Add(int.Parse(attribute[i]));
                    }
                }
                catch (Exception e)
                {
                    DebuggerUtil.LogError("HandleCfgItem m_Attributes " + m_Id + " error !!! " + e.Message);
                }
            }
        }
    }

    /// <summary>
    /// 枪口
    /// </summary>
    public class MuzzleCfgItem : PartCfgItem
    {


        /// <summary>
        /// An integer list, unlike the float PowerList on GunCfgItem.
        /// </summary>
        public List<int> PowerList = new List<int>();
        /// <summary>
        /// Tags m_PartType 4 and appends one integer per valDoubleSP entry to PowerList; a parse
        /// error is logged and keeps the values read before it.
        /// </summary>
        public string m_Attributes
        {
            set
            {
                try
                {
                    m_PartType = 4;
                    string attributeArray = value;
                    string[] attribute = StrSplit(attributeArray, ConfigItem.valDoubleSP);
                    for (int i = 0; i < attribute.Length; i++)
                    {
                        PowerList.Add(int.Parse(attribute[i]));
                    }
                }
                catch (Exception e)
                {
                    DebuggerUtil.LogError("MuzzleCfgItem m_Attributes " + m_Id + " error !!! " + e.Message);
                }
            }
        }
    }

    /// <summary>
    /// 充值
    /// </summary>
    public class DollarCfgItem : ConfigItem
    {
        public string m_Sku;
        public float m_UISku;           //界面显示价格
        public int m_Used;              // 0 invalid，1 used
        public string m_UseDes;         // 使用场景
        /// <summary>
        /// Null or empty text is ignored and leaves m_PurchaseItems_Com null. Otherwise a new
        /// ComItem is built from the first three pieces; there is no catch, so malformed text
        /// throws.
        /// </summary>
        public string m_PurchaseItem       //第三方购买商品
        {
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    return;
                }
                string PurchaseItem = value;
                string[] PurchaseArray = PurchaseItem.Split(ConfigItem.valSPs);
                m_PurchaseItems_Com = new ComItem(int.Parse(PurchaseArray[0]), int.Parse(PurchaseArray[1]), int.Parse(PurchaseArray[2]));
            }
        }
        public ComItem m_PurchaseItems_Com;
    }

    /// <summary>
    /// 商店系统基类
    /// </summary>
    public class StoreCfgItem : ConfigItem
    {
        public int m_IconId;
        /// <summary>
        /// Fills m_GoodsItem in place from a type, id, count triple and, when a fourth piece
        /// exists, m_Goods_NumRandom. These store setters have no catch, so bad text throws out of
        /// the assignment with the fields before it already written.
        /// </summary>
        public string m_Goods
        {
            set
            {
                string[] _goodsArray = value.Split(ConfigItem.valSPs);
                m_GoodsItem.m_Type = int.Parse(_goodsArray[0]);
                m_GoodsItem.m_Id = int.Parse(_goodsArray[1]);
                m_GoodsItem.m_Num = int.Parse(_goodsArray[2]);
                if (_goodsArray.Length >= 4)
                {
                    m_Goods_NumRandom = int.Parse(_goodsArray[3]);
                }
            }
        }
        /// <summary>
        /// Stays 0 when the goods text has only three pieces.
        /// </summary>
        public int m_Goods_NumRandom;
        public ComItem m_GoodsItem = new ComItem();
        /// <summary>
        /// Fills m_PricesItem in place from the first three pieces; extra pieces are ignored, and a
        /// parse error throws to the caller.
        /// </summary>
        public string m_Prices
        {
            set
            {
                string _pricesArray = value;
                string[] _prices = _pricesArray.Split(ConfigItem.valSPs);
                m_PricesItem.m_Type = int.Parse(_prices[0]);
                m_PricesItem.m_Id = int.Parse(_prices[1]);
                m_PricesItem.m_Num = int.Parse(_prices[2]);
            }
        }
        public ComItem m_PricesItem = new ComItem();
    }

    /// <summary>
    /// 商店普通箱
    /// </summary>
    public class StoreBoxCfgItem : StoreCfgItem
    {
        public int m_Tier;
        public int m_Quality;
    }
    /// <summary>
    /// 商店子弹
    /// </summary>
    public class StoreBulletCfgItem : StoreCfgItem
    {
    }
    /// <summary>
    ///  商店金币
    /// </summary>
    public class StoreCoinCfgItem : StoreCfgItem
    {
        public string m_Name;
        public int m_Hot;
        public int m_Discount;
    }
    /// <summary>
    /// 商店钻石
    /// </summary>
    public class StoreGemCfgItem : StoreCfgItem
    {
        public string m_Name;
        public int m_Hot;
        public int m_Discount;
    }
    /// <summary>
    /// 商店折扣
    /// </summary>
    public class StoreSpecialOfferCfgItem : StoreCfgItem
    {
        public int m_Type;              //*1折扣,2免费
        public int m_Free;              //*是否是免费1=付费，2=免费 （1-付费，2-免费）
        public int m_Tier;
        public int m_Quality;           //*品质 CfgEnum.cs
        public int m_LimitBuyCnt;       //最大购买次数
        public float m_BuyIncRate;      //每次购买的倍率增幅
    }

    /// <summary>
    /// 视屏奖励
    /// </summary>
    public class VideoRewardCfgItem : ConfigItem
    {
        public int m_Type;                      // 1-event 2-mm 3-Gift
        public int m_Tier;
        public int m_RefreshType;
        public long m_RefreshTime;
        public int m_LimitCnt;
        public int m_RequireCnt;
        /// <summary>
        /// Same single-triple parsing into the existing m_RewardsItem as the other reward rows,
        /// with errors caught and logged with the row id.
        /// </summary>
        public string m_Rewards
        {
            set
            {
                try
                {
                    string rewards = value;
                    string[] rewardsArray = rewards.Split(ConfigItem.valSPs);
                    m_RewardsItem.m_Type = int.Parse(rewardsArray[0]);
                    m_RewardsItem.m_Id = int.Parse(rewardsArray[1]);
                    m_RewardsItem.m_Num = int.Parse(rewardsArray[2]);
                }
                catch (Exception e)
                {
                    DebuggerUtil.LogError("VideoRewardCfgInem m_Rewards " + m_Id + " error" + e.Message);
                }
            }
        }
        public ComItem m_RewardsItem = new ComItem();
    }

}
