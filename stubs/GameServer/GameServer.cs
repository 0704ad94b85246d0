// Stand-in for the studio's game server: the publishing kit's and SocialHelper's endpoints on 127.0.0.1, data in memory.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Xml.Linq;

public class GameServer
{
	record Gift(int id, string sender, string receiver);

	Dictionary<string, string> profiles = new Dictionary<string, string>();
	Dictionary<string, string> devices = new Dictionary<string, string>();
	Dictionary<string, DateTime> sent = new Dictionary<string, DateTime>();
	List<Gift> gifts = new List<Gift>();
	int nextGift = 1;

	public static HttpListener Start(int port)
	{
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		GameServer server = new GameServer();
		Task.Run(() => { while (listener.IsListening) server.Answer(listener.GetContext()); });
		return listener;
	}

	static void Main(string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0]) : 5080;
		Start(port);
		Console.WriteLine("Game server stand-in on http://127.0.0.1:" + port);
		Thread.Sleep(Timeout.Infinite);
	}

	void Answer(HttpListenerContext context)
	{
		NameValueCollection form = HttpUtility.ParseQueryString(new StreamReader(context.Request.InputStream).ReadToEnd());
		byte[] json = JsonSerializer.SerializeToUtf8Bytes(Reply(context.Request.Url.AbsolutePath, form, form["fbid"]) ?? new { status = "failed" });
		context.Response.ContentType = "application/json";
		context.Response.OutputStream.Write(json);
		context.Response.Close();
	}

	object Reply(string path, NameValueCollection form, string fbid)
	{
		object ok = new { status = "succeeded" };
		string[] friends = (form["friends"] ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries);
		switch (path)
		{
		case "/storage/load":
			string[] rows = profiles.ContainsKey(fbid) ? new[] { profiles[fbid] } : new string[0];
			return new { status = "succeeded", num_rows = rows.Length, data = rows };
		case "/storage/save":
			profiles[fbid] = form["profiles[]"];
			return ok;
		case "/storage/remove":
			profiles.Remove(fbid);
			return ok;
		case "/usage/add":
			devices[form["apid"]] = form["os"];
			return ok;
		case "/leaderboard/world":
			return Top(profiles.Keys, form["limit"]);
		case "/leaderboard/friend":
			return Top(friends.Append(fbid), form["limit"]);
		case "/invite/list":
			return List(friends.Where(id => !profiles.ContainsKey(id)).Select(id => new { id }));
		case "/gift/send":
			string key = fbid + " " + form["receiver"];
			if (sent.ContainsKey(key) && sent[key].AddDays(1) > DateTime.Now)
			{
				return new { status = "failed", wait = (int)(sent[key].AddDays(1) - DateTime.Now).TotalSeconds };
			}
			sent[key] = DateTime.Now;
			gifts.Add(new Gift(nextGift++, fbid, form["receiver"]));
			return ok;
		case "/gift/list":
			return List(gifts.Where(g => g.receiver == fbid).Select(g => new { g.id, g.sender }));
		case "/gift/accept":
			return gifts.RemoveAll(g => g.id.ToString() == form["id"] && g.receiver == fbid) > 0 ? ok : null;
		}
		return null;
	}

	object Top(IEnumerable<string> ids, string limit)
	{
		return List(ids.Distinct().Where(profiles.ContainsKey).Select(id => new { id, score = (int)XElement.Parse(profiles[id]).Element("playerScore") }).OrderByDescending(e => e.score).Take(int.Parse(limit)));
	}

	static object List<T>(IEnumerable<T> data)
	{
		return new { status = "succeeded", data = data.ToArray() };
	}
}
