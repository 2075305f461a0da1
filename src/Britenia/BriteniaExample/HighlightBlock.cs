using UnityEngine;

namespace Britenia.BriteniaExample
{
	/// <summary>
	/// A block that knows whether it is the current gaze target.
	/// </summary>
	public class HighlightBlock : MonoBehaviour, IGazeTarget
	{
		public bool IsCurrentTarget { get; private set; }

		public virtual void OnGazeStart()
		{
			IsCurrentTarget = true;
		}

		public virtual void OnGazeEnd()
		{
			IsCurrentTarget = false;
		}
	}
}
