// Stand-in for the game's servers: EastSeaCatching's table (EastSeaCatching.GameLogicTable): a fish
// table (FishTableHook) with the client's own fish multiples (GameConfig.fish_multiple_min, 27 kinds)
// and speeds (FishManager.fishSpeedConfig, an int a kind, times 3.6 in Fish).
namespace ServerStandIn
{
    public class EastSeaCatchingHook : FishTableHook
    {
        private static readonly int[] Multiples = new EastSeaCatching.GameConfig().fish_multiple_min;

        public override string GameName
        {
            get { return "EastSeaCatching"; }
        }

        protected override string Namespace
        {
            get { return "EastSeaCatching"; }
        }

        protected override int[] FishMultiple
        {
            get { return Multiples; }
        }

        protected override object Speed(int kind)
        {
            return kind < 10 ? 2 : 1;
        }
    }
}
