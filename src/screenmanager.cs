using UnityEngine;




public class screenmanager : MonoBehaviour {
	private float ratio;
	private float x;
	private float y;
	
	public screenmanager(){
	}
	
	// The screen can't be read while the component is constructed, so it is read at start.
	void Start () {
		x = Screen.width;
		y = Screen.height;
	}
	
	void Update () {
		// Width over height, e.g. 1920 by 1080 gives about 1.78. x and y are read only once.
		ratio = x / y;	
	}
}
