/*
 * Places the camera each frame relative to a target, according to camView. The views are a fixed
 * third-person offset, an extended view that drifts away, and a smash view that looks back at the
 * target. A vertical shake started by doShake is added on top until endShake restores the saved
 * position. During cutscenes the camera is not moved.
 */
using UnityEngine;

public class cameraScript : MonoBehaviour {

	public GameObject target;
	public GameObject transformer;
	[HideInInspector]
	public int camView;

	private float shake;
	private Vector3 camOrig;
	private bool isShaking;
	private float Step;
	private float Offset;
	private float fade = 0.04f; 
	
	public playerScript playerSc;

	public void Start (){
		GameObject p = GameObject.Find("player");
		playerSc = p.GetComponent<playerScript>();
		camPos();
		camView = 0;
		RenderSettings.fog = true;
        // With exponential-squared fog only this density applies. The start and end distances
        // matter only for linear fog.
        RenderSettings.fogDensity = 0.04f;
        RenderSettings.fogMode = FogMode.ExponentialSquared;
        RenderSettings.fogStartDistance = 3;
        RenderSettings.fogEndDistance = 8;
        RenderSettings.fogColor = new Color( 0.9f, 1, 0.8f, 1 );
	}

	public void Update () {
		if(playerSc.gameState == "cutscene") return;
		camPos();
		
		if(isShaking) {
			// Step grows per frame rather than per second, so the shake frequency follows the
			// frame rate.
			Step += 0.9f;
			// Offset raises the wave by 0.02 times fade, so it stays around the camera's height.
			float cameraY = camOrig.y + (Mathf.Sin(Step) + Offset) * fade;
			Vector3 pos = transform.position;
			pos.y = cameraY;
			transform.position = pos;
			// The amplitude decays every frame. After 30 frames it is about 0.04 × 0.97^30 ≈
			// 0.016.
			fade *= 0.97f;
		}
	}

	public void doShake () {
		isShaking = true;
		// During the shake, the camera height stays at the value captured here. It overrides the
		// height that camPos sets each frame.
		camOrig = transform.position;
   		Offset = 0.02f;
   		Invoke("endShake",1.5f);
   	}
   	
   	public void endShake () {
   		isShaking = false;
   		fade = 0.04f;
   		transform.position = camOrig;
   	}
   	
	public void camPos () {
		switch(camView)
		{
		case 0: //thirdPerson
			transform.position = target.transform.position;
			transform.rotation = target.transform.rotation;
			transform.Translate(new Vector3(0,0.35f,-0.08f));
			break;
		case 1: //extended
			transform.position = target.transform.position;
			transform.rotation = target.transform.rotation;
			transform.Translate(new Vector3(-0.1f,0.1f,0.3f));
			transformer.transform.position = target.transform.position;
			transformer.transform.rotation = target.transform.rotation;
			transformer.transform.Translate(0,0.2f,-0.1f);
			transform.LookAt(transformer.transform);
			// The extended setup runs for a single frame. Case 2 then moves the camera left, up
			// and back at 0.1 units per second in its own space, still aimed at the transformer
			// placed here.
			camView = 2;
			break;
		case 2: //change over
			transform.Translate(new Vector3(-0.1f * Time.deltaTime,0.1f * Time.deltaTime,-0.1f * Time.deltaTime));
			transform.LookAt(transformer.transform);
			break;
		case 3: //smashing
			transform.position = target.transform.position;
			transform.rotation = target.transform.rotation;
			transform.Translate(new Vector3(0,0.2f,0.5f));
			transformer.transform.position = target.transform.position;
			transformer.transform.rotation = target.transform.rotation;
			transformer.transform.Translate(0,0.1f,0);
			transform.LookAt(transformer.transform);
			break;
		}
	}
}
