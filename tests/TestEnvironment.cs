using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SmsServiceStandIn;
using Xunit;
using Outlook = Microsoft.Office.Interop.Outlook;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Appointment.Tests
{
    /// <summary>
    /// What the tests share: one service stand-in on a free port that the ServerUrl setting points at, accounts on
    /// it, the add-in started in an in-memory Outlook, reflection into the forms, and a message pump that closes
    /// and reports every dialog that opens, so that no test waits on a MessageBox.
    /// </summary>
    static class TestEnvironment
    {
        public static readonly SmsService Service;
        private static int _accounts;

        static TestEnvironment()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Service = new SmsService(port);
            Registry.SetString("ServerUrl", Service.Url);
            Registry.SetBool("EnableDebug", false);
        }

        /// <summary>Creates a trial account in Germany on the service, signs the add-in in with it and returns its name.</summary>
        public static string SignIn()
        {
            string username = "tester" + Interlocked.Increment(ref _accounts);
            Server.CountryCodeData germany = Server.GetCountryCodes().Find(c => c._code == "49");
            PhoneNumber phone = new PhoneNumber();
            phone.FromString("0171 1234567", germany);
            Assert.Equal("", Server.CreateAccount(username, "secret1", username + "@example.org", phone, germany._id, 0, 1));
            Registry.SetString("Username", username);
            Registry.SetString("Password", "secret1");
            Assert.True(Server.GetData());
            return username;
        }

        /// <summary>Connects a new AddinModule to the Outlook as Outlook does and lets its start-up timer run.</summary>
        public static AddinModule Start(Outlook._Application outlook, List<string> dialogs = null)
        {
            AddinModule module = new AddinModule();
            List<string> shown = Dialogs(() => module.OnConnection(outlook), 400);
            if (dialogs != null)
                dialogs.AddRange(shown);
            return module;
        }

        public static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(target, args);
        }

        public static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(target);
        }

        /// <summary>
        /// Runs the action, then pumps messages for the given time. Each dialog that opens meanwhile is closed; the
        /// result holds its title and, for a MessageBox, its text.
        /// </summary>
        public static List<string> Dialogs(Action action, int milliseconds = 0)
        {
            List<string> shown = new List<string>();
            HashSet<Form> before = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            using (System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 20 })
            {
                closer.Tick += (sender, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && !before.Contains(f)).ToList())
                    {
                        FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        shown.Add(text == null ? form.Text : (string)text.GetValue(form));
                        form.Close();
                    }
                };
                closer.Start();
                action();
                Pump(milliseconds);
            }
            return shown;
        }

        public static void Pump(int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            do
            {
                Application.DoEvents();
                Thread.Sleep(10);
            } while (DateTime.Now < end);
        }
    }
}
