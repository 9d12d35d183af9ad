/*
 * Keeps this collider object on the fish's "body/Ani" child every frame with a fixed (90,0,0)
 * rotation; if the fish or that child is missing it logs a name and skips.
 */
using UnityEngine;


namespace Fisherman3D
{
	public class FishColider : MonoBehaviour {

		public Fish fish;
		private Transform fishTransform;
		private Vector3 rotate = new Vector3(90, 0, 0);

		void Start () {
			if (fish == null)
			{
				Debug.Log(name);
				return;
			}
			if (fish.transform.FindChild("body/Ani")== null)
			{
				Debug.Log(fish.name);
			}
			fishTransform = fish.transform.FindChild("body/Ani");
		}

		// Update is called once per frame
		void Update () {
			if (fish == null)
			{
				return;
			}
			if (fishTransform == null)
			{
				Debug.Log(fish.transform.parent.name);
				return;
			}
			transform.position = fishTransform.position;
			transform.localEulerAngles = rotate;
		}
	}
}
