/*
 * Abstract contract for fish formations: Draw fills the formation, StopMove and BeginMove pause
 * and resume it, and Finish tears it down.
 */
using UnityEngine;
namespace WuKongWithSeaEx
{
    public abstract class FishArrayBase : MonoBehaviour
    {
        public abstract void Finish();
        public abstract void Draw(CMD_S_SwitchScene data);
        public abstract void StopMove();
        public abstract void BeginMove();
    }
}
