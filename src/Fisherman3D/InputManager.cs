/*
 * Polls input every frame. While the mouse button is held it sends shoot requests for the local
 * seat, throttled to one per shootSpeed seconds, and while auto attack is on it sends auto-shoot
 * requests on the same interval. Auto fire is checked before the UI-pointer test, so it keeps
 * going while the pointer is over UI; manual fire is skipped whenever the pointer is over any UI
 * element.
 */
using UnityEngine;
using Tools;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using DG.Tweening;

namespace Fisherman3D
{
    public class InputManager : MonoBehaviour
    {
        private static InputManager _instance;
        private int mySeat = 0;
        private float clickTimeTem = 0;
        private float autoShootTem = 0;
        public float shootSpeed = 0.4f;
        /// <summary>
        /// Lazy singleton that creates a new InputManager GameObject on first access if none has
        /// been assigned.
        /// </summary>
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

        public void Init()
        {

        }

        /// <summary>
        /// 检查触摸在UI层上
        /// </summary>
        /// <returns></returns>
        private bool IsPointerOverUIObject()
        {
            PointerEventData eventDataCurrentPosition = new PointerEventData(UnityEngine.EventSystems.EventSystem.current);
            eventDataCurrentPosition.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            List<RaycastResult> results = new List<RaycastResult>();
            UnityEngine.EventSystems.EventSystem.current.RaycastAll(eventDataCurrentPosition, results);
            // Any EventSystem raycast hit at the mouse position counts as being over UI.
            return results.Count > 0;
        }

        void Update()
        {


            // Both timestamps start at 0, so with shootSpeed 0.4 the first auto shot goes out as
            // soon as timeSinceLevelLoad passes 0.4.
            if (GameConfig.Instance.IsAutoAttack && Time.timeSinceLevelLoad - autoShootTem > shootSpeed)
            {
                GameManager.instance.AutoShootRequest();
                autoShootTem = Time.timeSinceLevelLoad;
            }

            if (IsPointerOverUIObject()) return;


            // GetMouseButton is true on every frame it is held, so holding the button fires again
            // at each interval.
            if (Input.GetMouseButton(0))
            {
                if (Time.timeSinceLevelLoad - clickTimeTem > shootSpeed)
                {
                    int shootSeat = -1;
                    shootSeat = GameLogicTable.Instance.myInfo.LogicSeat;
                    GameManager.instance.UserShootRequest(shootSeat);
                    clickTimeTem = Time.timeSinceLevelLoad;
                }
            }
            
        }




    }
}
