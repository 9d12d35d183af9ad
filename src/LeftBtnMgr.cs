/*
 * Slides this object between its start position and toFram's position with a 0.2-second DOTween
 * move on each call to Clicked. The first click creates the tween and keeps it with
 * SetAutoKill(false), so later clicks reverse or replay it according to isShow. Every click also
 * turns ShowBtn 180 degrees about Y, and ratateRange wraps from 360 to 0.
 */
using UnityEngine;
using DG.Tweening;

public class LeftBtnMgr : MonoBehaviour
{
    public Transform toFram;
    Tweener twr;
    bool isShow;

    public int ratateRange;
    public Transform ShowBtn;
	// Use this for initialization
	void Start ()
    {
	    
	}

    public void Clicked()
    {
        if (twr==null)
        {
            // toFram's position is read only here. Later moves of toFram do not change the tween's
            // target.
            twr = transform.DOMove(toFram.position,0.2f,false);
            twr.SetAutoKill(false);
            isShow = true;

            ratateRange += 180;
            if (ratateRange == 360)
            {
                ratateRange = 0;
            }
            ShowBtn.transform.localEulerAngles = new Vector3(0, ratateRange, 0);
        }
        else
        {
            if (isShow)
            {
                twr.PlayBackwards();
                isShow = false;

                ratateRange += 180;
                if (ratateRange == 360)
                {
                    ratateRange = 0;
                }
                ShowBtn.transform.localEulerAngles = new Vector3(0, ratateRange, 0);
            }
            else
            {
                twr.PlayForward();
                isShow = true;

                ratateRange += 180;
                if (ratateRange == 360)
                {
                    ratateRange = 0;
                }
                ShowBtn.transform.localEulerAngles = new Vector3(0, ratateRange, 0);
            }
        }
    }
}
