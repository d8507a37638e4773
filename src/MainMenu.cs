/*
 * On Start, signs in as a guest through appasia, and when the callback gets a result it stores the
 * "AAid" and "displayName" values in PlayerPrefs. click loads the selectionMenu scene, and Escape
 * quits the application.
 */
using UnityEngine;
using SelviNia;

public class MainMenu : MonoBehaviour
{
    public void click()
    {
        Application.LoadLevel("selectionMenu");
        Debug.Log("Next menu");
    }	
	public DrabeRa appasia;
	public void playAsGuest()
	{
		this.appasia.loginAsGuest( "YOUR_APP_ID_HERE" , playAsGuestCallback );
	}
	
	public void playAsGuestCallback( AAResult result )
	{
		Debug.Log("AppAsia.loginAsGuest isloggedin? :" + appasia.isLoggedIn());
		Debug.Log("AppAsia.loginAsGuest isloggedin as guest? :" + appasia.isGuestLogin());
		// A null result skips storing, but the two login-state logs above still run.
		if (result != null)
		{
			Debug.Log("AppAsia.loginAsGuest aaid:" + result.value[ "AAid" ].ToString());
			Debug.Log("AppAsia.loginAsGuest displayName" + result.value[ "displayName" ].ToString());
			
			PlayerPrefs.SetString("AAID",result.value[ "AAid" ].ToString());
			PlayerPrefs.SetString("PlayerDisplayName",result.value[ "displayName" ].ToString());
		}
	}
	void Start()
	{
		playAsGuest();
	}

	void Update()
	{
		if (Input.GetKeyUp(KeyCode.Escape))
			Application.Quit();
	}
}
