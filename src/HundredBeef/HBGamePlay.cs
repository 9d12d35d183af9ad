using UnityEngine;
namespace HundredBeef {
	public class HBGamePlay : MonoBehaviour
	{
		/// <summary>
		/// HBNiuNumberUI indexes NiuNumSpr and NiuNumClip by hand shape minus 1000, capped at 10,
		/// so both arrays need at least 11 entries.
		/// </summary>
		public static HBGamePlay Instance = null;

		/// <summary>
		/// niu数字图片
		/// </summary>
		public Sprite[]
			NiuNumSpr;
		/// <summary>
		/// niu数字对应声音
		/// </summary>
		public AudioClip[]
			NiuNumClip;

		void Awake()
		{

			// Assigned before the controllers below are added, so code reached from their Awake
			// can already use Instance.
			Instance = this;

			//牌面3D预制鞥生成==>3D场景
			if(transform.GetComponent<HBDeskUIController>() == null)
			{
				gameObject.AddComponent<HBDeskUIController>();
			}

			//界面2D预制体生成===>UI层
			if(transform.GetComponent<HBFrontUIController>() == null)
			{
				gameObject.AddComponent<HBFrontUIController>();
			}
			
			//具体交互脚本 写在Panel Controller中准备实现下注，重复下注，续投等

			 if (transform.GetComponent<HBPanelController>() == null) {
				gameObject.AddComponent<HBPanelController>();
			} 
		}

		// Use this for initialization
		void Start()
		{
			SingletonMono<HBGameStartInit>.GetInstance.init();
			GameLogicTable.Instance.SendGameInfo();
		}
		
		// Update is called once per frame
		void Update()
		{

		}
	}
}
