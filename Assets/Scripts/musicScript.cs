/*
 * Plays the first music clip on start; playTrack then swaps the object's AudioSource to another
 * clip by index and restarts playback from the beginning.
 */
using UnityEngine;

public class musicScript : MonoBehaviour {
	public GameObject setup;
	private setupScript setupSc;

	public AudioClip[] music;

	// Use this for initialization
	public virtual void Start () {
		setupSc = (setupScript)setup.GetComponent(typeof(setupScript));
		GetComponent<AudioSource>().clip = music[0];
		GetComponent<AudioSource>().Play();
	}
	
	public virtual void playTrack(int opt){
		GetComponent<AudioSource>().clip = music[opt];
		// Volume is set back to full on every track change, whatever it was before.
		GetComponent<AudioSource>().volume = 1;
		GetComponent<AudioSource>().Play();
	}

	public virtual void Main() {}
}
