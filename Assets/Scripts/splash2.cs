using UnityEngine;

[System.Serializable]
public class splash2 : MonoBehaviour {
	public GameObject splash;
	
	
	// Use this for initialization
	public void  Start (){
		// Waits three seconds before leaving the splash; exitSplash is called by name, so renaming
		// it breaks the delay silently.
		Invoke("exitSplash", 3f);
	}
	
	// Update is called once per frame
	public void  Update (){
	}
	
	public void  exitSplash (){
		Application.LoadLevel("menu2");
	}
	
}
