/*
 * On its first hit, the barrier plays a sound and its parent's animation, turns off its collider
 * and follows the hitter's position for half a second.
 */
using UnityEngine;

public class barrierScript : MonoBehaviour {
	
	public AudioClip bash;
	
	private GameObject bull;
	private bool isHit;
	private int speed;
	private GameObject anim;

	public void Start (){
		speed = Random.Range (5,10);
		anim = transform.parent.gameObject;
		anim.GetComponent<Animation>()["barrier_hit"].speed = 1;
	}

	public void Update () {
		if(isHit) {
			transform.position = bull.transform.position;
		}
	}
	
	public void doHit (GameObject b) {
		// Later hits are ignored. The collider stays off, so raycasts no longer find this barrier.
		if(!isHit) {
			bull = b;
			isHit = true;
			GetComponent<AudioSource>().PlayOneShot(bash);
			anim.GetComponent<Animation>().Play();
			GetComponent<Collider>().enabled = false;
			Invoke("endHit",0.5f);
		}
	}
	
	public void endHit () {
		isHit = false;
	}
}
