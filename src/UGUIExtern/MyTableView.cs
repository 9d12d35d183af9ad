/*
 * Rebuilds the whole list each time a data source is assigned. It destroys the old cells, then
 * asks the source for a cell size, a count and one cell per index. Each cell goes under the scroll
 * content, pinned to the top centre and moved down by its index times the cell height. The content
 * height is then set to fit every cell.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace UGUIExtern
{
    /// <summary>
    /// 列表视图
    /// A vertical list in a ScrollRect whose cells come from a data source: setting the source
    /// rebuilds one cell per index, stacked from the top at the source's cell size.
    /// </summary>
    public class MyTableView : MonoBehaviour
    {
        private ITableViewDataSource _DataSource;
        private List<GameObject> _Cells = new List<GameObject>();

        public ITableViewDataSource DataSourceDelegate
        {
            get { return _DataSource; }
            set
            {
                _DataSource = value;
                ReloadData();
            }
        }

        public void ReloadData()
        {
            for (int i = 0; i < _Cells.Count; i++)
            {
                Destroy(_Cells[i]);
            }
            _Cells.Clear();
            // With no source, the list stays empty once the old cells are gone.
            if (_DataSource == null)
            {
                return;
            }

            ScrollRect scroll = GetComponent<ScrollRect>();
            // Falls back to this object's own RectTransform when there is no ScrollRect, or when
            // the ScrollRect has no content.
            RectTransform content = (scroll != null && scroll.content != null) ? scroll.content : transform as RectTransform;
            Vector2 size = _DataSource.CellSize;
            int count = (int)_DataSource.CellCount;
            for (int idx = 0; idx < count; idx++)
            {
                // CreateCell must return an object, because its transform is used at once.
                GameObject cell = _DataSource.CreateCell(idx);
                cell.transform.SetParent(content, false);
                RectTransform rect = cell.transform as RectTransform;
                if (rect != null)
                {
                    rect.anchorMin = new Vector2(0.5f, 1f);
                    rect.anchorMax = new Vector2(0.5f, 1f);
                    rect.pivot = new Vector2(0.5f, 1f);
                    // With a cell height of 80, index 0 sits at y 0 and index 2 at y -160. x stays
                    // 0 on the top-centre anchor.
                    rect.anchoredPosition = new Vector2(0f, -idx * size.y);
                }
                _DataSource.OnAttachParent(cell, idx);
                _Cells.Add(cell);
            }
            if (content != null)
            {
                // Only the height changes: three cells of height 80 give 240, and the width is
                // kept.
                content.sizeDelta = new Vector2(content.sizeDelta.x, count * size.y);
            }
        }
    }
}
