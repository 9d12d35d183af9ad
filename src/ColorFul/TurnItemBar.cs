/*
 * Starts and stops the spinning symbols under one reel bar together, and lets its second child
 * show a free-game result. StopTurn sets each child's wrap count to 3, so with the default
 * limitTurn of 8 the child stops on the sixth wrap after the call. SetFreeResult and SetLightImage
 * touch only the second child, so the bar needs at least two.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace ColorFul
{
    public class TurnItemBar : MonoBehaviour
    {
        TurnItemControl[] TurnChild = new TurnItemControl[2];

        void Awake()
        {
            TurnChild = transform.GetComponentsInChildren<TurnItemControl>();
        }
        public void StartTurn()
        {
            for (int i = 0; i < TurnChild.Length; i++)
            {
                TurnChild[i].canMove = true;
            }
        }
        public void StopTurn()
        {
            for (int i = 0; i < TurnChild.Length; i++)
            {

                TurnChild[i].turnNum = 3;
            }
        }
        public void SetFreeResult(int index)
        {
            TurnChild[1].image.sprite = ColorfulLocalResuorces.Instance.FruitsSprite[index];
        }
        public void SetLightImage(bool isLight)
        {
            if (isLight)
            {
                TurnChild[1].image.color = Color.white;
            }
            else
            {
                // Dims the symbol to 30% brightness and keeps it fully opaque.
                TurnChild[1].image.color = new Color(0.3f, 0.3f, 0.3f, 1);
            }
        }
		// Use this for initialization
		void Start () {
		
		}
		
		// Update is called once per frame
		void Update () {
		
		}
    }
}
