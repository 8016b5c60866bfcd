// Stand-in for DOTween (DG.Tweening): the scripts import it and call nothing in it.
namespace DG.Tweening { }
