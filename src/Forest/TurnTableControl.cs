/*
 * Component that turns the pointer of a 24-slot turntable and plays its "Display" animation.
 * GetRotateAngle turns a target slot into a rotation amount measured from the stored
 * CurruntPosition, and then updates that position. rotate passes the amount to a RotateAdd
 * component, whose start and finish callbacks set the rotating flag that SystemControl polls.
 * SetPointPosition instead snaps straight to a slot from a zeroed pose. FindChild runs from Start
 * and must come before any rotation or animation call, because it supplies the pointer child, its
 * Animation and the RotateAdd.
 */
using UnityEngine;
using DG.Tweening;

namespace Forest
{
    public class TurnTableControl : MonoBehaviour
    {

        static public TurnTableControl Instance;
        //是否正在转动，因为转动有延迟，这里用来延长旋转的时间
        public bool rotating = false;

        private Transform turning;

        //动态旋转
        RotateAdd mrotate;

        //存储当前位置
        public int CurruntPosition = 0;

        //动画组件
        Animation Ani = null;

        void Awake()
        {
            Instance = this;
        }
        // Use this for initialization
        void Start()
        {
            FindChild();

            // These callbacks are registered after FindChild because mrotate is only assigned
            // there.
            mrotate.SetStartEvent(StartRotate);
            mrotate.SetFinishedEvent(EndRotate);

        }

        //找到组件
        private void FindChild()
        {
            turning = transform.Find("zhizhen");
            // The Animation is taken from the child named "zhizhen"; a missing child makes this
            // line throw.
            Ani = turning.GetComponent<Animation>();

            //脚本旋转组件
            mrotate = GetComponent<RotateAdd>();
            if (mrotate == null)
            {
                // Uses an existing RotateAdd on this object, or adds one.
                mrotate = gameObject.AddComponent<RotateAdd>();
            }
        }
        
        //得到旋转角度
        private float GetRotateAngle(int NextPosition)
        {
            // With 15 degrees per slot: going from 2 to 5 gives 45, so 360-45=315, plus 1800 is
            // 2115. Going from 5 to 2 gives 45, then 315, then 360-315=45, plus 1800 is 1845.
            // Staying on the same slot gives 360+1800=2160. The part before the extra 1800 always
            // lies in (0, 360].
            float distance = 0.0f;

            //每格的角度
            float temp = GetCenterAngle(true);

            //下一个旋转的位置
            if (NextPosition >= CurruntPosition)
            {
                distance = (NextPosition - CurruntPosition) * temp;
            }
            else
            {
                distance = (CurruntPosition - NextPosition) * temp;
                distance = 360.0f - distance;
            }
            distance = 360.0f - distance;

            //保存下当前的位置
            CurruntPosition = NextPosition;

            //初始加五圈
            return distance + 1800f;
        }


        //设置指针的位置
        public void SetPointPosition(int NextPosition)
        {
            // The start is reset to slot 0 and zero yaw, so the angle is measured from slot 0 and
            // not from the previous position.
            CurruntPosition = 0;
            transform.localEulerAngles = Vector3.zero;

            float angle = GetRotateAngle(NextPosition);
            // Modulo drops the full turns. For example, slot 5 gives 285+1800=2085, which becomes
            // 285 after modulo; slot 0 gives 2160, which becomes 0. The result is rounded to whole
            // degrees.
            angle = angle % 360;
            int intangle = Mathf.RoundToInt(angle);
            Vector3 v = transform.localEulerAngles;
            v.y =  intangle;
            transform.localEulerAngles = v;
        }

        //旋转轮盘
        public void rotate(int NextPosition, float time)
        {

            //正常速度旋转
            float distance = GetRotateAngle(NextPosition);            
            // GetRotateAngle has already moved CurruntPosition to the target before the animation
            // starts.
            mrotate.StartRotate(time, ReceiveData.Instance.RotationTime, distance);
        }

        //立即旋转
        public void RotateImmediately(int NextPosition)
        {
            SetPointPosition(NextPosition);
        }

        //开始旋转
        public void StartRotate()
        {
            rotating = true;
        }

        //旋转结束
        public void EndRotate()
        {
            rotating = false;
        }

        //停止旋转
        public void StopRotate()
        {
            // The flag is cleared first, so pollers see the table as stopped even if RotateAdd
            // does not call EndRotate.
            EndRotate();
            mrotate.StopRotate();
        }
        
        //获得中点
        public float GetCenterAngle(bool IsNormal)
        {
            if (IsNormal)
            {
                //每一个的中间度数
                return 360 / 24.0f;
            }
            // This is integer division, so it yields 32 and not 32.7.
            return 360 / 11;
        }

        //显示集体指针
        public void DisplayStage()
        {
            AnimationState aniS = Ani["Display"];
            // Plays Display from the beginning at half speed.
            Ani["Display"].normalizedTime = 0;
            Ani["Display"].speed = 0.5f;
            Ani.Play("Display");
        }

        //显示表演画面
        public void DisplayedStage()
        {
            // Jumps to 90% of Display, so only its final part plays.
            Ani["Display"].normalizedTime = 0.9f;
            Ani.Play("Display");
        }

        //指针复原
        public void ReSetState()
        {
            // Plays Display backward from its end at normal speed, returning the pointer to the
            // animation's start pose.
            Ani["Display"].normalizedTime = 1.0f;
            Ani["Display"].speed = -1.0f;
            Ani.Play("Display");
        }

    }
}
