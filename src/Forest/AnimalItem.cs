/*
 * Drives one animal on the 24-slot ring. Each frame it picks an idle clip while betting is open,
 * or a win or watch clip while results show, and it starts a new clip only once the current one
 * has stopped. After the ring stops, UpdateCurruntPosition turns the world Y rotation back into a
 * slot number in PositionId, and the move methods use that number to decide whether to flip the
 * animal 180 degrees. Every move method calls SavePosition first, which records the pose and
 * registers this animal as the result screen's CenterAnimal, so MoveBack can restore it later.
 */
using System;
using UnityEngine;
using DG.Tweening;
using Tools;

namespace Forest { 
    /// <summary>
    /// IsWinner must be set before results show, because Update reads it to choose between the
    /// award clip and the watch clip.
    /// </summary>
    public class AnimalItem : Item
    {
        /// <summary>
        /// BetAni and BetAniSpeed are parallel arrays: PlayBetAni uses one random index into both,
        /// so BetAniSpeed needs at least as many entries as BetAni.
        /// </summary>
        public string[] BetAni = new string[2];
        public float[] BetAniSpeed = new float[2];
        public string WatchAni;
        public float WatchAniSpeed=1;
        public string AwardAni;
        public float AwardAniSpeed=1;
        public byte animalType;

        public GameObject AnimalObject;
        public Animation AnimalAnimation;
        public GameObject FloorObject;
        public AnimationPlayType playtype;
        //是否为此轮中奖动物
        public bool IsWinner;
        public string CurrentAni;
        public float speed;
        /// <summary>
        /// Seconds left before the next idle clip may start. It is refilled with 0 or 1, because
        /// Random.Range with int arguments excludes the upper bound.
        /// </summary>
        public float Delay;
        Vector3 LocalPosition;
        Vector3 LocalEulerAngles;
        /// <summary>
        /// True between SavePosition and MoveBack, so MoveBack only restores a pose that was
        /// actually saved.
        /// </summary>
        bool PositionChange;
        /// <summary>
        /// Seconds accumulated by WaintingSendes since it last returned true.
        /// </summary>
        float t;
        #region monobehavior impl
        void Start()
        {
            FindChild();
            Delay = UnityEngine.Random.Range(0, 2);
        }
        void FindChild()
        {
            AnimalObject = transform.Find("RotateCheck/AnimalObject").gameObject;
            FloorObject = transform.Find("RotateCheck/yuantai").gameObject;
            AnimalAnimation = AnimalObject.GetComponent<Animation>();
        }
        void Update()
        {
            // Returning while a clip plays lets each clip finish before another is chosen, so this
            // also holds off the result clips until the idle clip ends.
            if (IsPlaying)
            {
                return;
            }
            if (SystemControl.Instance == null)
            {
                return;
            }
            bool IsBetarea = SystemControl.Instance.BetAllowable;
            bool IsShow = SystemControl.Instance.IsShowAnimation;
            if (IsBetarea)
            {
                //开始下注则，播放等待动画
                Delay -= Time.deltaTime;
                // The countdown staggers the animals: each one waits its own 0 or 1 second after
                // its last clip ends before picking a new one.
                if (Delay >= 0)
                {
                    return;
                }
                PlayBetAni();
                Delay = UnityEngine.Random.Range(0, 2);
            }
            else if (IsShow)
            {
                //播放结果动画
                if (IsWinner)
                {
                    PlayRewardAni();
                }
                else
                {
                    PlayWatchAni();
                }
            }
        }
        #endregion
        public enum AnimationPlayType
        { 
            //等待下注动画
            BetWaiting,
            //观看结果动画
            Watch,
            //中奖动画
            Award
        }
        public  void PlayBetAni() {
            int index = UnityEngine.Random.Range(0, BetAni.Length);
            string ani = BetAni[index];
            float speed = BetAniSpeed[index];
            PlayAni(ani, speed);
            playtype = AnimationPlayType.BetWaiting;
        }

        public void PlayRewardAni() {
            // Stops whatever clip is running, so the award clip starts at once when this is called
            // from outside Update.
            AnimalAnimation.Stop();
            PlayAni(AwardAni, AwardAniSpeed);
            playtype = AnimationPlayType.Award;
        }
        public void PlayWatchAni() {
            PlayAni(WatchAni, WatchAniSpeed);
            playtype = AnimationPlayType.Watch;
        }
        public void PlayAni(string ani, float speed) {
            CurrentAni = ani;
            this.speed = speed;
            // The clip name must exist in AnimalAnimation. The speed is set on its state before
            // Play so that it applies from the first frame.
            AnimalAnimation[ani].speed=speed;
            AnimalAnimation.Play(ani);
        }
        public bool IsPlaying {
            get { return AnimalAnimation.isPlaying; }
        }
        /// <summary>
        /// Scales the animal vertically from its world Y rotation: half the angle modulo 360 goes
        /// through AngleToRadian and then Mathf.Sin, so the Y scale (1 + sin) * 2 stays between 0
        /// and 4.
        /// </summary>
        void SetScale() {
            float angle = transform.eulerAngles.y;
            float tan = (angle % 360) / 2;
            float radian = Toolkit.Instance.AngleToRadian(tan);
            AnimalObject.transform.localScale = new Vector3(1,(1 + Mathf.Sin(radian)) * 2,1 );
        }

