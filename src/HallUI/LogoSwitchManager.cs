/*
 * Fills this object's Image at Awake with a per-game "loading" sprite, choosing the game by the
 * numeric next level name.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Tools;
namespace HallUI
{
	public class LogoSwitchManager : MonoBehaviour {
		Image bgImg;
		RectTransform RectTran;
		void Awake () {
			RectTran = this.gameObject.GetComponent<RectTransform>();
			bgImg = this.gameObject.GetComponent<Image>();
			UGUITools.ResetRectTransform(RectTran);
			// If no game sprite is found, or if the flag is false, LoadDefaultIcon runs, which is
			// empty, so the Image keeps its sprite.
			if(TransitionalSence.IsGame)
			{
				if(!LoadGameIcon())
				{
					LoadDefaultIcon();
				}
			}else{
				LoadDefaultIcon();
			}
		}

		void LoadDefaultIcon()
		{
		}

		bool LoadGameIcon()
		{
			int gameId = 0;
			// A name that is not a number, such as a hall scene, gives false.
			if(int.TryParse(TransitionalSence.NextLevelName,out gameId))
			{	
				string bundle = AssetBundleStr.GetGameLoadingIconBundle(gameId);
				Sprite sp = HNSingleton<ResourceCacheManager>.Instance.GetSprite("loading", bundle);
				if(sp != null)
				{
					bgImg.sprite = sp;
					return true;
				}
				
			}
			return false;
		}
	}
}
