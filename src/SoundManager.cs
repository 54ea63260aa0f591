/*
 * Plays every game sound through PlaySound, which drops each clip while IsMuted is set. Awake
 * loads the sound and music mute choices saved in PlayerPrefs as "yes" or "no" strings, sets the
 * icons to match, and takes two AudioSources from the same object for the score sound and the UI
 * whoosh. OnSoundClick and OnMusicClick flip a choice, save it and swap the icon. Music is not
 * played here: its mute state is passed on to MusicManager. current points at whichever instance
 * ran Awake last.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundManager : MonoBehaviour
{

	public static SoundManager current;

	private Transform _myTransform;

	public AudioClip ButtonTapSound;
	public AudioClip BrickPopSound;
	public AudioClip SpringSound;
	public AudioClip CoinSound;
	public AudioClip FireDeathSound;

	public AudioClip TockSound;

	public AudioClip NewBestScoreScound;

	public AudioClip FireworksSound;

	/// <summary>
	/// Taken from the first AudioSource in Awake and played directly, so it can be stopped, unlike
	/// the one-shot clips.
	/// </summary>
	private AudioSource ScoreSound;

	public AudioClip ChallengeCompleteSound;

	/// <summary>
	/// Taken from the second AudioSource in Awake.
	/// </summary>
	private AudioSource UIWooshSound;

	public AudioClip SpendCoinSound;

	public AudioClip KidsCheeringSound;

	public AudioClip GiftBoxOpeningSound;
	public AudioClip GiftBoxDoorOpenSound;

	public AudioClip RockCrashSound;
	public AudioClip MudFallSound;
	public AudioClip PopseyDeathSound;

	public AudioClip SpeedSound;

	public AudioClip ParachuteOpenSound;

	public Image SoundIcon;
	public Image MusicIcon;
	public Sprite SoundOnSprite;
	public Sprite SoundMuteSprite;
	public Sprite MusicOnSprite;
	public Sprite MusicMuteSprite;
	/// <summary>
	/// Read by PlaySound, PlayScoreSound and PlayUIWooshSound; it silences every sound effect but
	/// not music.
	/// </summary>
	public bool IsMuted;
	public bool IsMusicMuted;

	public AudioClip Multiplayer1stPlace;

	public AudioClip Multiplayer4thPlace;

	public AudioClip MultiplayerStart;

	public AudioClip LevelFailedSound;

	void Awake ()
	{
		current = this;
		_myTransform = this.transform;

		// Any stored value other than "no" counts as muted, and a missing key counts as unmuted.
		if (PlayerPrefs.GetString ("SoundMuted", "no") == "no") {
			// The icon may be unassigned, and the check lets Awake still set the flag.
			if (SoundIcon) {
				SoundIcon.sprite = SoundOnSprite;
			}
			IsMuted = false;
		} else {
			if (SoundIcon) {
				SoundIcon.sprite = SoundMuteSprite;
			}

			IsMuted = true;
		}

		if (PlayerPrefs.GetString ("MusicMuted", "no") == "no") {
			if (MusicIcon) {
				MusicIcon.sprite = MusicOnSprite;
			}
			IsMusicMuted = false;
		} else {
			if (MusicIcon) {
				MusicIcon.sprite = MusicMuteSprite;
			}
			IsMusicMuted = true;
		}

		// Order matters: the first AudioSource is the score sound and the second the whoosh, so
		// the object needs at least two.
		ScoreSound = this.GetComponents <AudioSource> () [0];
		UIWooshSound = this.GetComponents <AudioSource> () [1];
	}

	public void PlayButtonTapSound ()
	{
		PlaySound (ButtonTapSound);
	
	}

	public void PlayBrickPopSound ()
	{
		PlaySound (BrickPopSound);
	}

	public void PlaySpringSound ()
	{
		PlaySound (SpringSound);
	}

	public void PlayCoinSound ()
	{
		PlaySound (CoinSound);
	}

	public void PlayTockSound ()
	{
		PlaySound (TockSound);
	}

	public void PlayFireDeathSound ()
	{
		// Both clips start together as separate one-shot sources.
		PlaySound (PopseyDeathSound);
		PlaySound (FireDeathSound);
		
	}

	public void PlayScoreSound (bool play)
	{
		// Passing false or being muted stops the score sound, so a call made after muting silences
		// it.
		if (play && !IsMuted) {
			ScoreSound.Play ();
		} else {
			ScoreSound.Stop ();
		}
	}

	public void PlayNewBestScoreSound ()
	{
		PlaySound (NewBestScoreScound);
	}

	public void PlayFireworksSound ()
	{
		PlaySound (FireworksSound);
	}

	public void PlayChallengeCompleteSound ()
	{
		PlaySound (ChallengeCompleteSound);
	}

	public void PlayUIWooshSound ()
	{
		if (!IsMuted) {
			UIWooshSound.Play ();
		}
	}

	public void PlaySpendCoinSound ()
	{
		PlaySound (SpendCoinSound);
	}

	public void PlayKidsCheeringSound ()
	{
		PlaySound (KidsCheeringSound);
	}

	public void PlayGiftBoxOpeningSound ()
	{
		PlaySound (GiftBoxOpeningSound);
	}

	public void PlayGiftBoxDoorOpenSound ()
	{
		PlaySound (GiftBoxDoorOpenSound);
	}

	public void PlayRockCrashSound ()
	{
		PlaySound (RockCrashSound);
	}

	public void PlayMudFallSound ()
	{
		PlaySound (MudFallSound);
	}

	public void PlaySpeedSound ()
	{
		PlaySound (SpeedSound);
	}

	public void PlayParachuteOpenSound ()
	{
		PlaySound (ParachuteOpenSound);
	}

	public void Play1stPlaceSound ()
	{
		PlaySound (Multiplayer1stPlace);
	}

	public void Play4thPlaceSound ()
	{
		PlaySound (Multiplayer4thPlace);
	}

	public void PlayMultiplayerGameStartSound ()
	{
		PlaySound (MultiplayerStart);
	}

	public void PlayLevelFailedSound ()
	{
		PlaySound (LevelFailedSound);
	}

	public void PlaySound (AudioClip clip)
	{
		// Volume uses a 0 to 100 scale, so 100 becomes 1.0 for PlayClipAtPoint and 50 becomes 0.5.
		PlaySound (clip, 100f);
	}

	public void PlaySound (AudioClip clip, float volume)
	{
		if (IsMuted)
			return;
		// PlayClipAtPoint creates a temporary source at this object's position, and Unity destroys
		// it when the clip ends.
		AudioSource.PlayClipAtPoint(clip, _myTransform.position, volume / 100f);
	}

	public void OnSoundClick ()
	{
		if (IsMuted) {
			PlayerPrefs.SetString ("SoundMuted", "no");
			PlayerPrefs.Save ();
			SoundIcon.sprite = SoundOnSprite;
			IsMuted = false;
		} else {
			PlayerPrefs.SetString ("SoundMuted", "yes");
			PlayerPrefs.Save ();
			SoundIcon.sprite = SoundMuteSprite;
			IsMuted = true;
		}
		// The tap plays after the flag changes, so it is heard when unmuting and silent when
		// muting.
		current.PlayButtonTapSound ();
	}

	public void OnMusicClick ()
	{
		if (IsMusicMuted) {
			PlayerPrefs.SetString ("MusicMuted", "no");
			PlayerPrefs.Save ();
			MusicIcon.sprite = MusicOnSprite;
			IsMusicMuted = false;
		} else {
			PlayerPrefs.SetString ("MusicMuted", "yes");
			PlayerPrefs.Save ();
			MusicIcon.sprite = MusicMuteSprite;

			IsMusicMuted = true;
		}
		current.PlayButtonTapSound ();
		// MusicManager receives the new music mute state, since IsMuted has no effect on music.
		MusicManager.current.SetVolume (IsMusicMuted);
	}
}
