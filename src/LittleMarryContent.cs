using UnityEngine;

/// <summary>
/// Unity still calls the empty Start once and Update every frame.
/// </summary>
public class LittleMarryContent : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
