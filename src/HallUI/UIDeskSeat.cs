using System;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using Tools;

namespace HallUI
{
    public class UIDeskSeat : MonoBehaviour
    {
        public Image UISprite_Player;
        public Image UITexture_Desk;
        public Image UITexture_Me;
        public Image UITexture_OverLight;
        public GameObject Obj_JoinTishi;
        public Text UILbl_DeskNum;
        [NonSerialized]
        public UIDeskItem DeskItem;
        [NonSerialized]
        public int DeskStation; 
        public GameObject CollisionZone;

        void Start()
        {
            EventTriggerListener et = EventTriggerListener.Get(CollisionZone);
            et.onEnter += OnEnter;
            et.onExit += OnExit;
            et.onClick += OnClick;
        }

        public void ShowInfo()
        {
            if (UITexture_Desk != null)
            {
                int roomID = (int)GetCurrentNameID();
                string strSprite = string.Format("Table_{0}", roomID);
                Sprite t = ResourceCacheManager.Instance.GetSprite(strSprite, AssetBundleStr.GetDeskBundle(roomID));
                UITexture_Desk.sprite = t;
                UITexture_Desk.SetNativeSize();
            }

            if (UILbl_DeskNum != null)
            {
                int DeskUserCount = GetDeskUserCount();
                UILbl_DeskNum.text = DeskItem.DeskNo * DeskUserCount + (DeskStation + 1) + "号";
            }
        }

        uint GetCurrentNameID()
        {
            return HallUIControl.Instance.CurrunRoom.NameID;
        }

        int GetDeskUserCount()
        {
            return  (int)HallUIControl.Instance.CurrunRoom.DeskUserCount;
        }

        void OnHover(bool isHover)
        {
            if (UITexture_OverLight != null)
            {
                int DeskUserCount = GetDeskUserCount();
                if (isHover)
                {
                    if (DeskUserCount == 180 || DeskUserCount == 1)
                    {
                        int roomID = (int)HallUIControl.Instance.CurrunRoom.NameID;
                        string strSprite = string.Format("Table_{0}_Over", roomID);
                        Sprite t = ResourceCacheManager.Instance.GetSprite(strSprite, AssetBundleStr.GetDeskBundle(roomID));
                        if (t == null)
                        {
                            HNLogger.Log("no find sprite SpriteName:" + strSprite);
                            return;
                        }
                        UITexture_OverLight.sprite = t;
                        UITexture_OverLight.SetNativeSize();

                        UITexture_OverLight.gameObject.SetActive(true);
                    }
                    else
                    {
                        UITexture_OverLight.gameObject.SetActive(true);
                        if (Obj_JoinTishi != null && Obj_JoinTishi.activeSelf == false)
                        {
                            Obj_JoinTishi.SetActive(true);
                        }
                    }
                }
                else
                {
                    if (Obj_JoinTishi != null)
                    {
                        Obj_JoinTishi.SetActive(false);
                    }
                    UITexture_OverLight.gameObject.SetActive(false);

                }
            }
        }

        void OnClick()
        {
            Debug.Log("  玩家坐下");
            int deskID = DeskItem.DeskNo;
            int deskStation= DeskStation;
            int tezxDesk = deskID;
            int tezxStation = deskStation;


            if (GetDeskUserCount() == 180)
            {
                tezxDesk = 0;
                tezxStation = deskID;
            }


#if UNITY_ANDROID || UNITY_IOS
            HallUIControl.Instance.Action_ClickSeat(tezxDesk, tezxStation);
#endif
        }

        /// <summary>
        /// 动作 玩家坐下
        /// </summary>
        public void Action_UserSit(int UserID, bool IsBoy = true)
        {
            UISprite_Player.gameObject.SetActive(true);
            if (Obj_JoinTishi != null)
            {
                Obj_JoinTishi.SetActive(false);
            }
            string htmlOrGif;
            if (IsBoy)
            {
                htmlOrGif = "Boy";
            }
            else
            {
                htmlOrGif = "Girl";
            }
            int roomID = (int)GetCurrentNameID();
            string strSprite = null;
            var deskUserCount = HallUIControl.Instance.CurrunRoom.DeskUserCount;
            strSprite = string.Format("Table_{2}_{0}_{1}", htmlOrGif, DeskStation, roomID);

            Sprite t = ResourceCacheManager.Instance.GetSprite(strSprite, AssetBundleStr.GetDeskBundle(roomID));
            if (t == null)
            {
                Debug.LogError("no find Sprite path:" + strSprite);
            }
            UISprite_Player.sprite = t;
            UISprite_Player.SetNativeSize();
            if (UserID == GameController.Instance.UserContent.Detail.UserID && UITexture_Me != null)
            {
                string strSprite_Me = string.Format("Table_{0}_Me", GetCurrentNameID());
                Sprite t_me = ResourceCacheManager.Instance.GetSprite(strSprite_Me, AssetBundleStr.GetDeskBundle(roomID));
                if (t_me == null)
                {
                    Debug.LogError("no find Sprite path:" + strSprite_Me);
                }
                UITexture_Me.gameObject.SetActive(true);
                UITexture_Me.sprite = t_me;
                UITexture_Me.SetNativeSize();
            }
        }

        public void Action_UserLeave()
        {
            UISprite_Player.gameObject.SetActive(false);
            if (UITexture_Me != null && UITexture_Me.mainTexture != null)
            {
                UITexture_Me.gameObject.SetActive(false);
            }
        }

        private void OnEnter(GameObject go)
        {
            if (!isEnter)
            {
                OnHover(true);
            }
            isEnter = true;
            CancelInvoke("exit");
        }
        private void OnExit(GameObject go)
        {
            Invoke("exit", 0.2f);
        }
        private void exit()
        {
            OnHover(false);
            isEnter = false;
        }

        private bool isEnter = false;

        void OnClick(GameObject go)
        {
            OnClick();
        }
    }
}
