using UnityEngine;

namespace Sniper.Audio
{
    /// <summary>
    /// 对局中的音效: 枪械动作, 射击, 子弹飞行与击中
    /// </summary>
    public class Sound_Game : SoundBase
    {
        public const string Breath = "Game_Breath";
        public const string Shoot = "Game_Shoot";
        public const string GunLoading = "Game_GunLoading";
        public const string GunPullMagazine = "Game_GunPullMagazine";
        public const string GunPushMagazine = "Game_GunPushMagazine";
        public const string GunPutBullet = "Game_GunPutBullet";
        public const string BulletFly = "Game_BulletFly";
        public const string BulletHitMetal = "Game_BulletHitMetal";
        public const string BulletHitWood = "Game_BulletHitWood";
        public const string BulletHitGround = "Game_BulletHitGround";

        AudioSource m_bulletFly;

        public void PlayBreath() { Play(Breath); }
        public void PlayShoot() { Play(Shoot); }
        public void PlayGunLoading() { Play(GunLoading); }
        public void PlayGunPullMagazine() { Play(GunPullMagazine); }
        public void PlayGunPushMagazine() { Play(GunPushMagazine); }
        public void PlayGunPutBullet() { Play(GunPutBullet); }

        public void PlayBulletFly()
        {
            StopBulletFly();
            m_bulletFly = PlayLoop(BulletFly);
        }

        public void StopBulletFly()
        {
            Stop(m_bulletFly);
            m_bulletFly = null;
        }

        /// <summary>
        /// 按击中物体的材质播放击中音效
        /// </summary>
        public void PlayBulletHit(BulletHitEffect.HitEffectType hitEffectType, Vector3 position)
        {
            switch (hitEffectType)
            {
                case BulletHitEffect.HitEffectType.Metal:
                case BulletHitEffect.HitEffectType.Target_Metal:
                    Play(BulletHitMetal);
                    break;
                case BulletHitEffect.HitEffectType.Woodiness:
                case BulletHitEffect.HitEffectType.Target_Woodiness:
                    Play(BulletHitWood);
                    break;
                default:
                    Play(BulletHitGround);
                    break;
            }
        }
    }

    /// <summary>
    /// 结算音效
    /// </summary>
    public class Sound_Result : SoundBase
    {
        public const string Win = "Result_Win";
        public const string Lose = "Result_Lose";

        public void PlayWin() { Play(Win); }
        public void PlayLose() { Play(Lose); }
    }

    /// <summary>
    /// 命中得分的音效
    /// </summary>
    public class Sound_Target : SoundBase
    {
        public const string Score = "Target_Score_";
        public const string Great = "Target_Great";
        public const string Perfect = "Target_Perfect";
        public const string Wonderful = "Target_Wonderful";

        /// <summary> 报环数 </summary>
        public void PlayScore(int score) { Play(Score + score); }
        public void PlayGreat() { Play(Great); }
        public void PlayPerfect() { Play(Perfect); }
        public void PlayWonderful() { Play(Wonderful); }
    }

    /// <summary>
    /// 对局界面音效
    /// </summary>
    public class Sound_UIPlay : SoundBase
    {
        public const string Star = "UIPlay_Star";
        public const string YourTurn = "UIPlay_YourTurn";
        public const string Clock = "UIPlay_Clock";

        public void PlayStar() { Play(Star); }
        public void PlayYourTurn() { Play(YourTurn); }
        public void PlayClock() { Play(Clock); }
    }

    /// <summary>
    /// 开箱音效
    /// </summary>
    public class Sound_Crate : SoundBase
    {
        public const string Fall = "Crate_Fall";
        public const string Open = "Crate_Open";
        public const string Card = "Crate_Card";
        public const string NewCard = "Crate_NewCard";

        public void PlayFall() { Play(Fall); }
        public void PlayOpen() { Play(Open); }
        public void PlayCard(bool isNewCard) { Play(isNewCard ? NewCard : Card); }
    }

    /// <summary>
    /// 收集货币音效
    /// </summary>
    public class Sound_Collect : SoundBase
    {
        public const string CollectCoin = "Collect_Coin";
        public const string CollectDiamond = "Collect_Diamond";

        public void PlayCollectCoin() { Play(CollectCoin); }
        public void PlayCollectDiamond() { Play(CollectDiamond); }
    }

    /// <summary>
    /// 装备升级音效
    /// </summary>
    public class Sound_Equip : SoundBase
    {
        public const string Update = "Equip_Update";

        public void PlayUpdate() { Play(Update); }
    }

    /// <summary>
    /// 匹配音效
    /// </summary>
    public class Sound_Match : SoundBase
    {
        public const string Enter = "Match_Enter";
        public const string Search = "Match_Search";
        public const string Findout = "Match_Findout";

        AudioSource m_search;

        public void PlayEnter() { Play(Enter); }
        public void PlayFindout() { Play(Findout); }

        public void PlaySearch()
        {
            StopSearch();
            m_search = PlayLoop(Search);
        }

        public void StopSearch()
        {
            Stop(m_search);
            m_search = null;
        }
    }
}
