// Stand-in for the DOTween plug-in, not the plug-in: the scripts import its namespace and call
// nothing in it, so one empty type keeps the namespace.
namespace DG.Tweening
{
    public static class DOTween
    {
    }
}
