/*
 * Formation contract: Draw places fish from scene data, and Finish clears them.
 */
using UnityEngine;

namespace BelveNia
{
    public abstract class FishArrayBase : MonoBehaviour
    {

        public abstract void Finish();

        public abstract void Draw(CMD_S_SwitchScene data);
    }
}
