using UnityEngine;
namespace Fisherman3D {
    /// <summary>
    /// Has no behaviour: Start is empty.
    /// </summary>
    public class BgControl : MonoBehaviour {


        // Use this for initialization
        void Start () {
	
        }
    }
}
