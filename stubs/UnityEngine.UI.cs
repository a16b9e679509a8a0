// Stand-in for Unity's UI package (UnityEngine.UI), which can't be had here: the fields that the
// game's scripts set. Not the real package.
namespace UnityEngine.UI {

	public class Text : Component {
		public string text;
		public Color color;
	}

	public class Image : Component {
		public Sprite sprite;
	}
}
