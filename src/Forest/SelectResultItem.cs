using UnityEngine;
using UnityEngine.UI;
namespace Forest{
	/// <summary>
	/// 胜利结果的哪一个显示
	/// </summary>
	public class SelectResultItem:MonoBehaviour {
		/// <summary>
		/// 动物
		/// </summary>
		public Animal animal;
		/// <summary>
		/// 颜色
		/// </summary>
		public ColorType colortype;
	}
}
