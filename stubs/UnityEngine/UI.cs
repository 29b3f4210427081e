// Stand-in for Unity's UI package (not the real engine): Text, Image, Button and Slider hold their
// values; nothing is drawn.
namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
		public bool raycastTarget = true;
	}

	public class Text : Graphic { public string text = string.Empty; }

	public class Image : Graphic
	{
		float fill = 1f;
		public Sprite sprite;
		/// <summary>Clamped to 0..1 as the engine does.</summary>
		public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
	}

	public class Button : Behaviour { public bool interactable = true; }

	public class Slider : Behaviour { public float value; }
}
