/*
 * Feeds the activity table: the cell count comes from the data manager, each cell is cloned from a
 * template whose RectTransform size sets the cell size, and reused cells are refilled by index
 * with the selected Id kept disabled.
 */
using UnityEngine;
using Tools;

public class ActvitiesDataSource : ITableViewDataSource
{
    virtual public long CellCount
    {
        get
        {
            return HNSingleton<ActivityDataManager>.Instance.ActivityCount;
        }
    }

    public Vector2 CellSize
    {
        get { return _CellSize; }
    }

    public GameObject CreateCell(int idx)
    {
        GameObject go = GameObject.Instantiate(_Model);

        return ResetCell(go, idx);
    }

    virtual public GameObject ResetCell(GameObject go, int idx)
    {
        var cell = go.GetComponent<ActivityCell>();
        if (cell != null)
        {
            // The window deactivates the template, so clones start inactive; activating before
            // SetActvityData runs the cell's Awake, which finds the child widgets the data is
            // written to.
            cell.gameObject.SetActive(true);
            ActivityProtocol.ActivityData data = HNSingleton<ActivityDataManager>.Instance.ActivityAtIndex(idx);
            if (data != null)
            {
                cell.SetActvityData(data);
                if (_SelectId == data.Id)
                {
                    cell.DisableEntry();
                }
                else
                {
                    cell.EnableEntry();
                }
            }
        }

        return go;
    }

    public void OnAttachParent(GameObject go, int idx)
    {
        go.transform.localScale = new Vector3(1, 1, 1);
    }

    public void SetModel(GameObject go)
    {
        _Model = go;

        if (_Model != null)
        {
            var rect = _Model.GetComponent<RectTransform>();
            if (rect != null)
            {
                _CellSize = rect.sizeDelta;
            }
        }
    }

    public void SetSelectId(uint id)
    {
        _SelectId = id;
    }

    private GameObject _Model;
    private Vector2 _CellSize = new Vector2();

    /// <summary>
    /// uint.MaxValue means no selection, so every filled cell is enabled unless an item carries
    /// that Id.
    /// </summary>
    protected uint _SelectId = uint.MaxValue;
}
