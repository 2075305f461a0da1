/*
 * Each frame casts a ray up to 50 units along this object's forward axis and tracks the
 * IGazeTarget it hits, ending gaze on the previous target before starting it on a new one, so
 * start and end calls stay paired.
 */
using UnityEngine;

namespace Britenia.BriteniaExample
{
	public class ExampleGamePlayer : MonoBehaviour
	{
		IGazeTarget _currentGazeTarget;
		BriteniaExample _game;

		void Start()
		{
			_game = FindObjectOfType<BriteniaExample>();
		}

		void Update()
		{
			UpdateGazeTarget ();
		}

		void UpdateGazeTarget()
		{
			RaycastHit hit;
			if (Physics.Raycast (transform.position, transform.forward, out hit, 50)) {
				IGazeTarget gazeTarget = hit.transform.gameObject.GetComponent<IGazeTarget> ();
				
				// Hitting an object with no IGazeTarget is treated the same as hitting nothing.
				if (gazeTarget == null) {
					if (_currentGazeTarget != null) {
						_currentGazeTarget.OnGazeEnd();
						_currentGazeTarget = null;
					}
					return;
				}
				
				if (gazeTarget != _currentGazeTarget) {
					if (_currentGazeTarget != null) {
						_currentGazeTarget.OnGazeEnd();
					}
					
					_currentGazeTarget = gazeTarget;
					_currentGazeTarget.OnGazeStart();
				}
			} else {
				if (_currentGazeTarget != null) {
					_currentGazeTarget.OnGazeEnd();
					_currentGazeTarget = null;
				}
			}
		}
	}
}
