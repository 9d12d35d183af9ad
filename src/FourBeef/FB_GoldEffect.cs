/*
 * Plays a gold-coin particle burst after a round, flying from each paying seat's head icon toward
 * the receiving seat's icon. CalculateAndPlayGoldEffect reads the money changes and the banker
 * seat, then picks the direction for each other seat that lost or won. PlayGoldEffect fills the
 * shared MoveLength, ParticleAngle and ParticleTo fields. InstantiateParicle reads those fields to
 * aim, speed and name one emitter per seat pair.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace FourBeef { 
    public class FB_GoldEffect : MonoBehaviour
    {
        private GameObject particleSytemDemo;
        private Transform[] userHeadIcon = new Transform[FBTools_Config.PLAYERNUM];
        private ParticleSystem GoldEffect;
        /// <summary>
        /// Particle lifetime, read from the template once and used to turn distance into speed.
        /// </summary>
        float lifetime;
        float MoveLength;
        float ParticleAngle;
        int ParticleTo;

        void Awake()
        {
            //金粒子的移动范围：获取到用户头像的位置
            for (int i = 0; i < FBTools_Config.PLAYERNUM; i++)
            {
                string userHeadIconPath = "BottomUI/UserInfo/User" + i.ToString() + "/HeadIcon";
                userHeadIcon[i] = transform.Find(userHeadIconPath);
            }

            //获取粒子预制体
            particleSytemDemo = transform.Find("ParticleList/ParticleDemo").gameObject;

            //获取粒子物体上的粒子系统组件
            GoldEffect = particleSytemDemo.GetComponent<ParticleSystem>();

            // The template is stopped here, and only clones of it are played.
            GoldEffect.Stop();
            lifetime = GoldEffect.startLifetime;
        }


        private void GetDistance(int from, int to)
        {
            MoveLength = Vector3.Distance(userHeadIcon[from].position, userHeadIcon[to].position);
        }


        private void GetAngle(int from, int to)
        {
            Vector3 targetOfParent = userHeadIcon[from].position - userHeadIcon[to].position;
            // Vector3.Angle is unsigned (0 to 180), so the angle from the +x axis is turned into a
            // z rotation. A from-minus-to vector along -x gives 180, so ParticleAngle is -90. Seat
            // 2 paying anyone, and seat 3 paying seat 0, are mirrored to 180 minus that value.
            ParticleAngle = 90f - Vector3.Angle(targetOfParent, new Vector3(1, 0, 0));
            if (from == 2)
            {
                ParticleAngle = 180 - ParticleAngle ;
            }
            else if (from == 3 && to == 0)
            {
                ParticleAngle = 180 - ParticleAngle;
            }
        }

        private void InstantiateParicle(int from)
        {

                GameObject currentgo ;
                // One emitter is reused per paying and receiving seat pair. It is created under the template's parent
                // on first use and found by name after that.
                if(particleSytemDemo.transform.parent.Find("GoldEffect" + from.ToString() + "_" + ParticleTo.ToString()) == null)
                {
                    currentgo = Instantiate(particleSytemDemo );
                    currentgo.name = "GoldEffect" + from.ToString() + "_" + ParticleTo.ToString();
                    currentgo.transform.SetParent(particleSytemDemo.transform.parent);
                }
                else
                {
                    currentgo = particleSytemDemo.transform.parent.Find("GoldEffect" + from.ToString() + "_" + ParticleTo.ToString()).gameObject;
                }
                currentgo.SetActive(true);
                //确定初始位置
                currentgo.transform.position = new Vector3(userHeadIcon[from].position.x, userHeadIcon[from].position.y, 10);
                currentgo.transform.localEulerAngles = new Vector3(0, 0, ParticleAngle);
                ParticleSystem GoldEffect = currentgo.GetComponent<ParticleSystem>();
                // Speed is distance over lifetime, so particles travel the full gap as they
                // expire. For example, 6 units with a 2 s lifetime gives 3 units per second.
                GoldEffect.startSpeed = MoveLength / lifetime;
                GoldEffect.loop = false;

                // A burst still running from an earlier call is stopped so that Play starts it
                // fresh.
                if(GoldEffect.isPlaying)
                {
                    GoldEffect.Stop();
                }

                StartCoroutine(PlayAndDestroyParticle(GoldEffect));
            
        }

        IEnumerator PlayAndDestroyParticle(ParticleSystem thisparticle)
        {
            // Play is deferred to the end of the frame. After two seconds the object is hidden,
            // and the next use of the same pair reactivates it.
            yield return new WaitForEndOfFrame();
            thisparticle.Play();
            yield return new WaitForSeconds(2);
            thisparticle.Stop();
            thisparticle.gameObject.SetActive(false);
        }


        /// <summary>
        /// 由from（当前付钱的玩家）决定是否播放特效
        /// </summary>
        private void PlayGoldEffect(int from, int to)
        {
            GetDistance(from,to);
            GetAngle(from,to);
            // ParticleTo must be set before InstantiateParicle, which uses it in the emitter's
            // name.
            ParticleTo = to;

            InstantiateParicle(from);
        }

        public void CalculateAndPlayGoldEffect(int ZhuangServerNo)
        {
            long[] MoneyChange = FB_UserDataProxy.GetInstance.GetMoneyChange();
            int ZhuangClientNo = FB_UserDataProxy.GetInstance.GetClientNo(ZhuangServerNo);
            for (int i = 0; i < MoneyChange.Length; i++)
            {
                // Gold flows from a losing seat to the banker, and from the banker to a winning
                // seat. A zero change, the banker's own entry, or a banker client number outside 0
                // to 3 plays nothing.
                if(i != ZhuangClientNo && MoneyChange[i] < 0 && ZhuangClientNo >= 0 && ZhuangClientNo <= 3)//闲家输
                {
                    PlayGoldEffect(i, ZhuangClientNo);
                    FBTools_AudioPlayer.GetInstance.PlayGoldSound();
                }
                else if(i != ZhuangClientNo && MoneyChange[i] > 0 && ZhuangClientNo >= 0 && ZhuangClientNo <= 3)//闲家赢
                {
                    PlayGoldEffect(ZhuangClientNo, i);
                    FBTools_AudioPlayer.GetInstance.PlayGoldSound();
                }
            }
        }
    }
 }
