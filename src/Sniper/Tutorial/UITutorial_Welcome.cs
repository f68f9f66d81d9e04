namespace Sniper.Tutorial
{
    /// <summary>
    /// 射击教程关卡开始时的欢迎提示(子界面, 点击背景关闭); 关闭后教程界面开始教射击
    /// </summary>
    public class UITutorial_Welcome : PanelBase
    {
        public override float FadeOut(bool dontDestroy = false)
        {
            UITutorial_Play play = null != GameMgr.Instance ? GameMgr.Instance.UIPlayGameCtl as UITutorial_Play : null;
            if (null != play)
            {
                play.StartToShoot();
            }
            return base.FadeOut(dontDestroy);
        }

        public override void UpdateLanguage()
        {
            SetText(transform.Find("Adapte_S/Container/LabWelcome"), "Info_Tutorial_WelcomeTo");
        }
    }
}
