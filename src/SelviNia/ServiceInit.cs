/*
 * Opens the SDK's session with the account backend and holds the state shared by its calls: login
 * posts the API e-mail and password to /session and, on an OK answer, stores session_id in the
 * static session, which RequestService sends as X-Session-Token. The static member is the
 * signed-in player that DrabeRa reads and logout clears.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RestSharp;

namespace SelviNia{
	public class ServiceInit{
		
		public static string session;
		public static Member member;
		
		// Need to fill in ur account backend's API login
		public string API_EMAIL = "YOUR_API_EMAIL_HERE";
		public string API_PASSWORD = "YOUR_API_PASSWORD_HERE";
		
		public ServiceInit(){
		}
		
		// Opens a session with the account backend; the callback runs whether or not it got one.
		public void login(DrabeRaDelegate callback){
			AAResult result = new AAResult();
			try{
				object[] obj = RequestService.serveRequest("/session", RestSharp.Method.POST);
				
				IRestClient client = (RestSharp.RestClient)obj[0];
				RestRequest request = (RestRequest)obj[1];
				
				Login login = new Login();
				login.email = API_EMAIL;
				login.password = API_PASSWORD;
				login.duration = 3600;
				
				request.AddBody(login);
				
				client.ExecuteAsync(request, response => {
					if (response.StatusCode == System.Net.HttpStatusCode.OK){
						JsonDeserializer des = new JsonDeserializer();
						session = des.Deserialize<Dictionary<string, string>>(response)["session_id"];
						result.value.Add("Status", "Success");
					}else{
						result.value.Add("Status", "Failed");
						result.value.Add("Error", response.ErrorMessage);
					}
					callback(result);
				});
			}catch(Exception ex){
				// If anything in the try throws, the callback still runs, with a result that has
				// no Status key.
				Debug.Log(ex.StackTrace);
				callback(result);
			}
		}
	}
}
