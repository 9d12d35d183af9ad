/*
 * Moves the camera along preset Bezier path animations as game-station events arrive. Awake
 * publishes a static instance and registers four event handlers, and OnDestroy removes them. Each
 * handler sets a look-at target from tfpaths and picks a path index. CameraMoveByPath stops the
 * animator that is playing before it starts the chosen one, so at most one path plays through this
 * class at a time.
 */
using System.Collections;
using UnityEngine;
using System;
using EventHandleModel;
using DG.Tweening;
using Tools;

namespace Baccarat
{
    public class CameraMgr : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so if several exist the last one awakened is the instance.
        /// </summary>
        public static CameraMgr Instance;
        public Transform Bet_Tranform;
        public Transform KaiJiang_Tranform;
        Quaternion quaternion;
        Vector3 relativePos;
        Hashtable args;
        bool isCanMove=false;

        public Transform[] tfpaths;
        private Transform LookAtTransform;

        private DG.Tweening.Tweener twr;
        bool isabd = false;

        /// <summary>
        /// Indices 0, 1 and 3 are used by the handlers, so this array needs at least four entries.
        /// </summary>
        [SerializeField]
        private CameraPathBezierAnimator[] pathAnimator;

        private CameraPathBezierAnimator playAni;

        void Awake()
        {
            Instance = this;
            AddListener();
        }
        void AddListener()
        {
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(DataEventID.GameStationBase, GameStationWaitNextFun);
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(DataEventID.GameStationBet, GameStationBetFun);
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(DataEventID.GameStationSendCard, GameStationSendCardFun);
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(DataEventID.GameStationShowWin, GameStationShowWinFun);

        }
        void RemoveListener()
        {
            // Skips removal when the event center no longer exists, which avoids calling methods
            // on a null instance.
            if (HNBehaviourSingleton<EventCenter>.Instance == null)
            {
                return;
            }
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(DataEventID.GameStationBase, GameStationWaitNextFun);
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(DataEventID.GameStationBet, GameStationBetFun);
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(DataEventID.GameStationSendCard, GameStationSendCardFun);
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(DataEventID.GameStationShowWin, GameStationShowWinFun);
        }

        void OnDestroy()
        {
            RemoveListener();
        }

        void GameStationWaitNextFun(IEvent e)
        {
            var data=e as GameStationBase_Event;
            // The waiting phase plays path 3 while aiming at tfpaths[1], so tfpaths needs at least
            // two entries.
            LookAtTransform = tfpaths[1];
            CameraMoveByPath(3);
        }

        void GameStationBetFun(IEvent e)
        {
            var data = e as GameStationBet_Event;
            LookAtTransform = tfpaths[0];
      
            // The betting phase is the only handler that uses path 0 and target tfpaths[0].
            CameraMoveByPath(0);
        }
        void GameStationSendCardFun(IEvent e)
        {
            var data = e as GameStationSendCard_Event;
            LookAtTransform = tfpaths[1];
         
            
            // Dealing and showing the winner share path 1 and target tfpaths[1].
            CameraMoveByPath(1);
        }
        void GameStationShowWinFun(IEvent e)
        {
            var data = e as GameStationShowWin_Event;
            LookAtTransform = tfpaths[1];
            CameraMoveByPath(1);
        }


        public void CameraMoveByPath(int pathID)
        {
            // The stop happens before indexing, so an out-of-range pathID still stops the current
            // animation and then throws.
            if (playAni != null)
            {
                playAni.Stop();
            }

            playAni = pathAnimator[pathID];

            // A null slot leaves playAni null, so nothing plays and the next call has nothing to
            // stop.
            if (playAni != null)
            {
                playAni.Play();
            }
        }
        void Update()
        {

             
        }

        public void SetlookPoint(int index)
        {
            LookAtTransform = tfpaths[0];
        }

        

        public void OnDepthOfField(bool isEnable)
        {
        }
    }
}
