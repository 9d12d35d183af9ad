// Stand-in for the Camera Shake plugin: shakes the cameras for a while. Cameras draw nothing
// here, so a shake changes nothing that can be seen.
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    public static void Shake(int numberOfShakes, Vector3 shakeAmount, Vector3 rotationAmount, float distance, float speed, float decay, float uiShakeModifier, bool multiplyByTimeScale = true)
    {
    }

    public static void Shake(CAMERASHAKEMODE mode, Vector3 shakeAmount, Vector3 rotationAmount, float distance, float speed, float decay, float uiShakeModifier, bool multiplyByTimeScale)
    {
        Shake((int)mode, shakeAmount, rotationAmount, distance, speed, decay, uiShakeModifier, multiplyByTimeScale);
    }
}
