// Stands in for DOTween: only the namespace DG.Tweening is needed (no DOTween member is used).
namespace DG.Tweening
{
	public class DOTween
	{
	}
}
