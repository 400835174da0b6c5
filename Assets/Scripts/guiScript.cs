/*
 * Runs the in-game HUD and the life bar that drives smash mode, reading and setting the player's
 * gameState string. An updateUI loop every 0.5 s shows or hides the HUD by state and drains the
 * bar. It blinks the bar near the ends of its range and ends the run when the bar empties. On game
 * over it saves results and returns to the menu. addPerc refills the bar; reaching 100 switches to
 * smashMode, which startSmash and flashSmash play out before endSmash returns to playGame with
 * half a bar. Pause, messages, timed hints and star mode's clock are handled here too, with
 * progress stored in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class guiScript : MonoBehaviour {
	
	public GameObject bar;
	public GameObject life;
	public GameObject player;
	public GameObject[] bullIcons;
	public GameObject scoreBack;
	public Texture2D[] charBack;
	public GameObject distance;
	public GameObject info;
	public Sprite info1;
	public Sprite info2;
	public Sprite info4;
	public Sprite info5;
	public Sprite info6;
	public AudioClip[] sounds;
	public GameObject message;
	public GameObject pauseb;
	public GameObject quitb;
	public GameObject fader;
	public Sprite[] pauseTxt;
	public Rect[] rects;
	public GameObject gameCam;
	
	public GameObject winAds;
	public Camera starCam;
	public float timer;
	public bool showTimer;
	public float timeFloat;
	
	public GameObject smash;
	
	public GameObject[] uiBits;
	
	[HideInInspector]
	public string timeScore;
	[HideInInspector]
	public int hitCount;
	[HideInInspector]
	public int gameScore;
	
	private int wd;
	[HideInInspector]
	public int perc = 75;
	
	private playerScript playerSc;
	private setupScript setupSc;
	private int flashCtr;
	private bool isFlash;
	private smashAnim smashAnimScript;
	private Color ambientL;
	
	private float scaler;
	
	private bool alarm = true;
	private bool paused;
	private string lang;
	private GameObject soc;
	private int oldAch;
	private int bullType;
	private bool searchBackFlash = false;

	public void Awake (){
		GameObject p = GameObject.Find("player");
		playerSc = p.GetComponent<playerScript>();
		
		GameObject setup = GameObject.Find("setup");
		setupSc = setup.GetComponent<setupScript>();
	}

	public void Start (){
		
		bullType = PlayerPrefs.GetInt("bull");
		
		oldAch = PlayerPrefs.GetInt("runAch");
		
		lang = Application.systemLanguage.ToString();
		soc = GameObject.Find("SOC");
		
		scaler = Screen.width / 1024.0f;
		
		ambientL = RenderSettings.ambientLight;
		message.GetComponent<Text>().enabled = false;
		
		smashAnimScript = smash.GetComponent<smashAnim>();
		
		distance.GetComponent<Text>().text = "0.00 km";
		if(setupSc.starMode) distance.GetComponent<Text>().text = "0:00";
		
		info.GetComponent<Image>().enabled = false;
		// Hint timeline: the current info sprite shows at 2 s and hides at 4.5 s. info2 shows at
		// 5.5 s and hides at 8 s.
		Invoke("showInfo",2);
		
		perc = 75;
		drawBar();
        
        // The first updateUI call comes after 2 s, so the bar does not drain during that time.
        InvokeRepeating("updateUI",2,0.5f);
        
        if(setupSc.starMode) {
        	showUI(false);
        	for(int i=0;i<uiBits.Length;i++) uiBits[i].GetComponent<Image>().enabled = false;
        }
        
        if(setupSc.starMode) showSearchBack(true);
	}

	public void characterBack (int opt) {
	}
	
	public void searchBack() {
		searchBackFlash = !searchBackFlash;
		if(searchBackFlash) {
		}
	}
	
	public void showSearchBack(bool opt) {
		if(opt) InvokeRepeating("searchBack",0.25f,0.25f);
		else CancelInvoke("searchBack");
	}

	public void Update () {
        // In star mode the bar is hidden and held at zero every frame, and updateUI skips the bar
        // logic.
        if(setupSc.starMode) {
        	life.GetComponent<Image>().enabled = false;
        	perc = 0;
        }
        
        if(setupSc.starMode && showTimer) {
        	timer += Time.deltaTime;
        	// Example: a timer of 75.4 s gives min 1 and sec 15, shown as 1:15.
        	int min = Mathf.FloorToInt(timer/ 60);  
	        int sec = Mathf.FloorToInt(timer - min * 60);  
	        string curTime = string.Format("{0:0}:{1:00}", min, sec);
        	distance.GetComponent<Text>().text = curTime;
        	timeScore = distance.GetComponent<Text>().text;
        	timeFloat = timer;
        }
	}

	public void quitGame() {
		// Quitting is refused after game over. Volume is restored here because a pause may have
		// muted it.
		if(playerSc.gameState != "gameOver")  {
			AudioListener.volume = 1;
			if(setupSc.starMode) Application.LoadLevel("menu2");
			else Application.LoadLevel("menu");
		}
	}

	public void pauseGamePress () {
		paused = !paused;
		// Pausing is handed to the coroutine. Resuming undoes its time scale, audio, message,
		// button sprite and fader dim all at once.
		if(paused) StartCoroutine(pauseGame());
		else {
			Time.timeScale = 1;
			AudioListener.volume = 1;
			message.GetComponent<Text>().enabled = false;
			pauseb.GetComponent<Image>().sprite = pauseTxt[0];
			fader.SendMessage("clear");
		}
	}

	public void OnApplicationPause(bool pause) {
		if(playerSc.gameState == "gameOver") return;
		// Only the pause direction is handled. When the app returns, the game stays paused until
		// the pause button is pressed.
		if (pause) {
  			// application is going to be paused because of user alt+tabs or minimises app...
  			paused = true;
			StartCoroutine(pauseGame());
  		}
	}

	public IEnumerator pauseGame () {
		fader.SendMessage("dim");
		
		yield return new WaitForSeconds(0.1f);
		// A second press during the wait has already resumed the game.
		if(!paused) yield break;
		// A time scale of zero also halts the scaled timers, including updateUI and the smash
		// flashing, until the game resumes.
		Time.timeScale = 0;
		AudioListener.volume = 0;
		message.GetComponent<Text>().enabled = true;
		message.GetComponent<Text>().text = "PAUSED";
		pauseb.GetComponent<Image>().sprite = pauseTxt[1];
	}

	public void showMessage (string mess) {
		// In normal mode, the game-over text is replaced with the best-distance text when the run
		// beats the stored best. goMenu updates that best only later.
		if(!setupSc.starMode && mess == "GAME OVER") {
			float dist = playerSc.dist * 0.01f;
			float best = PlayerPrefs.GetFloat("best");
			if(dist > best) {
				mess = "Your best distance!";
				if(lang == "Spanish") mess = "Tu mejor distancia!";	
				GetComponent<AudioSource>().PlayOneShot(sounds[0]);
			}
		}
		
		message.GetComponent<Text>().enabled = true;
		message.GetComponent<Text>().text = mess;
		
		// Each call schedules its own hide, 2.5 s later.
		Invoke("endMessage",2.5f);
	}
	
	public void endMessage () {
		message.GetComponent<Text>().enabled = false;
	}

	public void showInfo () {
		info.GetComponent<Image>().enabled = true;
		Invoke("showInfo2",2.5f);
	}
	
	public void showInfo2 () {
		info.GetComponent<Image>().enabled = false;
		Invoke("showInfo3",1);
	}
	
	public void showInfo3 () {
		info.GetComponent<Image>().sprite = info2;
		info.GetComponent<Image>().enabled = true;
		Invoke("showInfoEnd",2.5f);
	}
	
	public void showInfoEnd () {
		info.GetComponent<Image>().enabled = false;
	}

	public void showUI (bool opt) {
		// Every showUI call also cancels the flashSmash timer, which is what reaches endSmash.
		CancelInvoke("flashSmash");
		
		distance.GetComponent<Text>().enabled = opt;
		pauseb.GetComponent<Image>().enabled = opt;
		quitb.GetComponent<Image>().enabled = opt;
		
		if(!setupSc.starMode) {
			life.GetComponent<Image>().enabled = opt;
			bar.GetComponent<Image>().enabled = opt;
			// bullIcons must hold at least two entries.
			for (int ui=0;ui<=1;ui++) bullIcons[ui].GetComponent<Image>().enabled = opt; 
		}
		
		scoreBack.GetComponent<Image>().enabled = opt;
	}

	public void showWinAd() {
		winAds.SendMessage("showAd");
	}
	
	public void showAch () {
		gameCam.SendMessage("showAch");
	}

	public void updateUI() {
    	// The draining branch below runs for every state except gameOver and a cutscene with the
    	// bar still visible, so it includes both playGame and smashMode.
    	if(playerSc.gameState == "playGame" && life.GetComponent<Image>().enabled == false) showUI(true);
    	
    	if(playerSc.gameState == "cutscene" && life.GetComponent<Image>().enabled == true) {
			CancelInvoke("flashBar");
			showUI(false);
    	} else if(playerSc.gameState == "gameOver") {
    		CancelInvoke("flashBar");
			showUI(false);
			
			// Distance is stored in km: a dist of 350 is saved as 3.5.
			PlayerPrefs.SetFloat("distance",playerSc.dist * 0.01f);
			
			if(!setupSc.starMode) {
				int newAch = PlayerPrefs.GetInt("runAch");
				// If the achievement count rose during the run, showAch is called 2.5 s later.
				if(newAch > oldAch) Invoke("showAch",2.5f);
				
				GameObject gp = GameObject.Find("GooglePlay Smash");
				// Posts the rounded raw distance, not the km value, to the scene object found by
				// this name.
				gp.SendMessage("postScore",Mathf.RoundToInt(playerSc.dist));
			}

			CancelInvoke("updateUI");
			// The scene change waits four seconds; in star mode the win scene ends the game itself.
			if(!setupSc.starMode) Invoke("goMenu",4);
    	} else {
    	
    		int decBar = 25;
    		
    		if(!setupSc.starMode) {
		    	float d = playerSc.dist * 0.01f;
		    	distance.GetComponent<Text>().text = d.ToString("F2") + " km";
		    	
		    	// Passing 3 km with the first bull unlocks bull 1. Passing 5 km with bull 1
		    	// unlocks bull 2. Each unlock is saved as the current bull.
		    	if(d > 3 && bullType == 0) {
		    		PlayerPrefs.SetInt("newBull",1);
		    		PlayerPrefs.SetInt("bull",1);
		    		PlayerPrefs.SetInt("currentBull",1);
		    		bullType = 1;
				}
		    	
		    	if(d > 5 && bullType == 1) {
		    		PlayerPrefs.SetInt("newBull",2);
		    		PlayerPrefs.SetInt("bull",2);
		    		PlayerPrefs.SetInt("currentBull",2);
		    	}
		    	
		    	// The int cast truncates, so a call removes a whole point even when the product is
		    	// below one. Example: 75 − 25 × 0.02 = 74.5, which becomes 74.
		    	perc = (int)(perc - decBar * Time.deltaTime);
		    	drawBar();
		    	
		    	// From 26 to 79 the bar is shown steadily. Outside that range it blinks every 0.2
		    	// s after a 5 s delay. alarm makes each change happen once per crossing, and
		    	// because it starts true, the first call in range cancels any blinking.
		    	if(perc > 25 && perc < 80) {
		    		if(alarm) {
		    			life.GetComponent<Image>().enabled = true;
		    			CancelInvoke("flashBar");
		    			alarm = false;
		    		}
		    	} else {
		    		if(!alarm) {	
		    			InvokeRepeating("flashBar",5,0.2f);
		    			alarm = true;
		    		}
		    	}
		    	    	
		    	if(perc <= 0) {
		    		// An empty bar ends the run through the player's hitWall, and a thin sliver of
		    		// the bar stays visible.
		    		player.SendMessage("hitWall",1);
		    		RectTransform lifeRes = life.GetComponent<RectTransform>();
					Vector3 lifeScale = lifeRes.localScale;
					lifeScale.x = 0.01f;
					lifeRes.localScale = lifeScale;
		    		CancelInvoke("lose");
		    	}
		    }
    	}
	}

	public void drawBar () {
		// Since perc is an integer, 100 * perc / 100 equals perc. A perc of 75 sets the bar's x
		// scale to 0.75.
		float pix = 100 * perc/100;
		float toX = pix * 0.01f;
		
		RectTransform lifeRes = life.GetComponent<RectTransform>();
		Vector3 lifeScale = lifeRes.localScale;
		lifeScale.x = toX;
		lifeRes.localScale = lifeScale;
	}
	
	public void addPerc() {
		// Refills are ignored in smash mode. Each call adds 8, so from 95 the bar is capped at 100
		// and smash mode begins.
		if(playerSc.gameState == "smashMode") return;
		
		int addIt = 8;
		perc += addIt;
		if(perc >= 100) {
			perc = 100;
			playerSc.gameState = "smashMode";
			playerSc.doToss();
			
			if(!setupSc.starMode) {
				smashAnimScript.showSmash(0);
				// Invoke counts scaled time, so at a time scale of 0.2 the 0.5 s delay gives about
				// 2.5 real seconds of slow motion before startSmash.
				Time.timeScale = 0.2f;
				playerSc.setView(3);
				Invoke("startSmash",0.5f);
			} else {
				// In star mode, smash starts only while starId is at most the player's maxStars.
				if(setupSc.starId <= playerSc.maxStars) Invoke("startSmash",0.1f);
			}
			
			playerSc.autoPlay = true;
			GetComponent<AudioSource>().PlayOneShot(sounds[0]);
			playerSc.doToss();
		}
		drawBar();
	}
	
	public void showSmashAnim () {
		smashAnimScript.showSmash(1);
	}

	public void startSmash () {
		GetComponent<AudioSource>().clip = sounds[1];
		GetComponent<AudioSource>().loop = true;
		GetComponent<AudioSource>().Play();
		
		resetSmashIcon();
		Time.timeScale = 1;
		RenderSettings.ambientLight = Color.red;
		
		playerSc.setView(0);
		playerSc.doToss();
		playerSc.autoPlay = false;
			
		flashCtr = 8;
		isFlash = false;
		// A flashCtr of 8 gives nine flashSmash calls, from 8 s to 10 s after startSmash. They
		// alternate red and normal ambient light, and the last one calls endSmash.
		InvokeRepeating("flashSmash",8,0.25f);	
		
		CancelInvoke("flashBar");
		life.GetComponent<Image>().enabled = false;		
	}
	
	public void flashSmash() {
		// Each flash resets the bar to half while the draining continues between calls.
		perc = 50;
		isFlash = !isFlash;
		if(isFlash) RenderSettings.ambientLight = Color.red;
		else RenderSettings.ambientLight = ambientL;
		
		flashCtr--;
		if (flashCtr < 0) {
			endSmash();
			CancelInvoke("flashSmash");
			GetComponent<AudioSource>().loop = false;
		}
	}

	public void flashBar () {
		life.GetComponent<Image>().enabled = !life.GetComponent<Image>().enabled;
	}

	public void endSmash() {
		playerSc.gameState = "playGame";
		
		RenderSettings.ambientLight = ambientL;
		
		perc = 50;
		resetSmashIcon();
		playerSc.musicPlayer.GetComponent<AudioSource>().volume = 1;
		
		if(setupSc.starMode) {
			// In star mode, the song object found by name is stopped when smash ends.
			GameObject music = GameObject.Find("vacaSong");
			music.GetComponent<AudioSource>().Stop();
		}
		
		drawBar();
	}

	public void resetSmashIcon () {
	}
	
	public void goMenu () {
		if(setupSc.starMode) Application.LoadLevel("menu2");
		else {
			// Saves the last distance and track position, records a new best with its track
			// position, and counts runs in adCtr before loading the menu.
			PlayerPrefs.SetInt("lastTrackPos",playerSc.trackPos);
			
			float currentD = playerSc.dist * 0.01f;
			PlayerPrefs.SetFloat("last",currentD);
			float best = PlayerPrefs.GetFloat("best");
			
			if(currentD > best) {
				PlayerPrefs.SetFloat("best",currentD);
				PlayerPrefs.SetInt("bestTrackPos",playerSc.trackPos);
			}
			
			int adCtr = PlayerPrefs.GetInt("adCtr");
			adCtr++;
			PlayerPrefs.SetInt("adCtr",adCtr); //increase adCtr
			
			Application.LoadLevel("menu");
		}
	}
}
