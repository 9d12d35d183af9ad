/*
 * Holds serialized lists of clips, sprites, materials and particle systems and looks entries up by
 * name. Awake publishes the component through the static Instance, so lookups through Instance
 * work only after it has awoken, and the last instance to wake replaces any earlier one. The audio
 * helpers resolve a clip here and pass it to HNAudioManager, the same way HNAudioResource does for
 * hall clips.
 */
using System.Collections.Generic;
using UnityEngine;


namespace Tools
{
	public class GameResource : MonoBehaviour
	{
        public static GameResource Instance;
        /// <summary>
        /// Public lists are serialized by Unity, so their contents can be assigned in the
        /// inspector. Every lookup below skips null slots.
        /// </summary>
        public List<AudioClip> AllMusic = new List<AudioClip>();
        public List<Sprite> AllSprites = new List<Sprite>();
        public List<Material> AllMaterial = new List<Material>();
        public List<ParticleSystem> AllParticles = new List<ParticleSystem>();

        void Awake()
        {
            HNLogger.Log("游戏资源初始化", "GameResource");
            Instance = this;
        }

        //根据名字返回音效资源
        public AudioClip LoadSound(string name)
        {
            // Returns the first clip whose name equals the argument exactly, skipping null
            // entries. A miss is logged and returns null.
            AudioClip ac = AllMusic.Find(delegate(AudioClip Item)
            {
                if(Item==null)
                {
                    return false;
                }
                return Item.name == name;
            });
            
            if (ac == null)
            {
                HNLogger.Log("没有找到游戏音乐:" + name, "GameResource", "LoadSound");
            }
            return ac;
        }

        //根据获取粒子资源
        public ParticleSystem GetParticle(string particleName)
        {
            ParticleSystem particle = AllParticles.Find(delegate(ParticleSystem Item)
            {
                if (Item == null)
                {
                    return false;
                }
                // Compares against the stored asset's name, using the same first-match rule as
                // LoadSound.
                return Item.name == particleName;
            });
            if (particle==null)
            {
                HNLogger.Log("没有找到粒子特效:" + particleName, "GameResource", "GetParticle");
            }
            return particle;
        }

        //根据名字查找图片
        public Sprite GetSprite(string name)
        {
            Sprite sp = AllSprites.Find(delegate(Sprite Item)
            {
                if (Item == null)
                {
                    return false;
                }
                return Item.name ==name;
            });
            if(sp==null)
            {
                HNLogger.Log("没有找到游戏图片:" + name, "GameResource", "GetSprite");
            }
            return sp;
        }

        public Material GetMaterial(string name)
        {
            Material ma = AllMaterial.Find(delegate(Material Item)
           {
               if (Item == null)
               {
                   return false;
               }
               //查找到原始的材质球
               return Item.name == name;
           });
            if(ma==null)
            {
                HNLogger.Log("没有找到游戏材质:" + name, "GameResource", "GetMaterial");
            }
            return ma;
        }

        //播放背景多媒体
        public void PlayBackground(string clipname)
        {
            AudioClip clip = LoadSound(clipname);
            if (clip == null)
            {
                // A missing clip stops here with an error log, so HNAudioManager never receives a
                // null clip from these helpers.
                HNLogger.ErrorInfo("on find AudioClip:" + clipname);
                return;
            }
            HNBehaviourSingleton<HNAudioManager>.Instance.PlayBackground(clip);
        }

        //播放提示音效
        public void Play(string clipname)
        {
            AudioClip clip = LoadSound(clipname);
            if (clip == null)
            {
                HNLogger.ErrorInfo("on find AudioClip:" + clipname);
                return;
            }
            HNBehaviourSingleton<HNAudioManager>.Instance.Play(clip, false, 0);
        }

        //选择
        public void PlayUISelect()
        {
            Play("ui_btn_select");
        }

        //禁用UI按钮
        public void PlayUIFail()
        {
            Play("ui_btn_select_fail");
        }
	}
}
