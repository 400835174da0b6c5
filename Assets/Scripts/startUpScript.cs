/*
 * Sets stored preferences and picks which rating and ad objects stay active for the chosen game
 * type, then loads the first menu scene half a second after Start. Awake writes the starMode and
 * loc values that setupScript reads.
 */
using UnityEngine;

[System.Serializable]
public class startUpScript : MonoBehaviour {
	
	public GameObject winAds;
	public GameObject metroAds;
	public GameObject uniRate;
	public GameObject uniRateP;
	public GameObject smashAds;
	public GameObject starAds;
	public GameObject googleSmash;
	public GameObject googlePolit;
	string lang;
		 	 
	[Header("GameType")]
	public bool tradGame = true;
	

	// Use this for initialization
	public void  Awake (){
		lang = Application.systemLanguage.ToString();
		
		// Classic mode enables the first rating and smash ad objects; the other mode enables the
		// alternate set and turns star mode on.
		if(tradGame){
			PlayerPrefs.SetInt("starMode", 0);
			uniRate.SetActive(true);
			uniRateP.SetActive(false);
			smashAds.SetActive(true);
			starAds.SetActive(false);
			googlePolit.SetActive(false);
			print("Trad mode");
		}
		else{
			PlayerPrefs.SetInt("starMode", 1);
			uniRateP.SetActive(true);
			uniRate.SetActive(false);
			smashAds.SetActive(false);
			starAds.SetActive(true);
			googleSmash.SetActive(false);
			print("StarMode");
			
			// set country
			
			if(lang == "Spanish") PlayerPrefs.SetInt("loc", 1);
			else PlayerPrefs.SetInt("loc", 0);
			
		}
		
		
		
		float opened = PlayerPrefs.GetFloat("best");
		// A best score of 0 counts as a first run and resets every stored counter, including on
		// later launches while best is still 0.
		if(opened == 0){
			PlayerPrefs.SetFloat("distance", 0);
			PlayerPrefs.SetFloat("best", 0);
			PlayerPrefs.SetFloat("last", 0);
			PlayerPrefs.SetInt("adCtr", 1);
			PlayerPrefs.SetInt("lastTrackPos", 0);
			PlayerPrefs.SetInt("bestTrackPos", 0);
			PlayerPrefs.SetInt("rateCtr", 0);
			
			PlayerPrefs.SetInt("bull", 0);
			PlayerPrefs.SetInt("currentBull", 0);
		}
	}
	public void  Start (){
		// Each launch resets the distance and adCtr values.
		PlayerPrefs.SetFloat("distance", 0);
		PlayerPrefs.SetInt("adCtr", 1);
			
		Invoke("goMenu", .5f);
	}
	
	public void goMenu(){
		if(tradGame) Application.LoadLevel("menu");
		else{
			// In star mode, Spanish systems go to polSplash and all others to menu2.
			if(lang == "Spanish") Application.LoadLevel("polSplash");
			else Application.LoadLevel("menu2");
		}
	}
	
	public void showWinAd() {
		winAds.SendMessage("startAd");
	}
	
	public void showMetroAd() {
		metroAds.SendMessage("startAd");
	}
	
}
