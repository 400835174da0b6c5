/*
 * Runs the title screen. Awake sets render quality, hides the store buttons and reads the
 * star-mode flag from PlayerPrefs. Start then uses that flag with saved stats, bull choice and
 * location to set sprites, text, fog and GUITexture sizes. Each frame, Update drifts the camera,
 * bobs the logo and loads the "smash" scene once startGame has begun a fade that has finished. UI
 * buttons call the bull, location, leaderboard and share methods, and star mode changes the
 * artwork, the leaderboard object and the share text.
 */
using UnityEngine;
using UnityEngine.UI;

public class menuScript : MonoBehaviour {
	[Header("Licensing")]
	public bool licensed;
	public GameObject licensedLogo;
	public string licensedUrl;
    
	[Header("Game Object")]
	public GameObject logoText;
	public GameObject reset;
	public Text[] statGos;
	public Camera cam;
	public GameObject gameCam;
	public GameObject fader;
	public GameObject soc;
	
    [Header("Languages")]
    public string[] eng;
	public string[] esp;
    public string[] trans;
    
    [Header("Social")]
    public Texture2D polImage;
	public Texture2D smashImage;
	public GameObject[] iosShares;
	public GameObject shareButton; 

    [Header("UI")]
    public Sprite[] helpImages;
	public GameObject instructions;
    public Texture2D quitb;
    public GameObject advert;
    public AudioClip[] sounds;
	
	public GameObject playButton;
	public GameObject bullSelect;
	public Sprite[] bullUnlock;
	public Sprite[] bullTypes;
	public GameObject[] stores;
	
	public GameObject locButton;
	public Sprite[] locSprites;
	
	public GameObject starTime;

    [Header("Political Smash")]
	public Sprite[] logoImages;
	public GameObject logoBack;

	/// <summary>
	/// Read from PlayerPrefs in Start and shown with two decimals.
	/// </summary>
	float best;
	float last;
	float distance;
	bool showStats;

	bool pressed;
	faderScript faderSc;

	int logoY;

	float scaler = 1;

	/// <summary>
	/// Cycles 0, 1, 2 in showDists. Phase 0 shows the best distance or record text, and phases 1
	/// and 2 show trans[5].
	/// </summary>
	int showBest;

	highscoreScript socSC;

	string lang;

	/// <summary>
	/// Index into bullTypes. bullUnlocked, read from the "bull" pref, limits which index
	/// bullSelectUpdate saves.
	/// </summary>
	int bullCounter;
	int bullUnlocked;
	
	/// <summary>
	/// Starts true so the showHelp call in Awake flips it to false and hides the instructions.
	/// </summary>
	bool helpOpen = true;
	
	Rect[] rects;
	
	bool starMode;

	int location;
	/// <summary>
	/// Location wraps at this value, so with 1 there are two locations. locSprites and logoImages
	/// need an entry for each.
	/// </summary>
	int maxLocations = 1;

	public virtual void Awake () {
		// Quality level 0 by default, raised to 1 on screens wider than 960 pixels.
		QualitySettings.SetQualityLevel(0);
		if (Screen.width > 960) QualitySettings.SetQualityLevel(1);
		
		stores[0].GetComponent<GUITexture>().enabled = false;
		stores[1].GetComponent<GUITexture>().enabled = false;
		
		showHelp();

		// Any nonzero saved value turns on star mode. Deactivating then reactivating starTime
		// makes its components run OnDisable and OnEnable again.
		int mode = PlayerPrefs.GetInt("starMode", 0);

		//disable ios share
		foreach(GameObject ua in iosShares) ua.SetActive(false);

		if(mode == 0){
			starMode = false;
		} else {
			starMode = true;
			starTime.SetActive(false);
			starTime.SetActive(true);
		}
	}

	/// <summary>
	/// Invoked 1.5 seconds after Start when a new bull was flagged. It swaps the unlock art for the
	/// bull sprite and clears the flag so the reveal plays once.
	/// </summary>
	public virtual void unlockBull(){
		bullSelect.GetComponent<Image>().sprite = bullTypes[bullCounter];
		PlayerPrefs.SetInt("newBull", 0);
		GetComponent<AudioSource>().PlayOneShot(sounds[0]);
	}

