/*
 * Routes the game's sounds through the HNAudioManager instance from Tools.HNBehaviourSingleton.
 * Each effect method passes one clip field of audioResource to Play with the same false and 0
 * arguments, PlayBGM hands the caller's clip to PlayBackground, and StopMusic calls StopAllMusic.
 */
using UnityEngine;

namespace XSHZ
{
	public class AudioManager : MonoBehaviour
	{
		/// <summary>
		/// Must be assigned before any effect method runs, since each one reads its clip from here;
		/// PlayBGM and StopMusic do not use it.
		/// </summary>
		public ImageResources audioResource;
		
		void Awake()
		{
		
		}

		private void OnEnable()
		{
			
		}
		
		public void PlayZhongyi()
		{
			Tools.HNBehaviourSingleton<HNAudioManager>.Instance.Play(audioResource.Zhongyi, false, 0);
		}

		public void PlayBGM(AudioClip ac)
		{
			Tools.HNBehaviourSingleton<HNAudioManager>.Instance.PlayBackground(ac);
		}

		public void PlayButtonAudio()
		{
			Tools.HNBehaviourSingleton<HNAudioManager>.Instance.Play(audioResource.SpinButton, false, 0);
		}
		 
		public void PlayXiaoChu()
		{
			Tools.HNBehaviourSingleton<HNAudioManager>.Instance.Play(audioResource.XiaoChu, false, 0);
		}

		public void PlayLine()
		{
			Tools.HNBehaviourSingleton<HNAudioManager>.Instance.Play(audioResource.LineWin, false, 0);
		}

		public void PlayRoll()
		{
			Tools.HNBehaviourSingleton<HNAudioManager>.Instance.Play(audioResource.TurnFastMusic, false, 0);
		}

		public void PlayStart()
		{
			Tools.HNBehaviourSingleton<HNAudioManager>.Instance.Play(audioResource.TurnStart, false, 0);
		}
		
		public void PlayWin()
		{
			Tools.HNBehaviourSingleton<HNAudioManager>.Instance.Play(audioResource.ScatterWin, false, 0);
		}

		public void PlayBigWin()
		{
			Tools.HNBehaviourSingleton<HNAudioManager>.Instance.Play(audioResource.BigWin, false, 0);
		}
		
		public void StopMusic()
		{
			Tools.HNBehaviourSingleton<HNAudioManager>.Instance.StopAllMusic();
		}

	}
}
