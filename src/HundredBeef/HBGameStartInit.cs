/*
 * init switches to the quality level named "Fast" and starts the background music loaded from
 * music/bg. SetQulityLevelFun matches names in QualitySettings.names exactly, so an unknown name
 * changes nothing.
 */
using UnityEngine;
namespace HundredBeef {
	public class HBGameStartInit : SingletonMono<HBGameStartInit>
	{
		public void init()
		{
			SetQulityLevelFun("Fast",true);
			Tools.HNBehaviourSingleton<HNAudioManager>.Instance.PlayBackground(Singleton<ResoucesLoader>.GetInstance.LoadAudio("music/bg"));
		}

		public void SetQulityLevelFun(string qulityLevelName,bool isGame=false)
		{
			string[] qulityNames = QualitySettings.names;
			
			for (int i = 0; i < qulityNames.Length; i++)
			{
				if (string.Equals(qulityNames[i], qulityLevelName))
				{
					QualitySettings.SetQualityLevel(i, true);
					// Anti-aliasing is set after the level is applied, so it overrides that
					// level's setting, and only on iOS when isGame is true.
					if(Application.platform == RuntimePlatform.IPhonePlayer && isGame) {
						QualitySettings.antiAliasing = 2; //拉锯问题
					}
					break;
				}

			}
		}
	}
}
