/*
 * Slides a UI image leftward across the screen when showSmash is called and hides it after it
 * passes the left edge.
 */
using UnityEngine;

[System.Serializable]
public class smashAnim : MonoBehaviour {
	private int speed;
	private int max;
	private int mid;
	private bool animating;
	
	// Use this for initialization
	public void  Start (){
		max = 750;
		// Speed is in local units per second, scaled from screen width.
		speed = Screen.width*4;
		this.gameObject.GetComponent<UnityEngine.UI.Image>().enabled = false;
	}
	
	// Update is called once per frame
	public void  Update (){
		if(animating){
			float pos = this.gameObject.GetComponent<RectTransform>().localPosition.x - speed * Time.deltaTime;
			Vector3 lp = this.gameObject.GetComponent<RectTransform>().localPosition;
			lp.x = pos;
			this.gameObject.GetComponent<RectTransform>().localPosition = lp;
			
			// The trip runs from x 750 to below -750, about 1500 units: at width 1000, sp 0 moves
			// 4000 per second and takes about 0.375 seconds, while sp 1 moves 500 and takes 3.
			if(this.gameObject.GetComponent<RectTransform>().localPosition.x  < -max){
				animating = false;
				this.gameObject.GetComponent<UnityEngine.UI.Image>().enabled = false;
			}
		}
	}
	
	/// <summary>
	/// Any other sp keeps the previous speed.
	/// </summary>
	public void showSmash(int sp){
		if(sp == 0) speed = Screen.width *4;
		if(sp == 1 ) speed = (int)(Screen.width *0.5f);
		animating = true;
		this.gameObject.GetComponent<UnityEngine.UI.Image>().enabled = true;
		Vector3 lp = this.gameObject.GetComponent<RectTransform>().localPosition;
		lp.x = max;
		this.gameObject.GetComponent<RectTransform>().localPosition = lp;
	}
	
}
