/*
 * Feeds the notice list from ActivityDataManager: the cell count is the notice count, and each
 * recycled cell is filled with the notice at its index. The cell whose notice Id equals the
 * inherited _SelectId is made non-interactable and every other filled cell is re-enabled, so a
 * reused cell does not carry over the previous one's state.
 */
using UnityEngine;
using Tools;

/// <summary>
/// The notice page's data source: the same table feeding as the activity page, over the notices.
/// </summary>
public class NoticeDataSource : ActvitiesDataSource
{
    public override long CellCount
    {
        get
        {
            return HNSingleton<ActivityDataManager>.Instance.NoticeCount;
        }
    }

    public override GameObject ResetCell(GameObject go, int idx)
    {
        var cell = go.GetComponent<NoticeCell>();
        // An object without a NoticeCell is returned unchanged.
        if (cell != null)
        {
            cell.gameObject.SetActive(true);
            ActivityProtocol.NoticeData data = HNSingleton<ActivityDataManager>.Instance.NoticeAtIndex(idx);
            // A null notice leaves the cell active with its previous contents.
            if (data != null)
            {
                cell.SetNoticeData(data);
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
}
