using UnityEngine;
using System.Collections.Generic;
using Sniper.FileType;
using Sniper.FileType.ConfigItem;

/// <summary>
/// 全部配置表. 各表在 LoadFiles 之前为 null; LoadFiles 从 persistentDataPath/Config/表名.csv 读入
/// (LoadFileUtil 先把随游戏发布的表格放到那里).
/// BoxCfg, PartCfg, GiftPkgCfg 是分表的合集, 按 id 查任一种宝箱, 配件, 礼包.
/// </summary>
public class ConfigFileDataMgr
{
    private AccWinBoxCfg accWinBoxCfg;
    private AccWinRewardCfg accWinRewardCfg;
    private AchCfg achCfg;
    private ArenaCfg arenaCfg;
    private BoxCfg boxCfg;
    private BulletCfg bulletCfg;
    private CarrierCfg carrierCfg;
    private CheekpieceCfg cheekpieceCfg;
    private ComBoxCfg comBoxCfg;
    private ComPmtGiftPkgCfg comPmtGiftPkgCfg;
    private DailyLoginRewardCfg dailyLoginRewardCfg;
    private DollarCfg dollarCfg;
    private FreeBoxCfg freeBoxCfg;
    private GiftPkgCfg giftPkgCfg;
    private GunCfg gunCfg;
    private HandleCfg handleCfg;
    private IDDCfg iDDCfg;
    private LanguageCfg languageCfg;
    private MaterialCfg materialCfg;
    private ModelCfg modelCfg;
    private MuzzleCfg muzzleCfg;
    private PartCfg partCfg;
    private PictureCfg pictureCfg;
    private RobotNameCfg robotNameCfg;
    private RoleCfg roleCfg;
    private RoundCfg roundCfg;
    private SightCfg sightCfg;
    private StageCfg stageCfg;
    private StoreBoxCfg storeBoxCfg;
    private StoreBulletCfg storeBulletCfg;
    private StoreCoinCfg storeCoinCfg;
    private StoreGemCfg storeGemCfg;
    private StoreSpecialOfferCfg storeSpecialOfferCfg;
    private SwearWordCfg swearWordCfg;
    private TargetCfg targetCfg;
    private TriggerGiftPkgCfg triggerGiftPkgCfg;
    private VideoIncentiveCfg videoIncentiveCfg;
    private VideoRewardCfg videoRewardCfg;
    private VsBoxCfg vsBoxCfg;
    private WorldLdbdRewardCfg worldLdbdRewardCfg;

    public AccWinBoxCfg AccWinBoxCfg
    {
        get
        {
            return accWinBoxCfg;
        }
    }

    public AccWinRewardCfg AccWinRewardCfg
    {
        get
        {
            return accWinRewardCfg;
        }
    }

    public AchCfg AchCfg
    {
        get
        {
            return achCfg;
        }
    }

    public ArenaCfg ArenaCfg
    {
        get
        {
            return arenaCfg;
        }
    }

    public BoxCfg BoxCfg
    {
        get
        {
            return boxCfg;
        }
    }

    public BulletCfg BulletCfg
    {
        get
        {
            return bulletCfg;
        }
    }

    public CarrierCfg CarrierCfg
    {
        get
        {
            return carrierCfg;
        }
    }

    public CheekpieceCfg CheekpieceCfg
    {
        get
        {
            return cheekpieceCfg;
        }
    }

    public ComBoxCfg ComBoxCfg
    {
        get
        {
            return comBoxCfg;
        }
    }

    public ComPmtGiftPkgCfg ComPmtGiftPkgCfg
    {
        get
        {
            return comPmtGiftPkgCfg;
        }
    }

    public DailyLoginRewardCfg DailyLoginRewardCfg
    {
        get
        {
            return dailyLoginRewardCfg;
        }
    }

    public DollarCfg DollarCfg
    {
        get
        {
            return dollarCfg;
        }
    }

    public FreeBoxCfg FreeBoxCfg
    {
        get
        {
            return freeBoxCfg;
        }
    }

    public GiftPkgCfg GiftPkgCfg
    {
        get
        {
            return giftPkgCfg;
        }
    }

