// The start: does Outlook's part and no more. It builds the in-memory Outlook of stubs/, points the add-in at the
// service (the ServerUrl setting), creates AddinModule and connects it as Outlook does, runs the Windows Forms
// message loop and reads typed commands, one a line, for what a user does in Outlook ("help" lists them).
// Usage: Example.exe [outlook-version] [service-url], by default 16.0 and http://127.0.0.1:8765/service/.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using AddinExpress.MSO;
using Microsoft.Win32;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace Example
{
    public static class Program
    {
        /// <summary>
        /// Each command line is the command word, one space, then its arguments separated by ';'
        /// (see Run). Arguments are not trimmed, except dates.
        /// </summary>
        private const string Help =
            "contact NAME;MOBILE | new SUBJECT;yyyy-MM-dd HH:mm;ATTENDEES | open N | sms | save | close | move N;yyyy-MM-dd HH:mm\n" +
            "recurring COUNT | delete N | reminder N | settings | backstage | set CAPTION;VALUE | click CAPTION | list | quit";

        /// <summary>
        /// Set once in Main before the loop starts. After that it is used only by Do, which runs on
        /// the main thread through Invoke.
        /// </summary>
        private static Outlook._Application _outlook;
        /// <summary>
        /// Set once in Main before the loop starts. After that it is used by Do and by the shutdown
        /// call, both marshalled to the main thread.
        /// </summary>
        private static Appointment.AddinModule _module;

        /// <summary>
        /// Windows Forms needs the main thread to be single-threaded apartment, and the message
        /// loop started below runs on this thread.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            string version = args.Length > 0 ? args[0] : "16.0";
            string url = args.Length > 1 ? args[1] : "http://127.0.0.1:8765/service/";
            // CreateDirectory does nothing when the Desktop folder already exists.
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
            // Written before AddinModule is created and connected, so the value is in place
            // whatever the add-in reads at start-up.
            Registry.CurrentUser.CreateSubKey("SMSAppointment").SetValue("ServerUrl", url);

            _outlook = new Outlook._Application(version);
            _module = new Appointment.AddinModule();
            // OnConnection stores the host and the current instance. It connects every
            // ADXOutlookAppEvents component in the module's container and then raises
            // AddinStartupComplete.
            _module.OnConnection(_outlook);
            Console.WriteLine("Outlook " + version + " started with the add-in; service " + url + ". Type help.");

            // This control exists only so that its handle belongs to the main thread. Invoke from
            // the reader thread then runs each command there, because Invoke throws when no handle
            // has been created.
            Control ui = new Control();
            ui.CreateControl();
            // Console.ReadLine blocks, so input is read on its own thread. Making it a background
            // thread keeps it from holding the process open once the message loop ends.
            new Thread(() =>
            {
                string line;
                // The loop ends at end of input (ReadLine gives null) or on a line that trims to
                // "quit".
                while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
                {
                    string command = line;
                    // Invoke waits until Run has finished on the main thread, so commands run one
                    // at a time and in order.
                    ui.Invoke((MethodInvoker)(() => Run(command)));
                }
                // OnDisconnection raises AddinBeginShutdown on the main thread. Application.Exit
                // then ends Application.Run below, which ends Main.
                ui.Invoke((MethodInvoker)(() => { _module.OnDisconnection(); Application.Exit(); }));
            }) { IsBackground = true }.Start();
            // Run has no form, so the loop lasts until Application.Exit is called.
            Application.Run();
        }

        private static void Run(string line)
        {
            // Splits at the first space only. For example, "set Server;abc" gives words ["set",
            // "Server;abc"] and a = ["Server", "abc"]. A line with no space gives an empty
            // argument array.
            string[] words = line.Trim().Split(new[] { ' ' }, 2);
            string[] a = words.Length > 1 ? words[1].Split(';') : new string[0];
            // Every failure ends up here and the loop goes on: a missing argument, a bad number or
            // date, or a command that needs an open window when none is open.
            try
            {
                Console.WriteLine(Do(words[0], a));
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }

        private static string Do(string command, string[] a)
        {
            // Read once before the switch and null when no window is open. Only "sms" checks for
            // null; "save", "close" and "recurring" fail into the error message instead.
            Outlook.Inspector inspector = _outlook.ActiveInspector();
            switch (command)
            {
                case "help":
                    return Help;
                case "contact":
                    Outlook.ContactItem contact = (Outlook.ContactItem)_outlook.CreateItem(Outlook.OlItemType.olContactItem);
                    contact.FullName = a[0];
                    contact.MobileTelephoneNumber = a[1];
                    contact.Save();
                    return "contact saved: " + a[0];
                case "new":
                    // The new item is only displayed, not saved; it reaches the calendar on
                    // "save".
                    Outlook.AppointmentItem item = (Outlook.AppointmentItem)_outlook.CreateItem(Outlook.OlItemType.olAppointmentItem);
                    item.Subject = a[0];
                    item.Start = Date(a[1]);
                    // The attendees argument is optional; without it the field is set to an empty
                    // string.
                    item.RequiredAttendees = a.Length > 2 ? a[2] : "";
                    _outlook.Display(item);
                    return "new appointment window open: " + item.Subject;
                case "open":
                    // N is an index into the order that "list" shows. Appointments() reads the
                    // calendar again on each call.
                    _outlook.Display(Appointments()[int.Parse(a[0])]);
                    return "window open: " + Appointments()[int.Parse(a[0])].Subject;
                case "sms":
                    if (inspector == null)
                        return "no appointment window open";
                    // Takes the first inspector command bar in the module's container and the
                    // first button on it. First() throws when there is none.
                    ADXCommandBarButton button = _module.GetContainer().Components.OfType<ADXOlInspectorCommandBar>().First()
                        .Controls.OfType<ADXCommandBarButton>().First();
                    button.PerformClick();
                    return "clicked the inspector button, now: " + button.Caption;
                // The open window's item is saved. Its EntryID is then read back from the same
                // window.
                case "save":
                    ((Outlook.AppointmentItem)inspector.CurrentItem).Save();
                    return "saved, EntryID " + ((Outlook.AppointmentItem)inspector.CurrentItem).EntryID;
                case "close":
                    inspector.Close();
                    return "window closed";
                case "move":
                    // Changes and saves an item without opening a window, the way a drag in the
                    // calendar view would.
                    Outlook.AppointmentItem moved = Appointments()[int.Parse(a[0])];
                    moved.Start = Date(a[1]);
                    moved.Save();
                    return "moved to " + moved.Start;
                case "recurring":
                    // Only sets the pattern on the open item; the message reminds the user that
                    // "save" is needed to keep it.
                    Outlook.RecurrencePattern pattern = ((Outlook.AppointmentItem)inspector.CurrentItem).GetRecurrencePattern();
                    pattern.RecurrenceType = Outlook.OlRecurrenceType.olRecursWeekly;
                    pattern.Occurrences = int.Parse(a[0]);
                    pattern.NoEndDate = false;
                    return "weekly, " + a[0] + " times (save to keep it)";
                case "delete":
                    Appointments()[int.Parse(a[0])].Delete();
                    return "deleted";
                case "reminder":
                    _outlook.FireReminder(Appointments()[int.Parse(a[0])]);
                    return "reminder fired";
                case "settings":
                    // Finds the command-bar button whose caption starts with the Tools-menu title.
                    // A hidden button is reported rather than clicked.
                    ADXCommandBarButton settings = Find<ADXCommandBarButton>(Appointment.Properties.Resources.ToolsMenuTitle);
                    if (!settings.Visible)
                        return "the Tools-menu item is hidden in this Outlook version";
                    settings.PerformClick();
                    return "settings closed";
                case "backstage":
                    return string.Join("\n", Backstage().Select(Describe));
                case "set":
                    // The first argument is matched as a caption prefix. An edit box takes the
                    // second argument as its text, and a drop-down selects the item whose caption
                    // or Id equals it.
                    ADXRibbonControl control = Find<ADXRibbonControl>(a[0]);
                    if (control is ADXBackstageEditBox)
                        ((ADXBackstageEditBox)control).PerformChange(a[1]);
                    else if (control is ADXBackstageDropDown)
                    {
                        ADXBackstageDropDown dropDown = (ADXBackstageDropDown)control;
                        // FindIndex gives -1 when no item matches, and that index is passed on
                        // unchanged.
                        dropDown.PerformChange(dropDown.Items.FindIndex(i => i.Caption == a[1] || i.Id == a[1]));
                    }
                    else
                        return "not an edit box or drop-down: " + control.Caption;
                    return Describe(control);
                case "click":
                    // PerformClick is looked up by reflection because several unrelated control
                    // types declare it. A control without it gives a null method and ends as an
                    // error.
                    Component clicked = Find<ADXRibbonControl>(a[0]);
                    clicked.GetType().GetMethod("PerformClick").Invoke(clicked, null);
                    return Describe(clicked);
                case "list":
                    List<Outlook.AppointmentItem> items = Appointments();
                    // Each line is "index: subject | start | EntryID". The index is what "open",
                    // "move", "delete" and "reminder" take.
                    return string.Join("\n", items.Select((i, n) => n + ": " + i.Subject + " | " + i.Start + " | " + i.EntryID));
            }
            // Reached only when no case matched, because every case returns.
            return "unknown command; " + Help;
        }

        /// <summary>
        /// The text must match yyyy-MM-dd HH:mm exactly once it is trimmed; anything else throws
        /// FormatException. The invariant culture makes parsing independent of the machine's
        /// settings.
        /// </summary>
        private static DateTime Date(string text)
        {
            return DateTime.ParseExact(text.Trim(), "yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Walks the default calendar with GetFirst/GetNext until null, so indexes follow that
        /// order. Indexes are computed afresh each call, so after a delete the later items move
        /// down by one.
        /// </summary>
        private static List<Outlook.AppointmentItem> Appointments()
        {
            List<Outlook.AppointmentItem> items = new List<Outlook.AppointmentItem>();
            Outlook.Items calendar = _outlook.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderCalendar).Items;
            for (object i = calendar.GetFirst(); i != null; i = calendar.GetNext())
                items.Add((Outlook.AppointmentItem)i);
            return items;
        }

        /// <summary>
        /// A control counts as Backstage when its type name starts with ADXBackstage and it has a
        /// caption. Uncaptioned containers such as groups and columns are left out.
        /// </summary>
        private static IEnumerable<ADXRibbonControl> Backstage()
        {
            return _module.GetContainer().Components.OfType<ADXRibbonControl>()
                .Where(c => c.GetType().Name.StartsWith("ADXBackstage") && !string.IsNullOrEmpty(c.Caption));
        }

        /// <summary>The add-in's control whose caption starts with the text; on the Backstage tab where there is one.</summary>
        private static T Find<T>(string caption) where T : Component
        {
            // Backstage controls come first, then every component of the container (some appear
            // twice). So a Backstage control wins over another control whose caption has the same
            // prefix.
            IEnumerable<Component> all = Backstage().Cast<Component>().Concat(_module.GetContainer().Components.Cast<Component>());
            // The prefix match ignores case. For example, "serv" finds a control captioned "Server
            // URL".
            T found = all.OfType<T>().FirstOrDefault(c => Caption(c).StartsWith(caption, StringComparison.OrdinalIgnoreCase));
            if (found == null)
                throw new ArgumentException("no control named " + caption);
            return found;
        }

        /// <summary>
        /// A null caption becomes "". A component that is neither a ribbon nor a command-bar
        /// control fails the cast.
        /// </summary>
        private static string Caption(Component c)
        {
            return (c is ADXRibbonControl ? ((ADXRibbonControl)c).Caption : ((ADXCommandBarControl)c).Caption) ?? "";
        }

        /// <summary>
        /// Describe is used only for ribbon and Backstage controls; the Visible check at the end
        /// casts to ADXRibbonControl.
        /// </summary>
        private static string Describe(Component c)
        {
            string value = "";
            if (c is ADXBackstageEditBox)
                value = " = " + ((ADXBackstageEditBox)c).Text;
            if (c is ADXBackstageDropDown)
            {
                ADXBackstageDropDown d = (ADXBackstageDropDown)c;
                // The selected item's caption, or empty when the index is outside the list,
                // followed by every caption. For example: " = Weekly (Daily, Weekly)".
                value = " = " + (d.SelectedItemIndex >= 0 && d.SelectedItemIndex < d.Items.Count ? d.Items[d.SelectedItemIndex].Caption : "") +
                    " (" + string.Join(", ", d.Items.Select(i => i.Caption)) + ")";
            }
            if (c is ADXBackstageCheckBox)
                value = " = " + ((ADXBackstageCheckBox)c).Pressed;
            // The type name loses its ADXBackstage prefix. For example, an edit box captioned
            // Server holding "abc" shows as "[EditBox] Server = abc".
            return "[" + c.GetType().Name.Replace("ADXBackstage", "") + "] " + Caption(c) + value +
                (((ADXRibbonControl)c).Visible ? "" : " (hidden)");
        }
    }
}