	// Use this for initialization
	public virtual void Start () {
		logoY = (int)logoText.GetComponent<RectTransform>().localPosition.y;

		bullUnlocked = PlayerPrefs.GetInt("bull", 0);
		bullCounter = PlayerPrefs.GetInt("currentBull", 0);
		bullSelect.GetComponent<Image>().sprite = bullTypes[bullCounter];

		// A positive value n shows bullUnlock[n-1] first, so 2 shows bullUnlock[1].
		int newBull = PlayerPrefs.GetInt("newBull");
		if(newBull > 0) {
			bullSelect.GetComponent<Image>().sprite = bullUnlock[newBull - 1];
			Invoke("unlockBull", 1.5f);
		}

		//get language
		lang = Application.systemLanguage.ToString();

		location = PlayerPrefs.GetInt("loc", 0);

		// Awake has already run, so starMode is set by this point.
		if(starMode){
			updateLoc();
			logoBack.GetComponent<Image>().sprite = logoImages[0];
		}
		
		//get fader script
		faderSc = (faderScript)fader.GetComponent(typeof(faderScript));
		socSC = (highscoreScript)soc.GetComponent(typeof(highscoreScript));

		distance = PlayerPrefs.GetFloat("distance");
		best = PlayerPrefs.GetFloat("best");
		last = PlayerPrefs.GetFloat("last");
		
		  
		// showDists must follow the language lookup above. Its first call moves showBest to 1, and
		// updateStats then overwrites statGos[1] with the last distance.
		showStats = true;
		showDists();
	    updateStats();
		
		rects = new Rect[9];
		
		RenderSettings.fog = true;
		RenderSettings.fogDensity = 0.01f;
		RenderSettings.fogMode = FogMode.Linear;
		RenderSettings.fogStartDistance = -5;
		RenderSettings.fogEndDistance = 10;
		RenderSettings.fogColor = new Color(0.192f,0.302f,0.475f, 1.0f);

		Time.timeScale = 1;

		// Width relative to 1024 pixels. A 2048-wide screen gives 2, so the advert inset becomes x
		// 64, width 512 and height 166.
		scaler = Screen.width/1024f;

		if(lang == "Spanish"){
			instructions.GetComponent<Image>().sprite = helpImages[1];
			if(starMode)
				logoBack.GetComponent<Image>().sprite = logoImages[location];
		}
		
		
		// pixelInset returns a Rect struct copy, so each change is written back.
		Rect inset = advert.GetComponent<GUITexture>().pixelInset;
		inset.x = 32 * scaler;
		advert.GetComponent<GUITexture>().pixelInset = inset;
		inset = advert.GetComponent<GUITexture>().pixelInset;
		inset.width = 256 * scaler;
		advert.GetComponent<GUITexture>().pixelInset = inset;
		inset = advert.GetComponent<GUITexture>().pixelInset;
		inset.height = 83 * scaler;
		advert.GetComponent<GUITexture>().pixelInset = inset;
		if(!licensed) rects[7] = advert.GetComponent<GUITexture>().GetScreenRect();
		advert.GetComponent<GUITexture>().enabled = false;
		if(licensed) advert.GetComponent<GUITexture>().enabled = false;
		playButton.GetComponent<GUITexture>().enabled = true;
		if(!licensed) {
			rects[3] = stores[0].GetComponent<GUITexture>().GetScreenRect();
			rects[4] = stores[1].GetComponent<GUITexture>().GetScreenRect();
			licensedLogo.GetComponent<GUITexture>().enabled = false;
		}
		else rects[3] = licensedLogo.GetComponent<GUITexture>().GetScreenRect();
	}
	
	public virtual void Update () {
		Vector3 camPos = cam.transform.position;
		camPos.z += 0.5f*Time.deltaTime;
		cam.transform.position = camPos;
		// At 0.5 units per second the camera goes from 0.02 to 6 in about 12 seconds, then jumps
		// back.
		if(cam.transform.position.z > 6) {
			camPos = cam.transform.position;
			camPos.z = 0.02f;
			cam.transform.position = camPos;
		}

		// pressed is set by startGame, and the scene loads only once the fader reports a blend of
		// exactly 1.
		if(pressed && faderSc.blend == 1) Application.LoadLevel("smash");
		

		// Sine amplitude 12 moves the logo up to 12 units from its start height, with a period of
		// about 1.05 seconds.
		float logoPosY = logoY + Mathf.Sin(Time.time*6)*12;
		Vector3 pos = logoText.GetComponent<RectTransform>().localPosition;
		pos.y = logoPosY;
		logoText.GetComponent<RectTransform>().localPosition = pos;

		// A click while help is open calls showHelp, which flips helpOpen to false and hides the
		// panel.
		if(Input.GetMouseButtonDown(0) && helpOpen) { helpOpen = true; showHelp(); }
		
}
	
	public virtual void updateStats(){
		statGos[0].text = (distance.ToString("F2") + " km");
		statGos[1].text = ("last " + last.ToString("F2") + " km");
		// First repeat after 3 seconds, then every 3 seconds, advancing showBest.
		InvokeRepeating("showDists", 3, 3 );
	}
	
