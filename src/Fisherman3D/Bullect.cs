/*
 * A bullet is loaded from a prefab by GetInstance, turned to face its firing direction, and then
 * moved every frame along its own up axis in world space. When lockFish is set and that fish can
 * still be locked, the bullet turns toward the fish every frame. At the screen edges it mirrors
 * its heading: vertically at the top and bottom, horizontally at the sides. changePos and two
 * coroutine flags stop it from flipping again and again. A trigger contact with a fish reports the
 * hit to that Fish with the owning platform's seat, plays a sound, an effect and the hit
 * animation, and destroys the bullet.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Tools;

namespace Fisherman3D
{
    public class Bullect : MonoBehaviour
    {
        public Gun gun;
        private Vector3 dir;
        public int bid = 0;
        
        public int m_bulKind = 0;
        private bool isInstance = false;
        public Fish lockFish;
        /// <summary>
        /// Shared z depth, which Gun uses for the robot muzzle position and for the lock marker
        /// position.
        /// </summary>
        public static float depth = 110;
        /// <summary>
        /// Both reflection coroutines reuse this field as scratch space.
        /// </summary>
        private float angle = 0;          //子弹需要转的角度  

        /// <summary>
        /// Set after a reflection and cleared only once the bullet is back inside the screen, so
        /// one edge crossing causes only one flip.
        /// </summary>
        private bool changePos = false;   //是否出界

        /// <summary>
        /// Firing direction given to GetInstance, read once by init to set the starting rotation.
        /// </summary>
        private Vector3 forward = Vector3.zero;

        /// <summary>
        /// Loads prefab Bullect/bullect_&lt;kindID&gt; under the scene's bullet list, places it at
        /// the gun's default shootPoint and tints bullets from other seats grey (125/255 per
        /// channel). isInstance is set after init, so Update moves the bullet only once it is set
        /// up. The id is also written to GameConfig.bulletID, so the local counter in Gun.Shoot
        /// goes on from the last id seen, server-echoed shots included.
        /// </summary>
        public static Bullect GetInstance( Gun gun,int kindID,  Vector3 face, int bullet_id)
        {

            GameObject obj = ResourcesLoader.instance.Load("Bullect/bullect_" + kindID, GameScene.instance.bullectList);
            obj.name = "bullect_" + kindID;
            Bullect b = obj.GetComponent<Bullect>();
            if (gun.plat.seat != GameLogicTable.Instance.myInfo.LogicSeat)
            {
                obj.GetComponentInChildren<SpriteRenderer>().color = new Color(125 / 255.0f, 125 / 255.0f, 125 / 255.0f);
            }
            if (b == null)
            {
                return null;
            }
            obj.transform.position = gun.shootPoint();

            b.gun = gun;
            b.forward = face;
            b.init();
            b.isInstance = true;
            b.bid = bullet_id;
            b.m_bulKind = kindID;
            GameConfig.Instance.bulletID = bullet_id;

            return b;
        }
        private void init()
        {
            // Gives the signed z rotation that turns the up axis onto forward; Acos expects unit
            // vectors. Example: forward (1,0,0) gives 90, which is negated to -90 because it leans
            // right.
            float angle = GetAngle(forward, Vector3.up, Vector3.right);
            transform.localEulerAngles = new Vector3(0, 0, angle);
        }

        void Update()
        {
            // A bullet beyond x ±200 world units is destroyed before it moves.
            if (transform.position.x > 200 || transform.position.x < -200)
            {
                Destroy(transform.gameObject);
                return;
            }
            
            if (isInstance)
            {
                // By default it travels along its own up axis, which its rotation keeps pointed
                // along the heading.
                dir = transform.up;
                if (lockFish)
                {
                    // If the target can no longer be locked, the lock is dropped and the bullet
                    // skips moving this frame; from the next frame it goes straight along its
                    // current heading.
                    if (!lockFish.canLock)
                    {
                        lockFish = null;
                        return;
                    }
                    Vector3 posFish = lockFish.transform.position;
                    // Matching z keeps the homing direction in the bullet's own plane.
                    posFish.z = transform.position.z;
                    dir = (posFish - transform.position).normalized;
                    float angle = UtilsTool.GetAngle(dir, Vector3.up, Vector3.right);
                    transform.localEulerAngles = new Vector3(0, 0, angle);

                }
                // Speed is 10 × bullecMoveSpeed world units per second, scaled by frame time.
                transform.Translate(dir * Time.deltaTime * 10 * GameConfig.Instance.bullecMoveSpeed, Space.World);

                CheckHitScreenPos();
            }
        }

        /// <summary>
        /// Angle in degrees between dir1 and dir2, negated when dir1 leans toward dir3; with dir2
        /// up and dir3 right this gives the z rotation for a heading.
        /// </summary>
        public float GetAngle(Vector3 dir1, Vector3 dir2, Vector3 dir3)
        {
            float r = Vector3.Dot(dir1, dir3);
            float angle = Vector3.Dot(dir1, dir2);
            angle = Mathf.Acos(angle) * 57.29578f;
            if (r > 0)
            {
                angle = -angle;
            }
            return angle;
        }

        void OnTriggerEnter(Collider other)
        {

            string otherName = other.name;
            // Camera colliders and other bullets are ignored.
            if (otherName.Contains("CameraColider"))
                return;
            if (otherName.Contains("bullect"))
                return;
            // A fish collider sits under a parent whose name contains "fish", and the Fish
            // component is on that parent's child named fish.
            otherName = other.transform.parent.name;
            if (otherName.Contains("fish"))
            {
                Fish f = other.transform.parent.Find("fish").GetComponent<Fish>();

                // A locked bullet passes through every fish except its target.
                if (lockFish)
                {
                    if (lockFish != f)
                    {
                        return;
                    }
                }
                HNBehaviourSingleton<HNAudioManager>.Instance.Play(ResourcesLoader.instance.LoadAudio("Music/Hit"));
                // Destroy takes effect at the end of the frame, so the effect and animation code
                // below still runs.
                f.HitFish(this, gun.plat.seat);
                Destroy(gameObject);

                GameObject effObj = ResourcesLoader.instance.Load("Effect/Effect_Hit_1", GameScene.instance.effectList);
                Animator an = f.transform.Find("body/Ani").GetComponent<Animator>();
                // A fish with an Animator gets the hit state; otherwise a legacy Animation clip
                // named hit is tried.
                if(an != null)
                {
                    an.SetInteger("hit", 0);
                    an.Play("hit");
                }
                else
                {
                    Animation an2 = f.transform.Find("body/Ani").GetComponent<Animation>();
                    if (an2 != null)
                    {
                        an2.Play("hit");
                    }
                }

                effObj.transform.position = transform.position;

            }
        }

        void CheckHitScreenPos()
        {
            // Projects the bullet to screen pixels with the scene camera. Each edge branch flips
            // the heading at most once and returns, and changePos stays set until the bullet is
            // inside the screen again.
            Vector3 sPos = GameScene.instance.sceneCamera.WorldToScreenPoint(transform.position);
            if (sPos.y > (Screen.height) && !changePos)
            {
                if (!changePos)
                {
                    RotateBullectUD();
                    changePos = true;
                }
                return;
            }
            else if (sPos.y < 0 && !changePos)
            {
              
                if (!changePos)
                {
                    RotateBullectUD();
                    changePos = true;
                }
                return;
            }
            if (sPos.x > Screen.width && !changePos)
            {
                if (!changePos)
                {
                    RotateBullectRL();
                    changePos = true;
                }
                return;
            }
            else if (sPos.x < 0 && !changePos)
            {
                if (!changePos)
                {
                    RotateBullectRL();
                    changePos = true;
                }
                return;

            }
            changePos = false;

        }


        /// <summary>
        /// Cleared while a vertical reflection is inside its 0.2 s cooldown.
        /// </summary>
        private bool isRotateBullectUD = true;
        void RotateBullectUD()//改变子弹的方向
        {
            if (isRotateBullectUD)
            {
                StartCoroutine(CanRotateUD(0.2f));
                isRotateBullectUD = false;
            }

        }
        IEnumerator CanRotateUD(float s)
        {
            // With θ the angle from up, a rotation by 180 − 2θ mirrors the y component. Example: a
            // heading 30° right of up gives 120, negated to −120 because it leans right, which
            // leaves it 150° right of up, pointing down-right.
            angle = Vector3.Dot(transform.up, Vector3.up);
            angle = Mathf.Acos(angle) * 57.29578f; //弧度与角度的转换公式
            angle = 180 - 2 * angle;

            if (Vector3.Dot(transform.up, Vector3.right) > 0)
                angle = -angle;
            transform.Rotate(Vector3.forward, angle);
           
            // The rotation has already happened; the wait only delays letting further vertical
            // flips through.
            yield return new WaitForSeconds(s);
            isRotateBullectUD = true;

        }
        private bool isRotatebullectRL = true;

        void RotateBullectRL()//改变子弹的方向
        {
            if (isRotatebullectRL)
            {
                StartCoroutine(CanRotateRL(0.2f));
                isRotatebullectRL = false;
            }
        }
        IEnumerator CanRotateRL(float s)
        {
            // With φ the angle from right, a rotation by 180 − 2φ, negated when heading down,
            // mirrors the x component. Example: up-right at φ=60 turns by +60 and ends up pointing
            // up-left.
            angle = Vector3.Dot(transform.up, Vector3.right);
            angle = Mathf.Acos(angle) * 57.29578f; //弧度与角度的转换公式
            angle = 180 - angle * 2;

            if (Vector3.Dot(transform.up, Vector3.down) > 0)
                angle = -angle;
            transform.Rotate(Vector3.forward, angle);
            yield return new WaitForSeconds(s);
            isRotatebullectRL = true;

        }

    }
}
