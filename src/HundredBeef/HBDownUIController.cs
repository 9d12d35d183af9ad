/*
 * On Awake, attaches HBUserInfo to FrontUI/DownUI/UserInfo and HBBetUI to FrontUI/DownUI/Chips
 * when they lack them.
 */
using UnityEngine;

namespace HundredBeef
{
	public class HBDownUIController : HBUIBehabior
	{
		void Awake()
		{
			Transform Tf = transform.Find("FrontUI/DownUI/UserInfo");
			if (Tf.GetComponent<HBUserInfo>() == null)
			{
				Tf.gameObject.AddComponent<HBUserInfo>();
			}

			Transform Tf2 = transform.Find("FrontUI/DownUI/Chips");
			if (Tf2.GetComponent<HBBetUI>() == null) {
				Tf2.gameObject.AddComponent<HBBetUI>();
			}
		}
		void Start()
		{
		
		}

		void Update()
		{
		
		}
	}
}
