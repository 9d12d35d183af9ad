/*
 * A grid cell that sets its RectTransform to cellSize on Awake and holds the page, row and column
 * ScrollPanel uses to place it and to show only its page.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollPanelItem : MonoBehaviour {
    public Vector2 cellSize;
    public ScrollPanelItem()
    {

    }

	// Use this for initialization
	void Awake () {
        RectTransform itemRect = transform as RectTransform;
        itemRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, cellSize.x);
        itemRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, cellSize.y);
        
	}
    public int RowNum;
    public int ColumnNum;
    public int PageNum;
    void Start () {
		
	}

    // Update is called once per frame
    void Update () {
		
	}
}
