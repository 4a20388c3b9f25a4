/*
 * Opens the settings dialog and the SMS dialog on a signed-in account and drives their private
 * controls and click handlers by reflection. Dialogs wraps each click, closing any MessageBox it
 * raises and returning its text, so validation messages can be asserted. What a dialog sent is
 * then read back from the service through Server.GetData.
 */
using System;
using System.Windows.Forms;
using Appointment.Properties;
using Xunit;
using Outlook = Microsoft.Office.Interop.Outlook;
using static Appointment.Tests.TestEnvironment;

namespace Appointment.Tests
{
    /// <summary>The settings dialog and the SMS dialog.</summary>
    public class FormTests
    {
        [Fact]
        public void SettingsDialogShowsTheAccountAndSendsChangesOnClose()
        {
            string username = SignIn();
            // The dialog loads its values on construction: the account name, "0 / 10" used, and
            // delay index 3 for the default of 24.
            SettingsForm settings = new SettingsForm();
            Assert.Equal(username, Field<Label>(settings, "_usernameValue").Text);
            Assert.Equal("0 / 10", Field<Label>(settings, "_smsUsedValue").Text);
            Assert.Equal(3, Field<ComboBox>(settings, "_defaultDelayValue").SelectedIndex);

            Field<TextBox>(settings, "_defaultMessageValue").Text = "Please be on time";
            Field<ComboBox>(settings, "_defaultDelayValue").SelectedIndex = 6;
            // Closing sends the edited message and delay, and the empty list shows no message box
            // was raised. Index 6 arrives as a delay of 168.
            Assert.Empty(Dialogs(() => Call(settings, "_closeButton_Click", null, EventArgs.Empty)));
            Server.GetData();
            Assert.Equal("Please be on time", Server.DefaultMessage);
            Assert.Equal(168, Server.DefaultDelay);
        }

        [Fact]
        public void SmsDialogListsAttendeesFirstAndChecksNumbers()
        {
            SignIn();
            Outlook._Application outlook = new Outlook._Application("16.0");
            foreach (string[] contact in new[] { new[] { "Anna Meyer", "0171 1111111" }, new[] { "Bob Smith", "0171 2222222" } })
            {
                Outlook.ContactItem item = (Outlook.ContactItem)outlook.CreateItem(Outlook.OlItemType.olContactItem);
                item.FullName = contact[0];
                item.MobileTelephoneNumber = contact[1];
                item.Save();
            }
            // Points the contact lookup at the default contacts folder that now holds the two
            // saved contacts.
            Tools.ContactItems = outlook.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderContacts).Items;
            Outlook.AppointmentItem appointment = (Outlook.AppointmentItem)outlook.CreateItem(Outlook.OlItemType.olAppointmentItem);
            appointment.RequiredAttendees = "Bob Smith";

            AddEditAppointmentForm form = new AddEditAppointmentForm(new Server.AppointmentData(), false, ref appointment);
            ComboBox numbers = Field<ComboBox>(form, "_numberComboBox");
            // The list has three entries, with the attendee Bob Smith first and drawn bold.
            // Passing null data instead of an empty AppointmentData gives the same count.
            Assert.Equal(3, numbers.Items.Count);
            Assert.True(Field<bool>(numbers.Items[0], "_bold"));
            Assert.Equal("Bob Smith", Field<string>(numbers.Items[0], "_name"));
            Assert.Equal(3, Field<ComboBox>(new AddEditAppointmentForm(null, false, ref appointment), "_numberComboBox").Items.Count);

            // With no number added, OK reports the missing number and leaves the form open.
            Assert.Equal(new[] { Resources.NoPhoneNumber }, Dialogs(() => Call(form, "_okButton_Click", null, EventArgs.Empty)));
            Assert.False(form.ClosedWithButtons);

            // An empty entry and the too-short "12345" are each refused by the add button with the
            // same message.
            foreach (string refused in new[] { "", "12345" })
            {
                numbers.Text = refused;
                Assert.Equal(new[] { Resources.EnterAValidPhoneNumber }, Dialogs(() => Call(form, "button1_Click", null, EventArgs.Empty)));
            }
            numbers.Text = "0171 3333333";
            Call(form, "_numberComboBox_SelectedIndexChanged", null, EventArgs.Empty);
            Call(form, "button1_Click", null, EventArgs.Empty);
            // The typed "0171 3333333" loses its leading 0 and gains the account's code 49, shown
            // with the country name and code.
            Assert.Equal("491713333333 - Germany (49)", Field<Label>(form, "_finalPhoneNumber").Text);
            numbers.SelectedIndex = 0;
            // Index 0 is Bob Smith, so this adds his mobile as a second recipient.
            Call(form, "button1_Click", null, EventArgs.Empty);

            Field<ComboBox>(form, "_delayComboBox").SelectedIndex = 4;
            Call(form, "_okButton_Click", null, EventArgs.Empty);
            Assert.True(form.ClosedWithButtons && form.ToSend);
            Assert.Equal(48, form.Data._delay);
            // Numbers keep the order in which they were added, each ended by a semicolon. The
            // delay combo's index 4 arrives as 48.
            Assert.Equal("491713333333;491712222222;", form.Data.GetNumberAsString());
        }
    }
}
