// Stand-in for Unity's animation, audio and rendering components: clips only have a name and a
// length, a clip plays until its length passes or it is stopped, and no sound or picture is made.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public float length;
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		[SerializeField] List<AnimationClip> clips = new List<AnimationClip>();
		AnimationClip playing;
		double endTime;

		public void AddClip(AnimationClip clip, string newName)
		{
			clip.name = newName;
			clips.Add(clip);
		}

		public AnimationClip GetClip(string clipName)
		{
			return clips.Find(c => c.name == clipName);
		}

		public bool Play() { return clip != null && Play(clip.name); }

		public bool Play(string animation)
		{
			AnimationClip c = GetClip(animation);
			if (c == null)
			{
				Debug.Log("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			playing = c;
			endTime = Host.time + c.length;
			return true;
		}

		/// <summary>
		/// CrossFade switches at once here; Unity blends from the old clip over a fade, 0.3 s by
		/// default.
		/// </summary>
		public void CrossFade(string animation) { Play(animation); }
		public void Stop() { playing = null; }

		public bool isPlaying { get { return playing != null && Host.time < endTime; } }
		public bool IsPlaying(string animation) { return isPlaying && playing.name == animation; }
	}

	public sealed class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool mute;
		public float volume = 1;
		double endTime = double.NegativeInfinity;

		public void Play() { endTime = clip == null ? double.NegativeInfinity : Host.time + clip.length; }
		public void Stop() { endTime = double.NegativeInfinity; }
		/// <summary>
		/// PlayOneShot does nothing here; Unity plays the clip once over whatever the source is
		/// playing.
		/// </summary>
		public void PlayOneShot(AudioClip shot) { }
		public bool isPlaying { get { return clip != null && (loop ? endTime > double.NegativeInfinity : Host.time < endTime); } }
	}

	public class AudioListener : Behaviour { }

	public class ParticleSystem : Component
	{
		public float emissionRate;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class LensFlare : Behaviour
	{
		public Color color;
		public float brightness;
	}

	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class MeshRenderer : Renderer { }
}
