// Stand-in for the account backend that the account SDK (SelviNia) calls: not the real service, a
// small HTTP server on loopback with in-memory tables member, runnum and access_log. POST /session
// takes the Login class and answers a session id; each table answers GET (with
// filter=field="value" AND field="value") as {"record":[...]}, inserts the body on POST and updates
// the row with the same key on PUT (only while it matches the filter, when one is given), for
// requests that carry a valid X-Session-Token.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.Json.Nodes;
using System.Threading;

public class AccountServer
{
	public const string DEFAULT_URL = "http://127.0.0.1:8095/";

	public readonly Dictionary<string, List<JsonObject>> tables = new Dictionary<string, List<JsonObject>> {
		{ "member", new List<JsonObject> () },
		{ "runnum", new List<JsonObject> { new JsonObject { ["id"] = "1", ["count"] = 0 } } },
		{ "access_log", new List<JsonObject> () },
	};
	private static readonly Dictionary<string, string> keys = new Dictionary<string, string> { { "member", "aaid" }, { "runnum", "id" } };
	private readonly HashSet<string> sessions = new HashSet<string> ();
	private readonly HttpListener listener = new HttpListener ();

	public AccountServer (string url)
	{
		listener.Prefixes.Add (url.TrimEnd ('/') + "/");
		listener.Start ();
		new Thread (Listen) { IsBackground = true }.Start ();
	}

	public static void Main (string[] args)
	{
		string url = args.Length > 0 ? args[0] : DEFAULT_URL;
		new AccountServer (url);
		Console.WriteLine ("Account server listening on " + url);
		Thread.Sleep (Timeout.Infinite);
	}

	public void Stop ()
	{
		listener.Close ();
	}

	private void Listen ()
	{
		while (true)
		{
			HttpListenerContext context;
			try
			{
				context = listener.GetContext ();
			}
			catch (Exception)
			{
				return;
			}
			HttpListenerRequest request = context.Request;
			string body = new StreamReader (request.InputStream).ReadToEnd ();
			int status;
			JsonNode answer;
			lock (tables) status = Serve (request.HttpMethod, request.Url.AbsolutePath.Trim ('/'), request.QueryString["filter"], request.Headers["X-Session-Token"], body, out answer);
			Console.WriteLine (request.HttpMethod + " " + request.RawUrl + " -> " + status);
			context.Response.StatusCode = status;
			context.Response.ContentType = "application/json";
			using (StreamWriter writer = new StreamWriter (context.Response.OutputStream)) writer.Write (answer.ToJsonString ());
		}
	}

	private int Serve (string method, string table, string filter, string session, string body, out JsonNode answer)
	{
		answer = new JsonObject { ["error"] = "Not found" };
		if (table == "session" && method == "POST")
		{
			JsonObject login = JsonNode.Parse (body).AsObject ();
			if (string.IsNullOrEmpty ((string)login["email"]) || string.IsNullOrEmpty ((string)login["password"]))
			{
				answer = new JsonObject { ["error"] = "Incorrect API login" };
				return 401;
			}
			string id = Guid.NewGuid ().ToString ("N");
			sessions.Add (id);
			answer = new JsonObject { ["session_id"] = id };
			return 200;
		}
		if (!tables.ContainsKey (table)) return 404;
		if (session == null || !sessions.Contains (session))
		{
			answer = new JsonObject { ["error"] = "No valid session" };
			return 401;
		}
		List<JsonObject> rows = tables[table];
		List<JsonObject> record;
		if (method == "GET")
		{
			record = rows.Where (row => Matches (row, filter)).ToList ();
		}
		else if (method == "POST")
		{
			JsonObject row = JsonNode.Parse (body).AsObject ();
			rows.Add (row);
			record = new List<JsonObject> { row };
		}
		else if (method == "PUT" && keys.ContainsKey (table))
		{
			JsonObject changes = JsonNode.Parse (body).AsObject ();
			string key = keys[table];
			JsonObject row = rows.Find (found => (string)found[key] == (string)changes[key] && Matches (found, filter));
			if (row == null) return 404;
			foreach (KeyValuePair<string, JsonNode> change in changes.ToList ()) row[change.Key] = change.Value?.DeepClone ();
			record = new List<JsonObject> { row };
		}
		else
		{
			return 405;
		}
		answer = new JsonObject { ["record"] = new JsonArray (record.Select (row => (JsonNode)row.DeepClone ()).ToArray ()) };
		return 200;
	}

	// filter is field="value" AND field="value"; a row matches when every field has that value.
	private static bool Matches (JsonObject row, string filter)
	{
		if (filter == null) return true;
		foreach (string condition in filter.Split (" AND "))
		{
			int equals = condition.IndexOf ('=');
			string field = condition.Substring (0, equals).Trim ();
			string value = condition.Substring (equals + 1).Trim ().Trim ('"');
			if (row[field]?.ToString () != value) return false;
		}
		return true;
	}
}
