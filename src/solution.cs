/*
 * When invoked, resets the saved correct-answer total and the check flag to zero in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class solution : MonoBehaviour {
	public solution(){
	}

    public void checkit()
    {
		PlayerPrefs.SetInt("totalcorrect",0);
		PlayerPrefs.SetInt("canchecknow",0);
		Debug.Log("this checkans = true");
    }
    
}
