/*
 * Exposes CameraShake under the Utilities/Camera Shake component menu without adding members.
 */
using UnityEngine;

#region Version 1

[AddComponentMenu("Utilities/Camera Shake")]
public class _CameraShake : CameraShake { }

#endregion
