/*
 * Reads the local player's input. Holding the left button either fires through FishGameManager at
 * a limited rate or, in auto-attack mode, locks the fish under the cursor. Releasing F1 speeds up
 * all fish. Init starts polling for the player's own seat, which Update needs to pick the platform
 * and the shooting seat.
 */
using UnityEngine;
using BelveNia;
using Tools;
using UnityEngine.EventSystems;
using System.Collections.Generic;



namespace BelveNia
{
    /// <summary>
    /// 用户输入管理类
    /// </summary>
    public class InputManager : MonoBehaviour
    {

        /// <summary>
        /// Created on first access as a new GameObject that carries this component.
        /// </summary>
        private static InputManager _instance;

        public static InputManager instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new GameObject("InputManager").AddComponent<InputManager>();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Minimum seconds between shots while the button is held, so a one-second hold at 0.3
        /// fires about three times.
        /// </summary>
        public float shootSpeed = 0.3f;

        /// <summary>
        /// mySeat is the logical seat used for shooting, and viewSeat indexes the on-screen
        /// platforms.
        /// </summary>
        private int mySeat;
        private int viewSeat;

        public void Init()
        {
            // Polls every 0.1 seconds, after a 0.01 second delay, until the player's info exists.
            InvokeRepeating("TryToGetMyInfo", 0.01f, 0.1f);

        }
        private int waitCount = 0;
        private void TryToGetMyInfo()
        {
            if (GameLogicTable.Instance.myInfo != null)
            {
                mySeat = GameLogicTable.Instance.myInfo.LogicSeat;
                viewSeat = mySeat;
                if (GameLogicTable.Instance.IsViewTran())
                {
                    viewSeat = GameLogicTable.Instance.LogicToViewSeatNoForFish(viewSeat);
                }
                waitCount = 0;
              
                
               
                CancelInvoke("TryToGetMyInfo");

            }
            else
            {
                waitCount = waitCount + 1;
                // After more than 50 polls, about five seconds, the game goes back to the room.
                // The counter resets and polling carries on.
                if (waitCount > 50)
                {
                    waitCount = 0;
                    HNLogger.LogError("等待玩家自己的数据超时");
                    FishGameManager.instance.QuickGame(BLMGameRunState.InRoom);
                    return;
                }
                
            }
        }


        /// <summary>
        /// True when the EventSystem raycast at the mouse position hits any UI element, so clicks
        /// on UI never shoot.
        /// </summary>
        private bool IsPointerOverUIObject()
        {
            PointerEventData eventData = new PointerEventData(EventSystem.current);
            eventData.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            List<RaycastResult> results = new List<RaycastResult>();
            EventSystem.current.RaycastAll(eventData, results);
            return results.Count > 0;
        }
        /// <summary>
        /// Time since level load of the last shot.
        /// </summary>
        private float t;

        
        void Update()
        {
            if (Input.GetMouseButton(0))
            {
                if (IsPointerOverUIObject())
                {
                    return;
                }


                // With no fish on screen nothing is fired. The hint is shown only when the popup
                // is already showing.
                if (FishManager.instance.HasFish() == false)
                {
                    if (PopMessageView.Instance.isShowing)
                    {
                        PopMessageView.Instance.ShowPopMessage("鱼儿还没出来，别着急！");
                        return;
                    }
                    return;
                }

                if (GameConfig.Instance.IsAutoAttack)
                {
                    
                    ShootPlatform plat = FishGameUI.instance.platforms[viewSeat];
                    Vector3 dirLook = Vector3.zero;
                    RaycastHit hit;
                    Ray camereRay = FishGameUI.instance.sceneCamera.ScreenPointToRay(Input.mousePosition);

                    // In auto-attack mode a click only locks a fish. Clicks that hit no collider
                    // are ignored, and the hit point is moved to the cannon's z before the lock
                    // test.
                    Physics.Raycast(camereRay, out hit);
                    Transform pos = hit.transform;
                    if (pos == null)
                    {
                        return;
                    }
                    Vector3 hitPoint = hit.point;
                    hitPoint.z = plat.connon.transform.position.z;
                    dirLook = hitPoint - plat.connon.transform.position;
                    dirLook = dirLook.normalized;
                    FishManager.instance.CheckLockFish(hitPoint, plat);
                }
                else
                {
                    // Fires only once more than shootSpeed seconds have passed since the last
                    // shot.
                    if (Time.timeSinceLevelLoad - t > shootSpeed)
                    {
                        FishGameManager.instance.ShootRequest(mySeat);
                        t = Time.timeSinceLevelLoad;
                    }
                }


            }
            if (Input.GetKeyUp(KeyCode.F1))
            {
                FishManager.instance.SetFastFish();
            }
           
        }
    }






}
