/*
 * Plays hall sounds by name. Each call asks ResourceCacheManager for the clip under the
 * "hall/audioclip" path and, when one is found, hands it to HNAudioManager as background music or
 * as a one-shot effect.
 */
using UnityEngine;
using Tools;

public class HNAudioResource : HNSingleton<HNAudioResource>
{

    #region //加载音乐
    public AudioClip LoadSound(string name)
    {
        AudioClip ac = ResourceCacheManager.Instance.GetAudio(name, "hall/audioclip");
        return ac;
    }
    #endregion

    /// <summary>
    /// 播放背景多媒体
    /// </summary>
    public void PlayBackground(string clipname)
    {
        AudioClip clip = LoadSound(clipname);
        if (clip == null)
        {
            HNLogger.ErrorInfo("on find AudioClip:" + clipname);
            return;
        }

        // A missing clip is logged as an error and nothing else happens, so the current background
        // keeps playing.
        HNBehaviourSingleton<HNAudioManager>.Instance.PlayBackground(clip);
    }

    /// <summary>
    /// 播放提示音效
    /// </summary>
    public void Play(string clipname)
    {
        AudioClip clip = LoadSound(clipname);
        if (clip == null)
        {
            HNLogger.ErrorInfo("on find AudioClip:" + clipname);
            return;
        }
        // Plays without looping at the saved effect volume.
        HNBehaviourSingleton<HNAudioManager>.Instance.Play(clip,false,0);
    }

    /// <summary>
    /// 选择
    /// </summary>
    public void PlayUISelect()
    {
        Play("Button"); 
    }

    /// <summary>
    /// 禁用UI按钮
    /// </summary>
    public void PlayUIFail()
    {
        Play("ui_btn_select_fail"); 
    }
}
