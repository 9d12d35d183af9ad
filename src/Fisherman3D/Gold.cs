/*
 * Animates a gold pickup that waits 1.2 s, moves with iTween to the seat's coinFrm1 in 0.3 s, and
 * on arrival credits the score to that seat's platform and spawns a CoinItem there. GetInstance
 * loads the prefab under UIBase's goldList, stores the platform, seat and amounts, and starts the
 * coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
namespace Fisherman3D {
public class Gold : MonoBehaviour
{
    private Gun gun;
    private int seatID;
    private long lastScore;
    private long getScore;
    private GunPlatform gunplat;
    public static Gold GetInstance(GunPlatform plat, Vector3 pos, int seat, long lastScoreAll,long getScore)
    {
        GameObject go = ResourcesLoader.instance.Load("Score/Gold_1", UIBase.instance.goldList);
        go.transform.position = pos;

        Gold item = go.GetComponent<Gold>();
        item.gun = plat.gun;
        item.gunplat = plat;
        item.seatID = seat;
        item.getScore = getScore;
        item.lastScore = lastScoreAll;

        if (item == null)
        {
            return null;
        }
        item.ShowGold();

        return item;
    }
 
    IEnumerator WaitShow()
    {
        yield return new WaitForSeconds(1.2f);

         Vector3 v = gunplat.coinFrm1.position;
        Hashtable args = new Hashtable();
        args.Add("position",v);
        args.Add("easeType", iTween.EaseType.linear);
        args.Add("time", 0.3f);
        // iTween calls ItweenAnimationEnd on this object by name when the move ends, so renaming
        // that method would stop the credit.
        args.Add("oncomplete", "ItweenAnimationEnd");
        iTween.MoveTo(this.gameObject, args);
    }
    public void ShowGold()
    {
         StartCoroutine("WaitShow");
    }

    void ItweenAnimationEnd()
    {
        Destroy(this.gameObject);
        RoomInterface.RoomPlayer player = GameLogicTable.Instance.GetUserByDeskStation(seatID);
        // The credit happens only while a player is found at the seat, and the platform is looked
        // up again by seatID in UIBase.platforms rather than taken from gunplat.
        if (player != null)
        {
            int laSeat = -1;
            laSeat = seatID;
            UIBase.instance.platforms[laSeat].AddScore(getScore);
            CoinItem.GetInstance(UIBase.instance.platforms[laSeat]);
        }
    }
}
}
