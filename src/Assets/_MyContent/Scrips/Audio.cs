/*
 * Plays the music from the AudioSource on its own object, which it keeps through scene loads, and
 * each effect clip as a one-shot at its position while FXEnabled is set; SoundEnabled is the
 * music's unmuted state.
 */
using UnityEngine;

public class Audio : MonoBehaviour {

	public AudioClip btnClick;
	public AudioClip ropeswoosh;
	public AudioClip destroy;
	public AudioClip showPopup;
	public AudioClip hidePopup;
	public AudioClip gameOver;
	public AudioClip newHighScore;
	public bool FXEnabled=true;
	AudioSource muzika;

	public bool SoundEnabled {
		get { return !muzika.mute; }
		set { muzika.mute=!value; }
	}

	void Awake () {
		DontDestroyOnLoad(gameObject);
		muzika=GetComponent<AudioSource>();
	}

	void Start () {
		muzika.Play();
	}

	public void PlayBtnClick () { Play(btnClick); }
	public void PlayRopeswoosh () { Play(ropeswoosh); }
	public void PlayDestroy () { Play(destroy); }
	public void PlayShowPopup () { Play(showPopup); }
	public void PlayHidePopup () { Play(hidePopup); }
	public void PlayGameOver () { Play(gameOver); }
	public void PlayNewHighScore () { Play(newHighScore); }

	void Play (AudioClip clip) {
		if (FXEnabled) AudioSource.PlayClipAtPoint(clip, transform.position);
	}
}
