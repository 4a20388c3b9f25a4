/*
 * Keeps server-side SMS reminders in step with Outlook appointment events. Add and change events
 * look the appointment up in SECurrentAppointments; if it is tracked and marked to send, they push
 * its number, delay and message through Server, using the recurring or single update call. A
 * change to an untracked appointment is sent as a time-only update. Removal takes two events:
 * ProcessBeforeItemMove stores the item's EntryID in _lastDeletedEntryID, and ProcessItemRemove,
 * which receives no item, deletes server appointments for that ID. Exceptions in add and change
 * are logged and shown in a message box, while remove and move have no catch.
 */
using AddinExpress.MSO;

using System;
using System.Collections.Generic;

using Appointment.Properties;

namespace Appointment
{
  public class SEOutlookItemsEventsClass : ADXOutlookItemsEvents
  {
    /// <summary>
    /// EntryID of the last appointment seen about to move, read by ProcessItemRemove because the
    /// remove event carries no item; an empty string means nothing is pending.
    /// </summary>
    private String _lastDeletedEntryID = "";

    public SEOutlookItemsEventsClass(ADXAddinModule module) : base(module) { }

    public override void ProcessItemAdd(object item)
    {
        Log.Write("ProcessItemAdd start");
        try
        {
            // When Server reports no connection the event is dropped and nothing is queued, so
            // this handler never sends that change later.
            if (!Server.IsConnected())
            {
                return;
            }

            if (!(item is Microsoft.Office.Interop.Outlook.AppointmentItem))
            {
                return;
            }

            Microsoft.Office.Interop.Outlook.AppointmentItem appointment = (Microsoft.Office.Interop.Outlook.AppointmentItem)item;

            Log.Write("connected & appointment item");

            // Returns null for appointments not held in SECurrentAppointments, which are then left
            // alone.
            SECurrentAppointments.Item cur = SECurrentAppointments.Get(ref appointment);

            if (cur == null)
            {
                Log.Write("not found - an appointment without any SMS we don't care");
                return;
            }

            Log.Write("check if tosend");
            if (!cur._toSend)
            {
                return;
            }

            Log.Write("tosend=true");
            if (appointment.IsRecurring)
            {
                Log.Write("recuring appointment calling UpdateRAppointment");
                Server.UpdateRAppointment(ref appointment, cur._data.GetNumberAsString(), cur._data._delay, cur._data._message);
            }
            else
            {
                Log.Write("standard appointment calling UpdateAppointment");
                Server.UpdateAppointment(appointment, cur._data.GetNumberAsString(), cur._data._delay, cur._data._message);
            }

            Log.Write("clean list");
            // Only reached after a successful update; each early return above leaves the list as
            // it was.
            SECurrentAppointments.CleanList();
            Log.Write("ProcessItemAdd end");
        }
        catch (Exception e)
        {
            Log.Write("EXCEPTION ProcessItemAdd");
            Log.Write(e);

            // Any exception from the lookup or the server calls lands here; it is logged, shown
            // with the resource error text, and the event returns normally.
            System.Windows.Forms.MessageBox.Show(Resources.ErrorWhenCreatingUpdatingAppointments + e.Message, Resources.Error);
        }
    }

