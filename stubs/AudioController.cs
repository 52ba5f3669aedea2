// Stand-in for the audio plug-in: no sound device here. It logs what it is asked and keeps what
// plays until it is stopped.
using System.Collections.Generic;
using UnityEngine;

public static class AudioController
{
	private static HashSet<string> s_Playing = new HashSet<string>();

	public static void PlayMusicPlaylist()
	{
		Play("music");
	}

	public static void StopMusic()
	{
		Stop("music");
	}

	public static void Play(string name)
	{
		Debug.Log("AudioController: play " + name);
		s_Playing.Add(name);
	}

	public static void Stop(string name)
	{
		Debug.Log("AudioController: stop " + name);
		s_Playing.Remove(name);
	}

	public static bool IsPlaying(string name)
	{
		return s_Playing.Contains(name);
	}

	internal static void Reset()
	{
		s_Playing.Clear();
	}
}
