/*
 * Plays one randomly chosen soundBGM clip on its AudioSource at Start, and StopBGM halts it; the
 * array needs at least one clip.
 */
using UnityEngine;

[System.Serializable]
public class SoundBGM : MonoBehaviour {

	private AudioSource source;
	
	public AudioClip[] soundBGM;
	
	public void Start () {
		int bgm = Random.Range (0, soundBGM.Length);
		
		source = (AudioSource)gameObject.GetComponent(typeof(AudioSource));
		source.clip = soundBGM[bgm];
		source.Play();
	}
	
	public void StopBGM () {
		source.Stop();
	}
}
