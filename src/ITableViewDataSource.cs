using UnityEngine;

/// <summary>
/// Cells are created or refilled per int index, while CellCount is a long.
/// </summary>
public interface ITableViewDataSource
{
    /// <summary>
    /// 回调设置数据数量
    /// </summary>
    long CellCount
    {
        get;
    }
    /// <summary>
    /// 回调设置cell位置的大小，可以严格保证最小范围
    /// </summary>
    Vector2 CellSize
    {
        get;
    }
    /// <summary>
    /// 回调创建cell位置
    /// </summary>
    GameObject CreateCell(int idx);
    /// <summary>
    /// 回调重设源cell数据
    /// </summary>
    GameObject ResetCell(GameObject go, int idx);
    /// <summary>
    /// 当cell 挂接 tableview系统的时候回调
    /// </summary>
    void OnAttachParent(GameObject go, int idx);
}
