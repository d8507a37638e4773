/*
 * Runs a login screen in which each public method serves a UI button. Each one hands a DrabeRa
 * call the fixed app id, text from its InputFields and one of its own callbacks. The guest,
 * member, sign-up and Facebook callbacks skip a null result and copy AAid and displayName into
 * PlayerPrefs under "AAID" and "PlayerDisplayName". The guest callback does this without checking
 * Status; the others do it only when Status is "Success". The last successful login of any kind
 * decides what those keys hold, and Start begins a guest login as soon as the component runs.
 */
using UnityEngine;
using UnityEngine.UI;
using SelviNia;

namespace AssemblyCSharp{
	public class LoginPanel : MonoBehaviour {

		/// <summary>
		/// Every request is forwarded to this instance, so it must be assigned before Start runs,
		/// because Start calls it at once.
		/// </summary>
		public DrabeRa drabera;
		
		
		/// <summary>
		/// The text of these fields is read only when the matching button method runs, so whatever
		/// is typed at click time is what gets sent.
		/// </summary>
		public InputField loginEmail;

		public InputField loginPwd;
		public InputField signupEmail;
		public InputField signupPwd;
		public InputField displayName;
		
		// Use this for initialization
		void Start () {
			// A guest login is started on every Start, before the player touches any button. A
			// later member or Facebook login then overwrites the saved keys.
			playAsGuest();
		}
		
		//call from Guest Login Button
		// Need to fill in ur App
		public void playAsGuest(){
			drabera.loginAsGuest("com.test.power2048",new DrabeRaDelegate(this.playAsGuestCallback));
		}
		public void playAsGuestCallback(AAResult result){
			Debug.Log("DrabeRa.loginAsGuest isloggedin? :" + drabera.isLoggedIn());
			Debug.Log("DrabeRa.loginAsGuest isloggedin as guest? :" + drabera.isGuestLogin());

			// A null result produces only the two state log lines above and leaves PlayerPrefs
			// unchanged. The guest result is read with no Status check.
			if (result != null){
				Debug.Log("DrabeRa.loginAsGuest aaid:"+result.value["AAid"].ToString());
				Debug.Log("DrabeRa.loginAsGuest displayName" + result.value["displayName"].ToString());
					
				
				// These two key names are shared by all four login callbacks, so each successful
				// login replaces what the previous one stored, and PlayerPrefs keeps it across
				// runs.
				PlayerPrefs.SetString("AAID",result.value["AAid"].ToString());
				PlayerPrefs.SetString("PlayerDisplayName",result.value["displayName"].ToString());
						
			}
			
		}
		
		//Call from Regiter (DrabeRa Login)
		public void loginDrabeRa(){
			drabera.loginMember("com.test.power2048",loginEmail.text,loginPwd.text,new DrabeRaDelegate(this.loginAACallBack));
		}
		public void loginAACallBack(AAResult result){
			Debug.Log("DrabeRa.loginDrabeRa isloggedin? :" + drabera.isLoggedIn());
			Debug.Log("DrabeRa.loginDrabeRa  isloggedin as guest? :" + drabera.isGuestLogin());
			if (result != null){
				// Only the exact, case-sensitive string "Success" counts. Anything else takes the
				// failure branch, which reads the "Error" entry instead.
				if (result.value["Status"].ToString().Equals("Success")){
					Debug.Log("DrabeRa.loginDrabeRa  aaid:"+result.value["AAid"].ToString());
					Debug.Log("DrabeRa.loginDrabeRa  displayName" + result.value["displayName"].ToString());
					PlayerPrefs.SetString("AAID",result.value["AAid"].ToString());
					PlayerPrefs.SetString("PlayerDisplayName",result.value["displayName"].ToString());
				}else{
					Debug.Log("DrabeRa.loginDrabeRa  Error " + result.value["Error"].ToString());
					Debug.Log("DrabeRa.loginDrabeRa failed"+result.value["Error"].ToString());
				}
			}
		}
		
		
		//Call from DrabeRa Sin Up
		public void signupDrabeRa(){
			drabera.signUpMember("com.test.power2048",signupEmail.text,signupPwd.text,new DrabeRaDelegate(this.signupAACallBack));
		}
		public void signupAACallBack(AAResult result){
			Debug.Log("DrabeRa.signupAACallBack isloggedin? :" + drabera.isLoggedIn());
			Debug.Log("DrabeRa.signupAACallBack  isloggedin as guest? :" + drabera.isGuestLogin());
			if (result != null){
				if (result.value["Status"].ToString().Equals("Success")){
					Debug.Log("DrabeRa.signupAACallBack  aaid:"+result.value["AAid"].ToString());
					Debug.Log("DrabeRa.signupAACallBack  displayName" + result.value["displayName"].ToString());
					PlayerPrefs.SetString("AAID",result.value["AAid"].ToString());
					PlayerPrefs.SetString("PlayerDisplayName",result.value["displayName"].ToString());
				}else{
					Debug.Log("DrabeRa.signupAACallBack failed"+ result.value["Error"].ToString());
				}
			}
		}

