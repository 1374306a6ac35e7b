namespace Galmeza
{
	/// <summary>
	/// Sound through CRI ADX2: one looping player for the BGM (each BGM is its own cue sheet, cue named as the sheet)
	/// and one player for SE cues of the SE cue sheet loaded by LoadSe.
	/// </summary>
	public static class AtomSoundManager
	{
		static CriAtomExPlayer bgmPlayer;
		static CriAtomExPlayer sePlayer;
		static string bgmCueSheet;
		static string seCueSheet;

		static CriAtomExPlayer BgmPlayer { get { return bgmPlayer ?? (bgmPlayer = new CriAtomExPlayer(true)); } }
		static CriAtomExPlayer SePlayer { get { return sePlayer ?? (sePlayer = new CriAtomExPlayer(false)); } }

		/// <summary>Sets the volumes (0 to 1) of all sound, the BGM, the SE and the voices.</summary>
		public static void SetVolume(float masterVolume, float bgmVolume, float seVolume, float voiceVolume)
		{
			CriAtomExCategory.SetVolume("Master", masterVolume);
			CriAtomExCategory.SetVolume("BGM", bgmVolume);
			CriAtomExCategory.SetVolume("SE", seVolume);
			CriAtomExCategory.SetVolume("Voice", voiceVolume);
		}

		/// <summary>
		/// Loads the SE cue sheet that PlaySe plays from. A sheet already loaded stays as it is unless reload is true.
		/// </summary>
		public static void LoadSe(SeCueSheet cueSheet, bool reload = false)
		{
			string name = LabelAttribute.GetLabel(cueSheet);
			if (string.IsNullOrEmpty(name))
			{
				return;
			}
			if (seCueSheet != null && seCueSheet != name)
			{
				CriAtom.RemoveCueSheet(seCueSheet);
			}
			if (reload || !CriAtom.CueSheetsLoaded.Contains(name))
			{
				CriAtom.AddCueSheet(name, name + ".acb", name + ".awb");
			}
			seCueSheet = name;
		}

		/// <summary>Plays an SE cue of the loaded SE cue sheet (nothing before LoadSe).</summary>
		public static void PlaySe(SeCue cue)
		{
			string name = LabelAttribute.GetLabel(cue);
			if (seCueSheet == null || string.IsNullOrEmpty(name))
			{
				return;
			}
			SePlayer.SetCue(seCueSheet, name);
			SePlayer.Start();
		}

		/// <summary>
		/// Plays the BGM of a cue sheet from its start, in place of the one playing; an empty name stops the BGM.
		/// </summary>
		public static void PlayBgm(string cueSheetName)
		{
			BgmPlayer.Stop();
			if (bgmCueSheet != null && bgmCueSheet != cueSheetName)
			{
				CriAtom.RemoveCueSheet(bgmCueSheet);
			}
			bgmCueSheet = null;
			if (string.IsNullOrEmpty(cueSheetName))
			{
				return;
			}
			CriAtom.AddCueSheet(cueSheetName, cueSheetName + ".acb", cueSheetName + ".awb");
			bgmCueSheet = cueSheetName;
			BgmPlayer.SetCue(cueSheetName, cueSheetName);
			BgmPlayer.Start();
		}
	}
}
