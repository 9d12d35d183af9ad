/*
 * Counts 2D trigger entries from colliders named CircleCount, adding them to the
 * HallRotateController found on the grandparent in Start.
 */
using UnityEngine;

public class CircleColliderCount : MonoBehaviour
{
    public HallRotateController hrc;

    void Start()
    {
        hrc = transform.parent.parent.GetComponent<HallRotateController>();
    }

    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.name.Equals("CircleCount"))
        {
            hrc.circleCount++;
        }
    }
}
