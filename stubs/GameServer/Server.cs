// Stand-in for the game's web servers (all hosts): one HttpListener on 127.0.0.1 serving every path the game calls.
//
// Everything lives in the data folder. The game's writes go to store.json (lobby table, PvP rank table,
// backups, coupon claims, offer installs), IB/TXT/<name>.txt (set_text.php) and Pvp/<cc>_<level>.txt.
// Files an operator writes before a run (nobody in the game writes them); <cc> is krw, usd or jpy:
//   IB/Check_Ver.txt       newest app version, e.g. "1.0" (missing: 404, the lobby loads)
//   IB/TXT/PVP_Lock.txt    "0" closes the league (missing: empty answer, league open); any other
//                          IB/TXT/<name>.txt may be seeded too, e.g. League_HpPotion_List.txt "Item_000101,Item_000102"
//   Notice_<cc>.txt        "<text>$yyyy-MM-dd", the text without '$' (missing: 404, no notice)
//   Block.txt              blocked uniqueIDs, one a line
//   Coupons.txt            one coupon a line: "<code>$<type>$<reward>$yyyy-MM-dd", type 0 = reusable,
//                          other = single use; reward e.g. "Cash(100),Coin(5000),Item_000501(3)"
//   Offers.json            offer wall: {"list":[{"Result":1,"AppName":"..","Package":"com.x","Icon":"http://..png","Featured":"0"}]}
//   Pvp/<cc>_<level>.txt   a PvP opponent table: the game's zipped LeaguePlayerList blob (at least 3 players;
//                          also written by the game's Set_Pvp_Player_01.php). League battles need one.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using System.Threading;

namespace GameServer
{
    public class Server
    {
        public class Row
        {
            public int No { get; set; }
            public string UniqueID { get; set; }
            public string Nick { get; set; }
            public string PlayerData { get; set; }
            public float UniquePoint { get; set; }
            public int RankPoint { get; set; }
            public string ConnectTime { get; set; }
        }

        public class Backup
        {
            public string UserData { get; set; }
            public string Nick { get; set; }
            public string UniqueID { get; set; }
        }

        public class Store
        {
            public int NextNo { get; set; } = 1;
            public Dictionary<string, List<Row>> Lobby { get; set; } = new Dictionary<string, List<Row>>();
            public Dictionary<string, List<Row>> Rank { get; set; } = new Dictionary<string, List<Row>>();
            public Dictionary<string, Backup> Backups { get; set; } = new Dictionary<string, Backup>();
            public Dictionary<string, string> CouponUsedBy { get; set; } = new Dictionary<string, string>();
            public List<Dictionary<string, string>> Installs { get; set; } = new List<Dictionary<string, string>>();
        }

        static readonly Regex TxtName = new Regex("^TXT/[A-Za-z0-9_]+\\.txt$");

        readonly HttpListener _Listener = new HttpListener();
        readonly object _Lock = new object();
        readonly string _DataDir;
        Store _Store;

        public int Port { get; private set; }
        public string Url { get { return "http://127.0.0.1:" + Port; } }

        Server(int port, string dataDir)
        {
            _DataDir = Path.GetFullPath(dataDir);
            Directory.CreateDirectory(_DataDir);
            string storePath = Path.Combine(_DataDir, "store.json");
            _Store = File.Exists(storePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(storePath)) : new Store();
            if (port == 0)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            Port = port;
            _Listener.Prefixes.Add(Url + "/");
        }

        public static Server Start(int port, string dataDir)
        {
            Server server = new Server(port, dataDir);
            server._Listener.Start();
            new Thread(server.Loop) { IsBackground = true }.Start();
            return server;
        }

        public void Stop()
        {
            _Listener.Close();
        }

        public static void Main(string[] args)
        {
            Server server = Start(args.Length > 0 ? int.Parse(args[0]) : 5080, args.Length > 1 ? args[1] : "ServerData");
            Console.WriteLine("Game server stand-in on " + server.Url + ", data in " + server._DataDir);
            Thread.Sleep(Timeout.Infinite);
        }

