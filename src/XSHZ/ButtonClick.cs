/*
 * Button handlers that step the shared bet value in GameManager by GameConfig.PerStep, and only
 * while the game is in the Wait state.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace XSHZ
{
	public class ButtonClick : MonoBehaviour
	{
		

		void Start()
		{
		}

		void Update()
		{
		}

		public void ButtonAdd()
		{
			if (GameManager.GameState != GameState.Wait)
			{
				Debug.Log("当前不在等待状态 不能改变押注值");
				return;
			}
			// Wraps around: once the bet has reached MaxScore, the next press sets it to MinScore.
			if (GameManager.Instance.CurrentSelectedBetValue < GameConfig.MaxScore)
			{
				GameManager.Instance.CurrentSelectedBetValue += GameConfig.PerStep;
			}
			else
			{
				GameManager.Instance.CurrentSelectedBetValue = GameConfig.MinScore;
			}
		}

		public void ButtonMinus()
		{
			if (GameManager.GameState != GameState.Wait)
			{
				Debug.Log("当前不在等待状态 不能改变押注值");
				return;
			}
			// At or below MinScore, a press wraps to MaxScore.
			if (GameManager.Instance.CurrentSelectedBetValue <= GameConfig.MinScore)
			{
				GameManager.Instance.CurrentSelectedBetValue =GameConfig.MaxScore;
			}
			else
			{
				GameManager.Instance.CurrentSelectedBetValue -= GameConfig.PerStep;
				
			}
		}
	}
}
