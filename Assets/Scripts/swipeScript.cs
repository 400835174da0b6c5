using UnityEngine;

[System.Serializable]
public class swipeScript : MonoBehaviour {
	public GameObject playerGo;
	private playerScript playerSc;
	
	private float fingerStartTime = 0f;
	private Vector2 fingerStartPos = Vector2.zero;
			
	private bool isSwipe;
	

	/// <summary>
	/// A swipe needs more than 30 pixels of movement in under 0.8 seconds.
	/// </summary>
	private float minSwipeDist = 30.0f;
	private float maxSwipeTime = 0.8f;
	
	private float touchTime;
	private float lpressTime = 0.5f;

	// Use this for initialization
	public void  Start (){
		playerSc = (playerScript)playerGo.GetComponent("playerScript");
	}
	
	// Update is called once per frame
	public void  Update (){
		
		
		if (Input.touchCount > 0){ 
	    	// Every touch shares one set of start fields, so a second finger overwrites the first
	    	// one's start.
	    	foreach (Touch touch in Input.touches) {
	        	switch (touch.phase) {
	            	case TouchPhase.Began: 
	                	
	                	isSwipe = true;
	                	fingerStartTime = Time.time;
	                	fingerStartPos = touch.position;
	                	touchTime = Time.time;
	                	
	                	break;
	 
	            	case TouchPhase.Ended: 
	                	
	                	float gestureTime = Time.time - fingerStartTime;
		                float gestureDist = (touch.position - fingerStartPos).magnitude;
		                
		                if (isSwipe && gestureTime < maxSwipeTime && gestureDist > minSwipeDist) { 
		                    
		                    Vector2 direction = touch.position - fingerStartPos;
		                    Vector2 swipeType = Vector2.zero;
		                    
		                    // The larger axis wins, so diagonal swipes map to one of four
		                    // directions.
		                    if (Mathf.Abs(direction.x) > Mathf.Abs(direction.y)) {
		                        // Horizontal swipe
		                        swipeType = Vector2.right * Mathf.Sign(direction.x);
		                    }else{
		                        // Vertical swipe
		                        swipeType = Vector2.up * Mathf.Sign(direction.y);
		                    }
		                    
		                    // Resets the long-press timer so a swipe is not also taken as a long
		                    // press.
		                    touchTime = Time.time;
		                    playerSc.longPressed(false);    
		                    playerSc.swipe(swipeType);
		                    
		                    
		                }
		                // A lifted finger ends the long press.
		                touchTime = Time.time;
	                break;
	 
	            	case TouchPhase.Canceled:
	            	    isSwipe = false;
	            	    touchTime = Time.time;
	            	    playerSc.longPressed(false);
	            	    break;
	 
	        	} //end switch
	    	}
	 
	 		// Runs each frame while a finger is down; over 0.5 seconds since the last touch event
	 		// counts as a long press. Clearing isSwipe keeps a release after holding
	 		// from being read as a swipe.
	 		if(Time.time - touchTime > lpressTime){
				playerSc.longPressed(true);
				isSwipe = false;
			    fingerStartTime = Time.time;
			}
			else{
				playerSc.longPressed(false);
			}
	 
		}
	
	} // end function

}
