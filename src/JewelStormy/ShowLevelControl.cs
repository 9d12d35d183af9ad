using Tools;
using UnityEngine;
using UnityEngine.UI;

namespace JewelStormy
{
    /// <summary>
    /// 关卡提示: shows "第N关" for a while, then goes back to the pool.
    /// </summary>
    public class ShowLevelControl : MonoBehaviour
    {
        public Text LevelText;
        public float ShowTime = 2f;

        public void ShowLevel(int level)
        {
            LevelText.text = "第" + level + "关";
            gameObject.SetActive(true);
            Invoke("DestroySelf", ShowTime);
        }

        void DestroySelf()
        {
            HNBehaviourSingleton<HNGamePoolManager>.Instance.GetPool().Despawn(transform);
        }
    }
}
