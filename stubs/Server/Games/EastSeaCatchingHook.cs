// Stand-in for the game's servers: EastSeaCatching's table (EastSeaCatching.GameLogicTable): a fish
// table (FishTableHook) with the client's own fish multiples (GameConfig.fish_multiple_min, 27 kinds)
// and speeds (FishManager.fishSpeedConfig, an int a kind, times 3.6 in Fish). A fish swims a Bezier
// through three points across the server's 1400x900 screen (Util.TransPos, y down). Its sweep fish is
// the sweep bomb (22).
using System;

namespace ServerStandIn
{
    public class EastSeaCatchingHook : FishTableHook
    {
        private static readonly int[] Multiples = new EastSeaCatching.GameConfig().fish_multiple_min;
        private readonly Random random = new Random();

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

        protected override int SweepKind
        {
            get { return (int)EastSeaCatching.FishType.FISH_SWEEP_BOMB; }
        }

        protected override object Speed(int kind)
        {
            return kind < 10 ? 2 : 1;
        }

        protected override float[][] Path()
        {
            return new[] { new[] { 100f, random.Next(250, 650) }, new[] { 700f, random.Next(250, 650) }, new[] { 1300f, random.Next(250, 650) } };
        }
    }
}
