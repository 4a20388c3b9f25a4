/*
 * Drives the add-in through an in-memory Outlook and checks what reaches the account service. Each
 * test signs in a fresh account with SignIn and connects an AddinModule with Start, which pumps
 * messages so the module's start-up timer runs. It then acts on Backstage controls or appointment
 * items. Results are read back through Server.GetData or from the reminders the service stores.
 */
using System;
using AddinExpress.MSO;
using Appointment.Properties;
using Xunit;
using Outlook = Microsoft.Office.Interop.Outlook;
using static Appointment.Tests.TestEnvironment;

namespace Appointment.Tests
{
    /// <summary>The add-in connected to the in-memory Outlook: start-up, the Backstage tab and the calendar events.</summary>
    public class AddinTests
    {
        [Fact]
        public void StartUpFillsTheBackstageAndHidesTheToolsMenuFrom2010On()
        {
            string username = SignIn();
            // Version "12.0" is Outlook 2007, where the settings button on the tools menu stays
            // visible; with "16.0" below it is hidden.
            AddinModule outlook2007 = Start(new Outlook._Application("12.0"));
            Assert.True(Field<ADXCommandBarButton>(outlook2007, "_settingsButton").Visible);

            AddinModule module = Start(new Outlook._Application("16.0"));
            Assert.False(Field<ADXCommandBarButton>(module, "_settingsButton").Visible);
            // Each caption is the resource label, a space, then the value. The usage label reads
            // "0 / 10": no messages used out of the trial's ten.
            Assert.Equal(Resources.Username + " " + username, Field<ADXBackstageLabelControl>(module, "adxBackstageLabelUsername").Caption);
            Assert.Equal(Resources.SubscriptionType + " " + Resources.SubscriptionType1, Field<ADXBackstageLabelControl>(module, "adxBackstageLabelSubs").Caption);
            Assert.Equal(Resources.SMSUsedThisMonth + " 0 / 10", Field<ADXBackstageLabelControl>(module, "adxBackstageLabelSMSUsed").Caption);
            // Index 3 of the delay list matches the default delay of 24 that the account gets at
            // sign-in.
            Assert.Equal(3, Field<ADXBackstageDropDown>(module, "adxBackstageDefaultDelay2").SelectedItemIndex);
        }

        [Fact]
        public void BackstageChangesReachTheServiceAfterTheSaveTimer()
        {
            SignIn();
            AddinModule module = Start(new Outlook._Application("16.0"));
            Field<ADXBackstageDropDown>(module, "adxBackstageDefaultDelay2").PerformChange(7);
            Field<ADXBackstageEditBox>(module, "adxBackstageDefaultMessage").PerformChange("Bring your card");
            // Read right after the edits, the service still holds 24, so Backstage changes are not
            // sent at once.
            Server.GetData();
            Assert.Equal(24, Server.DefaultDelay);

            // Pumping for 5.5 seconds lets the save timer fire. Afterwards index 7 has arrived as
            // a delay of 336, along with the message text.
            Pump(5500);
            Server.GetData();
            Assert.Equal(336, Server.DefaultDelay);
            Assert.Equal("Bring your card", Server.DefaultMessage);
        }

        [Fact]
        public void CalendarChangesAndDeletesReachTheService()
        {
            string username = SignIn();
            Outlook._Application outlook = new Outlook._Application("16.0");
            Outlook.MAPIFolder calendar = outlook.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderCalendar);
            // This calendar is nested under the default one, so the loop checks that events from a
            // subfolder reach the service as well.
            Outlook.MAPIFolder second = new Outlook.MAPIFolder(outlook.Session, "Second calendar", Outlook.OlItemType.olAppointmentItem);
            calendar.Folders.Add(second);
            AddinModule module = Start(outlook);

            foreach (Outlook.MAPIFolder folder in new[] { calendar, second })
            {
                Outlook.AppointmentItem item = new Outlook.AppointmentItem(folder);
                item.Start = new DateTime(2027, 3, 1, 10, 0, 0);
                item.Save();
                // Registers a reminder on the service so the later save and delete have a record
                // to change.
                Server.UpdateAppointment(item, "491711234567;", 24, "Dentist");

                item.Start = new DateTime(2027, 3, 2, 9, 30, 0);
                item.Save();
                // Saving the new start sends it on, and the stored dates become "2027-03-02
                // 09:30:00" followed by a newline.
                Assert.Equal("2027-03-02 09:30:00\n", Service.Reminder(username, item.EntryID)["ldates"]);

                item.Delete();
                // Deleting the item removes its reminder from the service entirely.
                Assert.Null(Service.Reminder(username, item.EntryID));
            }

            // A moved appointment's EntryID is used by one remove only; a later remove with no move deletes nothing.
            Outlook.AppointmentItem moved = new Outlook.AppointmentItem(calendar);
            moved.Save();
            // The handler is built directly so the move and removes can be replayed in a fixed
            // order.
            SEOutlookItemsEventsClass events = new SEOutlookItemsEventsClass(module);
            events.ProcessBeforeItemMove(moved, second, null);
            events.ProcessItemRemove();
            // Registering the reminder again gives the second remove something it could delete.
            // The closing assertion therefore shows that no EntryID was left for it to use.
            Server.UpdateAppointment(moved, "491711234567;", 24, "Dentist");
            events.ProcessItemRemove();
            Assert.NotNull(Service.Reminder(username, moved.EntryID));
        }

        [Fact]
        public void AChangeMadeByAReminderIsSkipped()
        {
            string username = SignIn();
            Outlook._Application outlook = new Outlook._Application("16.0");
            Start(outlook);
            Outlook.AppointmentItem item = (Outlook.AppointmentItem)outlook.CreateItem(Outlook.OlItemType.olAppointmentItem);
            item.Start = new DateTime(2027, 3, 1, 10, 0, 0);
            item.Save();
            Server.UpdateAppointment(item, "491711234567;", 24, "Dentist");

            item.Start = new DateTime(2027, 3, 5, 10, 0, 0);
            // The reminder fires while the item holds the new start, yet the service keeps the 1
            // March date, so this change is not forwarded.
            outlook.FireReminder(item);
            Assert.Equal("2027-03-01 10:00:00\n", Service.Reminder(username, item.EntryID)["ldates"]);

            // An ordinary save afterwards is forwarded, and the stored date becomes 5 March.
            item.Save();
            Assert.Equal("2027-03-05 10:00:00\n", Service.Reminder(username, item.EntryID)["ldates"]);
        }
    }
}
