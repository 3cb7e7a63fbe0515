// Stand-in for the Unity engine: AudioSource and AudioClip; what would sound is printed.
using System;
using System.Globalization;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		/// <summary>
		/// Only the name is kept; the length, channels, frequency and stream are ignored, so the
		/// clip holds no samples.
		/// </summary>
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			AudioClip c = new AudioClip();
			c.name = name;
			return c;
		}
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool mute;
		public bool loop;

		public void Play()
		{
			Print(clip, volume, loop ? "loop" : "play");
		}

		public void PlayOneShot(AudioClip clip)
		{
			PlayOneShot(clip, 1f);
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			Print(clip, volume * volumeScale, "one shot");
		}

		void Print(AudioClip c, float v, string how)
		{
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "Sound: {0} ({1}, volume {2:0.##}, mute {3})",
				c ? c.name : "none", how, v, mute));
		}
	}
}
