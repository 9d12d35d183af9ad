/*
 * Drives the 6×6 gem board's visuals from the grids handed in by SetGemsData and SetFillData.
 * StartDrop spawns the opening gems row by row, CollectClear and StartClearJewel explode marked
 * cells, StartFillDrop drops gems into the holes column by column, and StartJump scatters every
 * gem off the board. Each phase ends by calling GameLogicTable.Instance.RequestNextOperation,
 * either after a fixed delay or once a count of pending item callbacks (ClearCount, JumpCount)
 * returns to zero. GemsDrop, FillDrop, GemsData and FillData are shared by all phases, and
 * isDroping is set while a phase runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Tools;
using UnityEngine;

namespace JewelStormy
{
    /// <summary>
    ///     控制宝石下落总体
    /// </summary>
    public class DropControl : MonoBehaviour
    {
        /// <summary>
        /// One parent transform per column; Drop spawns each gem under DropParent[column], so a
        /// column index must be 0–5.
        /// </summary>
        public Transform[] DropParent = new Transform[6];
        /// <summary>
        /// Prefabs indexed by jewel type value minus one, so type value 1 uses DropItems[0].
        /// </summary>
        public List<GameObject> DropItems = new List<GameObject>();

        /// <summary>
        /// Board gems flattened as row*6+column; a null slot is an empty cell.
        /// </summary>
        public DropItem[] GemsDrop = new DropItem[36];
        /// <summary>
        /// Gems waiting in the visible strip above each column, which are given row index 7.
        /// </summary>
        public DropItem[] FillDrop = new DropItem[6];
        /// <summary>
        /// Flat indices waiting for the next StartClearJewel; CollectClear keeps them free of
        /// duplicates.
        /// </summary>
        private readonly List<int> ClearIndex = new List<int>();

        private readonly Queue<AwardTip> ClearTip = new Queue<AwardTip>();

        /// <summary>
        /// Explosions still running; ExplodeOverCallback decrements it, and the last one triggers
        /// the refill request.
        /// </summary>
        private int ClearCount;
        /// <summary>
        /// Lowest occupied row seen in the opening drop; with top, left and right it forms the
        /// bounding box that FillJewelTask and CheckFillJewelOver walk.
        /// </summary>
        [SerializeField] private int bottom;
        public bool isDroping;

        /// <summary>
        /// Number of column coroutines that have reached FillOver in the current fill.
        /// </summary>
        [SerializeField] private int fillTaskLine;
        [SerializeField] private int JumpCount;

        /// <summary>
        ///     上下左右边界
        /// </summary>
        [SerializeField] private int top = 6;

        /// <summary>
        /// left starts at 6 and right at -1, so the first gem placed narrows both to its own
        /// column.
        /// </summary>
        [SerializeField] private int left = 6;
        [SerializeField] private int right = -1;

        /// <summary>
        /// Opening grid, read by StartDropTask; a value of zero or less means no gem in that cell.
        /// </summary>
        private int[,] GemsData = new int[6, 6];
        /// <summary>
        /// Rows 0–5 are a reserve read from row 5 upwards; row 6 holds the gems shown in the strip
        /// above the board (FillDrop).
        /// </summary>
        private int[,] FillData = new int[7, 6];


        public void SetGemsData(int[,] data)
        {
            // StartDropTask reads GemsData, so this must run before StartDrop.
            HNNetToolKit.Instance.memcpy(GemsData, data);
        }

        public void SetFillData(int[,] data)
        {
            HNNetToolKit.Instance.memcpy(FillData, data);
        }

        /// <summary>
        ///     设置宝石数据
        /// </summary>
        public void SetGems(int i, int j, DropItem item)
        {
            // Flattening example: row 2, column 3 gives 15, and the GameObject is named "15" so
            // later passes can compare the name with the slot.
            var index = i * 6 + j;
            GemsDrop[index] = item;
            // Passing null only empties the slot; the item that was there is left untouched.
            if (item != null)
            {
                item.SetIndex(i, j);
                item.gameObject.name = index.ToString();
            }
        }

        /// <summary>
        ///     获得宝石数据
        /// </summary>
        public DropItem GetGems(int i, int j)
        {
            var index = i * 6 + j;
            return GemsDrop[index];
        }

        /// <summary>
        ///     游戏开始宝石下落
        /// </summary>
        public void StartDrop()
        {
            // Resets the bounding box to its sentinels so this round's bounds come only from the
            // new grid.
            bottom = 0;
            top = 6;
            left = 6;
            right = -1;
            isDroping = true;
            StartCoroutine(StartDropTask());
        }

        public IEnumerator StartDropTask()
        {
            var waitTime = 0.05f;
            var dropcount = 0;
            bottom = 0;
            //6行6列
            for (var i = 5; i >= 0; i--)
            {
                // Staggered start: the delay before a row is 0.05 s times the rows already handled
                // (row 5 waits 0, row 4 waits 0.05 s, row 3 0.1 s), and each gem placed adds
                // another 0.05 s.
                yield return new WaitForSeconds(waitTime * dropcount++);
                for (var j = 0; j < 6; j++)
                {
                    var value = GemsData[i, j];
                    if (value <= 0)
                        continue;
                    var jewel = (JewelType) value;
                    // The row number is cast directly to DropPosition, so the enum's numeric
                    // values must line up with board rows.
                    var pos = (DropPosition) i;
                    var item = Drop(jewel, j, pos);
                    SetGems(i, j, item);
                    if (i > bottom)
                        bottom = i;
                    if (i < top)
                        top = i;
                    if (j < left)
                        left = j;
                    if (j > right)
                        right = j;
                    yield return new WaitForSeconds(waitTime);
                }
            }

            //DropItem从外部出场
            yield return new WaitForSeconds(waitTime * dropcount++);
            // Row 6 of FillData is the visible strip; these items stop at fill_top and go into
            // FillDrop, not GemsDrop.
            const int i1 = 6;
            for (var j = 0; j < 6; j++)
            {
                var value = FillData[i1, j];
                if (value <= 0)
                    continue;
                var jewel = (JewelType) value;
                var pos = DropPosition.fill_top;
                var item = Drop(jewel, j, pos);
                item.SetIndex(7, j);
                FillDrop[j] = item;
            }

            // The end of the opening drop is judged by a fixed 2 s wait, not by the items' landing
            // callbacks.
            yield return new WaitForSeconds(2f);
            BeginGameDropOver();
        }

        /// <param name="jewel">宝石类型</param>
        /// <param name="vList">列标</param>
        /// <param name="position">掉落位置</param>
        /// <param name="isNewCreat">true代表新生成，false不是。</param>
        private DropItem Drop(JewelType jewel, int vList, DropPosition position, bool isNewCreat = true)
        {
            var parent = DropParent[vList];
            // The type value must be at least 1; callers skip values of zero or less before
            // calling Drop.
            var obj = DropItems[(int) jewel - 1];
            var item = HNGamePoolManager.Instance.GetPool().Spawn(obj.gameObject.transform, parent)
                .gameObject;
            item.transform.localPosition = new Vector3(0, 400, 0);
            var jewelDrop = item.GetComponent<DropItem>();
            jewelDrop.Init(parent);
            jewelDrop.KindType = jewel;
            // isNewCreat picks the full-length fall for fresh gems or the shorter slide for gems
            // moved down within a column.
            jewelDrop.MoveTo(position, isNewCreat);
            return jewelDrop;
        }

        /// <summary>
        ///     每一颗宝石下落到位置，开局下落完成。
        /// </summary>
        private void BeginGameDropOver()
        {
            isDroping = false;
            var data = $"最左边：{left}，最右边：{right}，最下方：{bottom}，最上方:{top}";
            HNLogger.Log(data, "DropControl", "BeginGameDropOver");
            GameLogicTable.Instance.RequestNextOperation();
        }

        public void CollectClear(int clearIndex)
        {
            // Duplicates are ignored so each cell explodes, and is counted in ClearCount, only
            // once.
            if (ClearIndex.Contains(clearIndex))
            {
                HNLogger.Log($"已经包含消除索引：{clearIndex}");
                return;
            }

            ClearIndex.Add(clearIndex);
        }

        public void CollectClear(List<int> clearIndex)
        {
            for (var i = 0; i < clearIndex.Count; i++)
            {
                var v = clearIndex[i];
                CollectClear(v);
            }
        }

        public void AddClearTip(AwardTip msg)
        {
            ClearTip.Enqueue(msg);
        }

        /// <summary>
        ///     开始消除宝石
        /// </summary>
        public void StartClearJewel()
        {
            for (var i = 0; i < ClearIndex.Count; i++)
            {
                var index = ClearIndex[i];
                ClearOneJewel(index);
            }
        }

        /// <summary>
        ///     通过数组索引消除宝石
        /// </summary>
        /// <param name="index"></param>
        private void ClearOneJewel(int index)
        {
            var dropItem = GemsDrop[index];
            if (dropItem != null)
            {
                // Counted before the explosion starts, so the total is complete before any finish
                // callback can arrive.
                ClearCount++;
                // The callback must be set before StartExplode, which also marks the item
                // G_KIND_ERR so the fill logic already treats the cell as empty.
                dropItem.SetExplodeCallback(ExplodeOverCallback);
                dropItem.StartExplode();
            }

            // One queued tip is shown per index processed, whether or not a gem was there; any
            // tips left over stay queued for the next clear.
            if (ClearTip.Count > 0)
            {
                var tip = ClearTip.Dequeue();
                PopWindow.Instance.ShowAwardTip(tip);
            }
        }

        /// <summary>
        ///     消除动画结束回调
        /// </summary>
        private void ExplodeOverCallback()
        {
            ClearCount--;
            // Only when the last explosion finishes are the slots nulled and the next step
            // requested, so ClearIndex must not change until then.
            if (ClearCount <= 0)
            {
                ClearDeadGems();
                RequestFillData();
            }
        }

        private void ClearDeadGems()
        {
            for (var i = 0; i < ClearIndex.Count; i++)
            {
                var index = ClearIndex[i];
                GemsDrop[index] = null;
            }

            ClearIndex.Clear();
        }

        private void RequestFillData()
        {
            GameLogicTable.Instance.RequestNextOperation();
        }

        public void StartFillDrop()
        {
            // Reset so FillOver counts only this fill's columns.
            fillTaskLine = 0;
            isDroping = true;
            FillJewelTask();
        }

        /// <summary>
        ///     将一列一列的宝石下落。
        /// </summary>
        private void FillJewelTask()
        {
            // Starts one coroutine per column inside the bounding box; they run concurrently and
            // share fillTaskLine.
            for (var i = left; i <= right; i++)
                StartCoroutine(FillOneLineTask(i));
        }

        /// <summary>
        /// Fills one column bottom-up. Each empty cell takes, in order, the nearest live gem above
        /// it, then the strip gem, then a new gem from the reserve rows. Example: row 5 empty, row
        /// 4 holding A, row 3 empty: A slides to row 5 and row 4 becomes empty, so row 4 searches
        /// upward again, finds nothing, and takes the strip gem.
        /// </summary>
        private IEnumerator FillOneLineTask(int line)
        {
            var CurrentLine = line;
            var dropStart = 0;
            var waittime = 0.02f;
            var dropLine = 0;
            var targetp = DropPosition.Bottom6;
            string msg = null;
            //从下往上
            for (var row = bottom; row >= top; row--)
            {
                msg = $"check->row:{row},line:{CurrentLine}";
                HNLogger.Log(msg);
                // Each hole found so far adds 0.02 s before the next row is checked, so columns
                // with more holes spread their drops out.
                yield return new WaitForSeconds(waittime * dropLine);
                var curruntCheck = GetGems(row, CurrentLine);
                // An exploded gem keeps its slot until ClearDeadGems runs, but its G_KIND_ERR type
                // already counts as empty here.
                if (curruntCheck == null || curruntCheck.KindType == JewelType.G_KIND_ERR)
                {
                    dropLine++;
                    targetp = (DropPosition) row;
                    msg =
                        $"当前位置[{row},{CurrentLine},],DropPosition:{targetp.ToString()},没有宝石,需要填充";
                    HNLogger.Log(msg);
                    //查找上方是否有现存的宝石
                    dropStart = row - 1;
                    var havaJewel = false;
                    // The search stops at row top; the slot a gem leaves becomes a hole that a
                    // later iteration of the row loop fills.
                    while (dropStart >= top)
                    {
                        var abovePart = GetGems(dropStart, CurrentLine);
                        if (abovePart != null && (abovePart.KindType != JewelType.G_KIND_ERR) &&
                            abovePart.gameObject.activeSelf)
                        {
                            msg = $"找到填充宝石[{dropStart},{CurrentLine}]";
                            HNLogger.Log(msg);
                            abovePart.MoveTo(targetp, false);
                            // Both slots are rewritten so the moved gem's index and name follow
                            // its new row.
                            SetGems(row, CurrentLine, abovePart);
                            SetGems(dropStart, CurrentLine, null);
                            havaJewel = true;
                            break;
                        }

                        dropStart--;
                    }

                    //查找可见的填充矩阵是否有可用的宝石。
                    if (!havaJewel)
                    {
                        var aboveFillPart = FillDrop[CurrentLine];
                        if (aboveFillPart != null && aboveFillPart.KindType != JewelType.G_KIND_ERR)
                        {
                            msg = $"在可见填充中找到填充宝石[{CurrentLine}]";
                            HNLogger.Log(msg);
                            aboveFillPart.MoveTo(targetp, false);
                            SetGems(row, CurrentLine, aboveFillPart);
                            FillDrop[CurrentLine] = null;
                            FillData[6, CurrentLine] = 0;
                            havaJewel = true;
                        }
                    }

                    //在填充矩阵中查找可用的宝石
                    if (!havaJewel)
                    {
                        // Reserve entries are read from row 5 upwards and consumed by writing
                        // zero, so each reserve entry is spawned once.
                        var fillRow = 5;
                        while (fillRow >= 0)
                        {
                            var jeweldata = FillData[fillRow, CurrentLine];
                            var kind = (JewelType) jeweldata;
                            if (kind != JewelType.G_KIND_ERR)
                            {
                                msg = $"在填充矩阵中找到填充宝石[{fillRow},{CurrentLine}]";
                                HNLogger.Log(msg);
                                var fill = Drop(kind, CurrentLine, targetp, true);
                                SetGems(row, CurrentLine, fill);
                                FillData[fillRow, CurrentLine] = 0;
                                havaJewel = true;
                                break;
                            }

                            fillRow--;
                        }
                    }

                    if (!havaJewel)
                    {
                        msg = $"没有找到可以填充的宝石";
                        HNLogger.Log(msg);
                    }
                }
                else
                {
                    // For an occupied cell only a consistency check runs, logging when the item's
                    // stored row and column disagree with its GameObject name.
                    var index = curruntCheck.i * 6 + curruntCheck.j;
                    var ItemName = index.ToString();
                    if (!curruntCheck.gameObject.name.Equals(ItemName))
                    {
                        msg = $"检测到填充宝石矩阵错误发生[{curruntCheck.i},{curruntCheck.j}],DropItem.name!={ItemName} ";
                        HNLogger.Log(msg);
                    }
                }
            }

            // After the column is settled, FillTopTask restocks the strip; the further fixed 2 s
            // wait stands in for the moved gems' landing.
            yield return new WaitForSeconds(0.5f);
            FillTopTask(CurrentLine);
            yield return new WaitForSeconds(2f);
            FillOver();
        }

        private void FillTopTask(int Line)
        {
            var targetp = DropPosition.fill_top;
            var fillItem = FillDrop[Line];
            // Only an empty or exploded strip slot is restocked, using the first usable reserve
            // entry from row 5 upwards.
            if (fillItem == null || fillItem.KindType == JewelType.G_KIND_ERR)
                for (var i = 5; i >= 0; i--)
                {
                    var jeweldata = FillData[i, Line];
                    var kind = (JewelType) jeweldata;
                    if (kind != JewelType.G_KIND_ERR)
                    {
                        var fill = Drop(kind, Line, targetp, true);
                        FillDrop[Line] = fill;
                        fill.SetIndex(7, Line);
                        FillData[i, Line] = 0;
                        break;
                    }
                }
        }

        private void FillOver()
        {
            fillTaskLine++;
            // Example: left 1 and right 4 give 4 columns, so the fourth column to finish triggers
            // RequestJump.
            var count = right - left + 1;
            if (fillTaskLine >= count)
            {
                RequestJump();
                fillTaskLine = 0;
            }
        }

        // 检测填充内容完整性
        private void RequestJump()
        {
            // If the board check fails, isDroping stays true and no next operation is requested
            // from here.
            if (!CheckFillJewelOver())
                return;

            isDroping = false;
            GameLogicTable.Instance.RequestNextOperation();
        }

        /// <summary>
        ///     检查填充流程
        /// </summary>
        private bool CheckFillJewelOver()
        {
            // Every cell inside the bounding box must hold an active, non-exploded gem whose name
            // equals row*6+column; cells outside the box are not checked.
            for (var row = bottom; row >= top; row--)
            {
                for (var j = left; j <= right; j++)
                {
                    var curruntCheck = GetGems(row, j);
                    string msg = null;
                    if (curruntCheck == null || curruntCheck.KindType == JewelType.G_KIND_ERR
                        || !curruntCheck.gameObject.activeSelf)
                    {
                        if (curruntCheck == null)
                            msg = $"检测到填充宝石矩阵错误发生[{row},{j}],DropItem==null ";
                        else if (curruntCheck.KindType == JewelType.G_KIND_ERR)
                            msg = $"检测到填充宝石矩阵错误发生[{row},{j}],DropItem.KindType= JewelType.G_KIND_ERR ";
                        else if (!curruntCheck.gameObject.activeSelf)
                            msg = $"检测到填充宝石矩阵错误发生[{row},{j}],DropItem.gameObject.activeSelf=false ";
                        HNLogger.Log(msg);
                        return false;
                    }

                    var index = row * 6 + j;
                    var ItemName = index.ToString();
                    if (!curruntCheck.gameObject.name.Equals(ItemName))
                    {
                        msg = $"检测到填充宝石矩阵错误发生[{row},{j}],DropItem.name!={ItemName} ";
                        HNLogger.Log(msg);
                        return false;
                    }
                }
            }

            return true;
        }

        public void StartJump()
        {
            // Every board and strip gem is counted and given JumpDropOver before its jump starts;
            // JumpCount goes back to zero when the last jump ends.
            isDroping = true;
            for (var row = 0; row < 6; row++)
            {
                for (var j = 0; j < 6; j++)
                {
                    var curruntCheck = GetGems(row, j);
                    if (curruntCheck != null)
                    {
                        JumpCount++;
                        curruntCheck.SetJumpCallback(JumpDropOver);
                        // An inactive gem is still counted and jumped; only a log line marks it.
                        if (!curruntCheck.gameObject.activeSelf)
                        {
                            var erromsg = $"DropItem:{curruntCheck.name} is not Active!";
                            HNLogger.Log(erromsg);
                        }

                        curruntCheck.JumpDrop();
                    }
                }
            }

            for (var j = 0; j < 6; j++)
            {
                var curruntCheck = FillDrop[j];
                if (curruntCheck != null)
                {
                    JumpCount++;
                    curruntCheck.SetJumpCallback(JumpDropOver);
                    curruntCheck.JumpDrop();
                }
            }
        }

        /// <summary>
        ///     弹出宝石动画结束
        /// </summary>
        private void JumpDropOver()
        {
            JumpCount--;
            if (JumpCount <= 0)
            {
                // Drops references only; each item despawns itself in JumpOver.
                ClearCurrentDrop();
                isDroping = false;
                JumpCount = 0;
            }
        }

        /// <summary>
        ///     清空当前活动的宝石。
        /// </summary>
        private void ClearCurrentDrop()
        {
            for (var row = 0; row < 6; row++)
            for (var j = 0; j < 6; j++)
            {
                SetGems(row, j, null);
            }

            for (var j = 0; j < 6; j++)
            {
                FillDrop[j] = null;
            }
        }
    }
}