        void Loop()
        {
            while (_Listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _Listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Serve(context));
            }
        }

        void Serve(HttpListenerContext context)
        {
            string answer;
            try
            {
                string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                Dictionary<string, string> form = ParseFields(body);
                foreach (KeyValuePair<string, string> pair in ParseFields(context.Request.Url.Query.TrimStart('?')))
                {
                    if (!form.ContainsKey(pair.Key))
                        form[pair.Key] = pair.Value;
                }
                lock (_Lock)
                {
                    answer = Answer(context.Request.Url.AbsolutePath, form);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("GameServer: " + e.Message);
                answer = null;
            }
            try
            {
                HttpListenerResponse response = context.Response;
                byte[] bytes = Encoding.UTF8.GetBytes(answer ?? string.Empty);
                response.StatusCode = answer == null ? 404 : 200;
                response.ContentType = "text/plain; charset=utf-8";
                response.ContentLength64 = bytes.Length;
                response.OutputStream.Write(bytes, 0, bytes.Length);
                response.Close();
            }
            catch (Exception)
            {
                // The client or the listener went away.
            }
        }

        static Dictionary<string, string> ParseFields(string text)
        {
            Dictionary<string, string> fields = new Dictionary<string, string>();
            foreach (string part in text.Split('&'))
            {
                if (part.Length == 0)
                    continue;
                int eq = part.IndexOf('=');
                string name = WebUtility.UrlDecode(eq < 0 ? part : part.Substring(0, eq));
                fields[name] = eq < 0 ? string.Empty : WebUtility.UrlDecode(part.Substring(eq + 1));
            }
            return fields;
        }

        // Returns the body to send with 200, or null for 404.
        string Answer(string path, Dictionary<string, string> f)
        {
            string cc = Field(f, "countryCode");
            switch (path)
            {
                case "/IB/set_text.php":
                {
                    string file = Field(f, "file");
                    if (!TxtName.IsMatch(file))
                        return null;
                    string full = DataPath("IB/" + file);
                    Directory.CreateDirectory(Path.GetDirectoryName(full));
                    File.WriteAllText(full, Field(f, "data"));
                    return string.Empty;
                }
                case "/IB/Check_Ver.txt":
                    return ReadFile("IB/Check_Ver.txt");
                case "/IB/Get_Notice_01.php":
                    return ReadFile("Notice_" + cc + ".txt");
                case "/IB/GET_PHP.php":
                {
                    DateTime now = Now(Field(f, "file").Replace("GET_TIME_", string.Empty).Replace(".php", string.Empty));
                    return now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "@" + (int)now.DayOfWeek;
                }
                case "/IB/Check_Block_01.php":
                    return Lines("Block.txt").Contains(Field(f, "uniqueID")) ? "1" : "0";
                case "/IB/Check_Nick_01.php":
                    return Table(_Store.Lobby, cc).Any(r => r.Nick == Field(f, "nick")) ? "1" : string.Empty;
                case "/IB/Set_LobbyPlayer_01.php":
                {
                    Row row = Upsert(_Store.Lobby, f);
                    if (f.ContainsKey("uniquePoint"))
                        row.UniquePoint = ParseFloat(f["uniquePoint"]);
                    Save();
                    return string.Empty;
                }
                case "/IB/Get_LobbyPlayer_01.php":
                    return Join(Enumerable.Reverse(Table(_Store.Lobby, cc)).Take(ParseInt(Field(f, "count"))), r => r.No.ToString());
                case "/IB/Get_LobbyPlayer_UniquePoint_01.php":
                    return Join(Table(_Store.Lobby, cc).OrderByDescending(r => r.UniquePoint).Take(ParseInt(Field(f, "count"))), r => r.No.ToString());
                case "/IB/Get_LobbyPlayer_ConnectTime_01.php":
                    return OldestRows(Table(_Store.Lobby, cc), f);
                case "/IB/Remove_LobbyPlayer_01.php":
                    return Remove(_Store.Lobby, f);
                case "/IB/Set_PVP_Rank_01.php":
                    Upsert(_Store.Rank, f).RankPoint = ParseInt(Field(f, "rankPoint"));
                    Save();
                    return string.Empty;
                case "/IB/Get_PVP_Rank_01.php":
                    return Join(Table(_Store.Rank, cc).OrderByDescending(r => r.RankPoint)
                        .Skip(ParseInt(Field(f, "startIndex"))).Take(ParseInt(Field(f, "getRankCount"))), r => r.UniqueID);
                case "/IB/Get_Pvp_Rank_ConnectTime_01.php":
                    return OldestRows(Table(_Store.Rank, cc), f);
                case "/IB/Remove_Pvp_Rank_01.php":
                    return Remove(_Store.Rank, f);
                case "/IB/Set_Pvp_Player_01.php":
                {
                    string full = DataPath("Pvp/" + cc + "_" + ParseInt(Field(f, "level")) + ".txt");
                    Directory.CreateDirectory(Path.GetDirectoryName(full));
                    File.WriteAllText(full, Field(f, "playerData"));
                    return string.Empty;
                }
                case "/IB/Get_PVP_Player_01.php":
                    return PvpTable(cc, ParseInt(Field(f, "level")));
                case "/IB/Set_Backup_01.php":
                    _Store.Backups[Field(f, "code")] = new Backup { UserData = Field(f, "userData"), Nick = Field(f, "nick"), UniqueID = Field(f, "uniqueID") };
                    Save();
                    return string.Empty;
                case "/IB/Get_Backup_01.php":
                {
                    Backup backup;
                    return _Store.Backups.TryGetValue(Field(f, "code"), out backup) ? backup.UserData : "none";
                }
                case "/IB/Get_Coupon_01.php":
                    return Coupon(Field(f, "code"), Field(f, "nick"));
                case "/GetList.php":
                    return Offers(f);
            }
            if (path.StartsWith("/IB/TXT/") && TxtName.IsMatch(path.Substring(4)))
            {
                string text = ReadFile(path.Substring(1));
                if (text == null && path != "/IB/TXT/League_HpPotion_List.txt")
                    return string.Empty;
                return text;
            }
            return null;
        }

        static string Field(Dictionary<string, string> f, string name)
        {
            string value;
            return f.TryGetValue(name, out value) ? value : string.Empty;
        }

        static int ParseInt(string text)
        {
            int value;
            return int.TryParse(text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0;
        }

        static float ParseFloat(string text)
        {
            float value;
            return float.TryParse(text.Trim().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0f;
        }

        // The country's wall clock: krw Asia/Seoul, jpy Asia/Tokyo, usd America/New_York.
        static DateTime Now(string cc)
        {
            if (cc == "usd")
            {
                try
                {
                    return TimeZoneInfo.ConvertTimeBySystemTimeZoneId(DateTime.UtcNow, "America/New_York");
                }
                catch (Exception)
                {
                    return DateTime.UtcNow.AddHours(-5);
                }
            }
            return DateTime.UtcNow.AddHours(9);
        }

        string DataPath(string relative)
        {
            return Path.Combine(_DataDir, relative);
        }

        string ReadFile(string relative)
        {
            string full = DataPath(relative);
            return File.Exists(full) ? Encoding.UTF8.GetString(File.ReadAllBytes(full)) : null;
        }

        IEnumerable<string> Lines(string relative)
        {
            string text = ReadFile(relative);
            return text == null ? new string[0] : text.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0);
        }

        void Save()
        {
            File.WriteAllText(DataPath("store.json"), JsonSerializer.Serialize(_Store, new JsonSerializerOptions { WriteIndented = true }));
        }

        static List<Row> Table(Dictionary<string, List<Row>> tables, string cc)
        {
            List<Row> rows;
            if (!tables.TryGetValue(cc, out rows))
            {
                rows = new List<Row>();
                tables[cc] = rows;
            }
            return rows;
        }

        // The row moves to the end, so list order is write order (ties in sorting go to the earlier write).
        Row Upsert(Dictionary<string, List<Row>> tables, Dictionary<string, string> f)
        {
            string cc = Field(f, "countryCode");
            List<Row> rows = Table(tables, cc);
            Row row = rows.FirstOrDefault(r => r.UniqueID == Field(f, "uniqueID"));
            if (row == null)
                row = new Row { No = _Store.NextNo++, UniqueID = Field(f, "uniqueID") };
            else
                rows.Remove(row);
            rows.Add(row);
            row.Nick = Field(f, "nick");
            row.PlayerData = Field(f, "playerData");
            row.ConnectTime = Now(cc).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            return row;
        }

        string Remove(Dictionary<string, List<Row>> tables, Dictionary<string, string> f)
        {
            Table(tables, Field(f, "countryCode")).RemoveAll(r => r.No.ToString() == Field(f, "no").Trim());
            Save();
            return string.Empty;
        }

        static string Join(IEnumerable<Row> rows, Func<Row, string> key)
        {
            return string.Join("@", rows.Select(r => key(r) + "$" + r.PlayerData));
        }

        static string OldestRows(List<Row> rows, Dictionary<string, string> f)
        {
            return string.Join("@", rows.OrderBy(r => r.ConnectTime, StringComparer.Ordinal).Take(ParseInt(Field(f, "count")))
                .Select(r => r.No + "$" + r.ConnectTime));
        }

        // "<table>$<blob>" from the asked level's table, else the nearest existing one of that country.
        string PvpTable(string cc, int level)
        {
            string dir = DataPath("Pvp");
            if (!Directory.Exists(dir))
                return null;
            int best = -1;
            foreach (string file in Directory.GetFiles(dir, cc + "_*.txt"))
            {
                int table = ParseInt(Path.GetFileNameWithoutExtension(file).Substring(cc.Length + 1));
                if (table > 0 && (best < 0 || Math.Abs(table - level) < Math.Abs(best - level) || (Math.Abs(table - level) == Math.Abs(best - level) && table < best)))
                    best = table;
            }
            return best < 0 ? null : best + "$" + ReadFile("Pvp/" + cc + "_" + best + ".txt");
        }

        // Operator line "<code>$<type>$<reward>$<date>"; the first use of a single-use coupon claims it.
        string Coupon(string code, string nick)
        {
            foreach (string line in Lines("Coupons.txt"))
            {
                string[] parts = line.Split('$');
                if (parts.Length < 4 || parts[0] != code)
                    continue;
                string usedBy = string.Empty;
                if (parts[1] != "0" && !_Store.CouponUsedBy.TryGetValue(code, out usedBy))
                {
                    usedBy = string.Empty;
                    _Store.CouponUsedBy[code] = nick;
                    Save();
                }
                return parts[1] + "$" + parts[2] + "$" + usedBy + "$" + parts[3];
            }
            return "none";
        }

        string Offers(Dictionary<string, string> f)
        {
            string type = Field(f, "Type");
            if (type == "SetPoint")
            {
                _Store.Installs.Add(new Dictionary<string, string> { { "ID", Field(f, "ID") }, { "MyPackage", Field(f, "MyPackage") }, { "User", Field(f, "User") }, { "Package", Field(f, "Package") } });
                Save();
                return "{\"Result\":1,\"Success\":true,\"Package\":" + JsonSerializer.Serialize(Field(f, "Package")) + "}";
            }
            if (type != "GetList_V2")
                return null;
            string text = ReadFile("Offers.json");
            JsonNode catalogue = text == null ? null : JsonNode.Parse(text);
            JsonArray list = catalogue == null ? null : catalogue["list"] as JsonArray;
            if (list == null)
                return "{\"list\":[]}";
            foreach (JsonNode offer in list)
            {
                string package = (string)offer["Package"];
                if (_Store.Installs.Any(i => i["User"] == Field(f, "User") && i["Package"] == package))
                    offer["Result"] = 0;
            }
            return catalogue.ToJsonString();
        }
    }
}
