// Stand-in for 2D Toolkit's sprite, text mesh and sprite animator: they keep their colour, sprite
// and text; nothing is drawn.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public Color color = Color.white;
	public int spriteId;
	public string spriteName;

	public void SetSprite(int newSpriteId)
	{
		spriteId = newSpriteId;
		spriteName = null;
	}

	public void SetSprite(string newSpriteName)
	{
		spriteName = newSpriteName;
	}
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = string.Empty;
	public Color color = Color.white;
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public string playing;
	public void Play(string clipName) { playing = clipName; }
	public void Stop() { playing = null; }
}
