// Stand-in for Unity's UI package (UnityEngine.UI): the fields the scripts read and write; it draws
// nothing.
using System;

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = string.Empty;
		public Color color = Color.white;
	}

	public class Image : Component
	{
		float fill;

		public float fillAmount {
			get { return fill; }
			set { fill = Math.Clamp (value, 0f, 1f); }
		}
	}

	public struct ColorBlock
	{
		public Color normalColor;
	}

	public class Button : Component
	{
		public ColorBlock colors = new ColorBlock { normalColor = Color.white };
	}

	public class Slider : Component
	{
		public float value;
	}
}
