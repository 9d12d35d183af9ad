/*
 * Bit flags with implicit values 1 and 2; the values 6 and 7 also set bit 4.
 */
namespace Spine
{
	using System;

	[Flags]
	public enum TransformMode
	{
		Normal = 0,
		NoRotationOrReflection,
		NoScale,
		NoScaleOrReflection = 6,
		OnlyTranslation = 7
	}
}
