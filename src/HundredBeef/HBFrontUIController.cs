/*
 * On Awake, makes sure this GameObject carries one each of the up, mid and down UI controllers and
 * HBUIEventController, adding any that are missing. The mid and down controllers then attach their
 * own child components.
 */
using UnityEngine;
namespace HundredBeef {
	public class HBFrontUIController : MonoBehaviour
	{
		void Awake()
		{
			if (transform.GetComponent<HBUpUIController>() == null)
			{
				gameObject.AddComponent<HBUpUIController>();
			}

			if (transform.GetComponent<HBMidUIController>() == null)
			{
				gameObject.AddComponent<HBMidUIController>();
			}

			if (transform.GetComponent<HBDownUIController>() == null)
			{
				gameObject.AddComponent<HBDownUIController>();
			}

			if (transform.GetComponent<HBUIEventController>() == null)
			{
				gameObject.AddComponent<HBUIEventController>();
			}


		}


		void Start()
		{
		
		}

		void Update()
		{
		
		}
	}
}
