/*
 * Signs a member in with email and password against the REST backend through asynchronous steps.
 * login stores the input and makes sure a session exists, startLogin queries members with that
 * email and source "AA", and checkEmailCallback checks the password and builds the result. A
 * failure puts Status "Failed" and an Error text in result; success puts Status "Success" with
 * AAid and displayName; either way requestCompleted turns true. On success ServiceInit.member
 * holds the member, and an app-list update and an access log are sent afterwards; appid needs
 * setting before login, since it goes into both.
 */
using System;
using UnityEngine;
using RestSharp;
using RestSharp.Deserializers;

using System.IO.Compression;


namespace SelviNia{
	public class MemberLogin{
		
		public DrabeRa parent;
		
		public AAResult result;
		public bool requestCompleted;

		private string deviceId;
		private string email;
		private string pwd;
		public string appid;
		public string aaid;
		
		
		
		/// <summary>
		/// Only members with this membersource are found, so guest rows ("GUEST") are not matched
		/// by an email login.
		/// </summary>
		public string MEMBER_SOURCE_STR = "AA";
		public MemberLogin(){
		}
		
		public void login(string emailInput, string pwdInput){
			email = emailInput;
			pwd = pwdInput;
			try{
				
				this.deviceId = SystemInfo.deviceUniqueIdentifier;
				
				if (ServiceInit.session == null){
					ServiceInit si = new ServiceInit();

					si.login(new DrabeRaDelegate(this.startLogin));
				}else{
					startLogin(null);
				}
				
			}catch(Exception ex){
				Debug.Log(ex.StackTrace);
				result = new AAResult();
				result.value.Add("Status", "Failed");
				// The Error text carries the stack trace, not the exception message.
				result.value.Add("Error", "Error:" + ex.StackTrace);	
				requestCompleted = true;
			}
		}
		public void startLogin(AAResult loginResult){
			
			if (ServiceInit.session == null){
				result = new AAResult();
				result.value.Add("Status", "Failed");
				result.value.Add("Error", "Error: Session not initiated");
				requestCompleted = true;
				return;
			}	
			try{
			

				// The email is trimmed, stripped of double quotes and URL-escaped before it goes
				// into the filter, so an "@" becomes %40. Decoded, the filter asks for email="..."
				// AND membersource="AA".
				string resource = "/member?filter=email%3D%22" +Uri.EscapeDataString(this.email.Trim().Replace("\"", string.Empty)) + "%22%20AND%20membersource%3D%22"+ MEMBER_SOURCE_STR +"%22";
				
				object[] obj =  RequestService.serveRequest(resource, RestSharp.Method.GET);
				
				IRestClient client = (RestSharp.RestClient)obj[0];
				RestRequest request = (RestRequest)obj[1];
				
				client.ExecuteAsync(request, response => {
					checkEmailCallback(response);	
				});
			}catch(Exception ex){
				Debug.Log(ex.StackTrace);
				result = new AAResult();
				result.value.Add("Status", "Failed");
				result.value.Add("Error", "Error:" + ex.StackTrace);	
				requestCompleted = true;
			}
		}
		public void checkEmailCallback(IRestResponse response){
			try{
				// A non-OK lookup reports the client's error message, or the HTTP status text when
				// there is none.
				if (response.StatusCode != System.Net.HttpStatusCode.OK){
					result = new AAResult();
					result.value.Add("Status", "Failed");
					result.value.Add("Error", response.ErrorMessage ?? response.StatusDescription);	
					requestCompleted = true;
					return;
				}
				JsonDeserializer des = new JsonDeserializer();

				RecordMember obj = des.Deserialize<RecordMember>(response);
				
				Member member=null;
				
				if ((obj!=null) && (obj.record != null) && (obj.record.Count > 0)){
					member = obj.record[0];
	
				}
				
				// An unknown email and a wrong password produce the same "Incorrect login
				// information" error.
				if (member == null){
					result = new AAResult();
					result.value.Add("Status", "Failed");
					result.value.Add("Error","Incorrect login information");
					requestCompleted = true;
					return;
				}else{
					// The stored pwd is run through Converter.OpenSSLDecrypt and must equal the
					// typed password exactly; the typed password is not trimmed.
					if (Converter.OpenSSLDecrypt(member.pwd).Equals(this.pwd)){ 

						result = new AAResult();
						result.value.Add("Status", "Success");
						result.value.Add("AAid", member.aaid);
						result.value.Add("displayName", member.displayName);
					
						// Kept for insertAccessLog, which reads this field rather than the member.
						aaid = member.aaid;

                        bool needUpdate= false;
                        // Applies the same app-list rule as the guest flow: a null list, or one
                        // without appid, has it appended and the record is PUT back.
                        if ((member.appid == null) || Array.IndexOf(member.appid.Split(','), appid) < 0){
                            member.appid = StringUtil.appendString(member.appid,appid,",");
                            needUpdate = true;
                        }

						ServiceInit.member = member;
						// Success is reported before the update and log requests are sent, and
						// neither is awaited.
						requestCompleted = true;
						if (needUpdate){
							updateMember(member);
						}
						insertAccessLog();
					}else{
						result = new AAResult();
						result.value.Add("Status", "Failed");
						result.value.Add("Error","Incorrect login information");
						requestCompleted = true;
						return;
					}
				}
			}catch(Exception ex){
				Debug.Log(ex.StackTrace);
				result = new AAResult();
				result.value.Add("Status", "Failed");
				result.value.Add("Error", "Error:" + ex.StackTrace);
				requestCompleted = true;	
			}
		}
		public void updateMember(Member member){
			try{
				String resource = "/member";
				
				object[] obj =  RequestService.serveRequest(resource, RestSharp.Method.PUT);
				
				IRestClient client = (RestSharp.RestClient)obj[0];
				RestRequest request = (RestRequest)obj[1];

				request.AddBody(member);
				
				client.ExecuteAsync(request, response => {
					updateMemberCallback(response);	
				});
				
			}catch(Exception ex){
				Debug.Log(ex.StackTrace);
				requestCompleted = true;
			}
		}
		public void updateMemberCallback(IRestResponse response){
			
		}
		
		public void insertAccessLog(){
			try{
				
				String resource = "/access_log";
				
				object[] obj =  RequestService.serveRequest(resource, RestSharp.Method.POST);
				
				IRestClient client = (RestSharp.RestClient)obj[0];
				RestRequest request = (RestRequest)obj[1];

				AccessLog accessLog = new AccessLog();
				accessLog.aaid = this.aaid;
				accessLog.lastlogin = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
				accessLog.appid = this.appid;
				accessLog.deviceid = this.deviceId;
				
				accessLog.platform = "ANDROID";
				
				request.AddBody(accessLog);
				
				client.ExecuteAsync(request, response => {
					insertAccessLogCallback(response);	
				});


				
			}catch(Exception ex){
				// A failed access log is only logged and changes neither result nor
				// requestCompleted.
				Debug.Log(ex.StackTrace);
			}	
		}
		public void insertAccessLogCallback(IRestResponse response){
			
		}
		
	}
}
