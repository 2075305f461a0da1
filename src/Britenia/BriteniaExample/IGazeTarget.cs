/*
 * Calls a gazed object takes as gaze starts and ends.
 */
namespace Britenia.BriteniaExample
{
	public interface IGazeTarget
	{
		void OnGazeStart();
		void OnGazeEnd();
	}
}
