using UnityEngine;

namespace JewelStormy
{
    /// <summary>
    /// 墙: each wall piece shows while the server reports it standing (non-zero).
    /// </summary>
    public class GameWallControl : MonoBehaviour
    {
        public GameObject[] Walls;

        public void SetWallInfo(byte[] wallInfo)
        {
            for (int i = 0; i < Walls.Length && i < wallInfo.Length; i++)
            {
                Walls[i].SetActive(wallInfo[i] != 0);
            }
        }
    }
}
