using UnityEngine;

namespace EastSeaCatching
{
    //鱼阵基类
    public abstract class FishArrayBase : MonoBehaviour
    {

        //结束
        public abstract void Finish();
        //绘制鱼
        public abstract void Draw(CMD_S_SwitchScene data);
    }
}
