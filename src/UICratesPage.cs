using UnityEngine;

/// <summary>
/// 主页的箱子栏 (UIMgr.UIPanelType.UICratesPage, 由 UIHomePage 打开): 免费补给箱, 胜场箱和四个 VS 限时箱的卡片
/// </summary>
public class UICratesPage : PanelBase
{
    public const int CrateVsCount = 4;

    private CardCrateFree cardCrateFree;
    private CardCrateWinner cardCrateWinner;
    private CardCrateVs[] cardCrateVs;

    protected override void Init()
    {
        if (isInit)
        {
            return;
        }
        isInit = true;

        Transform tContainer = transform.Find("Adapte_S/Anchor_Bottom/Container");
        cardCrateFree = tContainer.Find("CrateFree").GetComponent<CardCrateFree>();
        cardCrateWinner = tContainer.Find("CrateWinner").GetComponent<CardCrateWinner>();
        cardCrateVs = new CardCrateVs[CrateVsCount];
        for (int i = 0; i < CrateVsCount; i++)
        {
            cardCrateVs[i] = tContainer.Find("CrateVs" + i).GetComponent<CardCrateVs>();
        }
    }

    public override float FadeIn()
    {
        Init();
        return 0f;
    }

    public override float FadeOut(bool dontDestroy = false)
    {
        DestroySelf(dontDestroy ? UnFadeOutTime : 0);
        return 0f;
    }

    public override void UpdateVal()
    {
        Init();
        cardCrateFree.SetCrateState();
        cardCrateWinner.SetCrateState();
        for (int i = 0; i < CrateVsCount; i++)
        {
            cardCrateVs[i].SetCrateState(i);
        }
    }
}