	    public void PrintEulerAngles()
	    {
            Debug.Log(transform.eulerAngles);
	    }

        /// <summary>
        /// Maps the ring rotation to a slot at 15 degrees per slot. A Y of 45 gives 45 / 15 = 3 and
        /// slot 24 - 3 = 21, while 0 or 355 (which rounds to 24) gives 24, wrapped to 0. The
        /// whole-degree value is also stored in angle.
        /// </summary>
        public void UpdateCurruntPosition()
        {
            int a = (int)( transform.eulerAngles.y);
            angle = a;
            float centerangle= GetCenterAngle();
            float b = a / centerangle;
            int c = Mathf.RoundToInt(b);
            int d = 24 - c;
            if (d == 24)
            {
                d = 0;
            }
            PositionId = d;
        }
        public void MoveToCenterMyItween(float time)
        {
            // Saving first lets MoveBack return the animal to its ring slot afterwards.
            SavePosition();
            Vector3 centerposition = new Vector3(0, 3, 0);
            DG.Tweening.Sequence mySequence= DOTween.Sequence();
            // The sequence first shakes the scale for one second and then runs the path; the
            // rotation below is joined to the path, not to the shake.
            Tweener pathTween = transform.DOShakeScale(1, 0.1f, 10, 90);
            mySequence.Append(pathTween);

            Vector3 position = transform.localPosition;

            //绘制曲线
            Vector3 wayPoint2 = (position + centerposition)*0.5f + new Vector3(0,10,0);
            Vector3 ControlPoint1 = (position + wayPoint2) * 0.5f;
            Vector3 ControlPoint2 = (centerposition + wayPoint2) * 0.5f;
            Bezier bezier = new Bezier(position, ControlPoint1, ControlPoint2, centerposition);
            //10倍节点密集度
            Vector3[] wayPoints = new Vector3[100];
            // The samples run from t = 0 to 0.99, so the last waypoint stops short of the centre;
            // CenterReset on completion snaps the animal exactly onto (0,3,0).
            for (int i = 0; i < 100; i++)
            {
                Vector3 tempPosition = bezier.GetPointAtTime(i * 0.01f);
                wayPoints[i] = tempPosition;
            }

            Tweener t2 = transform.DOLocalPath(wayPoints, time);
            t2.OnComplete(CenterReset);
            mySequence.Append(t2);
            //当停止位置为行进路线在后侧是的进行180度翻转
            if (PositionId <= 6 || PositionId >= 18)
            {
                Vector3 tempEulerAngles = new Vector3(0, 180, 0) + transform.localEulerAngles;
                Tweener t3 = transform.DOLocalRotate(tempEulerAngles, time);
                t3.SetDelay(0.1f);
                mySequence.Join(t3);
            }
        }

        public void MoveToCenter(float time)
        {
            SavePosition();

            Vector3 lcoalposition = new Vector3(0, 3, 0);
            Tweener tween=transform.gameObject.transform.DOLocalMove(lcoalposition, time);
            tween.SetDelay(0.1f);
            // OnUpdate calls MoveFinished on every tween frame, so the main camera keeps looking
            // at the animal throughout the move.
            tween.OnUpdate(MoveFinished);
        }

        /// <summary>
        /// Reaches the same end pose as MoveToCenterMyItween without tweens: it saves the pose,
        /// applies the same half-turn rule, then snaps to the centre.
        /// </summary>
        public void MoveToCenterimmediately()
        {
            SavePosition();
            Vector3 startPosition = transform.position;
            //同方向旋转
            if(PositionId<=6||PositionId>=18){
            Vector3 temp = new Vector3(0, 180, 0) + transform.localEulerAngles;
            transform.localEulerAngles = temp;
            }

            CenterReset();
        }
        void CenterReset()
        {
            transform.localPosition = new Vector3(0, 3, 0);
        }
        public void MoveFinished()
        {
            MainCaremaControl.Instance.transform.LookAt(AnimalObject.transform);
        }

        /// <summary>
        /// A second SavePosition before MoveBack overwrites the stored pose, so MoveBack restores
        /// only the most recent one.
        /// </summary>
        public void MoveBack()
        {
            if (!PositionChange)
            {
                return;
            }
            transform.localPosition = LocalPosition;
            transform.localEulerAngles = LocalEulerAngles;
            PositionChange = false;
        }

        void SavePosition()
        {
            PositionChange = true;
            State_ShowResultUI.GetInstance().CenterAnimal = this;
            LocalPosition = transform.localPosition;
            LocalEulerAngles = transform.localEulerAngles;
        }
        /// <summary>
        /// Returns true about once per second when called every frame. t grows by deltaTime and
        /// resets to 0 on reaching 1, dropping any excess, so 0.98 + 0.03 yields true and sets t to
        /// 0.
        /// </summary>
        public bool WaintingSendes() {
            t += Time.deltaTime;
            if (t >= 1)
            {
                t = 0;
                return true;
            }
            return false;
        }
       
        public override bool IsRightType(byte stype)
        {
            bool result = animalType == stype;
            return result;
        }

        public Animal GetAnimalType()
        {
            // Casts the stored byte to Animal without a range check.
            Animal result =(Animal)animalType;
            return result;
        }
        
    }
}
