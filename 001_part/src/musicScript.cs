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
		// Setting a new clip stops the source, and this method does not call Play, so the new
		// track stays silent until something else plays it.
		GetComponent<AudioSource>().clip = music[opt];
		GetComponent<AudioSource>().volume = 1;
	}

	public virtual void Main() {}
}
