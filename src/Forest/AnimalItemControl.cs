/*
 * Owns the ring of animal items. rotate spins the ring through RotateAdd by five full turns plus
 * the target slot's angle. EndRotate runs when the spin finishes or after RotateImmediately, and
 * it recomputes every item's PositionId so that position lookups match the stopped ring.
 * LayoutAgain stops all motion, zeroes the rotation and reorders the items to the server's
 * BaseAnimalOrder before calling ReInitPosition.
 */
using UnityEngine;
using Tools;
using DG.Tweening;

namespace Forest
{
    public class AnimalItemControl : ItemControl
    {
        /// <summary>
        /// Instance is set in Awake so other components can use it from their Start.
        /// </summary>
        public static AnimalItemControl Instance;
        public bool rotating;
        public int NextFirstAnimalPosition;
        [HideInInspector]
        public RotateAdd mrotate;

        void Awake()
        {
            Instance = this;      
        }

        void Start()
        {
            // If no RotateAdd is attached, Start logs an error and adds one, then registers
            // StartRotate and EndRotate as its start and finish callbacks.
            mrotate = GetComponent<RotateAdd>();
            if (mrotate == null)
            {
                Debug.LogError("[AnimalItemControl]没有找到RotateAdd");
                mrotate=gameObject.AddComponent<RotateAdd>() as RotateAdd;
            }

            mrotate.SetStartEvent(StartRotate);
            mrotate.SetFinishedEvent(EndRotate);
        }

        /// <summary>
        /// The turn is five full turns plus 15 degrees per slot: slot 3 gives 3 * 15 + 1800 = 1845
        /// degrees, which rotate and RotateImmediately apply as a negative Y turn.
        /// </summary>
        float GetRotateAngle(int NextFirstAnimalPosition) {
            AnimalItem loadItem = Items[0] as AnimalItem;
            float a = NextFirstAnimalPosition * loadItem.GetCenterAngle();
            return a + 1800;
        }

        public override void SetRadian()
        {
            radian = 18;
        }

        public void rotate(int NextFirstAnimalPosition,float time)
        {
            this.NextFirstAnimalPosition = NextFirstAnimalPosition;
            float angle = GetRotateAngle(NextFirstAnimalPosition);
            mrotate.StartRotate(time,Tools.HNSingleton<ReceiveData>.Instance.RotationTime,-angle,0);
        }
        /// <summary>
        /// Applies the same total turn at once, then calls EndRotate to refresh the slot numbers,
        /// just as a finished spin would.
        /// </summary>
        public void RotateImmediately(int NextFirstAnimalPosition) {
            float angle = GetRotateAngle(NextFirstAnimalPosition);
            Vector3 euler = transform.localEulerAngles;
            euler.y -= angle;
            transform.localEulerAngles = euler;
            EndRotate();
        }
        public void StartRotate()
        {
            this.rotating = true;
        }

        public void EndRotate()
        {
            // Items is expected to hold only AnimalItem entries.
            for (int i = 0; i < Items.Count; i++) {
                Item s = Items[i];
                AnimalItem ai = s as AnimalItem;
                ai.UpdateCurruntPosition();
            }
            rotating = false;
        }
        //强制暂停旋转
        public void StopRotate()
        {
            rotating = false;
            mrotate.StopRotate();
        }

        /// <summary>
        /// Does a linear search by PositionId, which is only current after EndRotate. Returns null
        /// and logs when no item holds that slot.
        /// </summary>
        public AnimalItem GetSpecifyAnimal(int position) {
            for (int i = 0; i < Items.Count; i++) {
                Item s = Items[i];
                AnimalItem ai = s as AnimalItem;
                if (ai.PositionId == position) {
                    return ai;
                }
            }
            Debug.LogError("没有找到动物:"+position);
            return null;
        }

        public void AnimalMoveToCenter(int position, float time) {
            AnimalItem ai = GetSpecifyAnimal(position);
            ai.MoveToCenterMyItween(time);
        }

        public void AnimalMoveToCenterImmediately(int position) {
            AnimalItem ai = GetSpecifyAnimal(position);
            ai.MoveToCenterimmediately();
        }

        /// <summary>
        /// 动物层排序（根据赔率）
        /// 由播放特效后得到的结果排序需要重新排序
        /// 特效播放完成后进行该步骤可以提高炫酷度
        /// </summary>
        public override void ChangeItemsOrder()
        {
            // For each slot j, if the item there is not of the type in BaseAnimalOrder[j], the
            // last item of that type is found and ChangeItem is called with both indices. Slots
            // already checked are not revisited.
            for (int j = 0; j < Items.Count; j++)
            {
                Item s = Items[j];
                AnimalItem ai = s as AnimalItem;
                byte loadanimaltype = Tools.HNSingleton<ReceiveData>.Instance.BaseAnimalOrder[j];
                if (!ai.IsRightType(loadanimaltype))
                {
                    int lastindex = findLastIndex(loadanimaltype);
                    ChangeItem(j, lastindex);
                }
            }
        }
        
        /// <summary>
        /// Returns -1 and logs when no item has the requested type.
        /// </summary>
        int findLastIndex(byte animaltype)
        {
            int lastindex = Items.FindLastIndex((Item obj) =>
            {
                AnimalItem animal = obj as AnimalItem;
                return animal.IsRightType(animaltype);
            });
            if (lastindex >= Items.Count || lastindex < 0)
            {
                lastindex = -1;
                Debug.LogError("no find animal->animaltype:"+animaltype);
            }
            return lastindex;
        }

        public void LayoutAgain()
        {
            // Kills the tweens on the ring and stops RotateAdd before zeroing the rotation, so a
            // running spin cannot overwrite the reset.
            transform.DOKill();
            StopRotate();
            //ResetTransform
            transform.localEulerAngles=Vector3.zero;
            ChangeItemsOrder();
            ReInitPosition();
        }

    }
}
