/*
 * Component on a cannon's background object; ShootButtel reads the Connon from its parent
 * transform.
 */
using UnityEngine;
using DG.Tweening;

namespace BelveNia
{
	public class Connonbg : MonoBehaviour
	{
		public void ShootButtel()
		{
			Connon connon = transform.parent.GetComponent<Connon> ();
		}
		public void ShootOver()
		{
		}
	}
}
