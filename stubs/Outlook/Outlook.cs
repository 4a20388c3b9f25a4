// Stand-in for the Outlook object model (Microsoft.Office.Interop.Outlook), which only Outlook itself provides.
// A small in-memory Outlook with only the types and members that the add-in calls, and what its host (example/,
// tests) needs to act as a user: an application with a version string, a session with a calendar, a contacts
// and a deleted-items folder, items, inspectors, user properties and recurrence patterns. Saving, moving and
// deleting an item raise the events that Outlook raises. These are plain .NET objects, not COM objects.
using System;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlDefaultFolders { olFolderDeletedItems = 3, olFolderCalendar = 9, olFolderContacts = 10 }
    public enum OlItemType { olMailItem = 0, olAppointmentItem = 1, olContactItem = 2 }
    public enum OlUserPropertyType { olInteger = 20 }
    public enum OlRecurrenceType { olRecursDaily = 0, olRecursWeekly = 1, olRecursMonthly = 2, olRecursYearly = 5 }
    [Flags]
    public enum OlDaysOfWeek { olSunday = 1, olMonday = 2, olTuesday = 4, olWednesday = 8, olThursday = 16, olFriday = 32, olSaturday = 64 }

    public delegate void ApplicationEvents_11_ReminderEventHandler(object Item);
    public delegate void MAPIFolderEvents_12_BeforeItemMoveEventHandler(object Item, MAPIFolder MoveTo, ref bool Cancel);

    public interface ApplicationEvents_11_Event
    {
        event ApplicationEvents_11_ReminderEventHandler Reminder;
    }

    public class _Application : ApplicationEvents_11_Event
    {
        private readonly Explorer _explorer = new Explorer();
        private readonly List<Inspector> _inspectors = new List<Inspector>();

        public _Application(string version)
        {
            Version = version;
        }

        public string Version { get; private set; }
        public NameSpace Session { get { return _explorer.Session; } }
        public event ApplicationEvents_11_ReminderEventHandler Reminder;
        /// <summary>
        /// Outlook raises NewInspector on Application.Inspectors and Close on each Inspector, and
        /// it has no InspectorClose event. In this stub, both are events of the application, raised
        /// by Display and by Inspector.Close.
        /// </summary>
        public event Action<Inspector> NewInspector;
        public event Action<Inspector> InspectorClose;

        public Explorer ActiveExplorer()
        {
            return _explorer;
        }

        public Inspector ActiveInspector()
        {
            return _inspectors.Count == 0 ? null : _inspectors[_inspectors.Count - 1];
        }

        /// <summary>
        /// In this stub, any type other than olContactItem gives an AppointmentItem in the
        /// calendar, so olMailItem also yields an appointment, where Outlook would create a
        /// MailItem.
        /// </summary>
        public object CreateItem(OlItemType type)
        {
            if (type == OlItemType.olContactItem)
                return new ContactItem(Session.GetDefaultFolder(OlDefaultFolders.olFolderContacts));
            return new AppointmentItem(Session.GetDefaultFolder(OlDefaultFolders.olFolderCalendar));
        }

        /// <summary>Opens an item in its own window, as a double click does.</summary>
        public Inspector Display(object item)
        {
            Inspector inspector = new Inspector(this, item);
            _inspectors.Add(inspector);
            if (NewInspector != null)
                NewInspector(inspector);
            return inspector;
        }

        internal void Close(Inspector inspector)
        {
            if (!_inspectors.Remove(inspector))
                return;
            if (InspectorClose != null)
                InspectorClose(inspector);
        }

        /// <summary>An appointment's reminder is due: Outlook raises Reminder, then records it on the item,
        /// which raises the item's change.</summary>
        public void FireReminder(AppointmentItem item)
        {
            if (Reminder != null)
                Reminder(item);
            item.Save();
        }
    }

    public class Explorer
    {
        private readonly NameSpace _session = new NameSpace();
        public NameSpace Session { get { return _session; } }
    }

    public class NameSpace
    {
        private readonly Dictionary<OlDefaultFolders, MAPIFolder> _defaults = new Dictionary<OlDefaultFolders, MAPIFolder>();

        public NameSpace()
        {
            Folders = new Folders();
            MAPIFolder store = new MAPIFolder(this, "Personal Folders", OlItemType.olMailItem);
            Folders.Add(store);
            _defaults[OlDefaultFolders.olFolderCalendar] = new MAPIFolder(this, "Calendar", OlItemType.olAppointmentItem);
            _defaults[OlDefaultFolders.olFolderContacts] = new MAPIFolder(this, "Contacts", OlItemType.olContactItem);
            _defaults[OlDefaultFolders.olFolderDeletedItems] = new MAPIFolder(this, "Deleted Items", OlItemType.olMailItem);
            store.Folders.AddRange(_defaults.Values);
        }

        public Folders Folders { get; private set; }

        public MAPIFolder GetDefaultFolder(OlDefaultFolders folder)
        {
            return _defaults[folder];
        }
    }

    public class Folders : List<MAPIFolder>
    {
    }

    public class MAPIFolder
    {
        public MAPIFolder(NameSpace session, string name, OlItemType defaultItemType)
        {
            Session = session;
            Name = name;
            DefaultItemType = defaultItemType;
            Items = new Items();
            Folders = new Folders();
        }

        public NameSpace Session { get; private set; }
        public string Name { get; private set; }
        public OlItemType DefaultItemType { get; private set; }
        public Items Items { get; private set; }
        public Folders Folders { get; private set; }
        public event MAPIFolderEvents_12_BeforeItemMoveEventHandler BeforeItemMove;

        internal bool RaiseBeforeItemMove(object item, MAPIFolder moveTo)
        {
            bool cancel = false;
            if (BeforeItemMove != null)
                BeforeItemMove(item, moveTo, ref cancel);
            return !cancel;
        }
    }

    public class Items
    {
        private readonly List<object> _items = new List<object>();
        private int _next;

        public int Count { get { return _items.Count; } }
        public event Action<object> ItemAdd;
        public event Action<object> ItemChange;
        public event Action ItemRemove;

        public object GetFirst()
        {
            _next = 0;
            return GetNext();
        }

        public object GetNext()
        {
            return _next < _items.Count ? _items[_next++] : null;
        }

        internal void Add(object item)
        {
            _items.Add(item);
            if (ItemAdd != null)
                ItemAdd(item);
        }

        internal void Change(object item)
        {
            if (ItemChange != null)
                ItemChange(item);
        }

        internal void Remove(object item)
        {
            _items.Remove(item);
            if (ItemRemove != null)
                ItemRemove();
        }
    }

    /// <summary>What appointments and contacts share: their folder, the EntryID given at the first save,
    /// saving and deleting.</summary>
    public abstract class OutlookItem
    {
        protected OutlookItem(MAPIFolder parent)
        {
            Parent = parent;
            EntryID = "";
        }

        public MAPIFolder Parent { get; private set; }
        public string EntryID { get; private set; }

        public void Save()
        {
            if (EntryID != "")
            {
                Parent.Items.Change(this);
                return;
            }
            EntryID = "00000000" + Guid.NewGuid().ToString("N").ToUpperInvariant();
            Parent.Items.Add(this);
        }

        /// <summary>Moves a saved item to Deleted Items, unless a BeforeItemMove handler cancels.</summary>
        public void Delete()
        {
            MAPIFolder deleted = Parent.Session.GetDefaultFolder(OlDefaultFolders.olFolderDeletedItems);
            if (EntryID == "" || !Parent.RaiseBeforeItemMove(this, deleted))
                return;
            Parent.Items.Remove(this);
            Parent = deleted;
            deleted.Items.Add(this);
        }
    }

    public interface _AppointmentItem
    {
        string Subject { get; set; }
        string RequiredAttendees { get; set; }
        string OptionalAttendees { get; set; }
    }

    public class AppointmentItem : OutlookItem, _AppointmentItem
    {
        private RecurrencePattern _recurrence;

        public AppointmentItem(MAPIFolder parent) : base(parent)
        {
            UserProperties = new UserProperties();
            ReminderSet = true;
            ReminderMinutesBeforeStart = 15;
        }

        public string Subject { get; set; }
        public string RequiredAttendees { get; set; }
        public string OptionalAttendees { get; set; }
        public DateTime Start { get; set; }
        public bool ReminderSet { get; set; }
        public int ReminderMinutesBeforeStart { get; set; }
        public UserProperties UserProperties { get; private set; }
        public bool IsRecurring { get { return _recurrence != null; } }

        /// <summary>As in Outlook, asking for the pattern makes the appointment recurring.</summary>
        public RecurrencePattern GetRecurrencePattern()
        {
            if (_recurrence == null)
                _recurrence = new RecurrencePattern();
            return _recurrence;
        }
    }

    public class ContactItem : OutlookItem
    {
        public ContactItem(MAPIFolder parent) : base(parent)
        {
        }

        public string FullName { get; set; }
        public string MobileTelephoneNumber { get; set; }
    }

    public class Inspector
    {
        private readonly _Application _application;

        internal Inspector(_Application application, object item)
        {
            _application = application;
            CurrentItem = item;
        }

        public object CurrentItem { get; private set; }

        /// <summary>
        /// Outlook's Inspector.Close takes a save mode that decides whether the item is saved or
        /// discarded. This one takes no argument, saves nothing and only removes the inspector from
        /// the application, which raises InspectorClose.
        /// </summary>
        public void Close()
        {
            _application.Close(this);
        }
    }

    public class RecurrencePattern
    {
        public RecurrencePattern()
        {
            RecurrenceType = OlRecurrenceType.olRecursWeekly;
            Interval = 1;
            NoEndDate = true;
            Exceptions = new Exceptions();
        }

        public OlRecurrenceType RecurrenceType { get; set; }
        public int Interval { get; set; }
        public int Instance { get; set; }
        public OlDaysOfWeek DayOfWeekMask { get; set; }
        public bool NoEndDate { get; set; }
        public int Occurrences { get; set; }
        public Exceptions Exceptions { get; private set; }
    }

    /// <summary>
    /// Outlook's Exceptions collection has no Add and fills only when single occurrences are
    /// changed or deleted. This list can be filled directly.
    /// </summary>
    public class Exceptions : List<Exception>
    {
        /// <summary>One-based, as in Outlook.</summary>
        public Exception Item(int index)
        {
            return this[index - 1];
        }
    }

    public class Exception
    {
        public bool Deleted { get; set; }
        public DateTime OriginalDate { get; set; }
        public AppointmentItem AppointmentItem { get; set; }
    }

    public class UserProperties
    {
        private readonly Dictionary<string, UserProperty> _properties = new Dictionary<string, UserProperty>();

        public UserProperty Add(string Name, OlUserPropertyType Type, bool AddToFolderFields, object DisplayFormat)
        {
            if (!_properties.ContainsKey(Name))
                _properties[Name] = new UserProperty();
            return _properties[Name];
        }

        /// <summary>The named property, or null where the item has none.</summary>
        public UserProperty Item(string Name)
        {
            UserProperty property;
            _properties.TryGetValue(Name, out property);
            return property;
        }
    }

    public class UserProperty
    {
        public object Value { get; set; }
    }
}
