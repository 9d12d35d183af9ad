using UnityEngine;

/// <summary>
/// 摄像头节点
/// 主要是记录每个节点的位置和朝向
/// </summary>
public class CameraNode : MonoBehaviour
{
    /// <summary>
    /// Position and rotation are read from this transform each frame of a move.
    /// </summary>
    public Transform mTrans;
}
