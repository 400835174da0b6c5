/*
 * Fades a full-screen image's alpha at one unit per second: out while faded is true, in while it
 * is false. The image is shown only while alpha is at least 0.5. dim holds the alpha at 0.4 and
 * freezes the fade until clear resumes fading out.
 */
using UnityEngine;
using UnityEngine.UI;

public class faderScript : MonoBehaviour {
	
	[HideInInspector]
	public float blend;
	private bool faded = false;
	private bool isDimmed = false;
	private int fadeSpeed = 1;

	public void Start (){
		// faded flips to true, so the scene starts by fading out from the image's current alpha.
		fade();
	}

	public void Update () {
		if(!isDimmed) {
	    	blend = GetComponent<Image>().color.a;
	    
	    	if(blend >= 0.5f){
	    		GetComponent<Image>().enabled = true;
	    	} else {
	    		GetComponent<Image>().enabled = false;
	    	}
	    
	    	if(blend > 1) {
	    	    Image render = GetComponent<Image>();
        		Color color2 = render.color;
        		color2.a = 1;
        		render.color = color2;
	    	}
	    	
	    	if(faded && blend > 0) {
	    		float alphaDown = GetComponent<Image>().color.a - fadeSpeed * Time.deltaTime;
	    		Color clrBack = GetComponent<Image>().color;
				clrBack.a = alphaDown;
				GetComponent<Image>().color = clrBack;
			}
			
			if(!faded && blend < 1) {
	    		float alphaUp = GetComponent<Image>().color.a + fadeSpeed * Time.deltaTime;
	    		Color clrBack2 = GetComponent<Image>().color;
				clrBack2.a = alphaUp;
				GetComponent<Image>().color = clrBack2;
			}
    	}
	}

	public void fade() {
		faded = !faded;
		if(faded) GetComponent<Image>().enabled = true;
    }
    
    public void clear() {
    	// After a dim, the alpha is already below 0.5, so the next Update hides the image while
    	// the fade-out continues.
    	faded = true;
    	isDimmed = false;
    }
    
    public void dim() {
    	GetComponent<Image>().enabled = true;
    	Color clrBack = GetComponent<Image>().color;
		clrBack.a = 0.4f;
		GetComponent<Image>().color = clrBack;
    	faded = true;
    	isDimmed = true;
    }
}
