// Stand-in for the ArabicSupport plug-in: the game only imports the namespace, so it holds one empty type.
namespace ArabicSupport
{
    public static class ArabicFixer
    {
    }
}
