/*
 * On Awake, finds four fixed children under DeskUI and attaches HBPaiMode, HBBetMode, HBDiceMode
 * and HBBetMoneyUI to them. A component is added only when it is not already there. A missing
 * PaiLocation, BetMode or DiceMode child is logged as an error.
 */
using UnityEngine;
namespace HundredBeef
{
	public class HBDeskUIController : MonoBehaviour
	{

		void Awake()
		{
			Transform Tf = transform.Find("DeskUI/PaiLocation");
			if (Tf != null)
			{
				// Checking first keeps an existing component rather than adding a second copy.
				if (Tf.GetComponent<HBPaiMode>() == null)
				{
					Tf.gameObject.AddComponent<HBPaiMode>();
				}
			}
			else
			{
				Debug.LogError("There's no DeskUI/PaiLocation");
			}

			Transform Tf2 = transform.Find("DeskUI/BetMode");
			if (Tf2 != null)
			{
				if (Tf2.GetComponent<HBBetMode>() == null)
				{
					Tf2.gameObject.AddComponent<HBBetMode>();
				}
			}
			else
			{
				Debug.LogError("There's no DeskUI/BetMode");
			}

			Transform Tf3 = transform.Find("DeskUI/DiceMode");
			if (Tf3 != null)
			{
				if (Tf3.GetComponent<HBDiceMode>() == null)
				{
					Tf3.gameObject.AddComponent<HBDiceMode>();
				}
			}
			else
			{
				Debug.LogError("There's no DeskUI/DiceMode");
			}

			Transform Tf4 = transform.Find("DeskUI/BetArea");
			if (Tf4.GetComponent<HBBetMoneyUI>() == null)
			{
				Tf4.gameObject.AddComponent<HBBetMoneyUI>();
			}
		}
	}
}
