// Stand-in for the CRI ADX2 sound middleware (CriWare plug-in: cue sheets, categories, CriAtomExPlayer). No audio:
// it keeps the cue sheets loaded, the BGM playing, each cue started and the volumes, for the host to show.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class CriAtom
{
	public static readonly List<string> CueSheetsLoaded = new List<string>();
	/// <summary>"sheet/cue" playing on a looping (BGM) player; null when none.</summary>
	public static string CurrentBgm { get; internal set; }
	/// <summary>Each "sheet/cue" started on a looping player / a one-shot player, oldest first.</summary>
	public static readonly List<string> PlayedBgm = new List<string>();
	public static readonly List<string> PlayedSe = new List<string>();
	public static readonly Dictionary<string, float> CategoryVolumes = new Dictionary<string, float>();

	public static void AddCueSheet(string name, string acbFile, string awbFile)
	{
		CueSheetsLoaded.Remove(name);
		CueSheetsLoaded.Add(name);
	}

	public static void RemoveCueSheet(string name)
	{
		CueSheetsLoaded.Remove(name);
	}

	public static void Reset()
	{
		CueSheetsLoaded.Clear();
		PlayedBgm.Clear();
		PlayedSe.Clear();
		CategoryVolumes.Clear();
		CurrentBgm = null;
	}
}

public static class CriAtomExCategory
{
	public static void SetVolume(string name, float volume)
	{
		CriAtom.CategoryVolumes[name] = Math.Max(0f, Math.Min(1f, volume));
	}
}

public class CriAtomExPlayer
{
	readonly bool loop;
	string cueSheet, cueName;
	bool playing;

	public CriAtomExPlayer(bool loop)
	{
		this.loop = loop;
	}

	public void SetCue(string cueSheet, string cueName)
	{
		this.cueSheet = cueSheet;
		this.cueName = cueName;
	}

	/// <summary>A cue of a sheet that is not loaded plays nothing, as the library does.</summary>
	public void Start()
	{
		Stop();
		if (!CriAtom.CueSheetsLoaded.Contains(cueSheet))
		{
			Debug.Log("[CRI] cue sheet not loaded: " + cueSheet);
			return;
		}
		string cue = cueSheet + "/" + cueName;
		if (loop)
		{
			CriAtom.CurrentBgm = cue;
			CriAtom.PlayedBgm.Add(cue);
			playing = true;
		}
		else
		{
			CriAtom.PlayedSe.Add(cue);
		}
	}

	public void Stop()
	{
		if (playing)
		{
			CriAtom.CurrentBgm = null;
		}
		playing = false;
	}
}
