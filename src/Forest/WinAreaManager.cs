/*
 * Shows one winning area as an animal sprite, chosen by the area's AwardResult name. Except in the
 * GS_CHILD_HANDSEL game type, it also shows an "X n" odds label read from
 * ReceiveData.CurrentMultiplying. The object is renamed to the area number.
 */
using UnityEngine;
using UnityEngine.UI;
using Tools;
using Object = UnityEngine.Object;
namespace Forest
{
    public class WinAreaManager : MonoBehaviour
    {
        private Image AnimaltypeSprite;
        private GameObject OddsObjects;
        private Text Odds;

        void Awake()
        {
            // Expects a child Animal with an Image and a child Odds containing SpriteNum with a
            // Text. A missing child makes Find return null and the following member access throw.
            var animalchild = transform.Find("Animal");
            AnimaltypeSprite = animalchild.gameObject.GetComponent<Image>();
            var oddschild = transform.Find("Odds");
            OddsObjects = oddschild.gameObject;
            var NumSpriteChild = oddschild.Find("SpriteNum");
            Odds = NumSpriteChild.gameObject.GetComponent<Text>();
        }

        public void ShowArea(byte winarea)
        {
            gameObject.SetActive(true);
            ShowAnimal(winarea);
            var gametype = SystemControl.Instance.GetGameType();
            if (gametype == GameType.GS_CHILD_HANDSEL)//送彩金 不显示赔率 游戏赔率为0
            {
                OddsObjects.SetActive(false);
            }
            else
            {
                // Area 0 has no odds entry. Before returning here, the odds object is hidden and
                // the name is updated.
                if (winarea <= 0)//中的是四大金刚
                {
                    OddsObjects.SetActive(false);
                    gameObject.name = winarea.ToString();
                    return;
                }
                // Areas are 1-based against the 12-entry odds table: area 3 reads index 2, which
                // is 5 with the default table and is shown as "X 5".
                int odds = ReceiveData.Instance.CurrentMultiplying[winarea - 1];
                Debug.Log("odds:" + odds);
                OddsObjects.SetActive(true);
                ShowOdds(odds);
            }
            gameObject.name = winarea.ToString();
        }

        public void ShowAnimal(byte winarea)
        {
            var winarenum = (AwardResult)winarea;
            // An area byte with no AwardResult name turns into its digits as the sprite key.
            var spriteres = winarenum.ToString();
            AnimaltypeSprite.sprite = GameResource.Instance.GetSprite(spriteres);
            AnimaltypeSprite.SetNativeSize();
        }

        public void ShowOdds(int odds)
        {
            Debug.Log("显示赔率:" + odds);
            Odds.text = "X " + odds.ToString();
        }
    }
}
