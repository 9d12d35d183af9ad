using UnityEngine;

namespace Baccarat
{
    public class Coin : MonoBehaviour 
    {
        private int areaID;

        /// <summary>
        /// Places a chip loaded as "coin" plus type under ChipParent at pos and activates it. Returns
        /// null if nothing loads.
        /// </summary>
        public static Coin GetInstance(int type, Vector3 pos)
        {
            Transform target    = ResourcesLoader.instance.Load("coin" + type, BJL_GamePlay.Instance.ChipParent).transform;
            if (null == target)
            {
                return null;
            }

            target.gameObject.SetActive(true);

            target.position     = pos;
            Coin stone          = target.GetComponent<Coin>();
            return stone;
        }

        public void Init(int iAreaID)
        {
            areaID = iAreaID;
        }

        void ItweenAnimation()
        {
			GameObject.Destroy(this.gameObject);
        }
    }
}
