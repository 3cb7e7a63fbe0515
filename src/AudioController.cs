/*
 * Keeps one AudioController in the static ac and gives the rest of the game named calls for the
 * looping music and one-shot effects. Start sets the play volume, applies the mute state and
 * starts the music. Music is audible only while both the local isMusicMuted flag is clear and the
 * saved music switch in GameStats is on. Effects check the saved sound switch each time one is
 * played. Switch changes are written to GameStats and saved at once.
 */
using UnityEngine;

/// <summary>
/// Music and sound effects. The music and sound switches live in the Controller's GameStats.
/// </summary>
public class AudioController : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake, so it is null until an AudioController has woken and points at the last
	/// one to wake.
	/// </summary>
	public static AudioController ac;

	public AudioSource musicSource;
	public AudioSource effectsSource;

	public float musicPlayVolume = 0.6f;
	public float musicGameOverVolume = 0.2f;

	public AudioClip gameOver;
	public AudioClip continueGame;
	public AudioClip coinCollected;
	public AudioClip gemCollected;
	public AudioClip charCollected;
	public AudioClip dcComplete;
	public AudioClip shieldCollected;
	public AudioClip wingsCollected;
	public AudioClip snailCollected;
	public AudioClip scoreX2Collected;
	public AudioClip touchMe;
	public AudioClip buttonPressed;
	public AudioClip pleaseHoldTheLine;
	public AudioClip sight;
	public AudioClip missionCompleted;
	public AudioClip missionSetCompleted;

	/// <summary>
	/// Set only by MuteMusic and UnmuteMusic and never saved. UnmuteMusic therefore leaves the
	/// music silent if the saved switch is off.
	/// </summary>
	private bool isMusicMuted;

	public void Awake() {
		ac = this;
	}

	public void Start() {
		// The volume is set before Play, so the loop starts at musicPlayVolume whatever volume the
		// source had.
		musicSource.volume = musicPlayVolume;
		ApplyMusic();
		musicSource.Play();
	}

	private void ApplyMusic() {
		// Mute is recomputed from both sources every time, so the order of switch changes and
		// video mutes does not matter. The last ApplyMusic call wins.
		musicSource.mute = isMusicMuted || !IsMusicOn();
	}

	private void PlayEffect(AudioClip clip) {
		// The switch is read on every call. Turning sound off stops new effects but does nothing
		// to a one-shot that is already playing.
		if (IsSoundOn()) {
			effectsSource.PlayOneShot(clip);
		}
	}

	public bool IsMusicOn() {
		return Controller.c.GetGameStats().IsMusicOn;
	}

	public bool IsSoundOn() {
		return Controller.c.GetGameStats().IsSoundOn;
	}

	public void TurnMusicOn(bool on) {
		Controller.c.GetGameStats().IsMusicOn = on;
		Controller.c.GetGameStats().SaveMusicOn();
		// The new value is applied right away. TurnSoundOn needs no such step because PlayEffect
		// reads its switch on each call.
		ApplyMusic();
	}

	public void TurnSoundOn(bool on) {
		Controller.c.GetGameStats().IsSoundOn = on;
		Controller.c.GetGameStats().SaveSoundOn();
	}

	/// <summary>
	/// Silences the music while a video plays, whatever the music switch says.
	/// </summary>
	public void MuteMusic() {
		isMusicMuted = true;
		ApplyMusic();
	}

	public void UnmuteMusic() {
		isMusicMuted = false;
		ApplyMusic();
	}

	public void SetMusicVolumeToPlayLevel() {
		// Only the volume changes. A muted source stays muted.
		musicSource.volume = musicPlayVolume;
	}

	public void SetMusicVolumeToGameOverLevel() {
		musicSource.volume = musicGameOverVolume;
	}

	public void PlayGameOver() {
		PlayEffect(gameOver);
	}

	public void PlayContinueGame() {
		PlayEffect(continueGame);
	}

	public void PlayCoinCollected() {
		PlayEffect(coinCollected);
	}

	public void PlayGemCollected() {
		PlayEffect(gemCollected);
	}

	public void PlayCharCollected() {
		PlayEffect(charCollected);
	}

	public void PlayDCComplete() {
		PlayEffect(dcComplete);
	}

	public void PlayShieldCollected() {
		PlayEffect(shieldCollected);
	}

	public void PlayWingsCollected() {
		PlayEffect(wingsCollected);
	}

	public void PlaySnailCollected() {
		PlayEffect(snailCollected);
	}

	public void PlayScoreX2Collected() {
		PlayEffect(scoreX2Collected);
	}

	public void PlayTouchMe() {
		PlayEffect(touchMe);
	}

	public void PlayButtonPressed() {
		PlayEffect(buttonPressed);
	}

	public void PlayPleaseHoldTheLine() {
		PlayEffect(pleaseHoldTheLine);
	}

	public void PlaySight() {
		PlayEffect(sight);
	}

	public void PlayMissionCompleted() {
		PlayEffect(missionCompleted);
	}

	public void PlayMissionSetCompleted() {
		PlayEffect(missionSetCompleted);
	}
}
