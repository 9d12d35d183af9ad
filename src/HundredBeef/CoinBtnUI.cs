/*
 * Singleton component with an empty Awake and no behavior.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace HundredBeef
{
    public class CoinBtnUI : SingletonMono<CoinBtnUI>
    {
        void Awake()
        {
        }

    }
}
