/*
 * Drives one pooled effect player. Play sets up the AudioSource and starts a coroutine that waits
 * until the clip has finished and is not paused. It then returns the object to the
 * HNGamePoolManager pool, or destroys it when no pool is available. StopMusic cuts this short by
 * stopping the coroutine and recovering the object at once.
 */
using UnityEngine;
using System.Collections;
using Tools;
/// <summary>
/// 循环音频资源
/// </summary>
public class HNMusicPlayLifeTime : MonoBehaviour
{
    public AudioSource Audio;
    public string AudioName;
    public bool IsPlaying = false;
    public bool IsPause = false;

    //回收监听
    private IEnumerator ListForAudioStop()
    {
        // Skips one frame before polling isPlaying.
        yield return null;
        // A paused copy counts as active, so pausing never triggers recovery.
        while (Audio.isPlaying || IsPause)
        {
            yield return null;
        }
        while(IsPause)
        {
            yield return null;
        }
        IsPlaying = false;
        if (HNBehaviourSingleton<HNGamePoolManager>.Instance == null || HNBehaviourSingleton<HNGamePoolManager>.Instance.GetPool() == null)
        {
            Destroy(this.gameObject);
        }
        else
        {
            HNBehaviourSingleton<HNGamePoolManager>.Instance.GetPool().Despawn(this.transform);
        }
        
    }

    public void StartRecoveryListen()
    {
        // Started by name so that RecoveryAhead can stop it by passing the same string to
        // StopCoroutine.
        StartCoroutine("ListForAudioStop");
    }

    public void RecoveryAhead()
    {
        //强制回收
        StopCoroutine("ListForAudioStop");
        IsPlaying = false;
        IsPause = false;
        if (HNBehaviourSingleton<HNGamePoolManager>.Instance == null || HNBehaviourSingleton<HNGamePoolManager>.Instance.GetPool() == null)
        {
            Destroy(this.gameObject);
        }
        else
        {
            HNBehaviourSingleton<HNGamePoolManager>.Instance.GetPool().Despawn(this.transform);
        }
    }

    //播放
    public void Play(AudioClip clip,float volume,float pitch, float vol=0,bool loop=false)
    {
        Audio.clip = clip;
        if(vol!=0)
        {
            // vol acts as a multiplier: vol 0.5 with volume 0.8 gives 0.4, and vol 0 means no
            // scaling.
            Audio.volume = vol * volume;
        }else
        {
            Audio.volume = volume;
        }
        Audio.pitch = pitch;
        // Stored so that HNAudioManager.StopMusic can find copies by clip name.
        AudioName = clip.name;
        Audio.loop = loop;
        Audio.Play();
        IsPlaying = true;
        IsPause = false;
        StartRecoveryListen();
    }

    public void PauseMusic()
    {
        IsPause = true;
        Audio.Pause();
    }

    public void StopMusic()
    {
        Audio.Stop();
        RecoveryAhead();//强制收回
    }

    public void ContinueMusic()
    {
        if(IsPause)
        {
            Audio.Play();
            IsPause = false;
        }
    }
}
