/*
 * Builds and maintains an endless track of straight and corner pieces ahead of the player, with
 * barriers, ambulances, distance banners and a crowd of runners. Start places a first piece, and
 * buildTrack fills the layout list to maxSecs pieces. Each updateTrackPos call with a reached
 * piece destroys older pieces, refills the layout through addTrack and respawns missing runners.
 * The rd field holds the newest piece, so addRoad, addLeft and addRight place their piece relative
 * to it and to the isStraight flag it left. Difficulty grows with the distance read from
 * playerScript, which Start finds before any piece is added.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class setupScript : MonoBehaviour {
	public GameObject[] road;
	public GameObject[] leftCorner;
	public GameObject[] rightCorner;
	
	public GameObject barrier;
	public GameObject manP;
	public int maxRunners = 20;
	public AudioClip[] sounds;
	public GameObject ambulance;
	public GameObject lastBanner;
	public GameObject bestBanner;
	public Texture2D[] banTex;
	public bool starMode;
	
	[HideInInspector]
	public Array runners = new Array();
	[HideInInspector]
	public int playerPos;
	[HideInInspector]
	public int trackCtr;
	[HideInInspector]
	public bool isStar = false;
	[HideInInspector]
	public int starId;
	[HideInInspector]
	public string lang;
	
	private float roadLen;
	private float cornerLen;
	private bool isStraight = true;
	private int rightTurn;
	private int leftTurn;
	private int straight;
	private GameObject rd;
	/// <summary>
	/// Track pieces run from oldest at index 0 to newest at the end; deleteTrack removes from the
	/// front and the add methods append.
	/// </summary>
	private Array layout = new Array();
	private bool trackSet;
	private int maxSecs = 9;
	private int startStraight = 3;
	private int maxLength = 4;
	public int location;
	private bool starting;
	private playerScript playerSc;
	private bool firstAdd = true;
	private GameObject ambu;
	private int lastBanPos;
	private int bestBanPos;
	private float starPos;
	private Transform starTrans;
	private bool showStar;
	private bool showNewStar;
	
	public void  Awake (){
		// Star mode is on only when the stored value is exactly 1, as written by startUpScript.
		int mode = PlayerPrefs.GetInt("starMode", 0);
		if(mode == 1) starMode = true;
		else starMode = false;
		
		lang = Application.systemLanguage.ToString();
		
		location = PlayerPrefs.GetInt("loc", 0);
		// Stored location 1 selects star id 0; any other value selects 4.
		if(location == 1) starId = 0;
		else starId = 4;	
		
		// Screens wider than 960 pixels get quality level 1, all others stay at 0.
		QualitySettings.SetQualityLevel(0);
		if(Screen.width > 960) QualitySettings.SetQualityLevel(1);
	}
	
	// Use this for initialization
	public void  Start (){
		GameObject pl = GameObject.Find("player");
		playerSc = (playerScript)pl.GetComponent("playerScript");
		
		// These are the track counters where the last and best runs ended; addRoad puts a banner
		// on the piece whose counter matches.
		lastBanPos = PlayerPrefs.GetInt("lastTrackPos");
		bestBanPos = PlayerPrefs.GetInt("bestTrackPos");
		
		// These are forward offsets: two straights end up 6 units apart, and a corner followed by
		// a straight 3.8888.
		roadLen = 3f;
		cornerLen = 0.8888f;
	
		// The first piece keeps the prefab's own position and rotation and becomes rd, the anchor
		// for every later piece.
		rd = (GameObject)Instantiate(road[0], road[0].transform.position, road[0].transform.rotation);
		layout.Add(rd);
		
		isStraight = true;
		rightTurn = 0;
		leftTurn = 0;
	
		starting = true;
		buildTrack();
		
		if(starMode) {
			// Stars may spawn only after showStarMode fires at 10 seconds, and the first new-star
			// request arrives at 12 seconds.
			Invoke("showStarMode", 10f);
			addNewStar();
		}
	}
	
	public void showStarMode(){
		showStar = true;
	}
	
	public void addNewStar(){
		Invoke("newStar", 12f);
	}
	
	public void newStar(){
		showNewStar = true;
	}
	
	// Update is called once per frame
	public void  Update (){
	}
	
	/// <summary>
	/// Appends a random straight and numbers it with trackCtr, in its name and in its first child's
	/// name.
	/// </summary>
	public void  addRoad (){
	int rdTurn = Random.Range(0, road.Length);
		trackCtr++;
		rd = (GameObject)Instantiate(road[rdTurn], rd.transform.position, rd.transform.rotation);
		
		rd.transform.Translate(new Vector3(0,0,roadLen));
		rd.transform.GetChild(0).transform.gameObject.name = ""+trackCtr;
		// The second forward step depends on the previous piece: another 3 after a straight,
		// 0.8888 after a corner.
		if(!isStraight) rd.transform.Translate(new Vector3(0,0,cornerLen));
		else rd.transform.Translate(new Vector3(0,0,roadLen));
		
		rd.name = road[rdTurn].name+"_"+trackCtr;
		
	// Barrier count rises with distance: over 50 gives 1, over 100 gives 2, over 200 gives 3, over
	// 400 gives 4, so a distance of 150 gives 2.
	int barriers = 0;
	if(playerSc.dist> 50f) barriers = 1;
	if(playerSc.dist> 100f) barriers = 2;
	if(playerSc.dist> 200f) barriers = 3;
	if(playerSc.dist> 400f) barriers = 4;
		
	// No barriers are placed while buildTrack creates the opening track.
	if(!starting && barriers>0){	
			GameObject bar = null;
		int step;
		float multi = 0f;
		
		for(int j=0;j<barriers;j++){
			bar = (GameObject)Instantiate(barrier, rd.transform.position, rd.transform.rotation);
			bar.transform.localScale = new Vector3(1.1f,1.3f,1f);
			// Integer Random.Range excludes its upper bound, so step is 1 to 3: centre, 0.375
			// right or 0.375 left.
			step = Random.Range(1,4);
			
			switch(step){
				case 1:
					multi = 0;
					break;
				case 2:
					multi = 0.375f;
					break;
				case 3:
					multi = -0.375f;
					break;
			}
			
			bar.transform.Translate(multi, 0, 0);
			
			// Barriers 1 and 3 move 1 and 2 units forward; barriers 0 and 2 stay at the piece
			// origin.
			if(j==1) bar.transform.Translate(0, 0, 1);
			if(j==3) bar.transform.Translate(0, 0, 2);
	 	 	bar.name = "barrier";
	 	 	// Parenting ties the barrier to the piece, so destroying the piece also removes it.
	 	 	bar.transform.parent = rd.transform;
	 	}
		
	}
		
			
		isStraight = true;
		straight ++;
		
		GameObject bann = null;
		
		// The last-run banner needs a position different from the best one, so equal positions
		// show only the best banner.
		if(bestBanPos != lastBanPos && trackCtr == lastBanPos) {
			bann = (GameObject)Instantiate(lastBanner, rd.transform.position, rd.transform.rotation);
			// On a Spanish system language the banner texture is replaced from banTex.
			if(lang == "Spanish") bann.GetComponent<Renderer>().material.mainTexture = banTex[0];
		}
		if(trackCtr == bestBanPos) {
			bann = (GameObject)Instantiate(bestBanner, rd.transform.position, rd.transform.rotation);
			if(lang == "Spanish") bann.GetComponent<Renderer>().material.mainTexture = banTex[1];
		}
		
		if(bann != null){
			// Lifts and turns the banner upright over the piece, then parents it so it goes with
			// the piece.
			bann.transform.Translate(0, 0.75f, 0);
			bann.transform.Rotate(90, 180, 0);
			bann.transform.parent = rd.transform;
		}
		
		layout.Add(rd);
	}
	
	/// <summary>
	/// Appends a left corner: moves forward by roadLen only after a straight, then by cornerLen,
	/// then turns 90 degrees left.
	/// </summary>
	public void  addLeft (){
		int lftTurn = Random.Range(0, leftCorner.Length);
		rd =(GameObject)Instantiate(leftCorner[lftTurn], rd.transform.position, rd.transform.rotation);
		rd.name= "left";
	
		if(isStraight) rd.transform.Translate(new Vector3(0,0,roadLen));
		rd.transform.Translate(new Vector3(0,0,cornerLen));
	
		rd.transform.Rotate(Vector3.up * -90);
		
		isStraight = false;
		leftTurn ++;
		layout.Add(rd);
		
		// Resetting straight restarts the run count that addTrack uses to force turns and place
		// ambulances.
		straight = 0;
		
	}
	
	public void  addRight (){
		int rTurn = Random.Range(0, rightCorner.Length);
		rd = (GameObject)Instantiate(rightCorner[rTurn], rd.transform.position, rd.transform.rotation);
		rd.name= "right";
		
		if(isStraight) rd.transform.Translate(new Vector3(0,0,roadLen));
		rd.transform.Translate(new Vector3(0,0,cornerLen));
		
		rd.transform.Rotate(Vector3.up * 90);
		
		isStraight = false;
		rightTurn ++;
		layout.Add(rd);
		
		straight = 0;
		
	}
	
	/// <summary>
	/// Spawns a runner at trans, moved zpos along its forward axis, gives it id i and records it in
	/// runners.
	/// </summary>
	public void addMan(float zpos, Transform trans, int i){
		GameObject man = (GameObject)Instantiate(manP, trans.position, trans.rotation);
		manScript mss = (manScript)man.GetComponent("manScript");
		
		mss.id = i;
		
		man.transform.Translate(0, 0, zpos);
				
		runners.Add(man);
	}
	
	/// <summary>
	/// Spawns a runner marked as the star with id -1 and sets isStar, which blocks further stars
	/// until starOff2 clears it.
	/// </summary>
	public void addStar(float zpos, Transform trans){
		GameObject man = (GameObject)Instantiate(manP, trans.position, trans.rotation);
		manScript mss = (manScript)man.GetComponent("manScript");
		
		mss.id = -1;
		mss.star = 0;
				
		runners.Add(man);
		
		isStar = true;
	}
	
	public void spawnStar(){
		if(!showStar) return;
		
		// Uses the offset saved by updateTrackPos and the piece saved by the last addTrack.
		if(starMode && !isStar  && playerSc.gameState != "smashMode") addStar(starPos, starTrans);
	}
	
	public void starOff(){
		// isStar clears only after 4 seconds, so a new star cannot follow at once.
		Invoke("starOff2", 4f);
	}
	
	public void starOff2(){
		isStar = false;
	}
	
	/// <summary>
	/// Adds maxSecs pieces, then puts maxRunners/2 runners on the first piece; with 20 allowed, ten
	/// runners get ids 0 to 9 at offsets -0.2 to 7.0 in steps of 0.8.
	/// </summary>
	public void  buildTrack (){
		for(int i=0; i< maxSecs;i ++) addTrack();
		
		// Clearing starting lets later straights get barriers.
		starting = false;
		trackSet = true;
		
		GameObject firstPiece = null;
		int ctr = 0;
		float mz;
		mz = -1;
		
		// A do-while runs at least once, so one runner is placed even when maxRunners/2 is 0.
		do{
			mz += 0.8f;
			
			firstPiece = (GameObject)layout[0];
			
			addMan(mz, firstPiece.transform, ctr);
			
			ctr++;
		
		}while(ctr < maxRunners/2);
	}
	
	public void updateTrackPos (Transform tr){	
		// The first call is ignored and leaves the track untouched.
		if(firstAdd) firstAdd = false;
		else{	
			GameObject track = tr.gameObject;
			float mz = 0f;
			
			for(int j=0; j < layout.length; j++){
				if((GameObject)layout[j] == track){
					
					// Deletes j-1 front pieces, keeping one piece behind the match; a match at
					// index 4 deletes 3.
					for(int k=0; k<j-1; k++) deleteTrack();
					
					playerPos = j;
					
				}
			}
			
			if(layout.length < maxSecs){
				// Calls addTrack once per missing piece, counted before the calls begin.
				for(int i=layout.length; i < maxSecs; i ++) addTrack();
			}
			
			// A destroyed Unity object compares equal to null, so only live runners are kept.
			Array alive = new Array();
			for(int i=0; i < runners.length; i ++) {
				if((GameObject)runners[i] != null) alive.Add(runners[i]);
			}
			
			runners = alive;
			
			// Refills to maxRunners on the piece after playerPos, at offsets -2.0, -1.5, -1.0 and
			// on in 0.5 steps, with ids from 0.
			if(runners.length < maxRunners){
				int dif = maxRunners - runners.length;
				mz = -2.5f;
				
				for(int i=0; i<dif; i ++){
					mz += 0.5f;
					
					GameObject refillPiece = (GameObject)layout[playerPos + 1];
					
					addMan(mz, refillPiece.transform, i);
				}
			}
			
			if(starMode){
				if(!starting){
					// A pending new-star request clears both turn counters and tries one spawn;
					// the request is used up even when spawnStar declines.
					if(showNewStar){
						leftTurn = 0;
						rightTurn = 0;
						spawnStar();
						showNewStar = false;
					}
				}
				
				// starPos becomes the last refill offset, or 0 when no runner was needed.
				starPos = mz;
			}	
		}
	}
	
	public void  addTrack (){
		int pos;
		
		// With two or more pieces, the second-newest supplies starTrans.
		if(layout.length >1) pos = layout.length-2;
		else pos = layout.length-1;
		
		GameObject spawnPiece = (GameObject)layout[pos];
		
		int r = 0;
		// The upper bound 3 is excluded, so the random pick is only straight (1) or left (2); 3
		// means right.
		r = Random.Range(1, 3);
		// A corner is always followed by a straight, and the first three calls are forced
		// straight.
		if(!isStraight) r = 1;
		if(startStraight >0) {
			startStraight --;
			r = 1;
		}
		
		// Past distance 150 an ambulance goes on the newest piece after 4 straights in a row; past
		// 300 also after 3.
		if(playerSc.dist>150f)
		if(straight == maxLength) placeAmbulance((GameObject)layout[layout.length-1]);
		
		if(playerSc.dist>300f)
		if(straight == maxLength -1) placeAmbulance((GameObject)layout[layout.length-1]);
		
		starTrans = spawnPiece.transform;
		
		// Random.Range(2, 3) can only return 2, so reaching maxLength straights forces a left
		// corner.
		if(straight >= maxLength){
			straight = 0;
			r = Random.Range(2, 3);
		}
		
		if(r == 1) addRoad();
		
		// After two or more lefts, the pick becomes a right; this check follows addRoad, so a call
		// that added a straight can also add a right.
		if(leftTurn > 1) {
				leftTurn = 0;
				r = 3;
		}
		if(r == 2) addLeft();
		
		// After two or more rights, a left corner is added as well as any chosen piece.
		if(rightTurn>1) {
			rightTurn = 0;
			addLeft();
		}
		
		if(r == 3) addRight();
	}
	
	/// <summary>
	/// Removes and destroys the oldest piece together with its children; layout must not be empty.
	/// </summary>
	public void  deleteTrack (){
		GameObject oldPiece = (GameObject)layout[0];
		
		layout.RemoveAt(0);
		
		Destroy(oldPiece);
		
	}
	
	public void placeAmbulance(GameObject go){
		// Step 1 shifts the ambulance 0.4 right, 3 shifts it 0.4 left and 2 keeps it centred; it
		// also moves 1 unit forward.
		int step = Random.Range(1,4);
		
		float multi = 0.0f;
		
		switch(step){
			case 1:
				multi = 0.4f;
				break;
			case 3:
				multi = -0.4f;
				break;
		}
		
		ambu = (GameObject)Instantiate(ambulance, go.transform.position, go.transform.rotation);
		ambu.transform.Translate(multi, 0, 1);	
	}
	
	
}
