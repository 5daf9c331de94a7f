// Stand-in for Stan's Assets' SA.Common.Util: the game only imports the namespace, so it holds one empty type.
namespace SA.Common.Util
{
    public static class IdFactory
    {
    }
}
