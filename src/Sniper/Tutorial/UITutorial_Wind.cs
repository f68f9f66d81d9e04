namespace Sniper.Tutorial
{
    /// <summary>
    /// 射击教程命中后关于风的提示(子界面, 点击背景关闭); 关闭后吹起第一次风, 开始风的教程
    /// </summary>
    public class UITutorial_Wind : PanelBase
    {
        public override float FadeOut(bool dontDestroy = false)
        {
            UITutorial_Play play = null != GameMgr.Instance ? GameMgr.Instance.UIPlayGameCtl as UITutorial_Play : null;
            if (null != play)
            {
                play.StartToSetWindDataTutorial();
            }
            return base.FadeOut(dontDestroy);
        }

        public override void UpdateLanguage()
        {
            SetText(transform.Find("Adapte_S/Container/LabWind"), "Info_Tutorial_Wind_Affect_Shoot");
        }
    }
}
