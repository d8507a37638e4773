using UnityEngine;

/// <summary>
/// Switches between two pages with a horizontal swipe of the first touch; vertical swipes are
/// measured but do nothing.
/// </summary>
public class SwipeMenu : MonoBehaviour {
	public float minSwipeDistY;//minimum swipe distance for the y-axis
	public float minSwipeDistX;//minimum swipe distance for the x-axis
	public GameObject Slide1;//parent object that contains all objects for main menu scene
    public GameObject Slide2;//parent object that contains all objects for shop scene

	private Vector2 startPos;//start position of touch
	private int slideID;//menu slider scene identity

	void Start(){
		// When the game starts up, them going the the main menu therefore give slideID the value of 1
        slideID = 1;
	}

	/// <summary>
	/// Applies slideID to the two pages every frame, so only one page is ever active once set.
	/// </summary>
	void Update () {
        //if statement to check which menu to activate or deactivate accordingly to the slide ID
		if (slideID == 1) { // when slideID value is 1, set Slide1 to active and Slide2 to inactive
            Slide1.SetActive(true);
            Slide2.SetActive(false);
        }
		else if (slideID == 2) { //when slideID value is 2, set Slide2 to active and Slide1 to inactive
            Slide2.SetActive(true);
            Slide1.SetActive(false);
        }
        //Check if there is any input touch
		if (Input.touchCount > 0) {
			//take the first input touch
			Touch touch = Input.touches[0];

			//switch statement for the phase of touch
			switch (touch.phase) {
			case TouchPhase.Began:
				startPos = touch.position; // when touch has began, take the startPos value as the value of the current touch position
				break;
			case TouchPhase.Ended:
				//calculate the distance (magnitude) between the start position and the end position of the y-axis
				float swipeDistY  = (new Vector3(0, touch.position.y, 0) - new Vector3(0, startPos.y, 0)).magnitude;
				if (swipeDistY > minSwipeDistY) { //if swipe distance in y-axis is more than the min distance the screeen can be swiped
					float swipeValue = Mathf.Sign(touch.position.y - startPos.y);
					if (swipeValue > 0){//swiping up
						//swiping up
					}
					else if (swipeValue < 0){	// swiping down
                        //swiping down
                    }
					}
				

				//calculate the distance (magnitude) between the start position and the end position of the x-axis
				float swipeDistX = (new Vector3(touch.position.x, 0, 0) - new Vector3(startPos.x, 0, 0)).magnitude;
				if (swipeDistX > minSwipeDistX) {//if swipe distance in x-axis is more than the min distance the screeen can be swiped
					float swipeValue = Mathf.Sign(touch.position.x - startPos.x);
					// A rightward swipe returns to page 1 and a leftward one goes to page 2;
					// further swipes the same way change nothing.
					if (swipeValue > 0){//swiping right
						if (slideID == 2) {
							slideID = 1;
						}
					}
					else if (swipeValue < 0){	//swiping left
                        if (slideID == 1)
                        {
                            slideID = 2;
                        }
                    }
				}

				break;
			}
		}
	}
}
