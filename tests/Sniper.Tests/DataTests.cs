using System;
using System.IO;
using Sniper.FileType.ConfigItem;
using UnityEngine;
using Xunit;

namespace Sniper.Tests
{
    /// <summary>The game's data layer in this process, on a fresh persistent folder (GameData is one per process).</summary>
    [Collection("game data")]
    public class DataTests
    {
        static readonly ConfigFileDataMgr Tables = Load();

        static ConfigFileDataMgr Load()
        {
            PlayerLoop.Reset();     // PlayerPrefs read again, from the new folder
            PlayerLoop.PersistentDataPath = Session.NewFolder();
            PlayerLoop.LogEnabled = false;
            LoadFileUtil.Offline_LoadFiles();
            return GameData.Instance().ConfigFileMgr;
        }

        [Fact]
        public void ShippedTablesLoadGunStatsByLevelAndStageTargetsAndWind()
        {
            GunCfgItem mosin = Tables.GunCfg[1000];
            Assert.Equal(5, mosin.MagazineList[0]);
            Assert.Equal(new[] { 100f, 105f, 110f, 115f, 120f }, mosin.PowerList);
            StageCfgItem stage = Tables.StageCfg[1];
            Assert.Equal(50, stage.m_InitDis);
            Assert.NotNull(Tables.TargetCfg[stage.m_Target]);
            Assert.True(stage.m_WindMin <= stage.m_WindMax);
            Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "Config", "GunCfg.csv")));
        }

        [Fact]
        public void PlayerDataSavedAndLoadedAgainKeepsTheAccount()
        {
            PlayerData saved = RWData.Load<PlayerData>(PlayerData.prefsKey);
            saved.Account.m_Id = "94338178";
            saved.Account.m_Token = "token-1";
            saved.Save(PlayerData.prefsKey);
            PlayerPrefs.Save();
            PlayerLoop.Reset();
            PlayerData loaded = RWData.Load<PlayerData>(PlayerData.prefsKey);
            Assert.Equal("94338178", loaded.Account.m_Id);
            Assert.Equal("token-1", loaded.Account.m_Token);
        }

        [Fact]
        public void NewDayStartsAtLocalMidnight()
        {
            long evening = new DateTime(2026, 12, 10, 23, 59, 0, DateTimeKind.Local).ToUniversalTime().Ticks;
            long morning = new DateTime(2026, 12, 11, 0, 1, 0, DateTimeKind.Local).ToUniversalTime().Ticks;
            Assert.True(TimeUtil.CheckNewDay(morning, evening));
            Assert.False(TimeUtil.CheckNewDay(evening + 1, evening));
            Assert.False(TimeUtil.CheckNewDay(evening, morning));
        }

        [Fact]
        public void SkuIsFoundByThePurchasedItemAndDailyRewardByDayAndTier()
        {
            Assert.Equal("sniper.gem.2", Tables.DollarCfg.GetSkuByPurchaseItem(new ComItem(201, 2, 1)));
            Assert.Equal(string.Empty, Tables.DollarCfg.GetSkuByPurchaseItem(new ComItem(200, 2, 1)));
            DailyLoginRewardCfgItem reward = Tables.DailyLoginRewardCfg.IndexOfDayAndTier(3, 1);
            Assert.Equal(3, reward.m_NthDay);
            Assert.Equal(1, reward.m_Tier);
            Assert.Equal(1, Tables.DailyLoginRewardCfg.IndexOfDayAndTier(3, 9).m_Tier);
        }
    }
}
