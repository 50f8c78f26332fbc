// Stand-in for the DOTween tweening package: the scripts only name its namespace DG.Tweening, so it
// stays empty.
namespace DG.Tweening
{
}
