/*
 * Raises OnSelected and then OnSelectedArgument, with its Argument string, when a viewer trigger
 * or a left mouse click lands while IsCurrentTarget is true, or when its GazeTimer raises
 * OnGazeTimer. Gazing at the block starts that timer and looking away stops it.
 */
using UnityEngine;

using System;

namespace Britenia.BriteniaExample
{
	public class SelectionBlock : HighlightBlock
	{
		public int BlockID;
		public GazeTimer GazeTimer;
		public string Argument;

		public event Action OnSelected;
		public event Action<string> OnSelectedArgument;

		void Start()
		{
			GvrViewer gVRViewer = FindObjectOfType<GvrViewer>();
			if(gVRViewer != null)
			{
				gVRViewer.OnTrigger += () => { if(IsCurrentTarget) OnSelect(); };
			}

			if(GazeTimer != null)
			{
				GazeTimer.OnGazeTimer += OnSelect;
			}
		}

		void Update()
		{
			if(Input.GetMouseButtonDown(0))
			{
				if(IsCurrentTarget)
				{
					OnSelect();
				}
			}
		}

		public override void OnGazeStart()
		{
			base.OnGazeStart();
			if(GazeTimer != null)
			{
				GazeTimer.StartTimer();
			}
		}

		public override void OnGazeEnd()
		{
			base.OnGazeEnd();
			if(GazeTimer != null)
			{
				GazeTimer.StopTimer();
			}
		}
		
		void OnSelect()
		{
			if(OnSelected != null)
			{
				OnSelected();
			}

			if(OnSelectedArgument != null)
			{
				OnSelectedArgument(Argument);
			}
		}
	}
}
