/*
 * Plays game sounds for other scripts. Most methods play a fixed clip once on this object's
 * AudioSource at a set volume, while PlayHit, PlayBGM and PlayCopLoop play at a given position
 * through a temporary source. Clips from arrays are chosen at random, so soundHit, soundBoom and
 * soundBGM need at least one clip before their methods run.
 */
using UnityEngine;

[System.Serializable]
public class SoundEffect : MonoBehaviour {

	private AudioSource source;
	public SoundBGM scriptSoundGamePlay;
	
	public AudioClip soundNOS;
	public AudioClip soundHighScore;
	public AudioClip[] soundHit;
	public AudioClip[] soundBoom;
	public AudioClip[] soundBGM;
	public AudioClip soundCoin;
	public AudioClip soundShowFuel;
	public AudioClip soundPickFuel;
	public AudioClip soundGameOver;
	public AudioClip soundBarke;
	public AudioClip soundEscape;
	public AudioClip soundCop;
	public AudioClip soundCopLoop;

	public void Start () {
		// The one-shot methods use this cached source, so they must not run before Start.
		source = (AudioSource)gameObject.GetComponent(typeof(AudioSource));
	}
	
	public void PlayHit (Transform pos) { 
		int hit = Random.Range (0, soundHit.Length);
		// Plays in 3D at the caller's position, such as the player car in PlayerMove.
		AudioSource.PlayClipAtPoint(soundHit[hit], pos.position);
	}
	
	public void PlayBGM (Transform pos) {
		int bgm = Random.Range (0, soundBGM.Length);
		AudioSource.PlayClipAtPoint(soundBGM[bgm], pos.position);
	}
	
	//cop loop
	public void PlayCopLoop (Transform pos) {
		int bgm = Random.Range (0, soundBGM.Length);
		AudioSource.PlayClipAtPoint(soundCopLoop, pos.position);
	}
	
	public void PlayCarBoom () {
		int boom = Random.Range(0, soundBoom.Length);
		source.PlayOneShot(soundBoom[boom], 1.0f);
	}
	
	public void PlayCarNOS () {
		source.PlayOneShot(soundNOS, 0.5f);
	}
	
	public void PlayHighScore () {
		source.PlayOneShot(soundHighScore, 1.0f);
	}
	
	public void PlayCoin () {
		source.PlayOneShot(soundCoin, 0.5f);
	}
	
	public void PlayCop () {
		source.PlayOneShot(soundCop, 0.4f);
	}
	
	public void PlayShowFuel () {
		source.PlayOneShot(soundShowFuel, 1.0f);
	}
	
	public void PlayPickFuel () {
		source.PlayOneShot(soundPickFuel, 1.0f);
	}
	
	public void PlayGameOver () {
		source.PlayOneShot(soundGameOver, 1.0f);
	}
	
	public void StopBGM () {
		// Stopping the music is left to the SoundBGM script that owns the background AudioSource.
		scriptSoundGamePlay.StopBGM();
	}
	
	public void PlayEscape () {
		source.PlayOneShot(soundEscape, 0.6f);
	}
	
}
