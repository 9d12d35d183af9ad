// Stand-in for the Camera Path Animator plugin: moves a camera along a designed bezier path.
// The path is scene data that is not part of the scripts, so it only holds whether it plays.
using UnityEngine;

public class CameraPathBezierAnimator : MonoBehaviour
{
    public bool isPlaying;

    public void Play()
    {
        isPlaying = true;
    }

    public void Stop()
    {
        isPlaying = false;
    }
}
