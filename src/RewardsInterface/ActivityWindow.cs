/*
 * Closes an activity window by publishing a removal notification that carries its own transform.
 */
using RewardsInterface.Login7DaysReward;

namespace RewardsInterface
{
    public class ActivityWindow : RichBehaver
    {
        public void CloseWindow()
        {
            PushEvent(new NotifyRemoveActivityWindow() {_RemoveTransform = transform});
        }
    }
}
