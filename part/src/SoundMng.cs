using UnityEngine;

/// <summary>
/// The game's sound effects, played only while the sound setting is on. The project has no audio
/// clips, so a sound played is logged by its name.
/// </summary>
public class SoundMng
{
	static SoundMng instance;

	public static SoundMng GetInstance ()
	{
		if (instance == null) {
			instance = new SoundMng ();
		}
		return instance;
	}

	public void PlaySound (string name)
	{
		if (CommonPreference.GetInstance ().GetSoundSetting ()) {
			Debug.Log ("[sound] " + name);
		}
	}

	public void PlaySoundChat () { PlaySound ("Chat"); }
	public void PlaySoundDeal3 () { PlaySound ("Deal3"); }
	public void PlaySoundDeal10 () { PlaySound ("Deal10"); }
	public void PlaySoundDeal13 () { PlaySound ("Deal13"); }
	public void PlaySoundDanhBai () { PlaySound ("DanhBai"); }
	public void PlaySoundBocBai () { PlaySound ("BocBai"); }
	public void PlaySoundAnQuan () { PlaySound ("AnQuan"); }
	public void PlaySoundHaBai () { PlaySound ("HaBai"); }
	public void PlaySoundFlipCard () { PlaySound ("FlipCard"); }
	public void PlaySoundBlindChange () { PlaySound ("BlindChange"); }
	public void PlaySoundWin () { PlaySound ("Win"); }
}
