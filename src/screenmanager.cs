using UnityEngine;




public class screenmanager : MonoBehaviour {
	private float ratio;
	private float x = Screen.width;
	private float y = Screen.height;
	
	public screenmanager(){
	}
	
	void Update () {
		// Width over height, e.g. 1920 by 1080 gives about 1.78. x and y are read only once.
		ratio = x / y;	
	}
}
