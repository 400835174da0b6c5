using UnityEngine;
using UnityScript.Lang;
using System.Collections;
using smash;

/// <summary>
/// The bull. This object runs the track as a runner's controller does and its child "bull" is the model.
/// gameState is "playGame", "smashMode", "cutscene" or "gameOver".
/// </summary>
public class playerScript : MonoBehaviour {
	
	public GameObject gameCamera;
	public GameObject musicPlayer;
	public GameObject hat;
	public LayerMask proxyMask;
	public LayerMask runnerMask;
	public LayerMask barrierMask;
	public AudioClip[] sounds;
	public Texture2D[] bullTextures;
	public float bullSpeed = 4;
	public float slowMoSpeed = 1;
	
	[HideInInspector]
	public string gameState = "playGame";
	[HideInInspector]
	public float dist;
	[HideInInspector]
	public int trackPos;
	[HideInInspector]
	public int trackCounter;
	[HideInInspector]
	public bool autoPlay;
	[HideInInspector]
	public bool slowMo;
	[HideInInspector]
	public bool showHat;
	[HideInInspector]
	public int hitCount;
	[HideInInspector]
	public int ambuCount;
	[HideInInspector]
	public int barrierCount;
	[HideInInspector]
	public int maxStars;
	[HideInInspector]
	public GameObject starMan;
	[HideInInspector]
	public int cutSceneId = -1;
	
	private GameObject bull;
	private setupScript setupSc;
	private introScript introSc;
	private guiScript guiSc;
	private int lane = 2;
	private float speed;
	private Transform piece;
	private int achHits;
	
	// The achievements of bull mode and the counts of a run that unlock them.
	private int[] hitNeeds = {10, 25, 50, 100, 150};
	private string[] hitAchs = {GPGSids.achievement_smash_10, GPGSids.achievement_smash_25, GPGSids.achievement_smash_50, GPGSids.achievement_smash_100, GPGSids.achievement_smash_150};
	private int[] ambuNeeds = {1, 5, 10};
	private string[] ambuAchs = {GPGSids.achievement_ambulance_smash, GPGSids.achievement_smash_5_ambulances, GPGSids.achievement_smash_10_ambulances};
	private int[] barrierNeeds = {1, 5, 10, 25};
	private string[] barrierAchs = {GPGSids.achievement_barrier_smash_1, GPGSids.achievement_barrier_smash_5, GPGSids.achievement_barrier_smash_10, GPGSids.achievement_barrier_smash_25};

	public void Awake () {
		// The last featured runner of the location: stars 0-3 for location 1, else 4-7.
		maxStars = 7;
		if(PlayerPrefs.GetInt("loc", 0) == 1) maxStars = 3;
	}

	public void Start () {
		bull = GameObject.Find("bull");
		setupSc = GameObject.FindWithTag("setup").GetComponent<setupScript>();
		introSc = GameObject.Find("intro").GetComponent<introScript>();
		guiSc = GameObject.Find("Gui").GetComponent<guiScript>();
		speed = bullSpeed;
		
		// The bull chosen on the menu.
		int bullType = PlayerPrefs.GetInt("currentBull", 0);
		bull.GetComponent<Renderer>().material.mainTexture = bullTextures[bullType];
		bull.GetComponent<Animation>().CrossFade("bull_run");
	}

	public void Update () {
		// hitCount is raised by the runners the bull hits.
		unlockAchs(achHits, hitCount, hitNeeds, hitAchs);
		achHits = hitCount;
		if(!inPlay()) return;
		
		RaycastHit hit;
		// A track proxy ahead turns the bull to that proxy's rotation, as it does a runner.
		if(Physics.Raycast(transform.position, transform.forward, out hit, 0.5f, proxyMask.value)) transform.rotation = hit.transform.rotation;
		getLane();
		
		transform.Translate(Vector3.forward * (Time.deltaTime * speed));
		dist += Time.deltaTime * speed;
		
		if(Physics.Raycast(transform.position + new Vector3(0,0.25f,0), -transform.up, out hit, 0.5f, proxyMask.value)) {
			// Straights' first child is named by the piece count; other pieces keep the last number.
			string n = hit.collider.name;
			if(n.Length < 4) {
				trackCounter = UnityBuiltins.parseInt(n);
				trackPos = trackCounter;
			}
			if(hit.transform.root != piece) {
				piece = hit.transform.root;
				setupSc.updateTrackPos(piece);
			}
		}
		
		Vector3 eye = bull.transform.position + new Vector3(0,0.1f,0);
		if(Physics.Raycast(eye, transform.forward, out hit, 0.4f, runnerMask.value)) hit.collider.gameObject.SendMessage("removeMan");
		if(Physics.Raycast(eye, transform.forward, out hit, 0.4f, barrierMask.value)) {
			// A knocked barrier's collider is off, so each one counts once.
			hit.collider.gameObject.SendMessage("doHit",bull);
			barrierCount++;
			unlockAchs(barrierCount - 1, barrierCount, barrierNeeds, barrierAchs);
		}
	}

