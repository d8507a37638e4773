extern alias RestSharpPackage;

using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text.Json.Nodes;
using AssemblyCSharp;
using Facebook;
using SelviNia;
using UnityEngine;
using Xunit;

/// <summary>The stand-in account server on a free loopback port, which the game is pointed at.</summary>
public class AccountServerFixture : IDisposable
{
	public readonly string url = "http://127.0.0.1:" + FreePort () + "/";
	public readonly AccountServer server;

	public AccountServerFixture ()
	{
		server = new AccountServer (url);
	}

	public void Dispose ()
	{
		server.Stop ();
	}

	/// <summary>
	/// Binding to port 0 lets the system pick a free port; the listener is stopped at once, so the
	/// port is only read, not held.
	/// </summary>
	public static int FreePort ()
	{
		TcpListener listener = new TcpListener (IPAddress.Loopback, 0);
		listener.Start ();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop ();
		return port;
	}
}

public class AccountTests : EngineTest, IClassFixture<AccountServerFixture>
{
	private readonly AccountServer server;
	private LoginPanel panel;

	public AccountTests (AccountServerFixture fixture)
	{
		server = fixture.server;
		// Set before any panel is built. One test replaces it with a port where nothing listens.
		Environment.SetEnvironmentVariable ("DRABERA_URL", fixture.url);
		ServiceInit.session = null;
		ServiceInit.member = null;
		// A new device identifier per test keeps guest rows from earlier tests from matching this
		// one's device.
		SystemInfo.deviceUniqueIdentifier = Guid.NewGuid ().ToString ("N");
	}

	// The panel's Start signs in as guest; the member buttons are pressed after its callback.
	private void Panel ()
	{
		panel = Scenes.LoginPanel ();
		// Engine.Step stands in for the click, so the first frame runs the panel's Start, and
		// Press returns once the guest login is logged.
		Press (Engine.Step, "loginAsGuest isloggedin as guest");
	}

	private JsonObject[] Rows (string table, string field, string value)
	{
		// Reads the matching rows while holding the lock on the server's tables. A row without the
		// field gives null and never matches.
		lock (server.tables) return server.tables[table].Where (row => row[field]?.ToString () == value).ToArray ();
	}

	private string SignUp (string email, string pwd)
	{
		Panel ();
		// Both forms get the same values, so a later login press needs no retyping.
		panel.signupEmail.text = panel.loginEmail.text = email;
		panel.signupPwd.text = panel.loginPwd.text = pwd;
		string result = Press (panel.signupDrabeRa, "DrabeRa.signupAACallBack  isloggedin as guest");
		// The callback marker alone is not enough; the test also steps until the server holds the
		// new member row.
		Until (() => Rows ("member", "email", email).Length > 0);
		return result;
	}

	[Fact]
	public void GuestGetsANewAAIDOnANewDeviceAndTheSameOneAfter ()
	{
		// Reads the stored count and expects the next run to be one more. With a count of 41, the
		// AAID must be three digits followed by 42.
		int run = (int)server.tables["runnum"][0]["count"] + 1;
		Scenes.MainMenu ();
		Until (() => PlayerPrefs.GetString ("AAID") != "");
		string aaid = PlayerPrefs.GetString ("AAID");
		Assert.Matches ("^[0-9]{3}" + run + "$", aaid);
		Assert.Equal ("Guest", PlayerPrefs.GetString ("PlayerDisplayName"));
		// One member row, one access-log row and the updated run count must all appear for this
		// AAID.
		Until (() => Rows ("member", "aaid", aaid).Length == 1 && Rows ("access_log", "aaid", aaid).Length == 1 && Rows ("runnum", "count", run.ToString ()).Length == 1);

		// Clearing the scene, the prefs and the member leaves only the device identifier. The
		// server must return the same AAID from it and must not add a second row.
		Engine.Clear ();
		PlayerPrefs.DeleteAll ();
		ServiceInit.member = null;
		Scenes.MainMenu ();
		Until (() => PlayerPrefs.GetString ("AAID") != "");
		Assert.Equal (aaid, PlayerPrefs.GetString ("AAID"));
		Assert.Single (Rows ("member", "deviceid", SystemInfo.deviceUniqueIdentifier));
	}