    public GunCfg GunCfg
    {
        get
        {
            return gunCfg;
        }
    }

    public HandleCfg HandleCfg
    {
        get
        {
            return handleCfg;
        }
    }

    public IDDCfg IDDCfg
    {
        get
        {
            return iDDCfg;
        }
    }

    public LanguageCfg LanguageCfg
    {
        get
        {
            return languageCfg;
        }
    }

    public MaterialCfg MaterialCfg
    {
        get
        {
            return materialCfg;
        }
    }

    public ModelCfg ModelCfg
    {
        get
        {
            return modelCfg;
        }
    }

    public MuzzleCfg MuzzleCfg
    {
        get
        {
            return muzzleCfg;
        }
    }

    public PartCfg PartCfg
    {
        get
        {
            return partCfg;
        }
    }

    public PictureCfg PictureCfg
    {
        get
        {
            return pictureCfg;
        }
    }

    public RobotNameCfg RobotNameCfg
    {
        get
        {
            return robotNameCfg;
        }
    }

    public RoleCfg RoleCfg
    {
        get
        {
            return roleCfg;
        }
    }

    public RoundCfg RoundCfg
    {
        get
        {
            return roundCfg;
        }
    }

    public SightCfg SightCfg
    {
        get
        {
            return sightCfg;
        }
    }

    public StageCfg StageCfg
    {
        get
        {
            return stageCfg;
        }
    }

    public StoreBoxCfg StoreBoxCfg
    {
        get
        {
            return storeBoxCfg;
        }
    }

    public StoreBulletCfg StoreBulletCfg
    {
        get
        {
            return storeBulletCfg;
        }
    }

    public StoreCoinCfg StoreCoinCfg
    {
        get
        {
            return storeCoinCfg;
        }
    }

    public StoreGemCfg StoreGemCfg
    {
        get
        {
            return storeGemCfg;
        }
    }

    public StoreSpecialOfferCfg StoreSpecialOfferCfg
    {
        get
        {
            return storeSpecialOfferCfg;
        }
    }

    public SwearWordCfg SwearWordCfg
    {
        get
        {
            return swearWordCfg;
        }
    }

    public TargetCfg TargetCfg
    {
        get
        {
            return targetCfg;
        }
    }

    public TriggerGiftPkgCfg TriggerGiftPkgCfg
    {
        get
        {
            return triggerGiftPkgCfg;
        }
    }

    public VideoIncentiveCfg VideoIncentiveCfg
    {
        get
        {
            return videoIncentiveCfg;
        }
    }

    public VideoRewardCfg VideoRewardCfg
    {
        get
        {
            return videoRewardCfg;
        }
    }

    public VsBoxCfg VsBoxCfg
    {
        get
        {
            return vsBoxCfg;
        }
    }

    public WorldLdbdRewardCfg WorldLdbdRewardCfg
    {
        get
        {
            return worldLdbdRewardCfg;
        }
    }

    /// <summary>
    /// 各表的文件名 (不含扩展名)
    /// </summary>
    public static readonly string[] FileNames = new string[]
    {
        "AccWinBoxCfg",
        "AccWinRewardCfg",
        "AchCfg",
        "ArenaCfg",
        "BulletCfg",
        "CarrierCfg",
        "CheekpieceCfg",
        "ComBoxCfg",
        "ComPmtGiftPkgCfg",
        "DailyLoginRewardCfg",
        "DollarCfg",
        "FreeBoxCfg",
        "GunCfg",
        "HandleCfg",
        "IDDCfg",
        "LanguageCfg",
        "MaterialCfg",
        "ModelCfg",
        "MuzzleCfg",
        "PictureCfg",
        "RobotNameCfg",
        "RoleCfg",
        "RoundCfg",
        "SightCfg",
        "StageCfg",
        "StoreBoxCfg",
        "StoreBulletCfg",
        "StoreCoinCfg",
        "StoreGemCfg",
        "StoreSpecialOfferCfg",
        "SwearWordCfg",
        "TargetCfg",
        "TriggerGiftPkgCfg",
        "VideoIncentiveCfg",
        "VideoRewardCfg",
        "VsBoxCfg",
        "WorldLdbdRewardCfg",
    };

