// Stand-in for the Unity engine: RectTransform, a Transform laid out by anchors, pivot and size within
// its parent's rect. The anchored position is kept; localPosition follows from it.
using System;

namespace UnityEngine
{
    /// <summary>
    /// The layout formulas follow Unity's. GetLocalCorners and GetWorldCorners write into the array
    /// without Unity's check: in this stub, a null array, or one with fewer than four elements,
    /// throws. Unity instead logs an error and leaves the array untouched.
    /// </summary>
    public sealed class RectTransform : Transform
    {
        public enum Axis
        {
            Horizontal = 0,
            Vertical = 1
        }

        public enum Edge
        {
            Left = 0,
            Right = 1,
            Top = 2,
            Bottom = 3
        }

        Vector2 anchorMinValue = new Vector2(0.5f, 0.5f);
        Vector2 anchorMaxValue = new Vector2(0.5f, 0.5f);
        Vector2 anchoredPositionValue;
        Vector2 sizeDeltaValue = new Vector2(100f, 100f);
        Vector2 pivotValue = new Vector2(0.5f, 0.5f);

        internal RectTransform() { }

        public Vector2 anchorMin { get { return anchorMinValue; } set { anchorMinValue = value; } }
        public Vector2 anchorMax { get { return anchorMaxValue; } set { anchorMaxValue = value; } }
        public Vector2 anchoredPosition { get { return anchoredPositionValue; } set { anchoredPositionValue = value; } }
        public Vector2 sizeDelta { get { return sizeDeltaValue; } set { sizeDeltaValue = value; } }
        public Vector2 pivot { get { return pivotValue; } set { pivotValue = value; } }

        public Vector3 anchoredPosition3D
        {
            get { return new Vector3(anchoredPositionValue.x, anchoredPositionValue.y, localPositionValue.z); }
            set { anchoredPositionValue = new Vector2(value.x, value.y); localPositionValue.z = value.z; }
        }

        public Vector2 offsetMin
        {
            get { return anchoredPositionValue - Vector2.Scale(sizeDeltaValue, pivotValue); }
            set
            {
                Vector2 offset = value - offsetMin;
                sizeDeltaValue -= offset;
                anchoredPositionValue += Vector2.Scale(offset, Vector2.one - pivotValue);
            }
        }

        public Vector2 offsetMax
        {
            get { return anchoredPositionValue + Vector2.Scale(sizeDeltaValue, Vector2.one - pivotValue); }
            set
            {
                Vector2 offset = value - offsetMax;
                sizeDeltaValue += offset;
                anchoredPositionValue += Vector2.Scale(offset, pivotValue);
            }
        }

        Rect ParentRect()
        {
            RectTransform p = parentTransform as RectTransform;
            return p != null ? p.rect : new Rect(0f, 0f, 0f, 0f);
        }

        Vector2 AnchorReference()
        {
            Rect pr = ParentRect();
            float ax = anchorMinValue.x + (anchorMaxValue.x - anchorMinValue.x) * pivotValue.x;
            float ay = anchorMinValue.y + (anchorMaxValue.y - anchorMinValue.y) * pivotValue.y;
            return new Vector2(pr.x + pr.width * ax, pr.y + pr.height * ay);
        }

        public override Vector3 localPosition
        {
            get
            {
                Vector2 a = AnchorReference() + anchoredPositionValue;
                return new Vector3(a.x, a.y, localPositionValue.z);
            }
            set
            {
                anchoredPositionValue = new Vector2(value.x, value.y) - AnchorReference();
                localPositionValue = value;
            }
        }

        public Rect rect
        {
            get
            {
                Rect pr = ParentRect();
                Vector2 size = new Vector2(pr.width * (anchorMaxValue.x - anchorMinValue.x), pr.height * (anchorMaxValue.y - anchorMinValue.y)) + sizeDeltaValue;
                return new Rect(-pivotValue.x * size.x, -pivotValue.y * size.y, size.x, size.y);
            }
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            int i = (int)axis;
            Rect pr = ParentRect();
            float parentSize = i == 0 ? pr.width : pr.height;
            Vector2 sd = sizeDeltaValue;
            sd[i] = size - parentSize * (anchorMaxValue[i] - anchorMinValue[i]);
            sizeDeltaValue = sd;
        }

        public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size)
        {
            int axis = (edge == Edge.Top || edge == Edge.Bottom) ? 1 : 0;
            bool end = edge == Edge.Top || edge == Edge.Right;
            float anchorValue = end ? 1f : 0f;
            Vector2 v = anchorMinValue; v[axis] = anchorValue; anchorMinValue = v;
            v = anchorMaxValue; v[axis] = anchorValue; anchorMaxValue = v;
            v = sizeDeltaValue; v[axis] = size; sizeDeltaValue = v;
            v = anchoredPositionValue;
            v[axis] = end ? -inset - size * (1f - pivotValue[axis]) : inset + size * pivotValue[axis];
            anchoredPositionValue = v;
        }

        public void GetLocalCorners(Vector3[] fourCornersArray)
        {
            Rect r = rect;
            fourCornersArray[0] = new Vector3(r.xMin, r.yMin, 0f);
            fourCornersArray[1] = new Vector3(r.xMin, r.yMax, 0f);
            fourCornersArray[2] = new Vector3(r.xMax, r.yMax, 0f);
            fourCornersArray[3] = new Vector3(r.xMax, r.yMin, 0f);
        }

        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            GetLocalCorners(fourCornersArray);
            for (int i = 0; i < 4; i++) fourCornersArray[i] = TransformPoint(fourCornersArray[i]);
        }
    }
}
