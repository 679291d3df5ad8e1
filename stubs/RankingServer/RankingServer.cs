// Stand-in of the game's ranking server: plain HTTP GET on 127.0.0.1, players kept in memory by GUID.
// Every reply is the ranking, "rank\tscore\tname" a line, best first; a name reply starts with "name\t" and the name.
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

public class RankingServer
{
	Dictionary<string, string> names = new Dictionary<string, string>();
	Dictionary<string, float> scores = new Dictionary<string, float>();
	HttpListener listener = new HttpListener();

	public static void Main (string[] args)
	{
		new RankingServer(int.Parse(args[0]));
		Thread.Sleep(Timeout.Infinite);
	}

	public RankingServer (int port)
	{
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
	}

	void Serve ()
	{
		while(true){
			var context = listener.GetContext();
			var query = context.Request.QueryString;
			string guid = query["guid"], reply = "";
			switch(context.Request.Url.AbsolutePath){
			case "/score":
				float score = float.Parse(query["score"]);
				names[guid] = query["name"];
				if(!scores.ContainsKey(guid) || scores[guid] < score){
					scores[guid] = score;
				}
				break;
			case "/name":
				names[guid] = query["name"];
				reply = "name\t" + names[guid] + "\n";
				break;
			}
			int rank = 1;
			foreach(var entry in scores.OrderByDescending(e => e.Value)){
				reply += rank++ + "\t" + entry.Value.ToString("0.00") + "\t" + names[entry.Key] + "\n";
			}
			var bytes = Encoding.UTF8.GetBytes(reply);
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}
	}
}
