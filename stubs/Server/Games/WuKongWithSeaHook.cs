// Stand-in for the game's servers: WuKongWithSeaEx's table (WuKongWithSeaEx.GameLogicTable): a fish
// table (FishTableHook) over its 25 kinds (FishKind); its client holds no multiples of its own
// (GameConfig.fish_multiple_min comes from the station), so they are chosen here, rising with the kind.
// Its fish swim on three points in the client's 1400 x 900 field (Util.TransPos), across the screen.
namespace ServerStandIn
{
    public class WuKongWithSeaHook : FishTableHook
    {
        private readonly System.Random random = new System.Random();
        private static readonly int[] Multiples = { 2, 2, 3, 4, 5, 6, 7, 8, 9, 10, 12, 15, 18, 20, 25, 30, 35, 40, 50, 60, 80, 100, 120, 150, 200 };

        public override string GameName
        {
            get { return "WuKongWithSea"; }
        }

        protected override string Namespace
        {
            get { return "WuKongWithSeaEx"; }
        }

        protected override int[] FishMultiple
        {
            get { return Multiples; }
        }

        protected override object Speed(int kind)
        {
            return kind < 10 ? 2 : 1;
        }

        protected override float[][] Path()
        {
            return new[] { new[] { -100f, random.Next(200, 700) }, new[] { 700f, random.Next(200, 700) }, new[] { 1500f, random.Next(200, 700) } };
        }
    }
}
