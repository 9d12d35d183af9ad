using UnityEngine;

namespace Baccarat{
    /// <summary>
    /// Adds the detail, option and banker-list components to the same object when it wakes.
    /// </summary>
    public class BJL_Detail : MonoBehaviour
    {
        // Use this for initialization
        void Awake()
        {
            gameObject.AddComponent<BJL_GameDetail>();
            gameObject.AddComponent<BJL_GameOption>();
            gameObject.AddComponent<BJL_ShuangZhuangList>();
        }

        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
    }

}
