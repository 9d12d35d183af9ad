/*
 * Numbers eight bullet kinds 0–7, with BULLET_KIND_COUNT = 8 as the total.
 */
using UnityEngine;

namespace Fisherman3D {
	public enum BulletKind
	{
		BULLET_KIND_1_NORMAL = 0,
		BULLET_KIND_2_NORMAL = 1,
		BULLET_KIND_3_NORMAL = 2,
		BULLET_KIND_4_NORMAL = 3,
		BULLET_KIND_1_ION = 4,
		BULLET_KIND_2_ION = 5,
		BULLET_KIND_3_ION = 6,
		BULLET_KIND_4_ION = 7,
		BULLET_KIND_COUNT = 8,
	};

}
