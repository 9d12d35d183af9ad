using UnityEngine;
using UnityEngine.UI;

namespace GoldenDragon
{
    /// <summary>
    /// One falling reel symbol. While canMove it falls; each time it passes endTransforms[1] it
    /// wraps to its column's bornTransform with a random face. After eight wraps it parks at home;
    /// TurnControl sets turnNum to 7 for a quick stop. The item with timeKind 8 starts the result.
    /// </summary>
    public class TurnItemControl : MonoBehaviour
    {
        public int kind;//列
        public int timeKind;//停止顺序
        public Image image;
        public Transform homePosition;
        public bool canMove = false;
        public int turnNum = 0;

        void Awake()
        {
            image = this.gameObject.GetComponent<Image>();
        }

        void Update()
        {
            if (TurnControl.instance == null)
            {
                return;
            }
            if (this.transform.localPosition.y <= TurnControl.instance.endTransforms[1].localPosition.y)
            {
                this.transform.localPosition = TurnControl.instance.bornTransforms[kind].localPosition;
                this.image.sprite = TurnControl.instance.cardSprites[Random.Range(0, TurnControl.instance.cardSprites.Length)];
                if (turnNum >= 8)
                {
                    if (this.timeKind == 8)
                    {
                        TurnControl.instance.canMove = false;
                        ShowTurnResult.instance.ShowResult();
                    }
                    this.transform.localPosition = homePosition.localPosition;
                    this.gameObject.SetActive(false);
                    canMove = false;
                    turnNum = 0;
                }
                turnNum++;
            }
            if (canMove)
            {
                this.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y - (Time.deltaTime) * 2000 * 1.5f, this.transform.localPosition.z);
            }
        }
    }
}
