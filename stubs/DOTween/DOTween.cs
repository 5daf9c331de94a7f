// Stand-in for DOTween: the game only imports DG.Tweening and calls nothing from it, so the namespace holds one empty type.
namespace DG.Tweening
{
    public static class DOTween
    {
    }
}