	[Fact]
	public void SignUpGivesTheNameBeforeTheAtAndRefusesAUsedEmail ()
	{
		string email = "ann" + Guid.NewGuid ().ToString ("N") + "@mail.test";
		SignUp (email, "secret");
		Assert.Equal (email.Split ('@')[0], PlayerPrefs.GetString ("PlayerDisplayName"));
		JsonObject member = Rows ("member", "email", email).Single ();
		Assert.Equal (PlayerPrefs.GetString ("AAID"), member["aaid"].ToString ());
		// The stored password must decrypt back to the typed one.
		Assert.Equal ("secret", Converter.OpenSSLDecrypt (member["pwd"].ToString ()));

		// The same fields are pressed again. This time the server refuses, and the member row
		// count stays at one.
		string again = Press (panel.signupDrabeRa, "DrabeRa.signupAACallBack failed");
		Assert.Contains ("Email address has already been used", again);
		Assert.Single (Rows ("member", "email", email));
	}

	// A sign-up of a new e-mail, as it goes on from the run number that it has read.
	private MemberSignUp SignUpFrom (RestSharpPackage::RestSharp.IRestResponse runNumber)
	{
		// Builds a sign-up by hand rather than through the panel. Both private fields get the same
		// fresh address by reflection.
		MemberSignUp signUp = new MemberSignUp { parent = panel.drabera, appid = "com.test.power2048" };
		foreach (string field in new[] { "email", "pwd" })
			typeof (MemberSignUp).GetField (field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue (signUp, "gil" + Guid.NewGuid ().ToString ("N") + "@mail.test");
		signUp.getRunNumCallback (runNumber);
		return signUp;
	}

	private static RestSharpPackage::RestSharp.IRestResponse RunNumber ()
	{
		// The returned pair is a client and its request, executed here synchronously.
		object[] obj = RequestService.serveRequest ("/runnum", RestSharpPackage::RestSharp.Method.GET);
		return ((RestSharpPackage::RestSharp.RestClient)obj[0]).Execute ((RestSharpPackage::RestSharp.RestRequest)obj[1]);
	}

	[Fact]
	public void TwoSignUpsThatReadTheSameRunNumberGetTwoNumbers ()
	{
		Panel ();
		RestSharpPackage::RestSharp.IRestResponse runNumber = RunNumber ();
		// Both sign-ups go on from one run-number response. The digits after the first three must
		// still differ.
		MemberSignUp first = SignUpFrom (runNumber), second = SignUpFrom (runNumber);
		Until (() => first.requestCompleted && second.requestCompleted);
		Assert.NotEqual (first.aaid.Substring (3), second.aaid.Substring (3));
	}

	[Fact]
	public void ASignUpThatTheServerRefusesFails ()
	{
		Panel ();
		RestSharpPackage::RestSharp.IRestResponse runNumber = RunNumber ();
		// The server was restarted and no longer knows the session.
		ServiceInit.session = "restarted";
		panel.signupEmail.text = "fay" + Guid.NewGuid ().ToString ("N") + "@mail.test";
		// The panel's sign-up fails with Unauthorized.
		Assert.Contains ("DrabeRa.signupAACallBack failedUnauthorized", Press (panel.signupDrabeRa, "DrabeRa.signupAACallBack failed"));

		// A sign-up built from the earlier response is also refused. It ends with status Failed
		// and leaves no one logged in.
		MemberSignUp signUp = SignUpFrom (runNumber);
		Until (() => signUp.requestCompleted);
		Assert.Equal ("Failed", signUp.result.value["Status"]);
		Assert.False (panel.drabera.isLoggedIn ());
	}

	[Fact]
	public void LoginNeedsTheRightPassword ()
	{
		string email = "bob" + Guid.NewGuid ().ToString ("N") + "@mail.test";
		SignUp (email, "secret");
		string aaid = PlayerPrefs.GetString ("AAID");
		// Clearing the prefs removes the local AAID, so only a successful login can bring it back.
		PlayerPrefs.DeleteAll ();

		panel.loginPwd.text = "wrong";
		Assert.Contains ("DrabeRa.loginDrabeRa failedIncorrect login information", Press (panel.loginDrabeRa, "DrabeRa.loginDrabeRa failed"));
		Assert.Equal ("", PlayerPrefs.GetString ("AAID"));
		panel.loginPwd.text = "secret";
		Press (panel.loginDrabeRa, "DrabeRa.loginDrabeRa  displayName");
		Assert.Equal (aaid, PlayerPrefs.GetString ("AAID"));
	}

	[Fact]
	public void ChangedDisplayNameComesBackAtLoginAndLogoutForgetsTheMember ()
	{
		string email = "cy" + Guid.NewGuid ().ToString ("N") + "@mail.test";
		SignUp (email, "secret");
		panel.displayName.text = "Cy the Great";
		Press (panel.changeDisplayName, "DrabeRa.changeNameCallBack OK");
		Press (panel.logoutDrabeRa, "DrabeRa.logout OK");
		Assert.False (panel.drabera.isLoggedIn ());
		// A second logout is refused because no member is logged in.
		Assert.Contains ("DrabeRa.logout failedNot logged in", Press (panel.logoutDrabeRa, "DrabeRa.logout failed"));

		Press (panel.loginDrabeRa, "DrabeRa.loginDrabeRa  displayName");
		Assert.Equal ("Cy the Great", PlayerPrefs.GetString ("PlayerDisplayName"));
		Assert.True (panel.drabera.isLoggedIn ());
		Assert.False (panel.drabera.isGuestLogin ());
	}

	[Fact]
	public void FacebookLoginCreatesTheMemberOnceAndFindsItAfter ()
	{
		// A fresh Facebook id and e-mail per run, set before the panel is built.
		FacebookSignIn.id = Guid.NewGuid ().ToString ("N");
		FacebookSignIn.email = "dee" + FacebookSignIn.id + "@facebook.test";
		Panel ();
		Press (panel.loginFB, "DrabeRa.loginFBCallBack  displayName");
		string aaid = PlayerPrefs.GetString ("AAID");
		Until (() => Rows ("member", "email", FacebookSignIn.email).Length > 0);
		Assert.Equal (DrabeRa.LOGIN_TYPE_FACEBOOK, Rows ("member", "email", FacebookSignIn.email).Single ()["membersource"].ToString ());

		PlayerPrefs.DeleteAll ();
		// After the prefs are cleared, the second Facebook login must find the same member, with
		// no new row.
		Press (panel.loginFB, "DrabeRa.loginFBCallBack  displayName");
		Assert.Equal (aaid, PlayerPrefs.GetString ("AAID"));
		Assert.Single (Rows ("member", "email", FacebookSignIn.email));
	}

	[Fact]
	public void ThePanelStartPressesEachButtonAfterTypingItsValues ()
	{
		string email = "eve" + Guid.NewGuid ().ToString ("N") + "@mail.test";
		// The arguments name the panel, then give a button, an e-mail and a password in turn: sign
		// up, sign up again with the same address, then log in with a wrong password.
		Program.Main (new[] { "panel", "signupDrabeRa", email, "secret", "signupDrabeRa", email, "secret", "loginDrabeRa", email, "wrong" });
		string log = Log ();
		int guest = log.IndexOf ("DrabeRa.loginAsGuest displayName");
		int signedUp = log.IndexOf ("DrabeRa.signupAACallBack  displayName" + email.Split ('@')[0]);
		int used = log.IndexOf ("DrabeRa.signupAACallBack failedEmail address has already been used");
		int refused = log.IndexOf ("DrabeRa.loginDrabeRa failedIncorrect login information");
		// Index order in the log proves the sequence: guest, signed up with the name before the
		// at, e-mail refused, login refused.
		Assert.True (0 <= guest && guest < signedUp && signedUp < used && used < refused, log);
	}

	[Fact]
	public void SignUpWithoutAnAtGivesAnEmptyName ()
	{
		// An e-mail with no at still gets an AAID but an empty display name.
		SignUp ("nobody" + Guid.NewGuid ().ToString ("N"), "secret");
		Assert.NotEqual ("", PlayerPrefs.GetString ("AAID"));
		Assert.Equal ("", PlayerPrefs.GetString ("PlayerDisplayName"));
	}

	[Fact]
	public void WithNoServerListeningTheCallbacksStillCome ()
	{
		// No server listens on this port, yet each callback is still logged, each one as a
		// failure.
		Environment.SetEnvironmentVariable ("DRABERA_URL", "http://127.0.0.1:" + AccountServerFixture.FreePort ());
		Panel ();
		Assert.Contains ("DrabeRa.loginAsGuest isloggedin? :False", Log ());
		Assert.Equal ("", PlayerPrefs.GetString ("AAID"));
		Assert.Contains ("DrabeRa.loginDrabeRa failed", Press (panel.loginDrabeRa, "DrabeRa.loginDrabeRa failed"));
		Assert.Contains ("DrabeRa.changeNameCallBack failedNot logged in", Press (panel.changeDisplayName, "DrabeRa.changeNameCallBack failed"));
	}
}
