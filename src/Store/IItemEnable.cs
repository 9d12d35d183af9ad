/*
 * Store item selection callbacks and reparenting under a Transform.
 */
namespace Store
{
	using UnityEngine;

	public interface IItemEnable
	{
		void OnItemSelect();

		void OnItemDeselect();

		void SetParent(Transform parent);
	}
}
