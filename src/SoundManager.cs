/*
 * Singleton holding sound state. Two static switches are loaded from the save, with 1 meaning on.
 * PlaySound records the requested name only while game sound is on. The background music name and
 * play flag are stored for whatever reads them.
 */
using UnityEngine;

public class SoundManager
{
	private static SoundManager _instance;
	public static bool openBackgroundMusic = true;
	public static bool openGameSound = true;
	public AudioSource audioSource;
	public string lastSound;
	public string backgroundMusic;
	public bool playBackgroundMusic;

	public static SoundManager GetInstance()
	{
		if (_instance == null) {
			_instance = new SoundManager();
		}
		return _instance;
	}

	public void InitAudioSource(AudioSource source)
	{
		audioSource = source;
	}

	// The same switches SettingPanel.RetSoundMusic sets.
	public void Init()
	{
		// Any saved value other than 1 turns the switch off.
		openBackgroundMusic = DataManager.GetInstance().GetSoundOn() == 1;
		openGameSound = DataManager.GetInstance().GetMusicOn() == 1;
	}

	public void PlaySound(string name)
	{
		if (openGameSound) {
			lastSound = name;
		}
	}

	public void SetBackgroundMusic(string name)
	{
		backgroundMusic = name;
	}

	public void SetPlayBackgroundMusic(bool play)
	{
		playBackgroundMusic = play;
	}
}
