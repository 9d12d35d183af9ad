// Stand-in for the game's servers: Fisherman3D's table (Fisherman3D.GameLogicTable): a fish table
// (FishTableHook) with the client's own fish multiples (GameConfig.fish_multiple, kinds 0..19) and
// speeds of about 1 (GameManager.fishSpeedConfig, a double a kind).
namespace ServerStandIn
{
    public class Fisherman3DHook : FishTableHook
    {
        private static readonly int[] Multiples = new Fisherman3D.GameConfig().fish_multiple;

        public override string GameName
        {
            get { return "Fisherman3D"; }
        }

        protected override string Namespace
        {
            get { return "Fisherman3D"; }
        }

        protected override int[] FishMultiple
        {
            get { return Multiples; }
        }

        protected override object Speed(int kind)
        {
            return 5.0 - kind * 0.1;
        }
    }
}
