// Stand-in for the Unity engine: GridLayoutGroup. It holds its cell settings and works out its
// preferred size from its active children as Unity does.
namespace UnityEngine.UI
{
    public class GridLayoutGroup : LayoutGroup
    {
        public enum Corner
        {
            UpperLeft = 0,
            UpperRight = 1,
            LowerLeft = 2,
            LowerRight = 3
        }

        public enum Axis
        {
            Horizontal = 0,
            Vertical = 1
        }

        public enum Constraint
        {
            Flexible = 0,
            FixedColumnCount = 1,
            FixedRowCount = 2
        }

        private Vector2 m_CellSize = new Vector2(100, 100);
        private Vector2 m_Spacing = Vector2.zero;
        private int m_ConstraintCount = 2;

        public Corner startCorner { get; set; }
        public Axis startAxis { get; set; }
        public Constraint constraint { get; set; }

        public Vector2 cellSize
        {
            get { return m_CellSize; }
            set { m_CellSize = value; }
        }

        public Vector2 spacing
        {
            get { return m_Spacing; }
            set { m_Spacing = value; }
        }

        public int constraintCount
        {
            get { return m_ConstraintCount; }
            set { m_ConstraintCount = Mathf.Max(1, value); }
        }

        /// <summary>
        /// This is worked out anew on each read and leaves out padding, while Unity returns the
        /// value stored at its last layout pass, with the horizontal padding included.
        /// </summary>
        public override float preferredWidth
        {
            get
            {
                int count = rectChildren.Count;
                int columns;
                if (constraint == Constraint.FixedColumnCount)
                    columns = m_ConstraintCount;
                else if (constraint == Constraint.FixedRowCount)
                    columns = Mathf.CeilToInt(count / (float)m_ConstraintCount - 0.001f);
                else
                    columns = Mathf.CeilToInt(Mathf.Sqrt(count));
                return (cellSize.x + spacing.x) * columns - spacing.x;
            }
        }

        public override float preferredHeight
        {
            get
            {
                int count = rectChildren.Count;
                int rows;
                if (constraint == Constraint.FixedColumnCount)
                {
                    rows = Mathf.CeilToInt(count / (float)m_ConstraintCount - 0.001f);
                }
                else if (constraint == Constraint.FixedRowCount)
                {
                    rows = m_ConstraintCount;
                }
                else
                {
                    // Unity takes the horizontal padding off this width before counting the
                    // columns that fit.
                    float width = rectTransform.rect.width;
                    int cellCountX = Mathf.Max(1, Mathf.FloorToInt((width + spacing.x + 0.001f) / (cellSize.x + spacing.x)));
                    rows = Mathf.CeilToInt(count / (float)cellCountX);
                }
                return (cellSize.y + spacing.y) * rows - spacing.y;
            }
        }
    }
}
