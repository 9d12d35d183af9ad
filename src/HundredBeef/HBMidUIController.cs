/*
 * On Awake, attaches HBCountDownUI to FrontUI/MidUI/TimeTick and HBNiuNumberUI to
 * FrontUI/MidUI/NiuType when missing. HBCountDownUIMgr and HBPaiMode later reach these components
 * through SingletonMono.
 */
using UnityEngine;
using HundredBeef;

namespace HundredBeef
{
	public class HBMidUIController : HBUIBehabior
	{
	
		void Awake() {
			Transform tf = transform.Find("FrontUI/MidUI/TimeTick");
			if (tf.GetComponent<HBCountDownUI>() == null)
			{
				tf.gameObject.AddComponent<HBCountDownUI>();
			}

            Transform tf2 = transform.Find("FrontUI/MidUI/NiuType");
            if (tf2.GetComponent<HBNiuNumberUI>() == null)
            {
                tf2.gameObject.AddComponent<HBNiuNumberUI>();
            }

        }
		
		void Start() {
		
		}
	}
}
