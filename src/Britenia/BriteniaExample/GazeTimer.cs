using UnityEngine;

using System;
using System.Collections;

namespace Britenia.BriteniaExample
{
	/// <summary>
	/// Raises OnGazeTimer when a started timer runs its duration without being stopped.
	/// </summary>
	public class GazeTimer : MonoBehaviour
	{
		public float Duration = 2f;

		public event Action OnGazeTimer;

		public void StartTimer()
		{
			StopAllCoroutines();
			StartCoroutine(Timer());
		}

		public void StopTimer()
		{
			StopAllCoroutines();
		}

		IEnumerator Timer()
		{
			yield return new WaitForSeconds(Duration);
			if(OnGazeTimer != null)
			{
				OnGazeTimer();
			}
		}
	}
}
