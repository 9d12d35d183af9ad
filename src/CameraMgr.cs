/*
 * Moves the main camera between a ring of node transforms when the F and B keys are pressed. Each
 * frame, Update reads input first and then advances any running move. A key press sets the source
 * node, the target node and the frame counter that the interpolation then reads. Start places the
 * camera on the first node. It disables the component when there is no main camera or no node.
 */
using UnityEngine;

/// <summary>
/// 摄像头管理器
/// </summary>
public class CameraMgr : MonoBehaviour
{
    /// <summary>
    /// 摄像头节点数组
    /// </summary>
    public CameraNode[] mNodes;

    private Camera mMainCamera; /// 主摄像头引用
    public uint MaxFrame = 100; //摄像头移动最大总帧数
    private int mCurIdx;        //当前摄像头位置下标

    private MoveState mState;   //摄像头移动状态

    private uint curFrame;      //当前摄像头移动的帧数

    private Transform mSrcTrans;//摄像头移动的起始节点信息
    private Transform mDstTrans;//摄像头移动的目标节点信息

    public enum MoveState
    {
        NONE,
        FORWARD,
        BACKWARD
    }

    void Start()
    {
        mMainCamera = Camera.main;
        mCurIdx = 0;        //当前位置下标初始值设为 0
        mState = MoveState.NONE;        //设置摄像头移动状态为 NONE，即静止状态
        if (mMainCamera == null)
        {
            Debug.LogError("MainCamera is NULL!");
            this.enabled = false;
            return;
        }
        if (mNodes.Length <= 0)
        {
            Debug.LogError("CameraNodes is NULL!");
            this.enabled = false;
            return;
        }
        mMainCamera.transform.position = mNodes[0].mTrans.position;
        mMainCamera.transform.rotation = mNodes[0].mTrans.rotation;
        // MaxFrame is unsigned, so this only catches zero, which would otherwise divide the
        // interpolation factor by zero.
        if (MaxFrame <= 0) MaxFrame = 1;
    }

    void Update()
    {
        ProcessControl();       //进行按键检测
        UpdateMove();           //摄像头移动
    }

    /// <summary>
    /// 输入控制
    /// 按键”f” 摄像头向前归位
    /// 按键“b” 摄像头向后归位
    /// 同方向移动过程中再次按下无效，反向按下则原路返回
    /// </summary>
    void ProcessControl()
    {
        MoveState keyEvent = MoveState.NONE;     //记录是否有键按下
        if (Input.GetKeyDown(KeyCode.F))
        {
            keyEvent = MoveState.FORWARD;
        }
        // B is checked after F, so if both keys go down in the same frame, B wins.
        if (Input.GetKeyDown(KeyCode.B))
        {
            keyEvent = MoveState.BACKWARD;
        }
        if (keyEvent == MoveState.NONE || keyEvent == mState)       //没有按下键或者正在同方向移动，直接返回
        {
            return;
        }

        mSrcTrans = mNodes[mCurIdx].mTrans;     //将当前摄像头位置（原来位置）
        // Adding Length-1 and then taking the remainder steps back one with wrap-around. With 4
        // nodes, index 0 going back gives (0+3)%4 = 3, and index 3 going forward gives 4%4 = 0.
        mCurIdx += keyEvent == MoveState.FORWARD ? 1 : mNodes.Length - 1;    //如果按下F则下标自加1 否则下标自减1
        mCurIdx %= mNodes.Length;       //归一化索引下标，mCurIdx表示索引下标 mNodes.Length/最大下标 取余
        mDstTrans = mNodes[mCurIdx].mTrans; //得到目标位置
        //特殊处理，当移动到一半时，被反向按下移动
        if (mState == MoveState.NONE)       //摄像头处于静止状态时从头开始移动
        {
            curFrame = 0;
        }
        else 
        {
            // On a reversal, mCurIdx still pointed at the old target, so that node became the new
            // source and the old source the new target. Mirroring the count keeps the camera in
            // place: with MaxFrame 100, 30 frames along A→B becomes 70 frames along B→A.
            curFrame = MaxFrame - curFrame;
        }

        mState = keyEvent;              //赋值摄像头移动状态
    }

    /// <summary>
    /// 更新摄像头位置
    /// </summary>
    void UpdateMove()
    {
        if (mState == MoveState.NONE)//如果状态为 NONE，直接返回
        {
            return;
        }
        // The counter is incremented before interpolating, so the first step is already 1/MaxFrame
        // along and the final one lands exactly on t = 1.
        curFrame++;         //当前帧数自增（加一）
        Vector3 srcPos = mSrcTrans.position; //获取当前位置坐标
        Vector3 dstPos = mDstTrans.position; //目标坐标
        //根据比例计算出下一个坐标
        Vector3 newPos = Vector3.Lerp(srcPos, dstPos, (float)curFrame / MaxFrame);

        //根据比例计算出下一个朝向
        Quaternion srcRot = mSrcTrans.rotation;
        Quaternion dstRot = mDstTrans.rotation;
        Quaternion newRot = Quaternion.Lerp(srcRot, dstRot, (float)curFrame / MaxFrame);

        //设置主摄像头新的位置和朝向
        mMainCamera.transform.position = newPos;
        mMainCamera.transform.rotation = newRot;

        if (curFrame >= MaxFrame)       //如果当前帧数大于移动所需的最大帧数则将状态置为静止状态
        {
            mState = MoveState.NONE;
        }
    }
}
