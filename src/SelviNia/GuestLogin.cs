/*
 * Gets a guest account for this device from a REST backend through a chain of asynchronous steps.
 * login makes sure a session exists, going through ServiceInit when none is held, and startLogin
 * then looks up a guest member with this device id. If one is found, its id and name become the
 * result. Otherwise getRunNum reserves the next number in a shared counter and insertMember stores
 * a new guest member. The outcome is left in result and ServiceInit.member, and requestCompleted
 * is set once the flow stops; appId and parent are read along the way, so they need setting before
 * login.
 */
using UnityEngine;
using RestSharp;
using RestSharp.Deserializers;
using System;
using System.IO.Compression;

namespace SelviNia{
	public class GuestLogin {
		
		public DrabeRa parent;
		public string deviceId;
		public string appId;
		public AAResult result;
		/// <summary>
		/// Turns true when the flow stops, whether it reached a result or hit an exception, so
		/// result is only worth reading after this is set.
		/// </summary>
		public bool requestCompleted;
		
		/// <summary>
		/// Written as membersource on every guest member this class creates.
		/// </summary>
		public string MEMBER_SOURCE_STR = "GUEST";
		
		public GuestLogin(){
		}
		public void login(){
			try{
				// The lookup, the new member and the access log all use this one value, so a
				// device keeps finding the guest account it made earlier.
				this.deviceId = SystemInfo.deviceUniqueIdentifier;
				
				// With no session, ServiceInit.login gets startLogin as its callback, so the
				// lookup waits for the session attempt. With a session already held, startLogin
				// runs at once with no result.
				if (ServiceInit.session == null){
					ServiceInit si = new ServiceInit();

					si.login(new DrabeRaDelegate(this.startLogin));
				}else{
					startLogin(null);
				}
				
			}catch(Exception ex){
				Debug.Log(ex.StackTrace);
				requestCompleted = true;
			}
		}
		public void startLogin(AAResult logresult){
			// Checked again because the session attempt may have failed; in that case the flow
			// ends with no result.
			if (ServiceInit.session == null){
				requestCompleted = true;
				return;
			}
	
			try{
				

	
				// Decoded, the filter reads deviceid="<id>" AND isGuest="Y", so only this device's
				// guest rows match.
				string resource = "/member?filter=deviceid%3D%22" +this.deviceId + "%22%20AND%20isGuest%3D%22Y%22";
				
				object[] obj =  RequestService.serveRequest(resource, RestSharp.Method.GET);
				
				// serveRequest hands back the client at index 0 and the prepared request at index
				// 1.
				IRestClient client = (RestSharp.RestClient)obj[0];
				RestRequest request = (RestRequest)obj[1];
				
				// Returns without waiting; checkDeviceCallback runs when the response arrives.
				client.ExecuteAsync(request, response => {
					checkDeviceCallback(response);	
				});
			}catch(Exception ex){
				Debug.Log(ex.StackTrace);
				requestCompleted = true;
			}
		}
		
