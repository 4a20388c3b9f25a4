using System.Collections.Generic;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace Appointment
{
    /// <summary>
    /// Watches every calendar folder of the session: one SEOutlookItemsEventsClass is connected to each, so
    /// that saving, changing, moving and deleting an appointment reach it.
    /// </summary>
    class SECalendar
    {
        private AddinModule _module;
        private List<SEOutlookItemsEventsClass> _calendarEvents = new List<SEOutlookItemsEventsClass>();

        public SECalendar(AddinModule module)
        {
            _module = module;
            Update();
        }

        /// <summary>
        /// Drops the connections made before and connects to the calendar folders that exist now.
        /// </summary>
        public void Update()
        {
            Log.Write("Update start");
            foreach (SEOutlookItemsEventsClass calendarEvents in _calendarEvents)
            {
                calendarEvents.RemoveConnection();
            }
            _calendarEvents.Clear();
            ConnectCalendars(_module.OutlookApp.Session.Folders);
            Log.Write("Update end");
        }

        private void ConnectCalendars(Outlook.Folders folders)
        {
            foreach (Outlook.MAPIFolder folder in folders)
            {
                if (folder.DefaultItemType == Outlook.OlItemType.olAppointmentItem)
                {
                    Log.Write("calendar: " + folder.Name);
                    SEOutlookItemsEventsClass calendarEvents = new SEOutlookItemsEventsClass(_module);
                    calendarEvents.ConnectTo(folder, true);
                    _calendarEvents.Add(calendarEvents);
                }
                ConnectCalendars(folder.Folders);
            }
        }
    }
}
