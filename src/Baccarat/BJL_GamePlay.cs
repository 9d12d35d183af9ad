/*
 * Sets up the baccarat table scene. Awake publishes this object through the static Instance, which
 * chip, desk and detail scripts read for card, chip and bet-area transforms. Start then attaches
 * the UI components and starts the background music. It asks for game info last, after the detail
 * component's event listeners have been registered.
 */
using UnityEngine;
using DG.Tweening;
using Baccarat;
using EventHandleModel;

namespace Baccarat{
    public class BJL_GamePlay : MonoBehaviour
    {
        public static BJL_GamePlay Instance;

        public GameObject dot_zhuang;
        public GameObject dot_xian;
        public GameObject dot_he;

        public Transform pokerList;
        public Transform[] pokerPlacePos;
        public Transform ChipParent;
        public Transform pokerStartPos;

        /// <summary>
        /// myBornPoint is indexed by chip type for the player's own chips; xiazhuArea is indexed by
        /// bet-area number.
        /// </summary>
        public Transform[] myBornPoint;            // myBornPoint 
        public Transform[] otherBornPoint;         // otherBornPoint     
        public Transform[] xiazhuArea;            // BornPoint_

        // Use this for initialization
        void Awake()
        {
            Instance = this;


        }

        // Use this for initialization
        void Start()
        {
            gameObject.AddComponent<BJL_Player>();
            gameObject.AddComponent<BJL_Desktop>();
            gameObject.AddComponent<BJL_Detail>();
            //背景音乐
            AudioClip clip = ResourcesLoader.instance.LoadAudio("music/BG3");
            HNAudioManager.Instance.PlayBackground(clip);
            GameLogicTable.Instance.SendGameInfo();
        }

        // Update is called once per frame
        void Update()
        {

        }

    }
    /// <summary>
    /// 操作逻辑处理
    /// </summary>
    public class BJL_Player : BJL_UIBehaviour
    {

        // Use this for initialization
        void Start()
        {
            // BJL_Player adds the trend, role and chip-selection components to the same object as
            // the rest of the table UI.
            gameObject.AddComponent<BJL_RoundTrend>();
            gameObject.AddComponent<BJL_RoleDetail>();
            gameObject.AddComponent<BJL_BetClip>();

        }

        // Update is called once per frame
        void Update()
        {

        }


    }

}
