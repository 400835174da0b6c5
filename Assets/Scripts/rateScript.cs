/*
 * Asks the scene object named UniRateManager to show its rating prompt, and does nothing when that
 * object is absent.
 */
using UnityEngine;

[System.Serializable]
public class rateScript : MonoBehaviour {
	// Use this for initialization
	public void  Start (){
		
	}
	
	public void  rate (){
		GameObject unrGo = null;
		unrGo = GameObject.Find("UniRateManager");
		
		if(unrGo != null){
			print("Rate app");
			unrGo.SendMessage("PromptIfNetworkAvailable");
		}
	}
	
}
