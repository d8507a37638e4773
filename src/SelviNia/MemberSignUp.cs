/*
 * Creates an email-and-password member on the REST backend through a chain of asynchronous steps.
 * signup stores the input and makes sure a session exists, and startSignup checks that no "AA"
 * member already uses the email. getRunNum then reserves the next number from the shared counter,
 * getRunNumCallback builds the new member in ServiceInit.member, and insertMember posts it.
 * requestCompleted turns true when the email is refused, an error occurs or the insert answers,
 * and result then holds Status "Success" or "Failed" with an Error text. appid and parent are read
 * along the way, so they need setting before signup.
 */
using UnityEngine;
using RestSharp;
using RestSharp.Deserializers;
using System;
using System.IO.Compression;

namespace SelviNia{
	public class MemberSignUp {
		
		public DrabeRa parent;
		
		public AAResult result;
		public bool requestCompleted;
		
		private string deviceId;
		private string email;
		private string pwd;
		
		public string appid;
		public string aaid;
		public string chkdigit;
		
		public string location =string.Empty;
		
		/// <summary>
		/// Written into the new member and used in the duplicate-email filter, so an address stored
		/// under another membersource does not count as taken.
		/// </summary>
		public string MEMBER_SOURCE_STR = "AA";
		
		public MemberSignUp(){
		}

		public void signup (string emailInput, string pwdInput){
			email = emailInput;
			pwd = pwdInput;
			try{
					
				this.deviceId = SystemInfo.deviceUniqueIdentifier;
				
				if (ServiceInit.session == null){
					ServiceInit si = new ServiceInit();

					si.login(new DrabeRaDelegate(this.startSignup));
				}else{
					startSignup(null);
				}
				
			}catch(Exception ex){
				Debug.Log(ex.StackTrace);
				result = new AAResult();
				result.value.Add("Status", "Failed");
				result.value.Add("Error", "Error:" + ex.StackTrace);	
				requestCompleted = true;
			}
		}
		
		public void startSignup(AAResult logresult){
			if (ServiceInit.session == null){
				result = new AAResult();
				result.value.Add("Status", "Failed");
				result.value.Add("Error", "Error: Session not initiated");
				requestCompleted = true;
				return;
			}
			
			try{
				
				
				// Builds the same filter as login: the email trimmed, stripped of double quotes
				// and URL-escaped, with membersource "AA".
				string resource = "/member?filter=email%3D%22" +Uri.EscapeDataString(this.email.Trim().Replace("\"", string.Empty)) + "%22%20AND%20membersource%3D%22" + MEMBER_SOURCE_STR + "%22";
				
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
				
				// No row means the email is free; any row at all refuses the sign-up.
				if (member==null){
					
					getRunNum();
				}else{
				
					result = new AAResult();
					result.value.Add("Status", "Failed");
					result.value.Add("Error","Email address has already been used");
					requestCompleted = true;
					return;
				}
			}catch(Exception ex){
				Debug.Log(ex.StackTrace);
				result = new AAResult();
				result.value.Add("Status", "Failed");
				result.value.Add("Error", "Error:" + ex.StackTrace);	
				requestCompleted = true;
			}
		}
		
