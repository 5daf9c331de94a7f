// Stand-in for PoolManager's PoolManager: the one table of spawn pools by name.
namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }
}
