/*
 * Moves one reel item. While canMove is set, it slides down each frame; when it passes
 * endTransforms[1], it jumps back to bornTransforms[kind] with a random sprite and counts a wrap.
 * Once the count reaches 2, the item parks at homePosition and deactivates itself. The item with
 * timeKind 8 also starts ShowTurnResult.ShowResult.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
namespace MoreWealthMoreLuck{

    public class TurnItemControl : MonoBehaviour
    {

        public int kind;//线的种类
        public int timeKind;//第一组
        public Image image;
        public Transform homePosition;
        public bool canMove = false;
        private float speed = 50;

        public int turnNum = 0;
        void Awake()
        {
            image = this.gameObject.GetComponent<Image>();
        }

        //弹出归位
        public void Moveing()
        {

            Hashtable args = new Hashtable();
            args.Add("position", homePosition.position);
            args.Add("easeType", iTween.EaseType.easeOutBounce);
            args.Add("time", 0.5f);
            // iTween calls the oncomplete method by name on this object, so the name must match
            // DoMove.
            args.Add("oncomplete", "DoMove");
            iTween.MoveTo(this.gameObject, args);
            turnNum = 0;
        }

        public void DoMove()
        {
        }

        public void Open()
        {
            canMove = true;
        }

        public void StopMoveing()
        {
            canMove = false;
        }

        void Update()
        {
            if (GDController.Instance.turnControl == null)
            {
                return;
            }
            // This wrap check runs even when canMove is false, so a still item below the end line
            // is still moved back up.
            if (this.transform.localPosition.y <= GDController.Instance.turnControl.endTransforms[1].localPosition.y)
            {
                
                this.transform.localPosition = GDController.Instance.turnControl.bornTransforms[kind].localPosition;
                                // The int overload of Random.Range excludes the upper bound, so
                                // indices are 0 to 11 and cardSprites needs at least 12 sprites.
                                this.image.sprite = GDController.Instance.turnControl.cardSprites[Random.Range(0, 12)];//设置图片
             
                // From turnNum 0, the first two wraps only raise it to 1 and 2, so the item parks
                // on its third wrap.
                if (turnNum >= 2)
                {
                    if (this.timeKind == 8)
                    {
                        GDController.Instance.showTurnResult.ShowResult();
                    }
                    this.transform.localPosition = homePosition.localPosition;
                    this.gameObject.SetActive(false);
                    canMove = false;
                    turnNum = 0;
                    
                }
                // This also runs after parking, leaving turnNum at 1 until Play resets it.
                turnNum++;
            }
            if (canMove)
            {
                // Speed is 2000 * 1.5 = 3000 local units per second; at 60 fps that is about 50
                // units per frame.
                this.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y - (Time.deltaTime) * 2000 * 1.5f, this.transform.localPosition.z);
            }
        }
    }
}