		public void checkDeviceCallback(IRestResponse response){
			try{
				JsonDeserializer des = new JsonDeserializer();

				RecordMember records = des.Deserialize<RecordMember>(response);
				
				Member member=null;
				
				// Only the first matching row is used, and a missing or empty record list counts
				// as no member.
				if ((records!=null) && (records.record != null) && (records.record.Count > 0)){
					member = records.record[0];	
				}
				
				// A row lacking deviceid or aaid is treated like no row at all and leads to a new
				// guest account.
				if ((member!= null) && (member.deviceid!= null) && (member.aaid!= null)){
					this.result = new AAResult();
					this.result.value.Add("AAid", member.aaid);
					// A missing name becomes an empty string, so the result carries both keys.
					this.result.value.Add("displayName", member.displayName != null?member.displayName:string.Empty);

                    bool needUpdate= false;
                    // appid holds a comma-separated list of apps. With "a,b" and appId "b",
                    // IndexOf finds index 1 and nothing changes. A null list, or appId "c", has
                    // the app appended and marks the record for a PUT.
                    if ((member.appid == null) || Array.IndexOf(member.appid.Split(','), appId) < 0){
                        member.appid = StringUtil.appendString(member.appid,appId,",");
                        needUpdate = true;
                    }
					
					ServiceInit.member = member;
					// The result is reported here, before the member update and access log are
					// sent; their answers are not awaited.
					requestCompleted = true;

                    if (needUpdate){
                        updateMember(member);
                    }
					insertAccessLog(member.aaid,DateTime.Now);

				}else{
					// No usable guest row was found, so a new account is built from the run-number
					// counter.
					getRunNum();	
				}
				
			}catch(Exception ex){
				Debug.Log(ex.StackTrace);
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
				requestCompleted = true;
			}
		}
		public void getRunNumCallback(IRestResponse response){
			try{
				JsonDeserializer des = new JsonDeserializer();

				RecordRunnum records = des.Deserialize<RecordRunnum>(response);
			
				// Only the first counter row is read; an empty list throws and ends the flow
				// through the catch below.
				Runnum obj = records.record[0];
			
				// For example, a stored count of 41 gives runNumber 42, which is both the value
				// written back and the numeric part of the new id.
				int runNumber = obj.count+1;
			
				obj.id = "1";
				obj.count = runNumber;
			
				// updateRunnum blocks until the backend answers, so the number is reserved before
				// any member is built.
				if (updateRunnum(obj) == System.Net.HttpStatusCode.NotFound){
					// Another login took this number after it was read: read the count again.
					getRunNum();
					return;
				}
			
				string checkDigit = generateCheckDigit(this.deviceId);

				// For example, check digits "007" and runNumber 42 give the id "00742".
				string newAAID = checkDigit + runNumber.ToString();
				
				this.result = new AAResult();
				this.result.value.Add("AAid", newAAID);
			
				// New guests are named "Guest", and this result, unlike the member results, has no
				// Status entry.
				this.result.value.Add("displayName", "Guest");
				
				Member member = new Member();
				member.aaid = newAAID;
                member.email = string.Empty;
				member.pwd = string.Empty;
				member.deviceid = this.deviceId;
				member.chkdigit = checkDigit;
				member.appid = appId;
				member.year = DateTime.Now.ToString("yyyy");
				member.isGuest = "Y";
				member.displayName = "Guest";
				member.location = this.parent.location;
				member.ip = this.parent.extIP;
				member.country = this.parent.country;
				member.membersource = MEMBER_SOURCE_STR;
				
				// Set before insertMember and cleared again by insertMemberCallback if the backend
				// refuses the record.
				ServiceInit.member = member;
				
				// insertMember sends without waiting, and the access log below goes out without
				// waiting for its answer.
				insertMember(member);
				insertAccessLog(newAAID,DateTime.Now);
			}catch(Exception ex){
				Debug.Log(ex.StackTrace);
				requestCompleted = true;	
			}
			
		}
		// Stores the new count only while the backend still holds the one it was read from, so that no
		// two logins take the same number; gives the backend's answer (NotFound when it had changed).
		public System.Net.HttpStatusCode updateRunnum(Runnum runnumber){
			try{
				// The filter carries the old count: for a runnumber.count of 42, only a row with
				// count="41" matches.
				String resource = "/runnum?filter=count%3D%22" + (runnumber.count - 1) + "%22";
				
				object[] obj =  RequestService.serveRequest(resource, RestSharp.Method.PUT);
				
				IRestClient client = (RestSharp.RestClient)obj[0];
				RestRequest request = (RestRequest)obj[1];

				request.AddBody(runnumber);
				
				// Execute is the blocking call, which is what lets its status be returned to
				// getRunNumCallback.
				IRestResponse response = client.Execute(request);
				updateRunnumCallback(response);
				return response.StatusCode;
				
			}catch(Exception ex){
				Debug.Log(ex.StackTrace);
				requestCompleted = true;
				return 0;
			}
		}
		public void updateRunnumCallback(IRestResponse response){
			Debug.Log("updateRunNumCallback "+ response.Content);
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
		public void insertAccessLog(string aa_id, DateTime datetime){
			try{
				
				String resource = "/access_log";
				
				object[] obj =  RequestService.serveRequest(resource, RestSharp.Method.POST);
				
				IRestClient client = (RestSharp.RestClient)obj[0];
				RestRequest request = (RestRequest)obj[1];

				AccessLog accessLog = new AccessLog();
				accessLog.aaid = aa_id;
				// Uses the device's local clock, formatted as year-month-day and 24-hour time.
				accessLog.lastlogin = datetime.ToString("yyyy-MM-dd HH:mm:ss");
				accessLog.appid = this.appId;
				accessLog.deviceid = this.deviceId;
				
				accessLog.platform = "ANDROID";
				
				request.AddBody(accessLog);
				
				client.ExecuteAsync(request, response => {
					insertAccessLogCallback(response);	
				});
				
			}catch(Exception ex){
				Debug.Log(ex.StackTrace);
				requestCompleted = true;	
			}	
		}
		public void insertAccessLogCallback(IRestResponse response){
			
		}
		public void insertMember(Member data){
			try{
				String resource = "/member";
				
				object[] obj = RequestService.serveRequest(resource, RestSharp.Method.POST);
				
				IRestClient client = (RestSharp.RestClient)obj[0];
				RestRequest  request = (RestRequest)obj[1];

				request.AddBody(data);
				
				client.ExecuteAsync(request, response => {
						insertMemberCallback(response);
				});
				
			 }catch(Exception ex){
				Debug.Log(ex.StackTrace);
				// The exception goes back to getRunNumCallback, whose catch logs it and sets
				// requestCompleted.
				throw ex;
			 }
	    }
		// The login is reported only once the backend has stored the member.
		public void insertMemberCallback(IRestResponse response){
			Debug.Log("insertMemberCallback " + response.Content);
			// Any status other than 200 OK drops both the member and the result, so a failed
			// insert ends as a completed request with no result.
			if (response.StatusCode != System.Net.HttpStatusCode.OK){
				ServiceInit.member = null;
				result = null;
			}
			requestCompleted = true;
		}
		
		public static string generateCheckDigit(string idWithoutCheckdigit){

			// Next(1000) gives 0 to 999 and "D3" pads it to three digits, so 7 becomes "007" and
			// the prefix always has three characters.
			return new System.Random().Next(1000).ToString("D3");
		}
		
	}
}
