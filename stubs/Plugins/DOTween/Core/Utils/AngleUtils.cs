// Stand-in for the DOTween plugin (DG.Tweening.Core.Utils): angle helpers of the rotation tweens.
namespace DG.Tweening.Core.Utils
{
    internal static class AngleUtils
    {
        /// <summary>
        /// The same turn as delta, the short way round (-180..180).
        /// </summary>
        internal static float ShortAngle(float delta)
        {
            delta %= 360f;
            if (delta > 180f)
            {
                delta -= 360f;
            }
            else if (delta < -180f)
            {
                delta += 360f;
            }
            return delta;
        }
    }
}