		public void getRunNum(){
			try{
				string resource = "/runnum";
				
				object[] obj =  RequestService.serveRequest(resource, RestSharp.Method.GET);
				
				IRestClient client = (RestSharp.RestClient)obj[0];
				RestRequest request = (RestRequest)obj[1];
				
				client.ExecuteAsync(request, response => {
					getRunNumCallback(response);	
				});
				
			}catch(Exception ex){
				Debug.Log(ex.StackTrace);
				result = new AAResult();
				result.value.Add("Status", "Failed");
				result.value.Add("Error", "Error:" + ex.StackTrace);	
				requestCompleted = true;
			}
		}
		public void getRunNumCallback(IRestResponse response){
			try{
				JsonDeserializer des = new JsonDeserializer();

				RecordRunnum records = des.Deserialize<RecordRunnum>(response);
				
				Runnum obj = records.record[0];
				
				// For example, a stored count of 99 gives runNumber 100, which becomes both the
				// id's numeric part and the new stored count.
				int runNumber = obj.count+1;
				
				obj.id = "1";
				obj.count = runNumber;
				
				// updateRunNum blocks until the backend answers, so the number is held before any
				// member is built, and a NotFound starts again from a fresh read.
				if (updateRunNum(obj) == System.Net.HttpStatusCode.NotFound){
					// Another sign-up took this number after it was read: read the count again.
					getRunNum();
					return;
				}
				
				this.chkdigit = generateCheckDigit(this.deviceId);

				// Puts three random digits in front of the run number, so "042" and 100 give
				// "042100".
				this.aaid = this.chkdigit + runNumber.ToString();
				
				string displayName = string.Empty;
				
				try{
					// The name is the part before the last "@", so an input of the form name@host
					// gives name. With no "@", LastIndexOf returns -1, Substring throws, and the
					// name falls back to empty.
					displayName = email.Substring(0,email.LastIndexOf("@"));
				}catch(Exception ex){
					Debug.Log(ex.StackTrace);
					displayName=string.Empty;
				}
				
				this.result = new AAResult();
				// Success is set here, before the member is stored; insertMemberCallback replaces
				// it with a failure if the insert is refused.
				this.result.value.Add("Status", "Success");
				this.result.value.Add("AAid", this.aaid);
				this.result.value.Add("displayName", displayName);
				
				
				// The member has to be in ServiceInit.member before insertMember runs, because
				// insertMember posts this field rather than a parameter. The password is kept as
				// Converter.OpenSSLEncrypt's output, which login later decrypts to compare.
				ServiceInit.member = new Member(){
					aaid = this.aaid,
					email = email,
					pwd = Converter.OpenSSLEncrypt(pwd),
					deviceid = this.deviceId,
					chkdigit = this.chkdigit,
					appid = appid,
					year = DateTime.Now.ToString("yyyy"),
					isGuest = "N",
					displayName = displayName,
					location = this.parent.location,
					ip = this.parent.extIP,
					country = this.parent.country,
					membersource = MEMBER_SOURCE_STR
				};
				
				insertMember();
				// The access log goes out right after the insert starts, without waiting for its
				// answer.
				insertAccessLog();
			}catch(Exception ex){
				Debug.Log(ex.StackTrace);
				result = new AAResult();
				result.value.Add("Status", "Failed");
				result.value.Add("Error", "Error:" + ex.StackTrace);	
				requestCompleted = true;
			}
			
		}
		// Stores the new count only while the backend still holds the one it was read from, so that no
		// two sign-ups take the same number; gives the backend's answer (NotFound when it had changed).
		public System.Net.HttpStatusCode updateRunNum(Runnum runnumber){
			try{
				// Only the row still holding the old count matches: for a new count of 100, the
				// filter asks for count="99".
				string resource = "/runnum?filter=count%3D%22" + (runnumber.count - 1) + "%22";
				
				object[] obj = RequestService.serveRequest(resource, RestSharp.Method.PUT);
				
				IRestClient client = (RestSharp.RestClient)obj[0];
				RestRequest request = (RestRequest)obj[1];
				
				request.AddBody(runnumber);
				
				IRestResponse response = client.Execute(request);
				updateRunNumCallback(response);
				return response.StatusCode;
				
			}catch(Exception ex){
				Debug.Log(ex.StackTrace);
				result = new AAResult();
				result.value.Add("Status", "Failed");
				result.value.Add("Error", "Error:" + ex.StackTrace);	
				requestCompleted = true;
				return 0;
			}
		}
		public void updateRunNumCallback(IRestResponse response){
			
		}
		
		public void insertMemberGetGeoCallback(AAResult logresult){
			
		}
		
		public void insertMember(){
			try{
				string resource = "/member";
				
				object[] obj =  RequestService.serveRequest(resource, RestSharp.Method.POST);
				
				IRestClient client = (RestSharp.RestClient)obj[0];
				RestRequest request = (RestRequest)obj[1];
				
				request.AddBody(ServiceInit.member);
				
				client.ExecuteAsync(request, response => {
					insertMemberCallback(response);	
				});
				
				
			}catch(Exception ex){
				Debug.Log(ex.StackTrace);
				result = new AAResult();
				result.value.Add("Status", "Failed");
				result.value.Add("Error", "Error:" + ex.StackTrace);	
				requestCompleted = true;
			}
		}
		// The sign-up is reported only once the backend has stored the member.
		public void insertMemberCallback(IRestResponse response){
			Debug.Log("insertMemberCallback " + response.Content);
			// Any status other than 200 OK discards the member and turns result into a failure
			// carrying the client's error message or the HTTP status text.
			if (response.StatusCode != System.Net.HttpStatusCode.OK){
				ServiceInit.member = null;
				result = new AAResult();
				result.value.Add("Status", "Failed");
				result.value.Add("Error", response.ErrorMessage ?? response.StatusDescription);
			}
			requestCompleted = true;
		}
		
		public void insertAccessLog(){
			try{
				
				string resource = "/access_log";
				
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
				// A failed access log is only logged.
				Debug.Log(ex.StackTrace);
			}	
		}
		public void insertAccessLogCallback(IRestResponse response){
			
		}
		
		public static string generateCheckDigit(string idWithoutCheckdigit){
			
			// As in the guest flow, Next(1000) gives 0 to 999, padded to three digits, so 7
			// becomes "007".
			return new System.Random().Next(1000).ToString("D3");
		}
	}
}
