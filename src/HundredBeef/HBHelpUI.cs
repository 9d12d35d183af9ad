/*
 * Each click on this object shows or hides the Beishu/BeishuBG panel. Awake also makes sure Beishu
 * carries an HBBeishuUI.
 */
using UnityEngine;
using HundredBeef;

namespace HundredBeef
{
	public class HBHelpUI : HBUIBehabior
	{
		private GameObject BeishuBG;
		private GameObject Beishu;
		private bool IsShow;
		void Awake()
		{
			BeishuBG = transform.Find("Beishu/BeishuBG").gameObject;
			Beishu = transform.Find("Beishu").gameObject;	
			if (Beishu.GetComponent<HBBeishuUI>() == null)
			{
				Beishu.gameObject.AddComponent<HBBeishuUI>();
			}

			EventTriggerListener.Get(gameObject).onClick=HelpBtnClick;
		}

		void HelpBtnClick(GameObject go)
		{
			// IsShow starts false, so the first click shows the panel and the next one hides it.
			IsShow = !IsShow;
			if(IsShow)
			{
				BeishuBG.SetActive(true);
			}else
			{
				BeishuBG.SetActive(false);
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
