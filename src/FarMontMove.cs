/*
 * Moves this object right by speed every frame; whenever its local x passes distance, it lays its
 * children out again in a row to the left and raises distance by one cell.
 */
using UnityEngine;

public class FarMontMove : MonoBehaviour {
    [SerializeField]
    private Vector2 cell;
    [SerializeField]
    private float distance;
    [SerializeField]
    private float speed;

    private Transform[] mounts;

	void Start () {
        mounts = new Transform[transform.childCount];
        for (int i=0; i<mounts.Length; i++)
        {
            mounts[i] = transform.GetChild(i);
        }
	}
	
	void Update () {
        transform.localPosition += Vector3.right * speed;
        if(transform.localPosition.x > distance)
        {
            for(int i=0; i<mounts.Length; i++)
            {
                // With cell (10, 2) and distance 30, child i goes to x = -10 * (3 + i), so -30,
                // -40 and so on, at y 2.
                mounts[i].transform.localPosition = new Vector3(-cell.x, 0) * (distance/cell.x+i) + new Vector3(0, cell.y);
            }
            distance += cell.x;
        }
	}
}
