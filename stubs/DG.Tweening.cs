// Stand-in for the DOTween asset: Resetter imports its namespace and calls nothing from it.
namespace DG.Tweening
{
}
