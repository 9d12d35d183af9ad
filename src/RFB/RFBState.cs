/*
 * Two states for the RFB game. Each overrides BaseState's OnEnter, OnDoing and OnLeaving hooks
 * with bodies that do nothing.
 */
namespace RFB
{
    public class RFBFree : BaseState
    {
        public override void OnDoing()
        {
        }

        public override void OnEnter()
        {
        }

        public override void OnLeaving()
        {
        }
    }

    public class RFBGSFree : BaseState
    {
        public override void OnDoing()
        {
        }

        public override void OnEnter()
        {
        }

        public override void OnLeaving()
        {
        }
    }
}
