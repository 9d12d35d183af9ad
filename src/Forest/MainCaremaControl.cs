/*
 * Unity component that drives the scene camera with DOTween. Yaw is applied to the parent
 * transform, while position and tilt are tweened on the camera itself. Awake publishes the
 * component as the static Instance. Start caches the parent and calls init, which kills running
 * tweens and restores the inspector start pose; init needs Parent, so it must not run before
 * Start. The rotate methods turn the parent so that a given ring slot faces the camera, and
 * MoveDown and ZoomOut tween to poses read from Datacinfig arrays.
 */
using UnityEngine;
using DG.Tweening;
using Tools;
using EventHandleModel;

namespace Forest
{
    public class MainCaremaControl : MonoBehaviour
    {
        static public MainCaremaControl Instance;

        private Transform Parent;
        public Vector3 StartPosition;
        public Vector3 StartEulerAngles;

        void Awake()
        {
            Instance = this;
        }

        void Start()
        {
            Parent = transform.parent;
            init();
        }

        public void LookToAnimal(int position, float time)
        {
            // Turns the camera to face the animal at this slot over time seconds, without moving
            // it.
            AnimalItem tempAnimal = AnimalItemControl.Instance.GetSpecifyAnimal(position);
            transform.DOLookAt(tempAnimal.transform.position, time);
        }

        //旋转镜头到看向指定方向
        public void RotateToLookAtAnimal(int position, float time)
        {
            //位置为零则直接返回
            int rotate = GetRotateAngle(position);
            // A zero angle means the opposite slot is 0; the parent keeps whatever yaw it already
            // has.
            if (rotate == 0) return;
            // The parent gets the negated angle as its yaw, easing out after a 0.1 s delay;
            // RotateMode.Fast takes the shortest way round.
            Parent.DOLocalRotate(new Vector3(0, -rotate, 0), time, RotateMode.Fast).SetEase(Ease.OutQuart).SetDelay(0.1f);
        }
        public void RotateToLookAtAnimalImmediately(int Position)
        {
            int rotate = GetRotateAngle(Position);
            if (rotate == 0) return;
            // Same target yaw as RotateToLookAtAnimal, set at once with no tween.
            Parent.transform.eulerAngles = new Vector3(0, -rotate, 0);
        }

        //获得对应旋转角度
        public int GetRotateAngle(int position)
        {
            Toolkit tk = Toolkit.Instance;

            // Slots are 15 degrees apart, with 24 slots in the ring. Examples: opposite slot 5
            // gives 75; slot 14 gives 24-14=10, so 150; slot 20 gives 4, so 60, negated to -60.
            // Slots 11 to 17 stay positive, for example slot 11 gives 13*15=195.
            int rposition = tk.GetOppositePosition(position);

            //如果位置为0则返回
            if (rposition == 0)
            {
                return 0;
            }
            int absP = rposition;
            if (rposition > 10)
            {
                absP = 24 - rposition;
            }

            int rotate = absP * 15;

            if (rposition >= 18)
            {
                rotate = rotate * (-1);
            }

            return rotate;

        }

        //直接看像中间点
        public void LookAtPositon(Transform t)
        {
            transform.LookAt(t);
        }

        public void init()
        {
            // Kills tweens still running on the camera so that they cannot overwrite the reset
            // pose.
            transform.DOKill();

            // The parent carries the yaw, so zeroing it undoes RotateToLookAtAnimal.
            Parent.eulerAngles = Vector3.zero;
            transform.localPosition = StartPosition;
            transform.localEulerAngles = StartEulerAngles;

        }

        //看向中心
        public void LookAtCenter()
        {
            transform.LookAt(new Vector3(Datacinfig.Center[0], Datacinfig.Center[1], Datacinfig.Center[2]));
        }

        public void MoveDown(float time,float delay = 0,AnimalItem lookAt = null)
        {
            // Entries 0 to 2 of MoveDown are the local position and entries 3 to 5 are the local
            // Euler angles.
            Vector3 pos3d = new Vector3(Datacinfig.MoveDown[0], Datacinfig.MoveDown[1], Datacinfig.MoveDown[2]);
            Vector3 rot3d = new Vector3(Datacinfig.MoveDown[3], Datacinfig.MoveDown[4], Datacinfig.MoveDown[5]);

            Tweener move = transform.DOLocalMove(pos3d, time);
            Tweener rotate = transform.DOLocalRotate(rot3d, time, RotateMode.Fast);

            Sequence s = DG.Tweening.DOTween.Sequence();

            // The sequence order is: wait for delay, then an optional 0.5 s turn toward lookAt,
            // then move and rotate together over time seconds.
            s.AppendInterval(delay);
            if (lookAt != null)
            {
                Tweener lookat = transform.DOLookAt(lookAt.transform.position, 0.5f);
                s.Append(lookat);
            }
            
            s.Append(move);
            s.Join(rotate);          

        }
        
        public void ZoomOut(float time)
        {
            // ZoomOut uses the same six-value layout as MoveDown and starts its move and rotate
            // together at once.
            Vector3 pos3d = new Vector3(Datacinfig.ZoomOut[0], Datacinfig.ZoomOut[1], Datacinfig.ZoomOut[2]);
            Vector3 rot3d = new Vector3(Datacinfig.ZoomOut[3], Datacinfig.ZoomOut[4], Datacinfig.ZoomOut[5]);

            Tweener move = transform.DOLocalMove(pos3d, time);
            Tweener rotate = transform.DOLocalRotate(rot3d, time, RotateMode.Fast);

            Sequence s = DG.Tweening.DOTween.Sequence();

            s.Append(move);
            s.Join(rotate);

        }

    }
}
