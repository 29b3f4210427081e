// Stand-in for the DOTween plug-in (not the real plug-in): GameManager imports its namespace and
// calls nothing from it.
namespace DG.Tweening
{
	internal static class DOTween { }
}
