/*
 * Runs account requests in the background and hands their results back on the game's thread. Each
 * public call registers, through whenCompleted, a pair of closures that tell whether the request
 * is done and what it gave, together with the caller's callback, then starts the request. Update
 * polls the pending list each frame and calls back every completed request. changeDisplayName and
 * logout fill their own AAResult; logout's is done at once, so its callback still comes on the
 * next Update. loginFromCommunity chains a member login into a sign-up when the login is refused.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RestSharp;
using Facebook;

namespace SelviNia{
	/// <summary>
	/// The account SDK's facade. Each call starts a request that runs in the background; the callback
	/// is called from Update, on the game's thread, once that request has completed.
	/// </summary>
	public class DrabeRa : MonoBehaviour {
		
		public const string LOGIN_TYPE_FACEBOOK = "FACEBOOK";
		
		public string location = string.Empty;
		public string extIP = string.Empty;
		public string country = string.Empty;
		
		private class PendingRequest{
			public Func<bool> completed;
			public Func<AAResult> result;
			public DrabeRaDelegate callback;
		}
		private List<PendingRequest> pending = new List<PendingRequest>();
		
		void Update(){
			// Update walks a copy of pending, so a callback may start another request, as
			// loginFromCommunity's does, without disturbing the loop; a request is removed before
			// its callback runs, so it is called back only once.
			foreach (PendingRequest request in pending.ToArray()){
				if (request.completed()){
					pending.Remove(request);
					request.callback(request.result());
				}
			}
		}
		
		private void whenCompleted(Func<bool> completed, Func<AAResult> result, DrabeRaDelegate callback){
			pending.Add(new PendingRequest(){ completed = completed, result = result, callback = callback });
		}
		
		public void loginAsGuest(string appId, DrabeRaDelegate callback){
			GuestLogin guestLogin = new GuestLogin();
			guestLogin.parent = this;
			guestLogin.appId = appId;
			whenCompleted(() => guestLogin.requestCompleted, () => guestLogin.result, callback);
			guestLogin.login();
		}
		
		public void loginMember(string appId, string email, string pwd, DrabeRaDelegate callback){
			startMemberLogin(appId, callback).login(email, pwd);
		}
		
		/// <summary>
		/// Registration happens here, before the caller sets MEMBER_SOURCE_STR and calls login, so
		/// such fields can be set on the returned object first.
		/// </summary>
		private MemberLogin startMemberLogin(string appId, DrabeRaDelegate callback){
			MemberLogin memberLogin = new MemberLogin();
			memberLogin.parent = this;
			memberLogin.appid = appId;
			whenCompleted(() => memberLogin.requestCompleted, () => memberLogin.result, callback);
			return memberLogin;
		}
		
		public void signUpMember(string appId, string email, string pwd, DrabeRaDelegate callback){
			startMemberSignUp(appId, callback).signup(email, pwd);
		}
		
		private MemberSignUp startMemberSignUp(string appId, DrabeRaDelegate callback){
			MemberSignUp memberSignUp = new MemberSignUp();
			memberSignUp.parent = this;
			memberSignUp.appid = appId;
			whenCompleted(() => memberSignUp.requestCompleted, () => memberSignUp.result, callback);
			return memberSignUp;
		}
		
		// Signs in through the community, then finds its e-mail as a member of that source, or creates
		// the member, with the community's id in the password's place.
		public void loginFromCommunity(string appId, string communityAppId, string loginType, DrabeRaDelegate callback){
			FacebookAccount account = FacebookSignIn.logIn(communityAppId);
			MemberLogin memberLogin = startMemberLogin(appId, result => {
				object error;
				// Only this exact error starts the sign-up; success or any other failure goes
				// straight to callback, and the sign-up reports to the same callback, so the
				// caller gets one answer either way.
				if (result.value.TryGetValue("Error", out error) && "Incorrect login information".Equals(error)){
					MemberSignUp memberSignUp = startMemberSignUp(appId, callback);
					memberSignUp.MEMBER_SOURCE_STR = loginType;
					memberSignUp.signup(account.email, account.id);
				}else{
					callback(result);
				}
			});
			memberLogin.MEMBER_SOURCE_STR = loginType;
			memberLogin.login(account.email, account.id);
		}
		
		public void changeDisplayName(string displayName, DrabeRaDelegate callback){
			AAResult result = new AAResult();
			bool completed = false;
			// Registered before the member check, so even the not-logged-in failure reaches
			// callback through Update.
			whenCompleted(() => completed, () => result, callback);
			Member member = ServiceInit.member;
			if (member == null){
				result.value.Add("Status", "Failed");
				result.value.Add("Error", "Not logged in");
				completed = true;
				return;
			}
			member.displayName = displayName;
			
			object[] obj = RequestService.serveRequest("/member", RestSharp.Method.PUT);
			
			IRestClient client = (RestSharp.RestClient)obj[0];
			RestRequest request = (RestRequest)obj[1];
			
			request.AddBody(member);
			
			client.ExecuteAsync(request, response => {
				if (response.StatusCode == System.Net.HttpStatusCode.OK){
					result.value.Add("Status", "Success");
				}else{
					result.value.Add("Status", "Failed");
					result.value.Add("Error", response.ErrorMessage ?? response.StatusDescription);
				}
				// completed is set only after the result keys are added, since Update hands result
				// over as soon as this reads true.
				completed = true;
			});
		}
		
		public void logout(DrabeRaDelegate callback){
			AAResult result = new AAResult();
			whenCompleted(() => true, () => result, callback);
			if (ServiceInit.member == null){
				result.value.Add("Status", "Failed");
				result.value.Add("Error", "Not logged in");
				return;
			}
			ServiceInit.member = null;
			result.value.Add("Status", "Success");
		}
		
		public bool isLoggedIn(){
			return ServiceInit.member != null;
		}
		
		public bool isGuestLogin(){
			// A guest is a signed-in member whose isGuest field is "Y".
			return isLoggedIn() && ServiceInit.member.isGuest == "Y";
		}
	}
}