	/// <summary>
	/// Unlocks, in bull mode, each achievement whose count was passed going from before to now.
	/// </summary>
	public void unlockAchs (int before, int now, int[] needs, string[] ids) {
		if(setupSc.starMode) return;
		for(int i=0;i<needs.Length;i++) {
			if(before < needs[i] && now >= needs[i]) GameObject.Find("GooglePlay Smash").SendMessage("unlockAch", ids[i]);
		}
	}

	public bool inPlay () {
		return gameState == "playGame" || gameState == "smashMode";
	}

	/// <summary>
	/// Lane 1 is 0.3 from the right-hand edge proxy, lane 2 0.7 and lane 3 1.1, as for the runners.
	/// </summary>
	public void getLane () {
		RaycastHit hit;
		if(Physics.Raycast(transform.position, transform.right, out hit, 2, proxyMask.value)) {
			transform.position = hit.point;
			transform.Translate(-0.3f - (lane - 1) * 0.4f, 0, 0);
		}
	}

	public void swipe (Vector2 dir) {
		if(autoPlay || !inPlay()) return;
		if(dir.x < 0 && lane < 3) lane++;
		if(dir.x > 0 && lane > 1) lane--;
	}

	public void longPressed (bool opt) {
		slowMo = opt && inPlay();
	}

	public void doToss () {
		bull.GetComponent<Animation>().Play("bull_toss");
		Invoke("runAnim", 0.5f);
	}
	
	public void runAnim () {
		bull.GetComponent<Animation>().CrossFade("bull_run");
	}

	public void doHat () {
		showHat = true;
		hat.SetActive(true);
	}

	public void loseHat () {
		showHat = false;
		hat.SetActive(false);
	}

	public void rocket () {
		speed = bullSpeed * 2;
		Invoke("endRocket", 2);
	}
	
	public void endRocket () {
		speed = bullSpeed;
	}

	public void ambuHit () {
		ambuCount++;
		unlockAchs(ambuCount - 1, ambuCount, ambuNeeds, ambuAchs);
	}

	public void setView (int view) {
		gameCamera.GetComponent<cameraScript>().camView = view;
	}

	public void passedSound () {
		GetComponent<AudioSource>().PlayOneShot(sounds[0]);
	}

	/// <summary>
	/// Sent by the Gui when the meter is empty; the run ends once.
	/// </summary>
	public void hitWall (int opt) {
		if(gameState == "gameOver") return;
		gameState = "gameOver";
		slowMo = false;
		setView(1);
		bull.GetComponent<Animation>().CrossFade("bull_idle");
		guiSc.showMessage("GAME OVER");
	}

	/// <summary>
	/// Cut-scene 0 shows a featured runner, 1 its catch, 3 its miss. The caller's coroutine ends with the
	/// runner that starts it, so the cut-scene runs on this object.
	/// </summary>
	public IEnumerator showCut (int id) {
		if(gameState != "gameOver") StartCoroutine(playCut(id));
		yield break;
	}

	public IEnumerator playCut (int id) {
		cutSceneId = id;
		gameState = "cutscene";
		yield return StartCoroutine(introSc.setupScene(starMan));
		// The miss cut-scene ends the game itself; the catch is shown for 2 s.
		if(id == 3) yield break;
		if(id == 1) yield return new WaitForSeconds(2);
		
		introSc.endScene();
		introSc.cutSceneCam.GetComponent<Camera>().enabled = false;
		introSc.scene.SetActive(false);
		cutSceneId = -1;
		autoPlay = false;
		gameState = "playGame";
		
		if(id == 1) {
			if(setupSc.starId <= maxStars) setupSc.addNewStar();
			else StartCoroutine(introSc.showWin(bull));
		}
	}
}
