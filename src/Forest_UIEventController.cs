/*
 * An empty MonoBehaviour whose Start and Update do nothing.
 */
using UnityEngine;

public class Forest_UIEventController : MonoBehaviour
{
	void Start ()
	{
	}

	void Update ()
	{
		
	}
}
