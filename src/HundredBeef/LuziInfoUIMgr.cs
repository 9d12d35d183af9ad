/*
 * Keeps the server's trend record as a flat array of four entries per round and shows it ten
 * rounds per page, in cells named row/area under a LuziInfo object. New data jumps to the last
 * page, step calls move between pages, and each redraw hides the cells beyond the recorded rounds.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HundredBeef
{
    /// <summary>
    /// 路子: 保存服务器的输赢记录 (每局 4 个区域, 1 赢 其它 输), 按页显示
    /// </summary>
    public class LuziInfoUIMgr : Singleton<LuziInfoUIMgr>
    {
        private const int AreaCount = 4;
        private const int PageSize = 10;
        private sbyte[] resultInfo = new sbyte[0];
        private int page = 0;

        /// <summary>
        /// 新的路子数据, 显示最后一页
        /// </summary>
        public void SetLuziInfoUIData(sbyte[] iResultInfo)
        {
            resultInfo = iResultInfo;
            // With 23 rounds, (23 - 1) / 10 gives page 2, which shows rounds 20 to 22. With no
            // rounds, -1 / 10 truncates to 0.
            page = Mathf.Max(0, (RoundCount() - 1) / PageSize);
            Show();
        }

        /// <summary>
        /// -1 上一页, 1 下一页
        /// </summary>
        public void SetLuziInfoUIData(int step)
        {
            int maxPage = Mathf.Max(0, (RoundCount() - 1) / PageSize);
            // Clamping keeps page inside 0 to maxPage, so stepping past either end leaves the page
            // where it is.
            page = Mathf.Clamp(page + step, 0, maxPage);
            Show();
        }

        int RoundCount()
        {
            // Rounds not yet played are filled with 0.
            int count = 0;
            // Counting stops at the first round whose first entry is 0, and a trailing group
            // shorter than four entries is ignored.
            for (int i = 0; i + AreaCount <= resultInfo.Length; i += AreaCount)
            {
                if (resultInfo[i] == 0)
                    break;
                count++;
            }
            return count;
        }

        void Show()
        {
            GameObject root = GameObject.Find("LuziInfo");
            if (root == null)
            {
                // Nothing is drawn when the panel is not in the scene, but page has already moved.
                return;
            }
            for (int r = 0; r < PageSize; r++)
            {
                int round = page * PageSize + r;
                for (int a = 0; a < AreaCount; a++)
                {
                    Transform cell = root.transform.Find(string.Format("{0}/{1}", r, a));
                    if (cell == null)
                        continue;
                    bool has = round < RoundCount();
                    cell.gameObject.SetActive(has);
                    if (has)
                        cell.GetComponent<Text>().text = resultInfo[round * AreaCount + a] == 1 ? "胜" : "负";
                }
            }
        }
    }
}
