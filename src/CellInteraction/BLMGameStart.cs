/*
 * Keeps one scene-persistent component that records the game's run state, which starts at InLogin
 * in Start. Other code reaches it through Instance, which finds the object named GameStateManager
 * on first access and then reuses that reference.
 */
using UnityEngine;
using GarmeNia;

namespace CellInteraction
{
    /// <summary>
    /// 游戏开始管理
    /// </summary>
    public class BLMGameStart : MonoBehaviour
    {
        public GameState GameRunState;
        void Awake()
        {
            // The object is kept across scene loads, so GameRunState and the object behind the
            // cached Instance are not lost when a new scene loads.
            DontDestroyOnLoad(gameObject);
        }
        private static BLMGameStart m_Instance = null;
        public static BLMGameStart Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    // GameObject.Find returns only active objects, so the first access needs an
                    // active object named GameStateManager that carries this component.
                    m_Instance = GameObject.Find("GameStateManager").GetComponent<BLMGameStart>();
                }
                return m_Instance;
            }
        }

        void Start()
        {
            GameRunState = GameState.InLogin;
        }
        public void StateChange(GameState to)
        {
            switch (to)
            {
                case GameState.InLogin:
                    break;
                case GameState.InHall:
                    if(GameRunState == GameState.InLogin)
                    {

                    }
                    break;
                case GameState.InRoom:
                    break;
                case GameState.InGame:
                    break;
                default:
                    break;
            }

        }

        void Update () {
        
        }
    }
}
