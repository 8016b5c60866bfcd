// Stand-in for Unity's UI (UnityEngine.UI): the image and button values the scripts set.
namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		float fill = 1f;
		public float fillAmount { get { return fill; } set { fill = System.Math.Clamp(value, 0f, 1f); } }
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}
}