    /// <summary>
    /// 读入全部表格
    /// </summary>
    public void LoadFiles()
    {
        accWinBoxCfg = Load<AccWinBoxCfg>("AccWinBoxCfg");
        accWinRewardCfg = Load<AccWinRewardCfg>("AccWinRewardCfg");
        achCfg = Load<AchCfg>("AchCfg");
        arenaCfg = Load<ArenaCfg>("ArenaCfg");
        bulletCfg = Load<BulletCfg>("BulletCfg");
        carrierCfg = Load<CarrierCfg>("CarrierCfg");
        cheekpieceCfg = Load<CheekpieceCfg>("CheekpieceCfg");
        comBoxCfg = Load<ComBoxCfg>("ComBoxCfg");
        comPmtGiftPkgCfg = Load<ComPmtGiftPkgCfg>("ComPmtGiftPkgCfg");
        dailyLoginRewardCfg = Load<DailyLoginRewardCfg>("DailyLoginRewardCfg");
        dollarCfg = Load<DollarCfg>("DollarCfg");
        freeBoxCfg = Load<FreeBoxCfg>("FreeBoxCfg");
        gunCfg = Load<GunCfg>("GunCfg");
        handleCfg = Load<HandleCfg>("HandleCfg");
        iDDCfg = Load<IDDCfg>("IDDCfg");
        languageCfg = Load<LanguageCfg>("LanguageCfg");
        materialCfg = Load<MaterialCfg>("MaterialCfg");
        modelCfg = Load<ModelCfg>("ModelCfg");
        muzzleCfg = Load<MuzzleCfg>("MuzzleCfg");
        pictureCfg = Load<PictureCfg>("PictureCfg");
        robotNameCfg = Load<RobotNameCfg>("RobotNameCfg");
        roleCfg = Load<RoleCfg>("RoleCfg");
        roundCfg = Load<RoundCfg>("RoundCfg");
        sightCfg = Load<SightCfg>("SightCfg");
        stageCfg = Load<StageCfg>("StageCfg");
        storeBoxCfg = Load<StoreBoxCfg>("StoreBoxCfg");
        storeBulletCfg = Load<StoreBulletCfg>("StoreBulletCfg");
        storeCoinCfg = Load<StoreCoinCfg>("StoreCoinCfg");
        storeGemCfg = Load<StoreGemCfg>("StoreGemCfg");
        storeSpecialOfferCfg = Load<StoreSpecialOfferCfg>("StoreSpecialOfferCfg");
        swearWordCfg = Load<SwearWordCfg>("SwearWordCfg");
        targetCfg = Load<TargetCfg>("TargetCfg");
        triggerGiftPkgCfg = Load<TriggerGiftPkgCfg>("TriggerGiftPkgCfg");
        videoIncentiveCfg = Load<VideoIncentiveCfg>("VideoIncentiveCfg");
        videoRewardCfg = Load<VideoRewardCfg>("VideoRewardCfg");
        vsBoxCfg = Load<VsBoxCfg>("VsBoxCfg");
        worldLdbdRewardCfg = Load<WorldLdbdRewardCfg>("WorldLdbdRewardCfg");

        boxCfg = new BoxCfg();
        boxCfg.Add(vsBoxCfg.Dict);
        boxCfg.Add(freeBoxCfg.Dict);
        boxCfg.Add(accWinBoxCfg.Dict);
        boxCfg.Add(comBoxCfg.Dict);

        partCfg = new PartCfg();
        partCfg.Add(sightCfg.Dict);
        partCfg.Add(cheekpieceCfg.Dict);
        partCfg.Add(handleCfg.Dict);
        partCfg.Add(muzzleCfg.Dict);

        giftPkgCfg = new GiftPkgCfg();
        giftPkgCfg.Add(comPmtGiftPkgCfg.Dict);
        giftPkgCfg.Add(triggerGiftPkgCfg.Dict);
    }

    private static T Load<T>(string name) where T : ConfigFile, new()
    {
        T table = new T();
        table.Load(new ConfigFileInfo(name));
        return table;
    }
}
