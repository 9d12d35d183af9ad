/*
 * On click, finds the local player's platform and sets it to the maximum bullet multiple. The
 * logic seat is first converted to a view seat when IsViewTran is true, because
 * FishGameUI.platforms is indexed by view seat.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MaxBulletClick : MonoBehaviour,IPointerClickHandler
{

    public void OnPointerClick(PointerEventData eventData)
    {
        int myLSId = -1;
        int viewId = -1;
        myLSId = EastSeaCatching.GameLogicTable.Instance.myInfo.LogicSeat;
        viewId = myLSId;
        if (EastSeaCatching.GameLogicTable.Instance.IsViewTran())
        {
            viewId = EastSeaCatching.GameLogicTable.Instance.LogicToViewSeatNoForFish(viewId);
        }

        var platform = EastSeaCatching.FishGameUI.instance.platforms[viewId].GetComponent<EastSeaCatching.ShootPlatform>();
        platform.MaxBullet();
    }
}
