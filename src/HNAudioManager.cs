/*
 * Central audio player. It keeps one looping background AudioSource on its own object and plays
 * effects through pooled copies of a template "musicplay" object. Awake reads the saved volumes
 * and builds the template, so it must run before any Play, Stop or volume call. Every effect
 * overload ends in the Play that spawns a copy from the HNGamePoolManager pool and hands the clip
 * to that copy's HNMusicPlayLifeTime, which returns itself to the pool when it finishes. The stop,
 * pause, resume and volume methods reach every live copy through the pool's PrefabPool for the
 * template and apply the change to each one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Tools;

public class HNAudioManager : HNBehaviourSingleton<HNAudioManager>
{
    /// <summary>
    /// Template object created in Awake. It is both the object spawned for each effect and the key
    /// passed to GetPrefabPool to reach every live copy.
    /// </summary>
    public GameObject musicplay;
    //背景音乐设置
    private AudioSource BackgroundAudio;
    /// <summary>
    /// Volume for the looping background source. Awake overwrites it with the saved "bgVolume"
    /// value, and SetBackgroundVolume persists it.
    /// </summary>
    public float BackgroundVolume = 1;
    /// <summary>
    /// Volume used by Play(clip, loop, vol) for effects. Awake loads it from "SoundVolume", and
    /// SetSoundVolume pushes it to live players.
    /// </summary>
    public float SoundVolume = 1;

    public void Awake()
    {
        HNLogger.Log("音乐组件初始化", "AudioManager", "Start");
        // Reuses an AudioSource already on this object for background music and adds one only when
        // none exists.
        BackgroundAudio = gameObject.GetComponent<AudioSource>();

        if (BackgroundAudio == null)
        {
            BackgroundAudio = gameObject.AddComponent<AudioSource>();
        }
        //保留对象不被销毁
        DontDestroyOnLoad(this);
        //加载保存配置表中的声音音量 否则使用默认值
        BackgroundVolume = HNDataSave.Instance.GetFloat("bgVolume");
        SoundVolume = HNDataSave.Instance.GetFloat("SoundVolume");

        // Built last, after the volumes are loaded. Effect playback and the bulk stop and pause
        // methods all depend on musicplay being set here.
        CreatMusicPlay();
    }

    //获取一个播放器
    private void CreatMusicPlay()
    {
        //创建GameObject
        musicplay = new GameObject("musicplay");
        AudioSource source = musicplay.AddComponent<AudioSource>();
        HNMusicPlayLifeTime playmusic = musicplay.AddComponent<HNMusicPlayLifeTime>();
        playmusic.Audio = source;
        DontDestroyOnLoad(musicplay);
        // The AudioListener goes on the manager's own persistent object, not on the template, so
        // spawned copies do not each carry a listener.
        gameObject.AddComponent<AudioListener>();
    }

    //播放音效
    public void Play(AudioClip clip, bool loop=false,float vol=0)
    {
        if (clip == null)
        {
            HNLogger.Log("AudioClip is null", "AudioManager");
            return;
        }

        // Forwards vol as a multiplier on SoundVolume at pitch 1. A vol of 0 means SoundVolume is
        // used unchanged, as decided in HNMusicPlayLifeTime.Play.
        Play(clip, SoundVolume, 1.0f, vol, loop);
    }

    //播放一段时间后的音效
    public IEnumerator Play(AudioClip clip,float waittingtime)
    {
        yield return new WaitForSeconds(waittingtime);//等待来结束
        Play(clip, false);
    }

    /// <summary>
    /// Runs the delayed overload as a coroutine on this manager. After the wait the clip goes
    /// through Play(clip, false), so it uses SoundVolume and does not loop.
    /// </summary>
    public void PlayWait(AudioClip clip, float waittingtime)
    {
        StartCoroutine(Play(clip, waittingtime));
    }

    //播放音效序列
    public void PlaySequence(AudioClip[] Sequences)
    {
        if (Sequences == null)
        {
            return;
        }

        //AudioClip清单
        StartCoroutine(PlayList(Sequences));
    }

    /// <summary>
    /// Plays clips one after another. Each non-null clip starts, then the loop waits its length
    /// plus 0.03 s, so a 1.5 s clip delays the next by 1.53 s. Null entries are skipped with no
    /// wait.
    /// </summary>
    IEnumerator PlayList(AudioClip[] list)
    {
        for (int i = 0; i < list.Length; i++)
        {
            AudioClip clip = list[i];
            if (clip == null)
            {
                continue;
            }
            float length = clip.length;
            Play(clip, false, 0);
            yield return new WaitForSeconds(length + 0.03f);
        }
    }

    //在物体上播放音乐
    public void Play(AudioClip clip, Transform emitter)
    {
        if (clip == null)
        {
            HNLogger.Log("AudioClip is null", "AudioManager");
            return;
        }

        // The emitter and point overloads default to volume 1 and pitch 1, not SoundVolume.
        Play(clip, emitter, 1, 1);
    }

    //在一个点播放音乐
    public void Play(AudioClip clip, Vector3 point)
    {
        if (clip == null)
        {
            HNLogger.Log("AudioClip is null", "AudioManager");
            return;
        }

        Play(clip, point, 1, 1);
    }

    //在物体上播放音乐
    public void Play(AudioClip clip, Transform emitter, float volume)
    {
        if (clip == null)
        {
            HNLogger.Log("AudioClip is null", "AudioManager");
            return;
        }

        Play(clip, emitter, volume, 1);
    }

    //在一个点播放音乐
    public void Play(AudioClip clip, Vector3 point, float volume)
    {
        if (clip == null)
        {
            HNLogger.Log("AudioClip is null", "AudioManager");
            return;
        }

        Play(clip, point, volume, 1);
    }

    //在point播放音效
    public void Play(AudioClip clip, Vector3 point, float volume, float pitch)
    {
        // Unlike Play(clip, loop, vol), this passes the caller's volume without scaling it by
        // SoundVolume.
        HNMusicPlayLifeTime life = Play(clip, volume, pitch, 0);
        if (life == null)
        {
            HNLogger.Log("AudioClip is null", "AudioManager");
            return;
        }
        life.transform.position = point;
        // Clearing the parent keeps the copy fixed in world space at point instead of following
        // any transform.
        life.transform.parent = null; //将父对象置空
    }

    //在emitter下面播放音乐
    public void Play(AudioClip clip, Transform emitter, float volume, float pitch)
    {
        if (clip == null)
        {
            HNLogger.Log("AudioClip is null", "AudioManager");
            return;
        }

        HNMusicPlayLifeTime life = Play(clip, volume, pitch, 0);
        //调整位置到地点
        life.transform.position = emitter.position;
        // Parenting to emitter after matching its position makes the sound follow the emitter as
        // it moves.
        life.transform.parent = emitter;
    }

    //播放一个音效，指定音量，音调，不管在哪，可用于配合声音组件使用
    public HNMusicPlayLifeTime Play(AudioClip clip, float volume, float pitch, float vol=0,bool loop=false)
    {
        if(clip==null)
        {
            HNLogger.Log("AudioClip is null", "AudioManager");
            return null;
        }

        //激发
        Transform temp = HNBehaviourSingleton<HNGamePoolManager>.Instance.GetPool().Spawn(musicplay.transform);
        // Each spawned copy carries the HNMusicPlayLifeTime added to the template in
        // CreatMusicPlay, and this lookup depends on it.
        HNMusicPlayLifeTime lifetime = temp.gameObject.GetComponent<HNMusicPlayLifeTime>();
        //使用声音压迫模式 不会打断同一个物体上的声音
        lifetime.Play(clip, volume, pitch, vol,loop);
        // Returned so callers can reposition or stop this one player. The method returns null only
        // for a null clip.
        return lifetime;
    }

    /// <summary>
    /// Calls StopMusic on each live copy. That stops its source and immediately despawns or
    /// destroys the copy.
    /// </summary>
    public void StopAllMusic()//停止所有音效
    {
        PathologicalGames.PrefabPool pool = HNBehaviourSingleton<HNGamePoolManager>.Instance.GetPool().GetPrefabPool(musicplay);
        if (pool == null)
        {
            return;
        }
        for (int i = 0; i < pool.spawned.Count; i++)
        {
            Transform item = pool.spawned[i];
            HNMusicPlayLifeTime playLifeTime = item.gameObject.GetComponent<HNMusicPlayLifeTime>();
            playLifeTime.StopMusic();
        }
    }

    public void StopMusic(string musicname)//停止指定的音效
    {
        PathologicalGames.PrefabPool pool = HNBehaviourSingleton<HNGamePoolManager>.Instance.GetPool().GetPrefabPool(musicplay);
        if (pool == null)
        {
            return;
        }
        //根据名字查找
        List<Transform> list = pool.spawned.FindAll(delegate(Transform obj)
        {
            // Matches the clip name stored by HNMusicPlayLifeTime.Play, so every live copy playing
            // a clip of that name is stopped, not just the first.
            HNMusicPlayLifeTime playLifeTime = obj.gameObject.GetComponent<HNMusicPlayLifeTime>();
            if (musicname == playLifeTime.AudioName) { return true; }
            return false;
        });

        for (int i = 0; i < list.Count; i++)
        {
            Transform item = list[i];
            HNMusicPlayLifeTime playLifeTime = item.gameObject.GetComponent<HNMusicPlayLifeTime>();
            playLifeTime.StopMusic();
        }
    }

    public void ChangeSoundAll(float soundv)//修改所有音效音量
    {
        PathologicalGames.PrefabPool pool = HNBehaviourSingleton<HNGamePoolManager>.Instance.GetPool().GetPrefabPool(musicplay);
        if (pool == null)
        {
            return;
        }
        for (int i = 0; i < pool.spawned.Count; i++)
        {
            Transform item = pool.spawned[i];
            HNMusicPlayLifeTime playLifeTime = item.gameObject.GetComponent<HNMusicPlayLifeTime>();
            // Writes soundv straight to each source, replacing the vol-scaled value set at play
            // time. For example, a copy started with vol 0.5 at SoundVolume 0.8 plays at 0.4 and
            // becomes exactly soundv here.
            playLifeTime.Audio.volume = soundv;
        }
    }

    public void PauseMusic()
    {
        PathologicalGames.PrefabPool pool = HNBehaviourSingleton<HNGamePoolManager>.Instance.GetPool().GetPrefabPool(musicplay);
        if (pool == null)
        {
            return;
        }
        for (int i = 0; i < pool.spawned.Count; i++)
        {
            Transform item = pool.spawned[i];
            HNMusicPlayLifeTime playLifeTime = item.gameObject.GetComponent<HNMusicPlayLifeTime>();
            // PauseMusic sets IsPause, which keeps that copy's recovery coroutine from returning
            // it to the pool while paused.
            playLifeTime.PauseMusic();
        }
    }

    public void ContinueMusic()
    {
        PathologicalGames.PrefabPool pool = HNBehaviourSingleton<HNGamePoolManager>.Instance.GetPool().GetPrefabPool(musicplay);
        if (pool == null)
        {
            return;
        }
        for (int i = 0; i < pool.spawned.Count; i++)
        {
            Transform item = pool.spawned[i];
            HNMusicPlayLifeTime playLifeTime = item.gameObject.GetComponent<HNMusicPlayLifeTime>();
            // Only copies whose IsPause is set resume; copies that are not paused are left as they
            // are.
            playLifeTime.ContinueMusic();
        }
    }

    #region 背景音乐

    //背景音乐设置
    public void PlayBackground(AudioClip ac)
    {
        BackgroundAudio.Stop();

        // Stopping first means a new clip starts from the beginning. A null clip is only logged,
        // and the assignments and Play below still run.
        if (ac == null)
        {
            HNLogger.Log("AudioClip is null", "AudioManager", "PlayBackground");
        }
        BackgroundAudio.clip = ac;
        BackgroundAudio.volume = BackgroundVolume;
        BackgroundAudio.pitch = 1;
        BackgroundAudio.loop = true;
        // Background music always loops at pitch 1 with BackgroundVolume, whatever the clip.
        BackgroundAudio.Play();
    }

    //暂停背景音乐
    public void Pausebgm()
    {
        BackgroundAudio.Pause();
    }

    //继续播放背景音乐
    public void Continuebgm()
    {
        BackgroundAudio.Play();
    }

    //设置BG音量
    public void SetBackgroundVolume(float volume)
    {
        BackgroundVolume = volume;
        // Saved under "bgVolume", the same key Awake reads back, and applied at once to the
        // playing track.
        HNDataSave.Instance.SetFloat("bgVolume", volume);
        BackgroundAudio.volume = BackgroundVolume;
    }

    public void SetSoundVolume(float volume)
    {
        SoundVolume = volume;
        HNDataSave.Instance.SetFloat("SoundVolume", volume);
        // Also updates every live effect copy through ChangeSoundAll. Effects started later pick
        // the value up through Play(clip, loop, vol).
        ChangeSoundAll(SoundVolume);
    }

    #endregion
}
