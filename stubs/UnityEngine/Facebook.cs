// Stand-in for Facebook sign-in: no Facebook service. It signs in its one account (id, e-mail,
// name), which a test may set, for the Facebook app id that it is given.
using UnityEngine;

namespace Facebook
{
	public class FacebookAccount
	{
		public string id;
		public string email;
		public string name;
	}

	public static class FacebookSignIn
	{
		public static string id = "100000000000001";
		public static string email = "player@facebook.invalid";
		public static string name = "Facebook Player";

		public static FacebookAccount logIn (string facebookAppId)
		{
			Debug.Log ("Facebook sign-in for app " + facebookAppId + " as " + name);
			return new FacebookAccount { id = id, email = email, name = name };
		}
	}
}
