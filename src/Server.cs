/*
 * Carries every exchange between the add-in and a remote PHP service: account creation, password
 * retrieval, profile download and upload, the country list, and syncing appointment reminders.
 * Profile values sit in static fields, and most public getters call Init, which runs GetData while
 * _email is still empty. Responses are newline-separated text whose first line often carries an
 * "S:0" or "S:1" status. A WebException in most request methods sets a shared offline flag through
 * SetOffline, and each request first calls CheckOffline, which probes the server while that flag
 * is set. The appointment methods reuse the _username and _password that GetData or SetData last
 * loaded from the registry.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Web;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using Outlook = Microsoft.Office.Interop.Outlook;
using System.Text;

namespace Appointment
{
    public class Server
    {
        //URL da pagina onde estah o arquivo php no servidor
        private static string ROOTURL => Registry.GetString("ServerUrl", "https://textreminder.example/service/");

        /// <summary>
        /// GetData fills this instance in place through FromString. SetData replaces it with the
        /// caller's object.
        /// </summary>
        static PhoneNumber _number = new PhoneNumber();
        /// <summary>
        /// Chosen by matching a country id against _countryCodes. It keeps its previous value, null
        /// at first, when no entry matches. If several entries share an id, the last match wins.
        /// </summary>
        static CountryCodeData _defaultCountry;
        /// <summary>
        /// Numeric plan code from the server. SubscriptionTypeAsText maps 0 to 5 to resource text,
        /// and TrialOver treats 1 as the limited plan.
        /// </summary>
        static int _subscriptionType;
        /// <summary>
        /// SMS quota. TrialOver compares _usedSMS against this value.
        /// </summary>
        static int _totalSMS;
        static int _usedSMS;

        static int _defaultDelay;
        static string _defaultMessage;
        static string _username;
        static string _password;
        
        /// <summary>
        /// Also acts as the "data loaded" marker. Init skips GetData only once this is non-empty,
        /// so a server that returns an empty email makes every Init-calling getter try GetData
        /// again.
        /// </summary>
        static string _email = "";
        /// <summary>
        /// TrialOver reads this by fixed positions: characters 0 to 3 are the year, 5 to 6 the
        /// month, and 8 to 9 the day.
        /// </summary>
        static string _endSubscription;
        static string _accountUrl = "";
        
        static bool _showLastVersion;
        static bool _showAccountButton;
        static bool _showLastSMSLink;
        static bool _showSettings;
        /// <summary>
        /// Starts true. GetData sets it false whenever the server's version string differs from the
        /// VersionNumber resource.
        /// </summary>
        static bool _usingLastVersion = true;
        /// <summary>
        /// Format codes sent to the server as "df" and "tf" and stored back from GetData or
        /// SetData.
        /// </summary>
        static int _dateFormat = 0;
        static int _timeFormat = 0;

        public static PhoneNumber PhoneNumber
        {
            // Calling this getter can block on a network request, because Init may run GetData.
            get { Init(); return _number; }
        }
        public static bool ShowSettings
        {
            // No Init call here, unlike the profile getters.
            get { return _showSettings; }
        }
        public static bool ShowLastVersion
        {
            get { return _showLastVersion; }
        }
        public static bool ShowAccountButton
        {
            get { return _showAccountButton; }
        }
        public static bool ShowLastSMSLink
        {
            get { return _showLastSMSLink; }
        }
        public static bool UsingLastVersion
        {
            get { return _usingLastVersion; }
        }
        public static string Email
        {
            get { Init(); return _email; }
        }
        public static string AccountUrl
        {
            get { Init(); return _accountUrl; }
        }
        public static CountryCodeData DefaultCountry
        {
            get { Init(); return _defaultCountry; }
        }
        public static int SubscriptionType
        {
            get { Init(); return _subscriptionType; }
        }
        public static int DateFormat
        {
            get { Init(); return _dateFormat; }
        }
        public static int TimeFormat
        {
            get { Init(); return _timeFormat; }
        }
        public static string SubscriptionTypeAsText
        {
            get
            {
                Init();
                // Codes outside 0 to 5 fall through to the empty string at the end.
                if(_subscriptionType == 0)
                    return Appointment.Properties.Resources.SubscriptionType0;
                else if(_subscriptionType == 1)
                    return Appointment.Properties.Resources.SubscriptionType1;
                else if (_subscriptionType == 2)
                    return Appointment.Properties.Resources.SubscriptionType2;
                else if (_subscriptionType == 3)
                    return Appointment.Properties.Resources.SubscriptionType3;
                else if (_subscriptionType == 4)
                    return Appointment.Properties.Resources.SubscriptionType4;
                else if (_subscriptionType == 5)
                    return Appointment.Properties.Resources.SubscriptionType5;
                return "";
            }
        }
        public static string DefaultMessage
        {
            get { Init(); return _defaultMessage; }
        }
        public static int DefaultDelay
        {
            get { Init(); return _defaultDelay; }
        }
        public static int UsedSMS
        {
            get { Init(); return _usedSMS; }
        }
        public static int TotalSMS
        {
            get { Init(); return _totalSMS; }
        }
        public static bool TrialOver
        {
            get
            {
                //Retorna se a conta de plugin eh de teste e soh tem sms disponivel
                //no intervalo de tempo ou na quantidade

                Log.Write("TrialOver get start");
                Init();

                Log.Write("Subs type:" + _subscriptionType.ToString());
                // Only subscription type 1 can be reported as over. Every other type returns false
                // before the quota or date is examined.
                if (_subscriptionType != 1)
                    return false;

                Log.Write("Used SMS:" + _usedSMS.ToString());
                Log.Write("Total SMS:" + _totalSMS.ToString());
                // An exhausted quota ends the trial regardless of the date.
                if (_usedSMS >= _totalSMS)
                    return true;
                Log.Write("End date:" + _endSubscription);
                
                // Substring and int.Parse throw if the stored string is shorter than ten
                // characters or not numeric at these positions. Nothing in this getter catches
                // that.
                int eYear = int.Parse(_endSubscription.Substring(0, 4));
                int eMonth = int.Parse(_endSubscription.Substring(5, 2));
                int eDay = int.Parse(_endSubscription.Substring(8, 2));

                int year, month, day;
                year = DateTime.Now.Year;
                month = DateTime.Now.Month;
                day = DateTime.Now.Day;
                // Compares year, then month, then day, so the end day itself still counts as
                // active. For example, with end month 6, day 10 in the current year: today month
                // 6, day 10 gives false, and month 6, day 11 gives true.
                if (year > eYear)
                    return true;
                else if (year < eYear)
                    return false;
                if (month > eMonth)
                    return true;
                else if (month < eMonth)
                    return false;
                if (day > eDay)
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// One entry from getcountry.php. ToString yields "name (code)", which is how the entry
        /// appears wherever the list is shown as text.
        /// </summary>
        public class CountryCodeData
        {
            public string _country;
            public string _code;
            public int _id;

            public override string ToString()
            {
                return _country + " (" + _code + ")";
            }
        }
        
        /// <summary>
        /// Shared cache filled by GetCCData. GetCountryCodes, GetData and SetData all read it.
        /// </summary>
        private static List<CountryCodeData> _countryCodes = new List<CountryCodeData>();

        //Retorna lista com os paises e codigos armazenados
        public static List<CountryCodeData> GetCountryCodes()
        {
            // An empty list triggers a download. If that download fails, the list stays empty and
            // the next call retries.
            if (_countryCodes.Count == 0)
            {
                GetCCData();
            }
            return _countryCodes;
        }

        private static void Init()
        {
            // Process-wide setting applied on every Init call. Only Init sets it, so requests made
            // before any Init-calling getter use whatever protocol setting the process already
            // had.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            //Se nao tiver nenhuma informacao salva forca pegar dados
            if (Server._email != "")
            {
                return;
            }

            // GetData's success flag is ignored. On failure the fields simply keep their previous
            // values.
            GetData();
        }

        //Pede para o servidor trocar a senha da conta
        //Retorna erro se falhar
        public static string ForgotPassword(string username_or_email)
        {
            // Returns a fixed English text while offline, not a resource string. Unlike most
            // methods here, a WebException in this method does not switch the offline flag.
            if (CheckOffline())
                return "SMS Appointment Server offline";
            string getString;
            WebClient client;
            byte[] response;
            string result;
            string[] results;
            string ret;
            try
            {
                Log.Write("ForgotPassword start");
                getString = 
                    "?e=" + HttpUtility.UrlEncode(username_or_email);

                client = new WebClient();
                response = client.DownloadData(ROOTURL + "retrievepassword.php" + getString);

                result = UTF8Encoding.UTF8.GetString(response);
                Log.Write("Result: " + result);
                results = result.Split('\n');

                // Expected reply is a status line, then a message line. "S:1" means success and
                // returns an empty string. "S:0" with a second line returns that line as the
                // error. For example, "S:0\nUser not found" returns "User not found".
                if (results.Length > 0 && results[0].Contains("S:1"))
                    ret = "";
                else if (results.Length >= 2 && results[0].Contains("S:0"))
                    ret = results[1];
                else if (results.Length < 2)
                {
                    Log.Write("ForgotPassword unknown error");
                    ret = Appointment.Properties.Resources.UnknownProblem;
                }
                else
                {
                    Log.Write("ForgotPassword unknown error 2");
                    return Appointment.Properties.Resources.UnknownProblem;
                }
            }
            catch (Exception e)
            {
                Log.Write("ForgotPassword error");
                Log.Write(e);
                // Any exception, including network failures, is turned into its message text for
                // the caller to show.
                ret = e.Message;
            }
            return ret;
        }

        //Pede para o servidor criar uma conta com as informacoes passadas
        //Retorna erro se nao conseguir criar
        //Retorna vazio se for criado com sucesso
        public static string CreateAccount(string username, string password, 
            string email, PhoneNumber n, int cid, int dateFormat, int timeFormat)
        {
            // Returns an empty string on success and error text otherwise, following the same
            // convention as ForgotPassword and SetData.
            if (CheckOffline())
                return "SMS Appointment Server offline";

            string getString;
            WebClient client;
            byte[] response;
            string result;
            string[] results;
            string ret;
            try
            {
                Log.Write("Create account start");
                getString =
                    "?u=" + HttpUtility.UrlEncode(username) + 
                    "&p=" + HttpUtility.UrlEncode(password);
                getString +=
                    "&e=" + HttpUtility.UrlEncode(email);
                getString +=
                    "&t=" + HttpUtility.UrlEncode(n.Number);
                getString +=
                    "&c=" + HttpUtility.UrlEncode(cid.ToString());
                getString +=
                    "&df=" + HttpUtility.UrlEncode(dateFormat.ToString());
                getString +=
                    "&tf=" + HttpUtility.UrlEncode(timeFormat.ToString());

                // HidePassword masks the "&p=" value so the log holds the query without the
                // password.
                Log.Write("string:" + HidePassword(getString));

                client = new WebClient();
                response = client.DownloadData(ROOTURL + "createaccount.php" + getString);

                result = UTF8Encoding.UTF8.GetString(response);
                Log.Write("Result: " + result);
                results = result.Split('\n');
                //STATUS\nMESSAGE

                if (results.Length >= 2 && results[0].Contains("S:0"))
                {
                    ret = results[1];
                }
                else if (results.Length == 0 || results[0].Contains("S:0"))
                {
                    ret = Appointment.Properties.Resources.UnknownProblem;
                }
                else
                {
                    Log.Write("Create account end");
                    ret = "";
                }
            }
            catch (Exception e)
            {
                Log.Write("Create account error");
                Log.Write(e);
                ret = e.Message;
            }
            return ret;
        }

        //Faz upload da informacoes passadas
        public static string SetData(PhoneNumber n, string email, string message, 
            int delay, int cid, int dateFormat, int timeFormat)
        {
            if (CheckOffline())
                return "SMS Appointment Server offline";

            string getString;
            WebClient client;
            byte[] response;
            string result;
            string[] results;
            string ret;
            try
            {
                Log.Write("SetData start");
                // Credentials are reloaded from the registry on each call. This also refreshes the
                // cached pair that the appointment methods send later.
                Server._username = Registry.GetString("Username", "");
                Server._password = Registry.GetString("Password", "");
                getString = 
                    "?u=" + HttpUtility.UrlEncode(_username) + 
                    "&p=" + HttpUtility.UrlEncode(_password);
                getString +=
                    "&t=" + HttpUtility.UrlEncode(n.Number);
                getString += 
                    "&e=" + HttpUtility.UrlEncode(email);
                getString += 
                    "&d=" + HttpUtility.UrlEncode(delay.ToString());
                getString += 
                    "&m=" + HttpUtility.UrlEncode(message);
                getString += 
                    "&c=" + HttpUtility.UrlEncode(cid.ToString());
                getString +=
                    "&df=" + HttpUtility.UrlEncode(dateFormat.ToString());
                getString +=
                    "&tf=" + HttpUtility.UrlEncode(timeFormat.ToString());

                Log.Write("GetString: " + HidePassword(getString));
                // The query string is built and logged first, but nothing is sent when no username
                // is stored.
                if (_username == "")
                {
                    ret = Appointment.Properties.Resources.UsernameOrPasswordNotFound;
                }
                else
                {
                    client = new WebClient();
                    response = client.DownloadData(ROOTURL + "setdata.php" + getString);

                   result = UTF8Encoding.UTF8.GetString(response);
                    Log.Write("Result: " + result);
                    results = result.Split('\n');
                    //STATUS\nMESSAGE

                    if (results.Length > 1 && results[0].Contains("S:0"))
                    {
                        ret = results[1];
                        
                    }
                    else if (results.Length == 0)
                    {
                        ret = Appointment.Properties.Resources.UnknownProblem;
                    }
                    else
                    {
                        // On success, local fields are set to the values just sent, so the getters
                        // reflect them without another download.
                        _email = email;
                        _number = n;
                        _defaultMessage = message;
                        _defaultDelay = delay;
                        _dateFormat = dateFormat;
                        _timeFormat = timeFormat;

                        // The default country changes only if cid matches an entry already in the
                        // cached list. If the list is empty, the old country stays.
                        foreach(CountryCodeData ccData in _countryCodes)
                        {
                            if(ccData._id == cid)
                            {
                                _defaultCountry = ccData;
                            }
                        }

                        Log.Write("SetData end");
                        ret = "";
                    }
                }
            }
            catch (Exception e)
            {
                Log.Write("SetData error");
                Log.Write(e);
                // Network failures switch the plugin offline. Other errors only return their
                // message.
                if(e is WebException)
                {
                    SetOffline();
                }
                ret = e.Message;
            }
            return ret;
        }

        //Baixa informacoes do servidor
        public static bool GetData()
        {
            if (CheckOffline())
                return false;

            WebClient client;
            string url;
            byte[] response;
            string result;
            string[] results;
            int cid;
            string version;
            try
            {
                Log.Write("GetData start");
                Server._username = Registry.GetString("Username", "");
                Server._password = Registry.GetString("Password", "");
                // With no stored username, returns false without touching the network, so Init
                // leaves every field unset.
                if (_username == "")
                {
                    return false;
                }
                client = new WebClient();
                url = ROOTURL + "getdata.php" +
                    "?u=" + HttpUtility.UrlEncode(_username) +
                    "&p=" + HttpUtility.UrlEncode(_password) +
                    "&v=" + HttpUtility.UrlEncode(Appointment.Properties.Resources.VersionNumber);
                // Logged with the password masked, because the URL carries credentials and the
                // version.
                Log.Write("url: " + HidePassword(url));
                response = client.DownloadData(url);

                result = UTF8Encoding.UTF8.GetString(response);
                Log.Write("download: " + result);
                results = result.Split('\n');
                if (results.Length < 19 || results[0].Contains("ERROR") )
                {
                    return false;
                }
                else
                { 
                    // _email is assigned before any int.Parse, so a parse failure further down
                    // still leaves Init treating the data as loaded.
                    _email = results[2].Trim();
                    _subscriptionType = int.Parse(results[3].Trim());
                    _totalSMS = int.Parse(results[4].Trim());
                    _usedSMS = int.Parse(results[5].Trim());
                    _defaultMessage = results[6].Trim();
                    _defaultDelay = int.Parse(results[7].Trim());
                    _endSubscription = results[9].Trim();
                    cid = int.Parse(results[10].Trim());
                    _accountUrl = results[11].Trim();
                    _dateFormat = int.Parse(results[12].Trim());
                    _timeFormat = int.Parse(results[13].Trim());
                    
                    version = results[14].Trim();
                    // Any difference counts, whether the server's version is newer or older.
                    if (version != Appointment.Properties.Resources.VersionNumber)
                        _usingLastVersion = false;
                    else
                        _usingLastVersion = true;

                    // A flag is true only for the integer 1. Any other integer gives false, and
                    // non-numeric text throws into the catch below.
                    _showLastVersion = int.Parse(results[15].Trim()) == 1;
                    _showAccountButton = int.Parse(results[16].Trim()) == 1;
                    _showLastSMSLink = int.Parse(results[17].Trim()) == 1;
                    _showSettings = int.Parse(results[18].Trim()) == 1;

                    // The country list must be present before the cid can be resolved to a
                    // CountryCodeData.
                    if (_countryCodes.Count == 0)
                    {
                        GetCCData();
                    }
                    foreach (CountryCodeData ccData in _countryCodes)
                    {
                        if (ccData._id == cid)
                        {
                            _defaultCountry = ccData;
                        }
                    }
                    // Parsed after the country lookup because FromString takes the resolved
                    // country, which can still be null if no id matched.
                    _number.FromString(results[8].Trim(), _defaultCountry);
                    
                    Log.Write("GetData end");
                }
            }
            catch (Exception e)
            {
                Log.Write("GetData error");
                Log.Write(e);
                // Parse and format errors are shown to the user in a message box. Network errors
                // switch the offline mode instead.
                if (e is WebException)
                {
                    SetOffline();
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(Appointment.Properties.Resources.ErrorRetrievingInformation +
                       e.Message);
                }
                return false;
            }
            return true;
        }

        //Baixa lista de paises do servidor
        public static void GetCCData()
        {
            if (CheckOffline())
                return;

            try
            {
                // Expected reply is a flat list of triplets: id, name and dialing code, one value
                // per line.
                Log.Write("GetCCData start");
                WebClient client = new WebClient();
                byte[] response = client.DownloadData(ROOTURL + "getcountry.php");

                string result = UTF8Encoding.UTF8.GetString(response);
                Log.Write("download: " + result);
                string[] results = result.Split('\n');
                int resultCount = results.Length;
                int i;
                // Cleared only after the download succeeds, so a network failure keeps the
                // previous entries.
                _countryCodes.Clear();

                //countryId\ncountryname\ncountrycode\n
                for (i = 0; i < resultCount - 2; i += 3)
                {
                    CountryCodeData d = new CountryCodeData();
                    // A non-numeric id throws after Clear, leaving only the entries added before
                    // it.
                    d._id = int.Parse(results[i].Trim());
                    d._country = results[i + 1].Trim();
                    d._code = results[i + 2].Trim();
                    _countryCodes.Add(d);
                }
                // Sorted by country name with string.CompareTo, which uses the current culture.
                _countryCodes.Sort(new CountryCodeSorter());
                Log.Write("GetCCData end");
            }
            catch (Exception e)
            {
                Log.Write("GetCCData error");
                Log.Write(e);
                if (e is WebException)
                {
                    SetOffline();
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(Appointment.Properties.Resources.ErrorRetrievingInformation +
                        e.Message);
                }
            }
        }

        //Retorna se o plugin esta configurado
        //Usado para o botÃ£o de configuracao que eh diferente caso nao tenha
        //configurado
        public static bool IsConnected()
        {
            Log.Write("IsConnected start");
            // The "void" default tells a missing key apart from a stored empty string. A stored
            // empty username passes this check, but then GetData returns false without any
            // request, Email stays empty, and the method returns false at the next check.
            if (Registry.GetString("Username", "void") == "void")
            {
                Log.Write("IsConnected end(1)");
                return false;
            }
            // Reading Email calls Init, so this check can trigger a full GetData download.
            if (Server.Email == "")
            {
                Log.Write("IsConnected end(2)");
                return false;
            }
            Log.Write("IsConnected end(3)");
            return true;
        }

        //Funcao que trata a execucao de urls
        public static void OpenURL(string url)
        {
            try
            {
                // Lets the shell open the URL with its default handler. On failure it tries two
                // browser executables in turn, and any remaining failure is swallowed with no
                // message.
                Process.Start(url);
            }
            catch (System.Exception)
            {
                try
                {
                    System.Diagnostics.Process.Start("iexplore.exe", url);
                }
                catch (System.Exception)
                {
                    try
                    {
                        System.Diagnostics.Process.Start("firefox.exe", url);
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Holds the reminder settings GetAppointmentData returns for one appointment: message
        /// text, delay and target numbers.
        /// </summary>
        public class AppointmentData
        {
            public string _message = "";
            public int _delay;
            public List<PhoneNumber> _numbers = new List<PhoneNumber>();

            /// <summary>
            /// Every number is followed by ";", including the last one. Two numbers A and B give
            /// "A;B;", and an empty list gives "".
            /// </summary>
            public string GetNumberAsString()
            {
                int i;
                string nm = "";
                for (i = 0; i < _numbers.Count; i++)
                {
                    nm += _numbers[i].Number + ";";
                }
                return nm;
            }

            /// <summary>
            /// Log-friendly dump that lists the numbers after the count, in the same "number;"
            /// form.
            /// </summary>
            public override string ToString()
            {
                int i;
                string nm = "---AppointmentData---  message: " + _message + " delay: " +
                    _delay.ToString() + " phone numbers count: " + _numbers.Count;

                for (i = 0; i < _numbers.Count; i++)
                {
                    nm += _numbers[i].Number + ";";
                }
                return nm;
            }
        }

        //retrieve phone, and message for an appointment from our DB
        public static AppointmentData GetAppointmentData(string entryID)
        {
            Log.Write("GetAppointmentData start");

            // Returns null when offline, when no username is cached, on any exception, and when
            // the reply is not used.
            if (CheckOffline())
                return null;

            AppointmentData data = new AppointmentData();
            string getString;
            WebClient client;
            byte[] response;
            string result;
            string[] results;

            int i;
            try
            {
                // Uses the cached credentials without reading the registry, so it relies on
                // GetData or SetData having loaded them.
                getString =
                    "?u=" + HttpUtility.UrlEncode(_username) +
                    "&p=" + HttpUtility.UrlEncode(_password);
                getString +=
                    "&id=" + HttpUtility.UrlEncode(entryID);

                Log.Write("getString: " + HidePassword(getString));
                if (_username == "")
                    return null;
                client = new WebClient();
                response = client.DownloadData(ROOTURL + "getappointmentdata.php" + getString);

                result = UTF8Encoding.UTF8.GetString(response);
                Log.Write("download: " + result);
                results = result.Split('\n');
                //STATUS\nMESSAGE
                if (results.Length >= 4 || results[0].Contains("S:0"))
                {
                    data._message = results[1].Trim();
                    data._delay = int.Parse(results[2].Trim());
                    string nm = results[3].Trim();
                    string[] nms = nm.Split(';');
                    for (i = 0; i < nms.Length; i++)
                    {
                        PhoneNumber n = new PhoneNumber();
                        // Empty segments are skipped, so a trailing ";" like the one
                        // GetNumberAsString produces adds no blank number.
                        if (nms[i].Trim() != "")
                        {
                            n.FromString(nms[i], false);
                            data._numbers.Add(n);
                        }
                    }
                    
                    Log.Write("GetAppointmentData end");
                    return data;
                }
                else if (results.Length == 0)
                {
                    Log.Write("GetAppointmentData end (2)");
                    return null;
                }
                Log.Write("GetAppointmentData end (3)");
            }
            catch (Exception e)
            {
                Log.Write("GetAppointmentData error");
                Log.Write(e);
                if (e is WebException)
                {
                    SetOffline();
                }
                // Any failure, including an unparseable delay, yields null. Only a WebException
                // also switches the offline mode.
                return null;
            }
            return null;
        }

        //Atualiza appointments recorrentes
        public static void UpdateRAppointmentTime(ref Outlook.AppointmentItem appointment)
        {
            try
            {
                Log.Write("UpdateRAppointmentTime start");

                if (CheckOffline())
                    return;

                // The pattern, each exception and each exception's item are COM objects, released
                // explicitly with Marshal.ReleaseComObject once read.
                Outlook.RecurrencePattern rp = appointment.GetRecurrencePattern();
                HttpWebRequest webRequest = 
                    (HttpWebRequest)WebRequest.Create(ROOTURL + "updaterappointmenttime.php");
                // The timeout is ten seconds, in milliseconds. A slow server raises a
                // WebException, which switches the plugin offline in the catch.
                webRequest.Timeout = 10000;
                webRequest.UserAgent = "LanreRa";
                webRequest.Method = "POST";
                webRequest.ContentType = "application/x-www-form-urlencoded";
                string postString;
                postString =
                    "u=" + HttpUtility.UrlEncode(_username) + 
                    "&p=" + HttpUtility.UrlEncode(_password);
                // The appointment's EntryID is the key the server uses for this series.
                postString += 
                    "&id=" + HttpUtility.UrlEncode(appointment.EntryID);
                string sdate, ldate;
                
                postString += 
                    "&rtype=" + HttpUtility.UrlEncode(rp.RecurrenceType.ToString());
                postString += 
                    "&rinterval=" + HttpUtility.UrlEncode(rp.Interval.ToString());
                postString += 
                    "&rinstance=" + HttpUtility.UrlEncode(rp.Instance.ToString());
                postString += 
                    "&rdayofweekmask=" + HttpUtility.UrlEncode(rp.DayOfWeekMask.ToString());
                postString += 
                    "&rhasendtime=" + HttpUtility.UrlEncode(rp.NoEndDate.Equals(false).ToString());
                postString += 
                    "&roccurences=" + HttpUtility.UrlEncode(rp.Occurrences.ToString());
                // The series start is sent both in UTC and in local time, in the sortable 24-hour
                // "yyyy-MM-dd HH:mm:ss" form.
                sdate = appointment.Start.ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss");
                ldate = appointment.Start.ToString("yyyy-MM-dd HH:mm:ss");
                postString += 
                    "&rdate=" + HttpUtility.UrlEncode(sdate);
                postString += 
                    "&rldate=" + HttpUtility.UrlEncode(ldate);

                //Processando excecoes
                int nexceptions = rp.Exceptions.Count;
                int i;
                postString += 
                    "&rnexceptions=" + HttpUtility.UrlEncode(nexceptions.ToString());
                string exceptionLines = "";
                // The Outlook Exceptions collection is 1-based, hence Item(i + 1).
                for (i = 0; i < nexceptions; i++)
                {
                    Outlook.Exception ex = rp.Exceptions.Item(i + 1);
                    bool deleted = ex.Deleted;
                    string originalDate, originalLocalDate;
                    string startTime, localStartTime;
                    originalDate = ex.OriginalDate.ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss");
                    originalLocalDate = ex.OriginalDate.ToString("yyyy-MM-dd HH:mm:ss");
                    startTime = "";
                    localStartTime = "";
                    // Only exceptions that were not deleted have their moved start read from the
                    // exception item. A deleted occurrence sends empty start fields.
                    if (!deleted)
                    {
                        Outlook.AppointmentItem exceptionItem = ex.AppointmentItem;
                        startTime = exceptionItem.Start.ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss");
                        localStartTime = exceptionItem.Start.ToString("yyyy-MM-dd HH:mm:ss");
                        Marshal.ReleaseComObject(exceptionItem);
                    }
                    // Each exception adds five newline-terminated lines: the deleted flag, the
                    // original date in UTC, the original date in local time, the new start in UTC
                    // and the new start in local time. For example, one deleted occurrence gives
                    // "True\n<utc>\n<local>\n\n\n", and rnexceptions tells the server how many
                    // groups to read.
                    exceptionLines += deleted.ToString();
                    exceptionLines += "\n";
                    exceptionLines += originalDate;
                    exceptionLines += "\n";
                    exceptionLines += originalLocalDate;
                    exceptionLines += "\n";
                    exceptionLines += startTime;
                    exceptionLines += "\n";
                    exceptionLines += localStartTime;
                    exceptionLines += "\n";

                    Marshal.ReleaseComObject(ex);
                }
                postString += 
                    "&rexceptions=" + HttpUtility.UrlEncode(exceptionLines);

                Marshal.ReleaseComObject(rp);
                
                // The username check comes after the COM work, so the pattern has been read and
                // released but nothing is posted.
                if (_username == "")
                    return;
                Log.Write("getString: " + HidePassword(postString));
                byte[] postData = Encoding.UTF8.GetBytes(postString);
                // ContentLength must match the UTF-8 byte count written below, not the string
                // length.
                webRequest.ContentLength = postData.Length;

                using (Stream requestStream = webRequest.GetRequestStream())
                {
                    requestStream.Write(postData, 0, postData.Length);
                }
                HttpWebResponse webResponse = (HttpWebResponse)webRequest.GetResponse();
                // The reply is decoded as Windows-1252, read to the end and discarded. Success is
                // judged only by whether an exception was thrown.
                Encoding enc = System.Text.Encoding.GetEncoding(1252);

                StreamReader loResponseStream = new StreamReader(webResponse.GetResponseStream(), enc);

                loResponseStream.ReadToEnd();

                // Both the response and the reader are closed explicitly, since neither sits in a
                // using block.
                webResponse.Close();
                loResponseStream.Close();
                Log.Write("UpdateRAppointmentTime end");
            }
            catch (Exception e)
            {
                Log.Write("UpdateRAppointmentTime error");
                Log.Write(e);
                if (e is WebException)
                {
                    SetOffline();
                }
            }
        }

        //Atualiza appointments recorrentes
        public static void UpdateRAppointment(ref Outlook.AppointmentItem appointment,
            string phone, int delay, string msg)
        {
            // Same recurrence upload as UpdateRAppointmentTime, but it also sends the phone, delay
            // and message, so it replaces the reminder settings as well as the schedule.
            try
            {
                if (CheckOffline())
                    return;
                Log.Write("UpdateRAppointment start");
                Outlook.RecurrencePattern rp = appointment.GetRecurrencePattern();
                HttpWebRequest webRequest = 
                    (HttpWebRequest)WebRequest.Create(ROOTURL + "updaterappointment.php");
                webRequest.Timeout = 10000;
                webRequest.UserAgent = "LanreRa";
                webRequest.Method = "POST";
                webRequest.ContentType = "application/x-www-form-urlencoded";
                string postString;
                postString = 
                    "u=" + HttpUtility.UrlEncode(_username) + 
                    "&p=" + HttpUtility.UrlEncode(_password);
                postString += 
                    "&id=" + HttpUtility.UrlEncode(appointment.EntryID);
                // The phone string is sent exactly as the caller passes it.
                postString += 
                    "&t=" + HttpUtility.UrlEncode(phone);
                postString += 
                    "&d=" + HttpUtility.UrlEncode(delay.ToString());
                postString += 
                    "&m=" + HttpUtility.UrlEncode(msg);
                string sdate, ldate;
                
                postString += 
                    "&rtype=" + HttpUtility.UrlEncode(rp.RecurrenceType.ToString());
                postString += 
                    "&rinterval=" + HttpUtility.UrlEncode(rp.Interval.ToString());
                postString += 
                    "&rinstance=" + HttpUtility.UrlEncode(rp.Instance.ToString());
                postString += 
                    "&rdayofweekmask=" + HttpUtility.UrlEncode(rp.DayOfWeekMask.ToString());
                postString += 
                    "&rhasendtime=" + HttpUtility.UrlEncode(rp.NoEndDate.Equals(false).ToString());
                postString += 
                    "&roccurences=" + HttpUtility.UrlEncode(rp.Occurrences.ToString());
                sdate = appointment.Start.ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss");
                ldate = appointment.Start.ToString("yyyy-MM-dd HH:mm:ss");
                postString += 
                    "&rdate=" + HttpUtility.UrlEncode(sdate);
                postString += 
                    "&rldate=" + HttpUtility.UrlEncode(ldate);

                //Processando excecoes
                int nexceptions = rp.Exceptions.Count;
                int i;
                postString += 
                    "&rnexceptions=" + HttpUtility.UrlEncode(nexceptions.ToString());
                string exceptionLines = "";
                for (i = 0; i < nexceptions; i++)
                {
                    // Same 1-based walk and five-line group per exception as in
                    // UpdateRAppointmentTime.
                    Outlook.Exception ex = rp.Exceptions.Item(i + 1);
                    bool deleted = ex.Deleted;
                    string originalDate, originalLocalDate;
                    string startTime, localStartTime;
                    originalDate = ex.OriginalDate.ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss");
                    originalLocalDate = ex.OriginalDate.ToString("yyyy-MM-dd HH:mm:ss");
                    startTime = "";
                    localStartTime = "";
                    if (!deleted)
                    {
                        Outlook.AppointmentItem exceptionItem = ex.AppointmentItem;
                        startTime = exceptionItem.Start.ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss");
                        localStartTime = exceptionItem.Start.ToString("yyyy-MM-dd HH:mm:ss");
                        Marshal.ReleaseComObject(exceptionItem);
                    }
                    exceptionLines += deleted.ToString();
                    exceptionLines += "\n";
                    exceptionLines += originalDate;
                    exceptionLines += "\n";
                    exceptionLines += originalLocalDate;
                    exceptionLines += "\n";
                    exceptionLines += startTime;
                    exceptionLines += "\n";
                    exceptionLines += localStartTime;
                    exceptionLines += "\n";

                    Marshal.ReleaseComObject(ex);
                }
                postString += 
                    "&rexceptions=" + HttpUtility.UrlEncode(exceptionLines);

                Marshal.ReleaseComObject(rp);

                // Nothing is posted without a cached username. The COM objects have already been
                // released at this point.
                if (_username == "")
                    return;
                Log.Write("getString: " + HidePassword(postString));
                byte[] postData = Encoding.UTF8.GetBytes(postString);
                webRequest.ContentLength = postData.Length;

                using (Stream requestStream = webRequest.GetRequestStream())
                {
                    requestStream.Write(postData, 0, postData.Length);
                }
                HttpWebResponse webResponse = (HttpWebResponse)webRequest.GetResponse();
                // The reply is read and ignored here too. Only exceptions count as failure.
                Encoding enc = System.Text.Encoding.GetEncoding(1252);

                StreamReader loResponseStream = new StreamReader(webResponse.GetResponseStream(), enc);

                loResponseStream.ReadToEnd();

                webResponse.Close();
                loResponseStream.Close();
                Log.Write("UpdateRAppointment end");
            }
            catch (Exception e)
            {
                Log.Write("UpdateRAppointment error");
                Log.Write(e);
                if (e is WebException)
                {
                    SetOffline();
                }
            }
        }

        //Atualiza um appointment na conta do usuario no servidor
        public static void UpdateAppointment(Outlook.AppointmentItem appointment,
            string phone, int delay, string msg)
        {
            Log.Write("UpdateAppointment start");

            if (CheckOffline())
                return;
            // Wraps the single item in a list so both paths share one upload routine.
            List<Outlook.AppointmentItem> lapp = new List<Outlook.AppointmentItem>();
            lapp.Add(appointment);
            UpdateAppointments(lapp, phone, delay, msg);

            Log.Write("UpdateAppointment end");
        }

        //Atualiza um conjunto de appointment na conta do usuario no servidor
        public static void UpdateAppointments(List<Outlook.AppointmentItem> appointments, 
            string phone, int delay, string msg)
        {
            try
            {
                Log.Write("UpdateAppointments start");

                if (CheckOffline())
                    return;
                // An empty list sends nothing.
                if (appointments.Count == 0)
                    return;

                Log.Write("UpdateAppointments count:" + appointments.Count.ToString());

                
                HttpWebRequest webRequest =
                    (HttpWebRequest)WebRequest.Create(ROOTURL + "updateappointment.php");
                webRequest.Timeout = 10000;
                webRequest.UserAgent = "LanreRa";
                webRequest.Method = "POST";
                webRequest.ContentType = "application/x-www-form-urlencoded";
                string postString;
                postString = 
                    "u=" + HttpUtility.UrlEncode(_username) +
                    "&p=" + HttpUtility.UrlEncode(_password);
                // Only the first item's EntryID is sent. The other items contribute only their
                // start times.
                postString += 
                    "&id=" + HttpUtility.UrlEncode(appointments[0].EntryID);
                postString += 
                    "&t=" + HttpUtility.UrlEncode(phone);
                postString += 
                    "&d=" + HttpUtility.UrlEncode(delay.ToString());
                postString += 
                    "&m=" + HttpUtility.UrlEncode(msg);
                // "nm" gives the count of lines in dates and ldates, so the server can split them.
                postString += 
                    "&nm=" + HttpUtility.UrlEncode(appointments.Count.ToString());
                
                string sdates = "";
                string ldates = "";
                // Each start is newline-terminated in both UTC and local form. Two items give
                // "S1\nS2\n" in each list.
                foreach (Outlook.AppointmentItem ai in appointments)
                {
                    sdates += ai.Start.ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss");
                    sdates += "\n";
                    
                    ldates += ai.Start.ToString("yyyy-MM-dd HH:mm:ss");
                    ldates += "\n";
                }
                postString += 
                    "&dates=" + HttpUtility.UrlEncode(sdates);
                postString += 
                    "&ldates=" + HttpUtility.UrlEncode(ldates);
                // The username check happens after the body is built, so no request goes out
                // without a cached username.
                if (_username == "")
                    return;
                    
                Log.Write("getString: " + HidePassword(postString));
                byte[] postData = Encoding.UTF8.GetBytes(postString);
                webRequest.ContentLength = postData.Length;

                using (Stream requestStream = webRequest.GetRequestStream())
                {
                    requestStream.Write(postData, 0, postData.Length);
                }
                // The response body is drained and discarded. The call returns nothing either way.
                HttpWebResponse webResponse = (HttpWebResponse)webRequest.GetResponse();
                Encoding enc = System.Text.Encoding.GetEncoding(1252);

                StreamReader loResponseStream = new StreamReader(webResponse.GetResponseStream(), enc);

                loResponseStream.ReadToEnd();

                webResponse.Close();
                loResponseStream.Close();
                Log.Write("UpdateAppointments end");
            }
            catch (Exception e)
            {
                Log.Write("UpdateAppointments error");
                Log.Write(e);
                if (e is WebException)
                {
                    SetOffline();
                }
            }
        }

        //Atualiza proximos appointment na conta do usuario no servidor
        //Funcao especifica para atualizar horario de envio de sms
        //Se usada para atualizar delay por exemplo, mudaria para delay 
        //de todos os appointment, por isso a necessidade desta funcao
        public static void UpdateAppointmentsTime(List<Outlook.AppointmentItem> appointments)
        {
            try
            {
                Log.Write("UpdateAppointmentsTime start");

                if (CheckOffline())
                    return;
                if (appointments.Count == 0)
                    return;
                Log.Write("UpdateAppointmentsTime count:" + appointments.Count.ToString());

                HttpWebRequest webRequest =
                    (HttpWebRequest)WebRequest.Create(ROOTURL + "updateappointmenttime.php");
                webRequest.Timeout = 10000;
                webRequest.UserAgent = "LanreRa";
                webRequest.Method = "POST";
                webRequest.ContentType = "application/x-www-form-urlencoded";
                string postString;
                postString = 
                    "u=" + HttpUtility.UrlEncode(_username) + 
                    "&p=" + HttpUtility.UrlEncode(_password);
                // Keyed by the first item's EntryID, like UpdateAppointments, but without phone,
                // delay and message fields.
                postString += 
                    "&id=" + HttpUtility.UrlEncode(appointments[0].EntryID);
                postString += 
                    "&nm=" + HttpUtility.UrlEncode(appointments.Count.ToString());
                
                string sdates = "";
                string ldates = "";
                // Builds the same newline-terminated UTC and local start lists as
                // UpdateAppointments.
                foreach (Outlook.AppointmentItem ai in appointments)
                {
                    sdates += ai.Start.ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss");
                    sdates += "\n";

                    ldates += ai.Start.ToString("yyyy-MM-dd HH:mm:ss");
                    ldates += "\n";
                }
                postString += 
                    "&dates=" + HttpUtility.UrlEncode(sdates);
                postString += 
                    "&ldates=" + HttpUtility.UrlEncode(ldates);
                // Returns without posting when no username is cached.
                if (_username == "")
                    return;
                Log.Write("getString: " + HidePassword(postString));
                byte[] postData = Encoding.UTF8.GetBytes(postString);
                webRequest.ContentLength = postData.Length;

                using (Stream requestStream = webRequest.GetRequestStream())
                {
                    requestStream.Write(postData, 0, postData.Length);
                }
                // The reply is read as Windows-1252 and ignored.
                HttpWebResponse webResponse = (HttpWebResponse)webRequest.GetResponse();
                Encoding enc = System.Text.Encoding.GetEncoding(1252);

                StreamReader loResponseStream = new StreamReader(webResponse.GetResponseStream(), enc);

                loResponseStream.ReadToEnd();

                webResponse.Close();
                loResponseStream.Close();
                Log.Write("UpdateAppointmentsTime end");
            }
            catch (Exception e)
            {
                Log.Write("UpdateAppointmentsTime error");
                Log.Write(e);
                if (e is WebException)
                {
                    SetOffline();
                }
            }
        }

        //Deleta appointment na conta do usuario no servidor
        public static void DeleteAppointments(string entryID)
        {
            try
            {
                Log.Write("DeleteAppointments start");

                // Unlike the POST methods, this sends the credentials and id in the query string
                // of a GET request.
                if (CheckOffline())
                    return;
                string getString;	
                getString = 
                    "?u=" + HttpUtility.UrlEncode(_username) + 
                    "&p=" + HttpUtility.UrlEncode(_password);
                getString +=
                    "&id=" + HttpUtility.UrlEncode(entryID);
                if (_username == "")
                    return;
                Log.Write("getString: " + HidePassword(getString));
                WebClient client = new WebClient();
                byte[] response = client.DownloadData(ROOTURL + "deleteappointment.php" + getString);

                // The reply is only logged. Every path returns without a value, so callers get no
                // outcome.
                string result = UTF8Encoding.UTF8.GetString(response);
                Log.Write("download: " + result);
                string[] results = result.Split('\n');
                //STATUS\nMESSAGE

                if (results.Length >= 2 || results[0].Contains("S:0"))
                {
                    return;
                }
                else if (results.Length == 0)
                {
                    return;
                }

                Log.Write("DeleteAppointments end");
            }
            catch (Exception e)
            {
                Log.Write("DeleteAppointments error");
                Log.Write(e);
                // Network failures switch the plugin offline. Other exceptions are only logged.
                if (e is WebException)
                {
                    SetOffline();
                }
            }
        }

        //Esconde a senha antes de gravar no log
        private static string HidePassword(string s)
        {
            if (s == null)
                return s;
            // Replaces everything from "&p=" up to the next "&" or the end. For example,
            // "?u=a&p=abc&e=x" becomes "?u=a&p=***&e=x". The POST bodies start with "u=", so their
            // password also follows "&p=" and is masked.
            return Regex.Replace(s, "&p=[^&]*", "&p=***");
        }

        /// <summary>
        /// Shared offline flag. SetOffline raises it, and CheckOffline lowers it once a probe
        /// request succeeds.
        /// </summary>
        private static bool _offline = false;
        
        private static void SetOffline()
        {
            // The message box appears only on the change from online to offline, so a burst of
            // failures shows it once.
            if (_offline == false)
            {
                Log.Write("****************Set plugin to OFFLINE!!!");
                System.Windows.Forms.MessageBox.Show(Appointment.Properties.Resources.ServerOffline);
            }
            
            _offline = true;
        }

        //Return true if still offline
        private static bool CheckOffline()
        {
            // While online, this returns immediately without any request. While offline, every
            // call costs one probe request.
            if (_offline == false)
                return false;
            try
            {
                WebClient client = new WebClient();
                // getcountry.php needs no credentials, so it works as a connectivity probe.
                byte[] response = client.DownloadData(ROOTURL + "getcountry.php");

                string result = UTF8Encoding.UTF8.GetString(response);
                Log.Write("download: " + result);
            }
            catch (Exception e)
            {
                if (e is WebException)
                {
                    // Only a WebException keeps the plugin offline. Any other exception falls
                    // through and counts as the server being reachable again.
                    return true;
                }
            }
            Log.Write("****************Set plugin back to ONLINE!!!");
            // Clears the flag and tells the user, so the calling method then goes on with its real
            // request.
            _offline = false;
            System.Windows.Forms.MessageBox.Show(Appointment.Properties.Resources.ServerBackOnline);
            return false;
        }

        public class CountryCodeSorter : IComparer<CountryCodeData>
        {
            /// <summary>
            /// Orders entries by country name with culture-sensitive string comparison. The dialing
            /// code and id play no part.
            /// </summary>
            public int Compare(CountryCodeData obj1, CountryCodeData obj2)
            {
                return (obj1._country).CompareTo(obj2._country);
            }
        }
    }
}