    public override void ProcessItemChange(object item)
    {
        Log.Write("ProcessItemChange start");
        try
        {
            if (!Server.IsConnected())
            {
                return;
            }

            Log.Write("check if in editSMSDialog");
            // While AddinModule reports the edit SMS dialog as open, changes are ignored entirely,
            // before the item type is even checked.
            if (AddinModule.InEditSMSDialog())
                return;
            
            Log.Write("not in editSMSDialog");
            if (!(item is Microsoft.Office.Interop.Outlook.AppointmentItem))
            {
              return;
            }

            Microsoft.Office.Interop.Outlook.AppointmentItem appointment = (Microsoft.Office.Interop.Outlook.AppointmentItem)item;

            Log.Write("connected & appointment item");

            // Appointments that AddinModule.IsReminder accepts are skipped before any lookup.
            if (AddinModule.IsReminder(ref appointment))
            {
                Log.Write("it is a reminder we return");
                return;
            }

            Log.Write("retrieve app in list");
            SECurrentAppointments.Item cur = SECurrentAppointments.Get(ref appointment);

            // Three outcomes: tracked and to send gives a full update, tracked but not to send
            // deletes the server copies, and untracked gives a time-only update.
            if (cur != null)
            {
                Log.Write("cur not null");

                if (cur._toSend)
                {
                    Log.Write("to send=true");
                    if (appointment.IsRecurring)
                    {
                        Log.Write("recuring appointment calling UpdateRAppointment");
                        Server.UpdateRAppointment(ref appointment, cur._data.GetNumberAsString(), cur._data._delay, cur._data._message);
                    }
                    else
                    {
                        Log.Write("standard appointment calling UpdateAppointment");
                        Server.UpdateAppointment(appointment, cur._data.GetNumberAsString(), cur._data._delay, cur._data._message);
                    }
                }
                else
                {
                    // This branch runs when the entry exists but _toSend is false; with a null or
                    // empty EntryID there is no key to delete by, so nothing is sent.
                    Log.Write("cur null");
                    if (appointment.EntryID != null && appointment.EntryID != "")
                    {
                        Log.Write("delete appointments " + appointment.EntryID);
                        Server.DeleteAppointments(appointment.EntryID);
                    }
                }
            }
            else
            {
                Log.Write("no internal appointment, means no inspector, means a time change (or deletion for recursive)");

                if (appointment.IsRecurring)
                {
                    Log.Write("calling UpdateRAppointmentTime");
                    Server.UpdateRAppointmentTime(ref appointment);
                }
                else
                {
                    Log.Write("calling UpdateAppointmentsTime");

                    // UpdateAppointmentsTime takes a list, so the single appointment is wrapped in
                    // a one-element list.
                    List<Microsoft.Office.Interop.Outlook.AppointmentItem> item_list = new List<Microsoft.Office.Interop.Outlook.AppointmentItem>();
                    item_list.Add(appointment);

                    Server.UpdateAppointmentsTime(item_list);
                }
            }
            
            Log.Write("ProcessItemChange end");
        }
        catch (Exception e)
        {
            Log.Write("EXCEPTION ProcessItemChange");
            Log.Write(e);

            System.Windows.Forms.MessageBox.Show(Resources.ErrorWhenCreatingUpdatingAppointments + e.Message, Resources.Error);
        }
    }

    public override void ProcessItemRemove()
    {
        Log.Write("ProcessItemRemove start");
        if(!Server.IsConnected())
        {
            return;
        }

        Log.Write("connected");

        // Acts only if a move was recorded first: for example, BeforeItemMove stores "X", then
        // this remove deletes "X" and clears the field.
        if (_lastDeletedEntryID != null && _lastDeletedEntryID != "")
        {
            Log.Write("delete appointment " + _lastDeletedEntryID);
            Server.DeleteAppointments(_lastDeletedEntryID);
            // Cleared once used, so a later remove with no move in between deletes nothing.
            _lastDeletedEntryID = "";
        }

        Log.Write("ProcessItemRemove end");
    }

    public override void ProcessBeforeFolderMove(object moveTo, AddinExpress.MSO.ADXCancelEventArgs e)
    {
    }

    public override void ProcessBeforeItemMove(object item, object moveTo, AddinExpress.MSO.ADXCancelEventArgs e)
    {
        Log.Write("ProcessBeforeItemMove start");

        if (!(item is Microsoft.Office.Interop.Outlook.AppointmentItem))
        {
            return;
        }

        Microsoft.Office.Interop.Outlook.AppointmentItem appointment = (Microsoft.Office.Interop.Outlook.AppointmentItem)item;

        // Every appointment move overwrites the stored ID and moveTo is not checked, so a move to
        // any folder sets up deletion on the next remove event.
        _lastDeletedEntryID = appointment.EntryID;
        Log.Write("moved appointment " + _lastDeletedEntryID);

        Log.Write("ProcessBeforeItemMove end");
    }
  } //SEOutlookItemsEventsClass
} //Appointment
