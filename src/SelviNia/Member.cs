/*
 * Holds plain data classes whose property names match the backend's JSON fields. RestSharp's
 * JsonDeserializer fills them from responses, and request.AddBody sends them as request bodies.
 * RecordMember and RecordRunnum match responses that wrap their rows in a "record" list, as the
 * login and sign-up flows read them.
 */
using System.Collections.Generic;

namespace SelviNia{
	public class IPLocation{
		public IPLocation(){
		}
		public string country {get;set;}

		public string loc {get;set;}

	}
	public class Location{

		public Location(){
		}

		public string country {get;set;}

		public string loc {get;set;}	
	}
	
	    public class Member{
	
		public Member(){
		}
		public string aaid {get;set;}

		public string email {get;set;}

		public string pwd {get;set;}

		public string deviceid {get;set;}

		public string chkdigit {get;set;}

		/// <summary>
		/// A comma-separated list of app ids the member has used; the login flows append to it.
		/// </summary>
		public string appid {get;set;}

		public string year {get;set;}

		public string displayName {get;set;}

		/// <summary>
		/// "Y" for guest accounts and "N" for signed-up members.
		/// </summary>
		public string isGuest {get;set;}

		public string location {get;set;}

		public string ip {get;set;}

		public string country {get;set;}

		public string membersource {get;set;}
	}
	public class MemberAppScore{
		public MemberAppScore(){
		}
		
		public string id {get;set;}

		public string aaid {get;set;}

		public string appid {get;set;}

		public double score {get;set;}

		public string lastsaved {get;set;}

	}
	public class InAppPurchaseLog{
		public InAppPurchaseLog(){
		}
		
		public string aaid {get;set;}

		public string appid {get;set;}

		public string details{get;set;}

		public string transactionDateTime {get;set;}
	}
	
	public class Login{
		public Login(){
		}
		
		public string email {get;set;}
		
		public string password {get;set;}

		public int duration { get; set; }
		
	}
	
	public class Runnum{
		public Runnum(){
		}
		
		public string id {get;set;}
		
		/// <summary>
		/// The shared run number; each new account takes count + 1 as the numeric part of its id.
		/// </summary>
		public int count {get;set;}
	}
	
	public class RecordMember{
		public RecordMember(){
		}
		
		public List<Member> record {get;set;}
	}
	
	public class RecordRunnum{
		public RecordRunnum(){
		}
		
		public List<Runnum> record {get;set;}
	}
	
	public class AccessLog{
		public AccessLog(){
		}
		
		public string aaid {get;set;}
		
		public string lastlogin {get;set;}
		
		public string appid {get;set;}
		
		public string deviceid {get;set;}
		
		public string platform {get;set;}
	}
}