	public virtual void showDists () {
		showBest++;
		if (showBest > 2) showBest = 0;

		// Any language other than Spanish falls back to the English strings.
		trans = eng;

		switch (lang) {
			case "English":trans = eng;break;
			case "Spanish":trans = esp; break;
			default: break;
		}

		switch(showBest) {
			case 0:
				// The record text trans[0] shows only when distance beats a positive best. With
				// distance 5.3 and best 4.1 it shows trans[0], and with best 0 it shows trans[1]
				// followed by "0.00 KM".
				if (!(distance <= best) && !(best <= 0))
				statGos[1].text = trans[0]; else statGos[1].text = trans[1] + best.ToString("F2") + " KM";
				break;
			case 1:
			case 2:statGos[1].text = trans[5];	
				   break;	
		}
	}
	
	public virtual void showHelp () {
		helpOpen = !helpOpen;
		instructions.GetComponent<Image>().enabled = helpOpen;
	}
	
	public virtual void showAch(){	
		print("Show Achievements");
		GameObject LBoard = GameObject.Find("GooglePlay Smash");
		if(starMode) LBoard = GameObject.Find("GooglePlay Polit");

		LBoard.SendMessage("showAch");

	}
	
	public virtual void showHS(){
		print("show Highscores");
		GameObject LBoard = GameObject.Find("GooglePlay Smash");
		if(starMode) LBoard = GameObject.Find("GooglePlay Polit");
		LBoard.SendMessage("showHS");

	}

	/// <summary>
	/// With bullUnlocked 0 and three bull types, counter 1 shows bullUnlock[0] but saves 0. With
	/// bullUnlocked 1, counter 2 shows bullUnlock[1] and saves 1. The counter itself still advances
	/// for the next press.
	/// </summary>
	public virtual void bullSelectUpdate(){
		bullCounter ++;
		if(bullCounter > bullTypes.Length-1) bullCounter = 0;
		bullSelect.GetComponent<Image>().sprite = bullTypes[bullCounter];

		PlayerPrefs.SetInt("currentBull", bullCounter);

		if(bullCounter > 0 && bullUnlocked == 0) {
			bullSelect.GetComponent<Image>().sprite = bullUnlock[bullCounter-1];
			PlayerPrefs.SetInt("currentBull", 0);
		}

		if(bullCounter > 1 && bullUnlocked == 1) {
			bullSelect.GetComponent<Image>().sprite = bullUnlock[bullCounter-1];
			PlayerPrefs.SetInt("currentBull", 1);
		}	
	}
	
	/// <summary>
	/// Update waits for the fade to finish before loading the game scene.
	/// </summary>
	public virtual void startGame () {
		fader.SendMessage("fade");
		pressed = true;
		Cursor.visible = true;	
	}

	/// <summary>
	/// Wraps to 0 past maxLocations and saves the new value under "loc".
	/// </summary>
	public virtual void locButtonPress(){
		location++;
		if(location > maxLocations) location = 0;

		updateLoc();

		PlayerPrefs.SetInt("loc", location);
	}

	public virtual void updateLoc(){
		locButton.GetComponent<Image>().sprite = locSprites[location];
		logoBack.GetComponent<Image>().sprite = logoImages[location];
	}

	//Social

	public virtual void fbPost(){
		// The share link carries only the escaped store URL.
		string posttext = getPostText();
		string url = getUrl();
		Application.OpenURL("https://www.facebook.com/sharer/sharer.php?u=" + System.Uri.EscapeDataString(url));
	}

	public virtual void tweet(){
		string posttext = getPostText();
		string url = getUrl();
		Application.OpenURL("https://twitter.com/intent/tweet?text=" + System.Uri.EscapeDataString(posttext) + "&url=" + System.Uri.EscapeDataString(url));
	}
	/// <summary>
	/// Subject is the game title for the current mode, and the body is the store URL.
	/// </summary>
	public virtual void email(){
		string url = getUrl();
		string posttext = "Pamplona Smash";
		if(starMode) posttext = "Political Smash";
		Application.OpenURL("mailto:?subject=" + System.Uri.EscapeDataString(posttext) + "&body=" + System.Uri.EscapeDataString(url));
		
	}

	/// <summary>
	/// Picks text by mode, then switches to Spanish when the system language is Spanish.
	/// </summary>
	public virtual string getPostText(){
		string posttext;
		if(starMode) {
			posttext = "Play Political smash and rule the world!";
			if(lang == "Spanish") posttext = "Juagar Political Smash. ¡No hay más debates!";	
		} else {
			posttext = "Be the star of the famous San Fermin \'Running with the Bulls\' festival in Spain. Be the Bull!";
			if(lang == "Spanish") posttext = "Sé el protagonista de la famosa fiesta de San Fermín en Pamplona. ¡Sé el TORO! ";
		}
		return posttext;
	}

	public virtual string getUrl(){
		string url = null;
		if(!starMode) url = "https://itunes.apple.com/us/app/pamplona-smash/idYOUR_APP_ID"; else url = "https://itunes.apple.com/es/app/political-smash/idYOUR_POLITICAL_APP_ID";
		return url;
	}

	public virtual Texture2D getImage() => !starMode ? smashImage : polImage;

	public virtual void Main() {}
}
