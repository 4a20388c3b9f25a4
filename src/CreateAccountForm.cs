/*
 * Collects details for a new account, checks them locally and then asks the server to create the
 * account. The constructor fills the format lists through SetText and the country list from
 * Server.GetCountryCodes, then selects the first entry of each. On OK, CheckData runs every local
 * rule and returns the first failing message, or an empty string. Only when it returns empty is
 * the phone number parsed again and sent with the other fields to Server.CreateAccount. A
 * successful creation stores the username and password with Registry.SetString, calls
 * Server.GetData and closes the form.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Windows.Forms;
using Appointment.Properties;

namespace Appointment
{
    public partial class CreateAccountForm : Form
    {
        public CreateAccountForm()
        {
            InitializeComponent();
            // SetText must run before the SelectedIndex assignments below, because it is what adds
            // the date and time format items.
            SetText();

            // The server call blocks the UI thread, so the wait cursor is shown only while it
            // runs.
            Cursor = Cursors.WaitCursor;
            List<Server.CountryCodeData> countryCodeList = Server.GetCountryCodes();
            Cursor = Cursors.Default;
            foreach (Server.CountryCodeData country in countryCodeList)
            {
                _countryCombo.Items.Add(country);
            }
            // Setting SelectedIndex to 0 needs at least one item in each list.
            _timeFormatComboBox.SelectedIndex = 0;
            _dateFormatComboBox.SelectedIndex = 0;
            _countryCombo.SelectedIndex = 0;
        }

        private void SetText()
        {
            Text = Resources.CreateAnAccount;

            _usernameLabel.Text = Resources.Username;
            _passwordLabel.Text = Resources.Password;
            _passwordLabel2.Text = Resources.ConfirmPassword;
            _countryLabel.Text = Resources.CountryCode;
            _phoneLabel.Text = Resources.MobileNumber;
            _okButton.Text = Resources.OK;
            _cancelButton.Text = Resources.Cancel;
            _emailLabel.Text = Resources.Email;
            _dateFormatLabel.Text = Resources.DateFormat;
            _timeFormatLabel.Text = Resources.TimeFormat;

            // The item order matters: the selected index, 0 or 1, is what CreateAccount receives
            // as the date or time format.
            _dateFormatComboBox.Items.Add(Resources.DateFormat0);
            _dateFormatComboBox.Items.Add(Resources.DateFormat1);

            _timeFormatComboBox.Items.Add(Resources.TimeFormat0);
            _timeFormatComboBox.Items.Add(Resources.TimeFormat1);
        }

        private void _okButton_Click(object sender, EventArgs e)
        {
            Log.Write("START");
            Cursor = Cursors.WaitCursor;
            Log.Write("Check Data");
            // An empty string means every check passed; any other value is the message to show.
            string result = CheckData();
            Log.Write("Data checked");
            if (result != "")
            {
                Log.Write("Error");
                Cursor = Cursors.Default;
                MessageBox.Show(result, Resources.Error);
            }
            else
            {
                Log.Write("Ok");

                // The PhoneNumber built in CheckData is local to that method, so the number is
                // parsed again here to get an object to send.
                PhoneNumber phoneNumber = new PhoneNumber();
                bool validNumber = phoneNumber.FromString(_phoneTextbox.Text, _countryCombo.SelectedItem as Server.CountryCodeData);
                if (validNumber == false)
                {
                    MessageBox.Show(Resources.PhoneNumberNotValid, Resources.Error);
                }
                else
                {
                    result = Server.CreateAccount(
                        _usernameTextbox.Text, 
                        _passwordTextbox.Text, 
                        _emailTextbox.Text, 
                        phoneNumber, 
                        (_countryCombo.SelectedItem as Server.CountryCodeData)._id,
                        _dateFormatComboBox.SelectedIndex,
                        _timeFormatComboBox.SelectedIndex);
                    Cursor = Cursors.Default;
                    // An empty result means the account was created.
                    if (result != "")
                    {
                        // The first two characters of the server's reply are dropped before
                        // display.
                        result = Resources.Error + ": " + result.Substring(2);
                        MessageBox.Show(result, Resources.Error);
                    }
                    else
                    {
                        Log.Write("Store username/password");
                        // The stored values are exactly the text that passed CheckData.
                        Registry.SetString("Username", _usernameTextbox.Text);
                        Registry.SetString("Password", _passwordTextbox.Text);

                        Server.GetData();

                        MessageBox.Show(Resources.AccountSuccessCreated, Resources.Message);
                        Close();
                        Log.Write("Closed");
                    }
                }
            }
            Log.Write("END");
        }

        /// <summary>
        /// The designer also gives this button DialogResult.Cancel and makes it the form's
        /// CancelButton, so Esc acts the same way.
        /// </summary>
        private void _cancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Checks run in a fixed order and the first failure is returned, so at most one message is
        /// shown per click.
        /// </summary>
        private string CheckData()
        {
            // Length is inclusive from 6 to 20: "abcde" (5) fails, "abcdef" (6) passes.
            if (_usernameTextbox.Text.Length < 6 || _usernameTextbox.Text.Length > 20)
            {
                return Resources.ErrorUsernameSize;
            }
            string invalidChar = " /\\()\"@'+%&=?$£<>`^~§°!][{}";
            for (int i = 0; i < invalidChar.Length; i++)
            {
                // Each character of the list is tested on its own; a single space anywhere is
                // enough to reject the name.
                if (_usernameTextbox.Text.Contains(invalidChar[i].ToString()))
                {
                    return Resources.ErrorInvalidCharacters + " " + invalidChar;
                }
            }

            if (_passwordTextbox.Text != _confirmPasswordTextbox.Text)
            {
                return Resources.PasswordNotSame;
            }

            if (_passwordTextbox.Text.Length < 6 || _passwordTextbox.Text.Length > 20)
            {
                return Resources.ErrorUsernameSize;
            }
            for (int i = 0; i < invalidChar.Length; i++)
            {
                if (_passwordTextbox.Text.Contains(invalidChar[i].ToString()))
                {
                    return Resources.ErrorInvalidCharacters + " " + invalidChar;
                }
            }

            PhoneNumber phoneNumber = new PhoneNumber();
            if (!phoneNumber.FromString(_phoneTextbox.Text, _countryCombo.SelectedItem as Server.CountryCodeData))
            {
                return Resources.PhoneNumberNotValid;
            }

            string email = _emailTextbox.Text;
            if (email.Length < 3)
            {
                return Resources.ErrorEmailNotValid;
            }
            if (!email.Contains("@"))
            {
                return Resources.ErrorEmailNotValid;
            }
            if (!email.Contains("."))
            {
                return Resources.ErrorEmailNotValid;
            }

            return "";
        }
    }
}
