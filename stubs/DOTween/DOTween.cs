// Stand-in for DOTween (DG.Tweening). The game's files name the namespace but call nothing in it, so it holds only its entry type.
namespace DG.Tweening
{
    public static class DOTween { }
}