		// call from DrabeRa Dashboard Panel Change Name button
		public void changeDisplayName(){
			// Only the new name and the callback are passed; no app id goes with this call.
			drabera.changeDisplayName(displayName.text,new DrabeRaDelegate(this.changeNameCallBack));
		}
		/// <summary>
		/// Unlike the login callbacks, this one stores nothing, so "PlayerDisplayName" in
		/// PlayerPrefs keeps its earlier value even after a successful change.
		/// </summary>
		public void changeNameCallBack(AAResult result){
			if (result != null){
				if (result.value["Status"].ToString().Equals("Success")){
					
					Debug.Log("DrabeRa.changeNameCallBack OK");
					
				}else{
					Debug.Log("DrabeRa.changeNameCallBack failed"+ result.value["Error"].ToString());	
				}
			}
		}
		
		//call from DrabeRa Dashboard logout button
		public void logoutDrabeRa(){
			drabera.logout(new DrabeRaDelegate(this.logoutCallBack));
		}
		/// <summary>
		/// Logout likewise leaves "AAID" and "PlayerDisplayName" in PlayerPrefs; only the outcome
		/// is logged.
		/// </summary>
		public void logoutCallBack(AAResult result){
			if (result != null){
				if (result.value["Status"].ToString().Equals("Success")){
					Debug.Log("DrabeRa.logout OK");
						
				}else{
					Debug.Log("DrabeRa.logout failed"+ result.value["Error"].ToString());	
				}
			}
		}
		
		
		//Login From fb
		//Call from Login with FB Button
		// Need to fill in ur App Facebook ID
		public void loginFB(){
			// Passes the same app id as the other calls, together with the Facebook app id string
			// and DrabeRa.LOGIN_TYPE_FACEBOOK as the login type.
			drabera.loginFromCommunity("com.test.power2048","YOUR_FACEBOOK_APP_ID",DrabeRa.LOGIN_TYPE_FACEBOOK,new DrabeRaDelegate(this.loginFBCallBack));
		}
		
		
		public void loginFBCallBack(AAResult result){
			Debug.Log("DrabeRa.loginFBCallBack isloggedin? :" + drabera.isLoggedIn());
			Debug.Log("DrabeRa.loginFBCallBack  isloggedin as guest? :" + drabera.isGuestLogin());
			if (result != null){
				if (result.value["Status"].ToString().Equals("Success")){
					Debug.Log("DrabeRa.loginFBCallBack  aaid:"+result.value["AAid"].ToString());
					Debug.Log("DrabeRa.loginFBCallBack  displayName" + result.value["displayName"].ToString());
					PlayerPrefs.SetString("AAID",result.value["AAid"].ToString());
					PlayerPrefs.SetString("PlayerDisplayName",result.value["displayName"].ToString());
				}else{
					Debug.Log("DrabeRa.loginFBCallBack failed"+ result.value["Error"].ToString());
				}
			}
		}
		public void patch(){
		}
	}
}
