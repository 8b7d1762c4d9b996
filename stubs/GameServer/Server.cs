// Stand-in for the game's server (not the server itself): a small console program on the loopback
// address given on its command line. It answers the acts this project sends, computing from the
// request and the project's own data file, prints one line a request, and gives any other act a
// non-zero code.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using System.Web;

namespace GameServer
{
    public static class Server
    {
        /// <summary>Each item's count, kept across purchases.</summary>
        public static readonly Dictionary<int, int> Counts = new Dictionary<int, int>();
        /// <summary>The last settings received, field by field.</summary>
        public static readonly Dictionary<string, string> Settings = new Dictionary<string, string>();
        /// <summary>The uids that friend requests were sent to.</summary>
        public static readonly List<int> FriendRequests = new List<int>();

        public static void Main(string[] args)
        {
            Start(args[0]);
            Console.WriteLine("game server listening on " + args[0]);
            Thread.Sleep(Timeout.Infinite);
        }

        public static HttpListener Start(string address)
        {
            JsonElement shop = JsonDocument.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources/Data/StaticData.json"))).RootElement.GetProperty("exc_shop");
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(address);
            listener.Start();
            Task.Run(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context = listener.GetContext();
                    string act = context.Request.QueryString["act"];
                    NameValueCollection form = HttpUtility.ParseQueryString(new StreamReader(context.Request.InputStream).ReadToEnd());
                    string answer = JsonSerializer.Serialize(Answer(act, form, shop));
                    Console.WriteLine(act + " " + form + " -> " + answer);
                    byte[] bytes = Encoding.UTF8.GetBytes(answer);
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
            });
            return listener;
        }

        private static object Answer(string act, NameValueCollection form, JsonElement shop)
        {
            switch (act)
            {
                case "ExcShop.directBuyItem":
                    JsonElement goods = shop.EnumerateArray().FirstOrDefault(g => g.GetProperty("id").GetInt32().ToString() == form["goodsId"]);
                    if (goods.ValueKind == JsonValueKind.Undefined)
                        return new { code = 2, msg = "no such goods: " + form["goodsId"] };
                    int itemId = goods.GetProperty("item_id").GetInt32();
                    Counts[itemId] = Counts.GetValueOrDefault(itemId) + int.Parse(form["num"]);
                    return new { code = 0, msg = "", data = new { packageChange = new { items = new[] { new { itemId = itemId, num = Counts[itemId] } } } } };
                case "User.isOpenAutoSmelting":
                    Settings.Clear();
                    foreach (string key in form.AllKeys)
                        Settings[key] = form[key];
                    return new { code = 0, msg = "", data = new { } };
                case "Friend.addFriend":
                    FriendRequests.Add(int.Parse(form["uid"]));
                    return new { code = 0, msg = "", data = new { } };
                default:
                    return new { code = 1, msg = "unknown act: " + act };
            }
        }
    }
}
