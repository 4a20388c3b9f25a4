// Stand-in for the vendor's SMS reminder web service (the 11 *.php calls of src/Server.cs), which can't be had
// here. A small working replacement on 127.0.0.1 that keeps country codes, accounts and their appointment
// reminders in memory and answers in the line formats that Server.cs parses. It sends no SMS (the SMS gateway is
// not rebuilt), so an account's used count stays as it is. Every account it makes is a trial (subscription type 1)
// with TrialSMS messages and TrialDays days from its creation; it never reports a paid plan. Only a test's own
// call (SetSubscription) may change those values.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

namespace SmsServiceStandIn
{
    public class SmsService : IDisposable
    {
        public const int TrialSMS = 10;
        public const int TrialDays = 30;
        public const string LatestVersion = "1.0.0";

        private const string WrongAccount = "S:0\nE:Wrong username or password";
        private const string UnknownAppointment = "S:0\nE:Unknown appointment";

        // id, name, dialling code
        private static readonly string[] Countries =
        {
            "1", "Germany", "49", "2", "United States", "1", "3", "United Kingdom", "44", "4", "France", "33",
            "5", "Austria", "43", "6", "Switzerland", "41", "7", "Netherlands", "31", "8", "Ireland", "353",
            "9", "Portugal", "351", "10", "Brazil", "55", "11", "Jamaica", "1876",
        };

        private class Account
        {
            public string Password, Email, Phone, Country, DateFormat, TimeFormat;
            public string Message = "";
            public string Delay = "24";
            public int SubscriptionType = 1;
            public int UsedSMS;
            public DateTime EndDate;
            public Dictionary<string, NameValueCollection> Reminders = new Dictionary<string, NameValueCollection>();
        }

        private readonly Dictionary<string, Account> _accounts = new Dictionary<string, Account>();
        private readonly HttpListener _listener = new HttpListener();

        public SmsService(int port)
        {
            Url = "http://127.0.0.1:" + port + "/service/";
            _listener.Prefixes.Add(Url);
            _listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public string Url { get; private set; }

        public void Dispose()
        {
            _listener.Close();
        }

        /// <summary>For tests only: the values that end a trial, or another plan.</summary>
        public void SetSubscription(string username, int subscriptionType, int usedSMS, DateTime endDate)
        {
            lock (_accounts)
            {
                Account account = _accounts[username];
                account.SubscriptionType = subscriptionType;
                account.UsedSMS = usedSMS;
                account.EndDate = endDate;
            }
        }

        /// <summary>The fields stored for an appointment's reminder, or null where there is none.</summary>
        public NameValueCollection Reminder(string username, string entryID)
        {
            lock (_accounts)
            {
                NameValueCollection reminder;
                _accounts[username].Reminders.TryGetValue(entryID, out reminder);
                return reminder;
            }
        }

        private void Listen()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                NameValueCollection fields = new NameValueCollection(context.Request.QueryString);
                using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    fields.Add(HttpUtility.ParseQueryString(reader.ReadToEnd()));
                }
                string answer;
                lock (_accounts)
                {
                    answer = Answer(Path.GetFileName(context.Request.Url.AbsolutePath), fields);
                }
                context.Response.StatusCode = answer == null ? 404 : 200;
                byte[] body = Encoding.UTF8.GetBytes(answer ?? "");
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        private string Answer(string page, NameValueCollection f)
        {
            switch (page)
            {
                case "getcountry.php":
                    return string.Join("\n", Countries) + "\n";
                case "createaccount.php":
                    return CreateAccount(f);
                case "retrievepassword.php":
                    foreach (KeyValuePair<string, Account> account in _accounts)
                    {
                        if (account.Key == f["e"] || account.Value.Email == f["e"])
                            return "S:1";
                    }
                    return "S:0\nE:Unknown username or e-mail";
            }
            Account user = SignIn(f);
            if (page == "getdata.php")
                return user == null ? "ERROR\nE:Wrong username or password" : Data(f["u"], user);
            if (user == null)
                return WrongAccount;
            switch (page)
            {
                case "setdata.php":
                    user.Phone = f["t"];
                    user.Email = f["e"];
                    user.Delay = f["d"];
                    user.Message = f["m"];
                    user.Country = f["c"];
                    user.DateFormat = f["df"];
                    user.TimeFormat = f["tf"];
                    return "S:1";
                case "getappointmentdata.php":
                    NameValueCollection reminder;
                    if (!user.Reminders.TryGetValue(f["id"], out reminder))
                        return UnknownAppointment;
                    return "S:1\n" + reminder["m"] + "\n" + reminder["d"] + "\n" + reminder["t"];
                case "updateappointment.php":
                case "updaterappointment.php":
                    user.Reminders[f["id"]] = Fields(f);
                    return "S:1";
                case "updateappointmenttime.php":
                case "updaterappointmenttime.php":
                    if (!user.Reminders.ContainsKey(f["id"]))
                        return UnknownAppointment;
                    NameValueCollection times = Fields(f);
                    foreach (string key in times)
                        user.Reminders[f["id"]][key] = times[key];
                    return "S:1";
                case "deleteappointment.php":
                    return user.Reminders.Remove(f["id"]) ? "S:1" : UnknownAppointment;
            }
            return null;
        }

        private string CreateAccount(NameValueCollection f)
        {
            if (string.IsNullOrEmpty(f["u"]) || _accounts.ContainsKey(f["u"]))
                return "S:0\nE:This username is already taken";
            _accounts[f["u"]] = new Account
            {
                Password = f["p"], Email = f["e"], Phone = f["t"], Country = f["c"],
                DateFormat = f["df"], TimeFormat = f["tf"], EndDate = DateTime.Today.AddDays(TrialDays),
            };
            return "S:1\nM:Account created";
        }

        private Account SignIn(NameValueCollection f)
        {
            Account account;
            if (f["u"] == null || !_accounts.TryGetValue(f["u"], out account) || account.Password != f["p"])
                return null;
            return account;
        }

        private string Data(string username, Account a)
        {
            return string.Join("\n", "S:1", username, a.Email, a.SubscriptionType, TrialSMS, a.UsedSMS,
                a.Message.Replace("\n", " "), a.Delay, a.Phone, a.EndDate.ToString("yyyy-MM-dd"), a.Country,
                Url + "account.php", a.DateFormat, a.TimeFormat, LatestVersion, 1, 1, 1, 1);
        }

        /// <summary>What a reminder keeps of a request: all but the credentials.</summary>
        private static NameValueCollection Fields(NameValueCollection f)
        {
            NameValueCollection fields = new NameValueCollection(f);
            fields.Remove("u");
            fields.Remove("p");
            return fields;
        }
    }
}
