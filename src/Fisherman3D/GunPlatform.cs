/*
 * Holds one seat's on-screen state: the displayed score, bullet multiple, user name, floating win
 * tips, a prize popup and the three coin frames used by CoinItem and Gold. AddScore and
 * ReduceAndSyncMoney check GameConfig's per-seat killFishMessage counter and, once it is at or
 * below zero, replace the local score with that seat's GameConfig.fish_score. PlusBullet and
 * MinusBullet cycle the multiple between Gun.minMul and Gun.maxMul, and they act only for the
 * local player's seat.
 */
using UnityEngine;
using UnityEngine.UI;
using Tools;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
namespace Fisherman3D {
public class GunPlatform : MonoBehaviour
{
    public short seat;
    public Text score;
    public Transform gunTran;
    public Gun gun;
    public int bullet_mulriple;
    public Text UserName;
    /// <summary>
    /// This is the local running score, and it can be overwritten by fish_score once no kill
    /// credits are pending.
    /// </summary>
    private long currentScore = 0;
    public Transform coinFrm1;
    public Transform coinFrm2;
    public Transform coinFrm3;
    
    public Text prizeText;

    /// <summary>
    /// 显示奖金用的text
    /// </summary>
    private Text TipTemplate = null;

    public void OnEnable()
    {
        // Without a TipText child, TipTemplate stays null, and ShowTip then logs an error and
        // shows nothing.
        if (transform.FindChild("TipText") == null)
        {
            Debug.Log("null!" + transform);
            Debug.Log(transform.GetChild(transform.childCount - 1).gameObject.name);
            return;
        }

        TipTemplate = transform.FindChild("TipText/Template").GetComponent<Text>();
    }

    public void SetScore(long s)
    {
        currentScore = s;
        score.text = s + string.Empty;
    }


    public void ShowTip(long value)
    {
        if (TipTemplate == null)
        {
            Debug.LogError("找不到显示template" + name);
            return;
        }
        string tip = "+" + UtilsTool.GetMoneyStringByLong(value);
        
        // Each tip is a clone of the template. It floats 25 units up over 1 s, fades out during
        // its second half, and is destroyed after 1 s.
        GameObject go=Instantiate(TipTemplate.gameObject) as GameObject;
        go.transform.SetParent(TipTemplate.transform.parent);
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        go.SetActive(true);
        Destroy(go, 1);
        go.transform.DOLocalMoveY(25, 1);
        go.GetComponent<Text>().text = tip;
        go.GetComponent<Text>().DOFade(0, 0.5f).SetDelay(0.5f);
    }

	public void ReduceAndSyncMoney(int money)
	{
        currentScore -= money;
        
        // Only a counter at or below zero lets the deduction be replaced by the stored fish_score;
        // while kills are still pending, the locally reduced value is shown.
        if (GameConfig.Instance.killFishMessage[seat] <= 0)
        {
            GameConfig.Instance.killFishMessage[seat] = 0;
            if(GameConfig.Instance.fish_score[seat] !=currentScore)
            {
                currentScore = GameConfig.Instance.fish_score[seat];
            }
        }
        score.text = currentScore + string.Empty;
	}

    public void ReduceScore(int money)
    {
        currentScore -= money;
     
        score.text = currentScore + string.Empty;
    }

	public void AddScore(long money)
	{
        currentScore += money;
      
        // Each AddScore uses up one pending kill. When the count reaches zero, the locally summed
        // score gives way to fish_score, so the display takes the stored total.
        GameConfig.Instance.killFishMessage[seat]--;
        if (GameConfig.Instance.killFishMessage[seat] <= 0)
        {
            GameConfig.Instance.killFishMessage[seat] = 0;
            if (GameConfig.Instance.fish_score[seat] != currentScore)
            {
                currentScore = GameConfig.Instance.fish_score[seat];
            }
        }
		score.text = currentScore + string.Empty;
	}
    
    public void InitData()
    {
        // Only a zero multiple is set to Gun.minMul, so a choice already made survives repeated
        // calls.
        if (bullet_mulriple != 0)
            return;

        SetMulitple(Gun.minMul);
    }

    public void SetMulitple(int multiple)
    {
        bullet_mulriple = multiple;
        if (gun != null)
        gun.buttetNumberShow();

    }

    public void ShowEnterAnime()
    {
        // The child is hidden first, and ShowAnime then shows it for 3 s; a second call starts
        // another coroutine alongside any that is still running.
        Transform anime = transform.FindChild("EnterShow");
        anime.gameObject.SetActive(false);
        StartCoroutine(ShowAnime(anime));
    }
    IEnumerator ShowAnime(Transform anime)
    {
        anime.gameObject.SetActive(true);
        yield return new WaitForSeconds(3);
        anime.gameObject.SetActive(false);
    }

    


    public long GetScore()
    {
        return currentScore;
    }

    public void AddGun(Gun g)
    {
        gun = g;
    }

    public void SetUserName(string nickname)
    {
        UserName.text = nickname;
        
    }
    public void PlusBullet()
    {
        if (seat != GameLogicTable.Instance.myInfo.LogicSeat)
            return;
        // Wraps past the maximum to the minimum: with min 10, step 10 and max 100, a multiple of
        // 100 becomes 110 and then 10.
        bullet_mulriple += Gun.mulStep;
        if (bullet_mulriple > Gun.maxMul)
        {
            bullet_mulriple = Gun.minMul;
        }
        gun.buttetNumberShow();
        // The gun type is 1 only at exactly the maximum multiple and 0 otherwise.
        if (bullet_mulriple == Gun.maxMul)
        {
            gun.SetGunType(1);
        }
        else
            gun.SetGunType(0);
    }

    public void MinusBullet()
    {
        if (seat != GameLogicTable.Instance.myInfo.LogicSeat)
            return;
        // Wraps below the minimum to the maximum, the mirror of PlusBullet.
        bullet_mulriple -= Gun.mulStep;
        if (bullet_mulriple < Gun.minMul)
        {
            bullet_mulriple = Gun.maxMul;
        }
        gun.buttetNumberShow();
        if (bullet_mulriple == Gun.maxMul)
        {
            gun.SetGunType(1);
        }
        else
            gun.SetGunType(0);
    }

    public void SetPrize(string num, Transform pos)
    {
        // Cancelling the pending close first means a new prize restarts the 5 s timer instead of
        // being hidden early by an older one.
        CancelInvoke("ClosePrize");
        ClosePrize();
        prizeText.text = num;
        prizeText.transform.parent.gameObject.SetActive(true);
        prizeText.transform.parent.position = GetWorldPos(pos);
        // Passing through a Vector2 sets the local z to zero while keeping x and y.
        prizeText.transform.parent.localPosition = new Vector2(prizeText.transform.parent.localPosition.x, prizeText.transform.parent.localPosition.y);
        prizeText.transform.parent.FindChild("PrizeBg").GetComponent<Animator>().enabled = true;
        Invoke("ClosePrize",5.0f);
    }


    void ClosePrize()
    {
        prizeText.transform.parent.gameObject.SetActive(false);
    }

    private Vector3 GetWorldPos(Transform trans)
    {
        // Maps an object seen by the scene camera into the UI camera's world space by way of
        // screen coordinates, so the popup appears over the target.
        Vector3 v = GameScene.instance.sceneCamera.WorldToScreenPoint(trans.position);
        v = UIBase.instance.uiCamera.ScreenToWorldPoint(v);
        return v;
    }
}
}
