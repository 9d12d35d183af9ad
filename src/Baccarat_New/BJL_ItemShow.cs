/*
 * Hides a list row while its world y is at or outside the band between the UpPos and DownPos
 * markers found under its grandparent, and shows it inside that band. With UpPos 5 and DownPos -5,
 * a y of 5 hides the row and a y of 0 shows it. The bounds are read once in Awake, and CheckUpdate
 * calls SetActive only when the state actually changes.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Baccarat_New
{
    public class BJL_ItemShow : MonoBehaviour
    {
        float UpPos, DownPos;
        private void Awake()
        {
            UpPos = this.transform.parent.parent.FindChild("UpPos").transform.position.y;
            DownPos = this.transform.parent.parent.FindChild("DownPos").transform.position.y;
        }

        /// <summary>
        /// 根据位置是否在上下界之间更新显示
        /// </summary>
        public void CheckUpdate()
        {
            if (this.transform.position.y >= UpPos || this.transform.position.y <= DownPos)
            {
                if (this.gameObject.activeSelf)
                {
                    this.gameObject.SetActive(false);
                }
            }
            else
            {
                if (!this.gameObject.activeSelf)
                {
                    this.gameObject.SetActive(true);
                }
            }
        }
    }
}
