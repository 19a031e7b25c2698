// Stand-in for DOTween: the scripts import the namespace and use nothing from it; one empty class
// makes the namespace exist for a referencing assembly.
namespace DG.Tweening
{
	public static class DOTween
	{
	}
}
