/*
 * Renders up to fifteen past results as background and icon pairs in the HistoryDemo0 to
 * HistoryDemo14 children. Show walks the history backwards, so the newest of the first length
 * entries lands in slot 0, and it hides the slots that are left over. For each entry,
 * ShowHistoryIcon reads the record type, multiple and game type. It then routes to a lightning,
 * send-lamp or normal method, and each of these picks sprites the same way. The icon name comes
 * from numeric ranges of the record type, and the background from the last letter of its enum
 * name.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace Forest
{
	public class Forest_ShowHistoryRecord : MonoBehaviour
	{
		/// <summary>
		/// Set in Awake to the most recently awakened instance.
		/// </summary>
		public static Forest_ShowHistoryRecord Instance;
		/// <summary>
		/// adt, gt and multiple are overwritten for every entry, so after Show they describe only
		/// the last entry drawn.
		/// </summary>
		private AwardRecordType adt;
		private GameType gt;
		private int multiple;
		private List<Transform> Record = new List<Transform>();
		/// <summary>
		/// Rebuilt on each Show with the active slots in display order.
		/// </summary>
		private List<Transform> CurrentRecord = new List<Transform>();

		private Image[] BG = new Image[15];
		private Image[] Icon = new Image[15];

		void Awake()
		{
			Instance = this;
			for(int j = 0;j < 15;j++)
			{
				string path = "HistoryDemo" + j;
				Record.Add(transform.Find(path));
				BG[j] = Record[j].Find("BG").GetComponent<Image>();
				Icon[j] = Record[j].Find("Icon").GetComponent<Image>();
			}
		}

		/// <summary>
		/// length must not exceed 15 or history.Length. With length 3, history[2] goes to slot 0,
		/// history[1] to slot 1 and history[0] to slot 2, and slots 3–14 are hidden.
		/// </summary>
		public void Show(ResultHistory[] history,int length)
		{
			CurrentRecord.Clear();
			int j = 0;
			for(int i = length - 1;i >= 0;i--)
			{
				Transform tran = Record[j];
				ResultHistory th = history[i];
				tran.gameObject.SetActive(true);
				ShowHistoryIcon(th,j);
				j++;
				CurrentRecord.Add(tran);
			}

			for(;j < Record.Count;j++)
			{
				Record[j].gameObject.SetActive(false);
			}
		}

		void ShowHistoryIcon(ResultHistory th,int j)
		{
			byte pic = th.byHistoryPic;
			byte mul = th.byMultiple;
			byte type = th.byChildStep;
			// byHistoryPic becomes the record type and byChildStep the game type. The multiple is
			// read but does not affect the sprites.
			adt = (AwardRecordType)pic;
			multiple = Tools.HNSingleton<Toolkit>.Instance.ByteToInt(mul);
			gt = (GameType)(Tools.HNSingleton<Toolkit>.Instance.ByteToInt(type));
			if(gt == GameType.GS_CHILD_LINGHTNING)
			{
				ShowLightning(adt,multiple,j);
				return;
			}
			else if(gt == GameType.GS_CHILD_SEND_LAMP)
			{
				ShowSendLight(adt,multiple,j);
				return;
			}
			ShowNormal(adt,multiple,j);
		}

		void ShowLightning(AwardRecordType adt,int multiple,int Pos)
		{
			string bg = GetBGResourceName(adt);
			string icon = GetIconResourceName(adt);
			BG[Pos].sprite = Tools.HNSingleton<ResourceCacheManager>.Instance.GetSprite(bg,0);
			Icon[Pos].sprite = Tools.HNSingleton<ResourceCacheManager>.Instance.GetSprite(icon,0);
		}

		void ShowSendLight(AwardRecordType adt,int multiple,int Pos)
		{
			string bg = GetBGResourceName(adt);
			string icon = GetIconResourceName(adt);
			BG[Pos].sprite = Tools.HNSingleton<ResourceCacheManager>.Instance.GetSprite(bg,0);
			Icon[Pos].sprite = Tools.HNSingleton<ResourceCacheManager>.Instance.GetSprite(icon,0);
		}

		void ShowNormal(AwardRecordType adt,int multiple,int Pos)
		{		
			string bg = GetBGResourceName(adt);
			string icon = GetIconResourceName(adt);
			BG[Pos].sprite = Tools.HNSingleton<ResourceCacheManager>.Instance.GetSprite(bg,0);
			Icon[Pos].sprite = Tools.HNSingleton<ResourceCacheManager>.Instance.GetSprite(icon,0);
		}

		/// <summary>
		/// Ranges by value: below 1 BigLight, 1–4 BigMonkey, 5–7 GoldMonkey, 8–11 BigLion, 12–14
		/// GoldLion, 15–18 BigRabbit, 19–21 GoldRabbit, 22–25 BigPander, 26–28 GoldPander, 29 and
		/// up BigAll.
		/// </summary>
		string GetIconResourceName(AwardRecordType adt)
		{
			if((int)adt<1)
			{
				return "BigLight";
			}
			else if((int)adt<5)
			{
				return "BigMonkey";
			}
			else if((int)adt<8)
			{
				return "GoldMonkey";
			}
			else if((int)adt<12)
			{
				return "BigLion";
			}
			else if((int)adt<15)
			{
				return "GoldLion";
			}
			else if((int)adt<19)
			{
				return "BigRabbit";
			}
			else if((int)adt<22)
			{
				return "GoldRabbit";
			}
			else if((int)adt<26)
			{
				return "BigPander";
			}
			else if((int)adt<29)
			{
				return "GoldPander";
			}
			else if((int)adt>=29)
			{
				return "BigAll";
			}

			UnityEngine.Debug.LogError("兄弟，没这个东西啊！AwardRecordType：" + adt.ToString());
			return null;
		}

		/// <summary>
		/// The background is chosen by the last character of the enum name: c gives colour, r or t
		/// gives red, y gives yellow and g gives green. A value with no enum name prints as digits,
		/// matches none of these, and returns null after the error log.
		/// </summary>
		string GetBGResourceName(AwardRecordType adt)
		{
			string str = adt.ToString();
			if(str.EndsWith("c"))
			{
				return "BigColorBG";
			}
			else if(str.EndsWith("r"))
			{
				return "BigRedBG";
			}
			else if(str.EndsWith("y"))
			{
				return "BigYellowBG";
			}
			else if(str.EndsWith("g"))
			{
				return "BigGreenBG";
			}
			else if(str.EndsWith("t"))
			{
				return "BigRedBG";
			}
			UnityEngine.Debug.LogError("兄弟，没这个东西啊！AwardRecordType：" + adt.ToString());
			return null;
		}
	}
}
