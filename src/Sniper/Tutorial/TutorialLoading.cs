using Sniper.Flurry;

namespace Sniper.Tutorial
{
    /// <summary>
    /// 首次启动(尚未完成射击教程)时记录加载的各个步骤, 作为教程引导的统计
    /// </summary>
    public class TutorialLoading
    {
        public const string FlurryName = "Tutorial_Loading";

        static TutorialLoading _instance;

        public static TutorialLoading Instance
        {
            get
            {
                if (null == _instance)
                {
                    _instance = new TutorialLoading();
                }
                return _instance;
            }
        }

        TutorialLoadingStep m_euLoadingStep = TutorialLoadingStep.none;

        public void SetLoadStep(LoadStep loadStep)
        {
            TutorialLoadingStep step = ToTutorialLoadingStep(loadStep);
            if (step == TutorialLoadingStep.none || step == m_euLoadingStep)
            {
                return;
            }
            m_euLoadingStep = step;
            if (TutorialInfoMgr.GetTutorialStep() != TutorialStep.tutorial_shoot)
            {
                return;
            }
            if (null != FlurryControl.Instance)
            {
                FlurryControl.Instance.Guide_CompleteStep(FlurryName, step.ToString());
            }
        }

        static TutorialLoadingStep ToTutorialLoadingStep(LoadStep loadStep)
        {
            switch (loadStep)
            {
                case LoadStep.UnpackLocalRs: return TutorialLoadingStep.copy_rs;
                case LoadStep.Connect: return TutorialLoadingStep.connect;
                case LoadStep.CheckRsAndVersion: return TutorialLoadingStep.check_rs;
                case LoadStep.DownLoadRs: return TutorialLoadingStep.download_rs;
                case LoadStep.LoadRs: return TutorialLoadingStep.load_rs;
                case LoadStep.CreateAccount: return TutorialLoadingStep.create_account;
                case LoadStep.Login: return TutorialLoadingStep.login;
                case LoadStep.CheckRequire: return TutorialLoadingStep.check_require;
                default: return TutorialLoadingStep.none;
            }
        }
    }
}
