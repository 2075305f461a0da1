// Stand-in for UnityEngine.UI.Text: a text that is shown while enabled; nothing is drawn.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}
}
