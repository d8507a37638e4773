/*
 * A click on this object's collider unpauses the game by restoring normal time flow and hiding the
 * pause panel.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class resume : MonoBehaviour {

    public GameObject panelPause;

	void Start () {
	
	}

    public void OnMouseDown()
    {
        Time.timeScale = 1;
        Debug.Log("play");
        panelPause.SetActive(false);
    }
    
}
