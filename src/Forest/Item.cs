/*
 * Base class for ring slots. init places an item at slot id on a circle of the given radius, 15
 * degrees per slot, turns it by the negated angle and then lets the subclass run initOther.
 * Subclasses supply IsRightType to match their type byte.
 */
using DG.Tweening;
using Tools;
using UnityEngine;

namespace Forest
{
    public abstract class Item:MonoBehaviour
    {
        public float angle;
        public int PositionId;
        public abstract bool IsRightType(byte stype);

        public void Initone(float radius,float angle)
        {
            transform.DOKill();
            float radian = Toolkit.Instance.AngleToRadian(angle);
            // Slot 6 is at 90 degrees, so x = 0 and z = radius.
            float x = radius * Mathf.Cos(radian);
            float z = radius * Mathf.Sin(radian);
            
            float angleY = GetAngle(angle);
            transform.localPosition = new Vector3(x, 0, z);
            transform.localEulerAngles = new Vector3(0, angleY, 0);
            // Stores the world Y angle, which includes any parent rotation.
            this.angle = transform.eulerAngles.y;
        }

        public void init(int id, float radius)
        {
            this.PositionId = id;
            float newangle = GetCenterAngle() * id;
            Initone(radius, newangle);
            initOther();
        }


        public virtual float GetCenterAngle()
        {
            int i = GetItem();
            // This is integer division: 360 / 24 = 15.
            return 360 / i;
        }

        public virtual  int GetItem() {
            return 24;
        }

        /// <summary>
        /// Returns the negated angle, written as 360 - angle from 180 onward (200 gives 160, the
        /// same heading as -200). Angles outside 0 to 360 are returned unchanged.
        /// </summary>
        public  virtual float GetAngle(float angle)
        {
            float nowangle = angle;
            if (0 <= nowangle && nowangle < 90)
            {
                return -nowangle;
            }
            else if (90 <= nowangle && nowangle < 180)
            {
                return -nowangle;
            }
            else if (180 <= nowangle && nowangle < 270)
            {
                return 360 - nowangle;
            }
            else if (270 <= nowangle && nowangle < 360)
            {
                return 360 - nowangle;
            }
            return nowangle;
        }

        public virtual void initOther()
        {

        }

    }
}
