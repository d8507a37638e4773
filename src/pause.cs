/*
 * The button handler zeroes the stored correct-answer total and check flag in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class pause : MonoBehaviour {
	public pause(){
	}

    public void pauseit()
    {
		PlayerPrefs.SetInt("totalcorrect",0);
		PlayerPrefs.SetInt("canchecknow",0);
		Debug.Log("this checkans = true");
    }
    
}
