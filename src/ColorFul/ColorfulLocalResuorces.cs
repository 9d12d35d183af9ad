/*
 * Holds the sprite sets and audio clips assigned in the inspector and exposes them through a
 * static Instance that Awake sets, and Awake also starts the background music. Every effect method
 * (stop, start, scatter, spine, win, big win, caijin) first stops all music through the shared
 * HNAudioManager and then plays its clip once, so each of those sounds cuts off whatever was
 * playing. The button click and the background music play without stopping anything.
 */
using UnityEngine;
using Tools;


namespace ColorFul
{
	public class ColorfulLocalResuorces : MonoBehaviour
	{
		/// <summary>
		/// Set by the most recent Awake; the view classes reach sounds only through this field, so
		/// it is null until this component has woken.
		/// </summary>
		public static ColorfulLocalResuorces Instance;

		/// <summary>
		/// These arrays are filled in the inspector, and this class does no index checks on them.
		/// </summary>
		public Sprite[] FruitsSprite;

		public Sprite[] FreeSmallMountSprite;

		public Sprite[] FreeBigMountSprite;

		public Sprite[] ScoreSprite;


		public AudioClip AudioBGM;
		public AudioClip AudioButton;
		public AudioClip AudioStop;
		public AudioClip AudioStart;
		public AudioClip AudioFreeSpine;
		public AudioClip AudioScatter;
		public AudioClip Win;
		public AudioClip BigWin;
		public AudioClip Caijin;


		public ColorfulLocalResuorces(){
			
		}

		void Awake(){
			Instance = this;
			Instance.PlayBGM ();
		}

		public void PlayBGM(){
			HNBehaviourSingleton<HNAudioManager>.Instance.PlayBackground (AudioBGM);
		}
		public void PlayButtonAudio(){
			HNBehaviourSingleton<HNAudioManager>.Instance.Play(AudioButton, false);
		}
		public void PlayStopAudio(){
			HNBehaviourSingleton<HNAudioManager>.Instance.StopAllMusic ();
			HNBehaviourSingleton<HNAudioManager>.Instance.Play(AudioStop, false);
		}
		public void PlayStartAudio(){
			HNBehaviourSingleton<HNAudioManager>.Instance.StopAllMusic ();
			HNBehaviourSingleton<HNAudioManager>.Instance.Play(AudioStart, false);

		}
		public void PlayScatterAudio(){
			HNBehaviourSingleton<HNAudioManager>.Instance.StopAllMusic ();
			HNBehaviourSingleton<HNAudioManager>.Instance.Play(AudioScatter, false);
		}
		public void PlaySpineAudio(){
			HNBehaviourSingleton<HNAudioManager>.Instance.StopAllMusic ();
			HNBehaviourSingleton<HNAudioManager>.Instance.Play(AudioFreeSpine, false);
		}

		public void PlayWinAudio(){
			HNBehaviourSingleton<HNAudioManager>.Instance.StopAllMusic ();
			HNBehaviourSingleton<HNAudioManager>.Instance.Play(Win, false );
		}
		public void PlayBigWinAudio(){
			HNBehaviourSingleton<HNAudioManager>.Instance.StopAllMusic ();
			HNBehaviourSingleton<HNAudioManager>.Instance.Play(BigWin, false);
		}
		public void PlayCaijinAudio(){
			HNBehaviourSingleton<HNAudioManager>.Instance.StopAllMusic ();
			HNBehaviourSingleton<HNAudioManager>.Instance.Play(Caijin, false);
		}

		/// <summary>
		/// Destroys the whole GameObject, not just this component.
		/// </summary>
		public void Destroy(){
			Destroy (this.gameObject);
		}
	}
}
