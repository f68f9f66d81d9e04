using UnityEngine;

namespace Sniper.Audio
{
    /// <summary>
    /// 音效播放: 按名字加载音频(Audio/ 下), 以设置中的音效音量播放
    /// </summary>
    public class SoundBase
    {
        protected AudioSource Play(string clipName)
        {
            AudioClip clip = AssetsFileDataMgr.LoadAudio(clipName);
            if (null == clip)
            {
                return null;
            }
            return NGUITools.PlaySound(clip, GameData.Instance().SettingData.SoundVolume * 0.01f);
        }

        /// <summary>
        /// 循环播放, 返回的音源用于停止
        /// </summary>
        protected AudioSource PlayLoop(string clipName)
        {
            AudioSource source = Play(clipName);
            if (null != source)
            {
                source.loop = true;
            }
            return source;
        }

        protected void Stop(AudioSource source)
        {
            if (null != source)
            {
                source.loop = false;
                source.Stop();
            }
        }
    }
}
