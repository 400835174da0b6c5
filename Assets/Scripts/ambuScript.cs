/*
 * Moves an obstacle backward along its own axis and uses short raycasts to react to what is around
 * it. It passes barriers to their doHit, makes runners switch lanes, and responds to the bull,
 * which either knocks it away or makes it stop. It is destroyed when the probe below it finds no
 * ground, or 1.5 s after it is knocked away.
 */
using UnityEngine;

public class ambuScript : MonoBehaviour {
	
	public LayerMask proxyMask, barrierMask, runnerMask, bullMask;
	public AudioClip smash;
	
	private GameObject player;
	private bool isHit;
	private playerScript playerSc;
	private guiScript guiScript;
	private bool ambuStop;
	private GameObject gameGui, gameCam;

	public void Start (){
		player = GameObject.FindWithTag("Player");
		gameCam = GameObject.FindWithTag("MainCamera");
		playerSc = player.GetComponent<playerScript>();
		gameGui = GameObject.Find("Gui");
		this.guiScript = gameGui.GetComponent<guiScript>();
		
	}
	
	public void Update () {
		// Once stopped, the parent moves forward at 1 unit per second and none of the probes run
		// again.
		if(ambuStop) transform.parent.transform.Translate(0,0,1 * Time.deltaTime);
		else {
			RaycastHit hit;
			
			if(isHit) {
				// Example: a bullSpeed of 3 moves the parent up 3 units and forward 6 units per
				// second while the obstacle spins.
				float flyPower = playerSc.bullSpeed * 2;
				transform.parent.transform.Translate(0,flyPower * 0.5f * Time.deltaTime,flyPower * Time.deltaTime);
				transform.RotateAround(transform.position, transform.up, Time.deltaTime*240);
				transform.RotateAround(transform.position, transform.right, Time.deltaTime*160);
			} else {
				gameObject.transform.Translate(0,0,-4 * Time.deltaTime);
				// If no proxy surface lies within one unit below, the obstacle has left the track,
				// so it is removed.
				if(!Physics.Raycast (transform.position + new Vector3(0,0.5f,0), -transform.up, 1, proxyMask)) Destroy(gameObject);
				if(Physics.Raycast(transform.position + new Vector3(0,0.1f,0), -transform.forward, out hit, 2, barrierMask)) hit.collider.gameObject.SendMessage("doHit",gameObject);
				if(Physics.Raycast(transform.position + new Vector3(0,0.1f,0), -transform.forward, out hit, 2, runnerMask)) hit.collider.gameObject.SendMessage("switchLane");
				// In smash mode or while the hat is shown, a bull within 0.7 units knocks the
				// obstacle away. Otherwise a bull within 1.5 units stops it for good.
				if(playerSc.gameState == "smashMode" || playerSc.showHat) {
					if(Physics.Raycast(transform.position + new Vector3(0,0.1f,0), -transform.forward, out hit, 0.7f, bullMask)) {
						doHit();
						Invoke("removeAmb",1.5f);
					} 
				} else if(Physics.Raycast(transform.position + new Vector3(0,0.1f,0), -transform.forward, out hit, 1.5f, bullMask)) ambuStop = true;
			}
		}
	}
	
	public void doHit () {
		gameCam.SendMessage("doShake");
		isHit = true;
		GetComponent<AudioSource>().PlayOneShot(smash);
		playerSc.doToss();
		playerSc.loseHat();
		playerSc.ambuHit();
		// addPerc returns at once in smash mode, so these two calls raise the bar only when the
		// hat allowed the hit. Starting from 90, they give 98 and then 100, which begins smash
		// mode.
		this.guiScript.addPerc();
		this.guiScript.addPerc();
	}
	
	public void removeAmb () {
		Destroy(gameObject);
	}
}
