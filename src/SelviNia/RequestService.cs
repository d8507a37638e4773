using System;
using RestSharp;

namespace SelviNia{
	public class RequestService{
		
		// The setting DRABERA_URL points the game at another account backend.
		public const string DEFAULT_URL = "http://127.0.0.1:8095";
		
		public RequestService(){
		}
		
		// Gives {RestClient, RestRequest} for a resource of the account backend, with a JSON body and the session token.
		public static object[] serveRequest(string resource, Method method){
			RestClient client = new RestClient(Environment.GetEnvironmentVariable("DRABERA_URL") ?? DEFAULT_URL);
			RestRequest request = new RestRequest(resource, method);
			request.RequestFormat = DataFormat.Json;
			if (ServiceInit.session != null){
				request.AddHeader("X-Session-Token", ServiceInit.session);
			}
			return new object[]{client, request};
		}
	}
}
