// Stand-in for the PathologicalGames PoolManager plugin: the live spawn pools by name
// (PoolManager.Pools).
using System.Collections.Generic;

namespace PathologicalGames
{
    public class SpawnPoolsDict : Dictionary<string, SpawnPool>
    {
    }
}
