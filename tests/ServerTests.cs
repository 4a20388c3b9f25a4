/*
 * Runs the static Server class against the local SMS service. GetData loads account state into
 * static properties that the tests then read. SetData, UpdateAppointment and DeleteAppointments
 * change the service and are checked by reading back. The trial test rewrites the subscription on
 * the service before each GetData.
 */
using System;
using Appointment.Properties;
using Xunit;
using Outlook = Microsoft.Office.Interop.Outlook;
using static Appointment.Tests.TestEnvironment;

namespace Appointment.Tests
{
    /// <summary>Server.cs against the service stand-in.</summary>
    public class ServerTests
    {
        [Fact]
        public void GetDataReadsTheAccountAndSetDataChangesIt()
        {
            SignIn();
            // These are the sign-in values: subscription type 1, none used, delay 24, Germany, the
            // phone parsed from "0171 1234567", date format 0 and time format 1.
            Assert.Equal(1, Server.SubscriptionType);
            Assert.Equal(Resources.SubscriptionType1, Server.SubscriptionTypeAsText);
            Assert.Equal(0, Server.UsedSMS);
            Assert.Equal(SmsServiceStandIn.SmsService.TrialSMS, Server.TotalSMS);
            Assert.Equal(24, Server.DefaultDelay);
            Assert.Equal("49", Server.DefaultCountry._code);
            Assert.Equal("491711234567", Server.PhoneNumber.Number);
            Assert.Equal(0, Server.DateFormat);
            Assert.Equal(1, Server.TimeFormat);
            Assert.True(Server.UsingLastVersion);

            // An empty string means success. The new values show in the static properties only
            // after GetData reloads them.
            Assert.Equal("", Server.SetData(Server.PhoneNumber, "new@example.org", "See you", 72, Server.DefaultCountry._id, 1, 0));
            Assert.True(Server.GetData());
            Assert.Equal("new@example.org", Server.Email);
            Assert.Equal("See you", Server.DefaultMessage);
            Assert.Equal(72, Server.DefaultDelay);
            Assert.Equal(1, Server.DateFormat);
            Assert.Equal(0, Server.TimeFormat);

            Registry.SetString("Password", "wrong1");
            // After the stored password changes, SetData returns the service's error text prefixed
            // with "E:" and GetData returns false.
            Assert.Equal("E:Wrong username or password", Server.SetData(Server.PhoneNumber, "x@example.org", "x", 1, Server.DefaultCountry._id, 0, 0));
            Assert.False(Server.GetData());
        }

        [Fact]
        public void AppointmentDataFollowsUpdateAndDelete()
        {
            SignIn();
            Outlook._Application outlook = new Outlook._Application("16.0");
            Outlook.AppointmentItem item = (Outlook.AppointmentItem)outlook.CreateItem(Outlook.OlItemType.olAppointmentItem);
            item.Start = new DateTime(2027, 3, 1, 10, 0, 0);
            item.Save();
            // Nothing is stored for an item before UpdateAppointment.
            Assert.Null(Server.GetAppointmentData(item.EntryID));

            Server.UpdateAppointment(item, "491711234567;441234567890;", 48, "Dentist");
            Server.AppointmentData data = Server.GetAppointmentData(item.EntryID);
            Assert.Equal("Dentist", data._message);
            Assert.Equal(48, data._delay);
            // Numbers come back in the order given, each ended by a semicolon.
            Assert.Equal("491711234567;441234567890;", data.GetNumberAsString());

            Server.DeleteAppointments(item.EntryID);
            Assert.Null(Server.GetAppointmentData(item.EntryID));
        }

        [Fact]
        public void TrialOverRules()
        {
            string username = SignIn();
            // Sets type, used count and end date on the service, reloads with GetData and returns
            // Server.TrialOver.
            Func<int, int, DateTime, bool> trialOver = (type, used, end) =>
            {
                TestEnvironment.Service.SetSubscription(username, type, used, end);
                Assert.True(Server.GetData());
                return Server.TrialOver;
            };
            // On type 1 the trial ends at 10 used or once the end date has passed, while 9 used
            // with an end of today is still open. Type 3 stays open even with 10 used and a past
            // end.
            Assert.False(trialOver(1, 9, DateTime.Today));
            Assert.True(trialOver(1, 10, DateTime.Today.AddDays(30)));
            Assert.True(trialOver(1, 0, DateTime.Today.AddDays(-1)));
            Assert.True(trialOver(1, 0, DateTime.Today.AddYears(-1).AddMonths(1)));
            Assert.False(trialOver(3, 10, DateTime.Today.AddDays(-1)));
        }
    }
}
