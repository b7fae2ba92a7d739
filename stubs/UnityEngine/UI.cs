// Stand-in for Unity's UI, which is not rebuilt: nothing is drawn, an image only holds its color.
namespace UnityEngine.UI {

	public class Image : Behaviour {

		public Color color = new Color (1, 1, 1, 1);
	}

	public class Button : Behaviour {
	}
}
