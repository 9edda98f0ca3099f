// Stand-in for the game's PHP servers: answers the methods GameNetwork and the notices post, from players and
// notices kept in memory (and, when given a file, kept there between runs as the server's database keeps them).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace GameServer
{
    public sealed class Server : IDisposable
    {
        private sealed class Player
        {
            public string PhoneNum;
            public string VerificationCode;
            public string ID;
            public string NickName;
            public string Money;
            public string Diamond;
            public string FriendList;
            public string CharactersData;
            public string ParachutesData;
            public string PetsData;
            public string BoxesData;
            public string PersonalData;
            public string ActiveValueData;
            public string VipLv;
            public string TotalPaymentAmount;
        }

        private sealed class Rank
        {
            public string ID;
            public string Name = string.Empty;
            // Null until the player posts to that board.
            public int? KilledEnemy;
            public int? SurvivedTimes;
            public int? TodayChiJi;
            public int? MonthChiJi;
            public int? Score;
        }

        /// <summary>A notice: the pages its ad and notice pictures open (the pictures are served here).</summary>
        private sealed class Notice
        {
            public string AdPage;
            public string NoticePage;
        }

        /// <summary>What the file holds between runs.</summary>
        private sealed class Saved
        {
            public Dictionary<string, Player> Players;
            public Dictionary<string, Rank> Ranks;
            public int LastID;
            public List<Notice> Notices;
        }

        private static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions { IncludeFields = true };

        private const int RankListLength = 100;

        /// <summary>The methods that change nothing the server keeps.</summary>
        private static readonly HashSet<string> Asks = new HashSet<string> { "GetTime", "GetServerVersion", "GetServerVersionAndLimitID", "GetTop10", "GetAds_and_notice" };

        private readonly object gate = new object();
        private readonly Dictionary<string, Player> players = new Dictionary<string, Player>();
        private readonly Dictionary<string, Rank> ranks = new Dictionary<string, Rank>();
        private readonly List<Notice> notices = new List<Notice>();
        private HttpListener listener;
        private Thread thread;
        private int lastID;
        private string[] gameVersions;
        private string dataFile;

        public Server(params string[] gameVersions)
        {
            GameVersions = gameVersions;
            LimitID = int.MaxValue;
        }

        /// <summary>Client versions allowed in; each gets the room version "r" + version.</summary>
        public string[] GameVersions
        {
            get { lock (gate) { return gameVersions; } }
            set { lock (gate) { gameVersions = value ?? new string[0]; } }
        }

        /// <summary>The time GetTime answers.</summary>
        public Func<DateTime> Clock { get; set; }

        /// <summary>Highest player ID allowed in, reported with the versions.</summary>
        public int LimitID { get; set; }

        public int Port { get; private set; }

        /// <summary>The URL GameNetwork posts to, e.g. "http://127.0.0.1:5123/".</summary>
        public string Address
        {
            get { return "http://127.0.0.1:" + Port + "/"; }
        }

        public void Start()
        {
            if (listener != null)
            {
                return;
            }
            Port = FreePort();
            listener = new HttpListener();
            listener.Prefixes.Add(Address);
            listener.Start();
            thread = new Thread(Serve) { IsBackground = true, Name = "GameServer" };
            thread.Start();
        }

        public void Stop()
        {
            if (listener == null)
            {
                return;
            }
            listener.Close();
            listener = null;
        }

        public void Dispose()
        {
            Stop();
        }

        /// <summary>Forgets every player, rank and notice.</summary>
        public void Clear()
        {
            lock (gate)
            {
                players.Clear();
                ranks.Clear();
                notices.Clear();
                lastID = 0;
                Write();
            }
        }

        /// <summary>Keeps the players, ranks and notices in the file from now on, starting from what it holds.</summary>
        public void KeepIn(string path)
        {
            lock (gate)
            {
                dataFile = path;
                players.Clear();
                ranks.Clear();
                notices.Clear();
                lastID = 0;
                if (File.Exists(path))
                {
                    Saved saved = JsonSerializer.Deserialize<Saved>(File.ReadAllText(path), JsonOptions);
                    foreach (var pair in saved.Players)
                    {
                        players[pair.Key] = pair.Value;
                    }
                    foreach (var pair in saved.Ranks)
                    {
                        ranks[pair.Key] = pair.Value;
                    }
                    lastID = saved.LastID;
                    notices.AddRange(saved.Notices ?? new List<Notice>());
                }
            }
        }

        private void Write()
        {
            if (dataFile != null)
            {
                var saved = new Saved { Players = players, Ranks = ranks, LastID = lastID, Notices = notices };
                File.WriteAllText(dataFile, JsonSerializer.Serialize(saved, JsonOptions));
            }
        }

        /// <summary>Adds the notice the game shows next.</summary>
        public void AddNotice(string adPage, string noticePage)
        {
            lock (gate)
            {
                notices.Add(new Notice { AdPage = adPage, NoticePage = noticePage });
                Write();
            }
        }

        private static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private void Serve()
        {
            HttpListener own = listener;
            while (own.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = own.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    string body;
                    using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    {
                        body = reader.ReadToEnd();
                    }
                    Dictionary<string, string> form = ParseForm(context.Request.ContentType, body);
                    string answer;
                    lock (gate)
                    {
                        answer = Answer(form);
                        if (!Asks.Contains(Field(form, "method")))
                        {
                            Write();
                        }
                    }
                    if (answer == null)
                    {
                        context.Response.StatusCode = 404;
                        answer = string.Empty;
                    }
                    byte[] bytes = Encoding.UTF8.GetBytes(answer);
                    context.Response.ContentType = "text/plain; charset=utf-8";
                    context.Response.ContentLength64 = bytes.Length;
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
                catch (Exception)
                {
                    context.Response.Abort();
                }
            }
        }

        private static Dictionary<string, string> ParseForm(string contentType, string body)
        {
            var form = new Dictionary<string, string>();
            if (contentType != null && contentType.StartsWith("multipart/form-data", StringComparison.OrdinalIgnoreCase))
            {
                string boundary = "--" + contentType.Substring(contentType.IndexOf("boundary=", StringComparison.OrdinalIgnoreCase) + 9).Trim('"');
                foreach (string part in body.Split(new[] { boundary }, StringSplitOptions.None))
                {
                    int split = part.IndexOf("\r\n\r\n", StringComparison.Ordinal);
                    int nameAt = part.IndexOf("name=", StringComparison.Ordinal);
                    if (split < 0 || nameAt < 0 || nameAt > split)
                    {
                        continue;
                    }
                    string name = part.Substring(nameAt + 5, split - nameAt - 5);
                    name = name.Split(';', '\r')[0].Trim().Trim('"');
                    string value = part.Substring(split + 4);
                    form[name] = value.EndsWith("\r\n") ? value.Substring(0, value.Length - 2) : value;
                }
                return form;
            }
            foreach (string pair in body.Split('&'))
            {
                if (pair.Length == 0)
                {
                    continue;
                }
                int eq = pair.IndexOf('=');
                string key = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
                form[key] = eq < 0 ? string.Empty : WebUtility.UrlDecode(pair.Substring(eq + 1));
            }
            return form;
        }

        private string Answer(Dictionary<string, string> form)
        {
            switch (Field(form, "method"))
            {
                case "GetTime":
                    return Clock().ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                case "GetServerVersion":
                    return VersionList();
                case "GetServerVersionAndLimitID":
                    // "serverVersion|limitID-clientVersion|roomVersion/clientVersion|roomVersion"
                    return (gameVersions.Length > 0 ? gameVersions[0] : "0") + "|" + LimitID + "-" + VersionList();
                case "GetNewID":
                    lastID++;
                    return lastID.ToString(CultureInfo.InvariantCulture);
                case "RegisterToServer":
                    return Register(form);
                case "UpdateVerificationCode":
                    {
                        Player player = Find(form);
                        if (player == null)
                        {
                            return "false";
                        }
                        player.VerificationCode = Field(form, "verificationCode");
                        return "true";
                    }
                case "GetPlayerAllData":
                    return AllData(form);
                case "UploadFriendList":
                    return Upload(form, p => p.FriendList = Unquote(Field(form, "friendList")));
                case "UploadMoneyAndDiamond":
                    return Upload(form, p =>
                    {
                        p.Money = Field(form, "money");
                        p.Diamond = Field(form, "diamond");
                    });
                case "UploadCharactersData":
                    return Upload(form, p => p.CharactersData = Unquote(Field(form, "charactersData")));
                case "UploadParachutesData":
                    return Upload(form, p => p.ParachutesData = Unquote(Field(form, "parachutesData")));
                case "UploadPetsData":
                    return Upload(form, p => p.PetsData = Unquote(Field(form, "petsData")));
                case "UploadBoxesData":
                    return Upload(form, p => p.BoxesData = Unquote(Field(form, "boxesData")));
                case "UploadPersonalData":
                    return Upload(form, p => p.PersonalData = Unquote(Field(form, "personalData")));
                case "UploadActiveValuelData":
                    return Upload(form, p => p.ActiveValueData = Unquote(Field(form, "activeValueData")));
                case "UploadVipLv":
                    return Upload(form, p => p.VipLv = Field(form, "vipLv"));
                case "UploadTotalPaymentAmount":
                    return Upload(form, p => p.TotalPaymentAmount = Field(form, "totalPaymentAmount"));
                case "UpdateKilledEnemyRank":
                    RankOf(Field(form, "id")).KilledEnemy = Number(Field(form, "killedEnemy"));
                    return NumberedList(r => r.KilledEnemy);
                case "UpdateSurvivedTimesRank":
                    RankOf(Field(form, "id")).SurvivedTimes = Number(Field(form, "survivedTimes"));
                    return NumberedList(r => r.SurvivedTimes);
                case "GetTodayBestRank":
                    Named(form).TodayChiJi = Number(Field(form, "chiji"));
                    return NamedList(r => r.TodayChiJi, RankListLength);
                case "GetMonthBestRank":
                    Named(form).MonthChiJi = Number(Field(form, "chiji"));
                    return NamedList(r => r.MonthChiJi, RankListLength);
                case "GetScoreBestRank":
                    Named(form).Score = Number(Field(form, "score"));
                    return NamedList(r => r.Score, RankListLength);
                case "GetTop10":
                    return NamedList(r => r.TodayChiJi, 10);
                case "GetAds_and_notice":
                    return NoticeText();
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// The latest notice, or none: "ad picture (wide)|ad picture (tall)||ad page (English)|ad page (Chinese)|notice
        /// picture (Chinese)|notice page (Chinese)|notice picture (English)|notice page (English)". Any other path
        /// of this server answers an empty picture.
        /// </summary>
        private string NoticeText()
        {
            if (notices.Count == 0)
            {
                return null;
            }
            Notice n = notices[notices.Count - 1];
            return string.Join("|", Address + "ad.png", Address + "ad.png", string.Empty, n.AdPage, n.AdPage,
                Address + "notice.png", n.NoticePage, Address + "notice.png", n.NoticePage);
        }

        private string VersionList()
        {
            return string.Join("/", gameVersions.Select(v => v + "|r" + v));
        }

        private string Register(Dictionary<string, string> form)
        {
            string phoneNum = Field(form, "phoneNum");
            if (players.ContainsKey(phoneNum))
            {
                return "false";
            }
            players[phoneNum] = new Player
            {
                PhoneNum = phoneNum,
                VerificationCode = Field(form, "verificationCode"),
                ID = Field(form, "ID"),
                NickName = Unquote(Field(form, "nickName")),
                Money = Field(form, "money"),
                Diamond = Field(form, "diamond"),
                FriendList = Unquote(Field(form, "friendList")),
                CharactersData = Unquote(Field(form, "charactersData")),
                ParachutesData = Unquote(Field(form, "parachutesData")),
                PetsData = Unquote(Field(form, "petsData")),
                BoxesData = Unquote(Field(form, "boxesData")),
                PersonalData = Unquote(Field(form, "personalData")),
                ActiveValueData = Unquote(Field(form, "activeValuelData")),
                VipLv = Field(form, "vipLv"),
                TotalPaymentAmount = Field(form, "totalPaymentAmount")
            };
            return "true";
        }

        /// <summary>The account moves to the asking device: its verification code becomes the stored one.</summary>
        private string AllData(Dictionary<string, string> form)
        {
            Player p = Find(form);
            if (p == null)
            {
                return string.Empty;
            }
            p.VerificationCode = Field(form, "verificationCode");
            return string.Join("}", new[]
            {
                p.PhoneNum, p.ID, p.NickName, p.Money, p.Diamond, p.VerificationCode, p.FriendList, p.CharactersData,
                p.ParachutesData, p.PetsData, p.BoxesData, p.PersonalData, p.ActiveValueData, p.VipLv, p.TotalPaymentAmount
            });
        }

        /// <summary>"false" when the code is not the account's own any more: another device has logged in.</summary>
        private string Upload(Dictionary<string, string> form, Action<Player> store)
        {
            Player player = Find(form);
            if (player == null || player.VerificationCode != Field(form, "verificationCode"))
            {
                return "false";
            }
            store(player);
            return "true";
        }

        private Player Find(Dictionary<string, string> form)
        {
            Player player;
            players.TryGetValue(Field(form, "phoneNum"), out player);
            return player;
        }

        private Rank RankOf(string id)
        {
            Rank rank;
            if (!ranks.TryGetValue(id, out rank))
            {
                rank = new Rank { ID = id };
                ranks[id] = rank;
            }
            return rank;
        }

        private Rank Named(Dictionary<string, string> form)
        {
            Rank rank = RankOf(Field(form, "id"));
            rank.Name = Field(form, "name");
            return rank;
        }

        private IEnumerable<Rank> Sorted(Func<Rank, int?> value)
        {
            return ranks.Values.Where(r => r.ID.Length > 0 && value(r) != null)
                .OrderByDescending(value).ThenBy(r => r.ID, StringComparer.Ordinal);
        }

        /// <summary>"rank|id|value/" records.</summary>
        private string NumberedList(Func<Rank, int?> value)
        {
            var text = new StringBuilder();
            int number = 0;
            foreach (Rank r in Sorted(value).Take(RankListLength))
            {
                number++;
                text.Append(number).Append('|').Append(r.ID).Append('|').Append(value(r)).Append('/');
            }
            return text.ToString();
        }

        /// <summary>"id|name|value/" records.</summary>
        private string NamedList(Func<Rank, int?> value, int length)
        {
            var text = new StringBuilder();
            foreach (Rank r in Sorted(value).Take(length))
            {
                text.Append(r.ID).Append('|').Append(r.Name).Append('|').Append(value(r)).Append('/');
            }
            return text.ToString();
        }

        private static string Field(Dictionary<string, string> form, string name)
        {
            string value;
            return form.TryGetValue(name, out value) ? value : string.Empty;
        }

        /// <summary>Text fields arrive as SQL literals, '...'.</summary>
        private static string Unquote(string value)
        {
            if (value.Length >= 2 && value[0] == '\'' && value[value.Length - 1] == '\'')
            {
                return value.Substring(1, value.Length - 2);
            }
            return value;
        }

        private static int Number(string value)
        {
            int number;
            int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out number);
            return number;
        }
    }
}
