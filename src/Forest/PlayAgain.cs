/*
 * Spawns lightning particles at random spots around this object for Duration seconds. Awake
 * disables the component so Update stays idle until StartPlay resets the timer and enables it.
 * Each frame within Duration, PlayOne spawns one particle from the pool with a random size and
 * sometimes plays a thunder sound. Once the time is up, the component disables itself.
 */
using Tools;
using UnityEngine;
using UnityEngine.UI;

namespace Forest
{
    public class PlayAgain : MonoBehaviour
    {
        public static PlayAgain Instance;
        public ParticleSystem BigParticle;
        private float t = 0;
        public float Duration = 5.0f;

        

        private void Awake()
        {
            Instance = this;
            enabled = false;
        }

        private void Update()
        {
            t += Time.deltaTime;
            if (t <= Duration)
            {
                PlayOne();
            }
            else
            {
                enabled = false;
            }
        }

        /// <summary>
        /// 播放"雷"
        /// </summary>
        private void PlayOne()
        {
            if (BigParticle == null)
            {
                return;
            }
            // r and angle pick a point on a disc of radius 27. The offset is then scaled by 5,
            // giving up to 135 units out horizontally at height 15.
            float r = UnityEngine.Random.Range(0f, 27f);
            int angle = UnityEngine.Random.Range(0, 360);
            float radian = HNSingleton<Toolkit>.Instance.AngleToRadian(angle);

            float x = r * Mathf.Cos(radian);
            float z = r * Mathf.Sin(radian);

            float angle2 = GetAngle(angle);
            Vector3 offsetPosition = new Vector3(x,3,z)*5;
            // The particle faces GetAngle(angle) + 90 degrees about y.
            Vector3 rot = new Vector3(0,angle2+90,0);
            ParticleSystem ps = HNBehaviourSingleton<HNGamePoolManager>.Instance.GetPool().Spawn(BigParticle, (Vector3)offsetPosition,
                Quaternion.Euler(rot),transform);
            // The integer Random.Range excludes its maximum, so sizes run from 5 to 19.
            int lr = UnityEngine.Random.Range(5,20);
            ps.startSize =lr;
            // Twenty of the hundred values are multiples of 5, so about one spawn in five plays
            // the sound.
            int lt = UnityEngine.Random.Range(0, 100);
            if (lt%5==0)
            {
                HNSingleton<HNAudioResource>.Instance.Play("effect_shandian");
            }
        }

        private void PlayOneOnUI()
        {
            

        }

        public void StartPlay()
        {
            t = 0;
            enabled = true;
        }

        /// <summary>
        /// Angles 0–179 return the negative and 180–359 return 360 minus the angle, so 45 gives -45
        /// and 200 gives 160. Both mean the negated angle mod 360; inputs outside 0–359 come back
        /// unchanged.
        /// </summary>
        public float GetAngle(float angle)
        {
            float oldAngle = angle;
            if (0 <= oldAngle && oldAngle < 90)
            {
                return -oldAngle;
            }

            if (90 <= oldAngle && oldAngle < 180)
            {
                return -oldAngle;
            }

            if (180 <= oldAngle && oldAngle < 270)
            {
                return 360 - oldAngle;
            }

            if (270 <= oldAngle && oldAngle < 360)
            {
                return 360 - oldAngle;
            }
            return oldAngle;
        }
    }
}
