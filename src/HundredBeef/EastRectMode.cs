/*
 * Handles clicks on betting area 0 through OnMouseDown on this object's collider. A click always
 * plays the bet sound first. It is then rejected if the game is not in the betting state, if UI
 * covers the pointer, if the player is the banker, or if the selected chip's value exceeds
 * i64MaxNote. A click that passes every check sends a TagXiaZhu to GameLogicTable.PlayerBet and
 * restarts the "pEffect" child.
 */
using UnityEngine;
using Tools;
using System.Collections.Generic;
using UnityEngine.EventSystems;

/// <summary>
/// 类型：东盘下注区域容器脚本
/// </summary>

namespace HundredBeef
{
    public class EastRectMode : SingletonMono<EastRectMode>
    {
        Transform tfClickedEffect;

        void Awake()
        {
            tfClickedEffect = this.transform.Find("pEffect");
            if (tfClickedEffect == null)
            {
                Debug.LogError("No Such Object");
            }
        }

        /// <summary>
        /// Raycasts through every EventSystem raycaster at the mouse position. Any hit means a UI
        /// element lies under the pointer. This needs an active EventSystem.current.
        /// </summary>
        public bool IsPointerOverUIObject()
        {
            PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
            eventDataCurrentPosition.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            List<RaycastResult> results = new List<RaycastResult>();
            EventSystem.current.RaycastAll(eventDataCurrentPosition, results);
            return results.Count > 0;
        }

        void OnMouseDown()
        {
            // The sound plays before any check, so rejected clicks still make it.
            AudioClip clip = ResoucesLoader.GetInstance.LoadAudio("music/Bet");
            HNAudioManager.Instance.Play(clip, false, 0.8f);
            if (GameConfig.GetInstance.iState != (int)enGameState.enGameState_XiaZhu)
            {
                return;
            }

            // OnMouseDown comes from the physics collider and ignores UI, so this check keeps
            // clicks on overlaying UI from placing a bet here.
            if (IsPointerOverUIObject())
            {
                return;
            }

            if (GameConfig.GetInstance.iNowZhuang == GameLogicTable.Instance.MySeatNo)
            {
                NoteUI.GetInstance.Note("庄家是自己，不能下注！");
                return;
            }

            // Compares against the value of the currently selected chip type. For example, with
            // i64MaxNote 900, a 1000 chip is refused while a 900 chip is allowed.
            if (GameConfig.GetInstance.i64MaxNote < GameConfig.GetInstance.i64ChoumaValue[GameConfig.GetInstance.iChouMaType])
            {
                NoteUI.GetInstance.Note("已到最大下注数！");
                return;
            }
            TagXiaZhu tXiaZhu = new TagXiaZhu();
            tXiaZhu.byStation = (byte)GameLogicTable.Instance.MySeatNo;
            tXiaZhu.iChouMaType = GameConfig.GetInstance.iChouMaType;
            // This script always bets on area 0.
            tXiaZhu.iBetArea = 0;
            tXiaZhu.bIsAi = 0;
            GameLogicTable.Instance.PlayerBet(tXiaZhu);

            // Turning the effect off before turning it on again lets a repeated click start it
            // anew even if it is still showing.
            if( tfClickedEffect.gameObject.activeSelf )
            {
                tfClickedEffect.gameObject.SetActive(false);
            }
            tfClickedEffect.gameObject.SetActive(true);
        }
    }
}
