/*
 * Lets a user attach an SMS reminder to an Outlook appointment: a message, a delay choice and a
 * list of phone numbers. The constructor copies the subject and attendee strings from the
 * appointment item, then fills the delay list and the contact combo box, with contacts whose names
 * appear among the attendees shown first in bold. A number goes from the combo box (a picked
 * contact or typed text) through PhoneNumber.FromString into the list box, and a preview label is
 * refreshed on each selection or edit. After the form closes, the caller reads ToSend,
 * ClosedWithButtons and Data.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using AddinExpress.MSO;
using Microsoft.Office.Interop.Outlook;
using Exception = System.Exception;
using Outlook = Microsoft.Office.Interop.Outlook;
using Appointment.Properties;
using Appointment;

namespace Appointment
{
    public partial class AddEditAppointmentForm : Form
    {
        /// <summary>
        /// Saved reminder passed in; only SetValues reads it, to prefill the controls.
        /// </summary>
        private Server.AppointmentData _data;
        /// <summary>
        /// Starts as the constructor argument; the OK handler sets it true and the don't-send
        /// handler sets it false.
        /// </summary>
        private bool _toSend;
		/// <summary>
		/// Becomes true only in the OK or don't-send handlers; closing through _buttonCancel (also
		/// the form's CancelButton, so Escape) leaves it false.
		/// </summary>
		private bool _closedWithButtons;

        public bool ToSend
        {
            get { return _toSend; }
        }

		public bool ClosedWithButtons
		{
			get { return _closedWithButtons; }
		}

		/// <summary>
		/// Each read builds a new AppointmentData from the current controls and leaves _data
		/// untouched.
		/// </summary>
		public Server.AppointmentData Data
        {
            get {

				Log.Write("get Data start");
				Server.AppointmentData data = new Server.AppointmentData();
				// Maps the combo index to a delay in the same order SetValues adds the items, e.g.
				// index 3 gives 24; with no selection (-1) the delay stays 0, so both tables must
				// stay in step.
				int index = _delayComboBox.SelectedIndex;
				int delay = 0;
				if (index == 0)
					delay = 1;
				if (index == 1)
					delay = 2;
				if (index == 2)
					delay = 8;
				if (index == 3)
					delay = 24;
				if (index == 4)
					delay = 48;
				if (index == 5)
					delay = 72;
				if (index == 6)
					delay = 168;
				if (index == 7)
					delay = 336;
				data._delay = delay;

				// Cleared first so the result holds only what the list box shows.
				data._numbers.Clear();

				// Each list box item is cast to PhoneNumber, so the box must hold only PhoneNumber
				// objects when this runs.
				foreach (PhoneNumber number in _listBoxNumbers.Items)
				{
					data._numbers.Add(number);
					Log.Write("phone number: " + number.ToString());
				}
				data._message = _messageTextBox.Text;
				Log.Write("delay: " + delay.ToString());
				Log.Write("message: " + data._message);
				Log.Write("get Data end");
				return (data);
            }
        }

		private string _subject = "";
		private string _required = "";
		private string _optional = "";

        /// <summary>
        /// Subject and attendees are read before the controls are built because SetText puts the
        /// subject in the title and SetValues matches contacts against the attendee strings; both
        /// must run after InitializeComponent.
        /// </summary>
        public AddEditAppointmentForm(Server.AppointmentData data, bool toSend, ref Outlook.AppointmentItem item)
        {
			Log.Write("AddEditAppointmentForm start");
			_subject = item.Subject;
			_required = item.RequiredAttendees;
			_optional = item.OptionalAttendees;
			
			_data = data;
            _toSend = toSend;
			if (_subject != null)
			{
				Log.Write("Subject: " + _subject);
			}
			if (_required != null)
			{
				Log.Write("Required: " + _required);
			}
			if (_optional != null)
			{
				Log.Write("Optional: " + _optional);
			}

			Log.Write("Data: " + _data);
			InitializeComponent();
			Log.Write("Set text");
			SetText();
			Log.Write("Set values");
			SetValues();

			// Owner drawing is switched on after the items exist; the DrawItem handler renders the
			// bold attendee entries.
			_numberComboBox.DrawMode = DrawMode.OwnerDrawFixed;
			this._numberComboBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this._numberComboBox_DrawItem);
			_removeButton.Enabled = false;
			_closedWithButtons = false;
			Log.Write("AddEditAppointmentForm end");
        }

		void _numberComboBox_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
		{
			// DrawItem can be raised with Index -1, when there is no item to draw.
			if (e.Index < 0) return;
			ContactItem item = _numberComboBox.Items[e.Index] as ContactItem;
			if (item != null)
			{
			Font font = _numberComboBox.Font;
			Brush brush;
			Brush textBrush;
			if ((e.State & System.Windows.Forms.DrawItemState.Selected) == System.Windows.Forms.DrawItemState.Selected)
			{
				brush = SystemBrushes.Highlight;
				textBrush = SystemBrushes.HighlightText;
			}
			else
			{
				brush = SystemBrushes.Window;
				textBrush = SystemBrushes.WindowText;
			}
			// A bold font is created for each draw and disposed after drawing; the combo's own
			// Font is left alone.
			if (item._bold == true)
				font = new Font(font, FontStyle.Bold);

			e.Graphics.FillRectangle(brush,e.Bounds);
			e.Graphics.DrawString(item.ToString(), font, textBrush, e.Bounds);
			if (item._bold == true)
				font.Dispose();
			}
		}

        private void SetText()
        {
			Log.Write("SetText - start");
			// A null subject still yields the title prefix followed by " - ".
			Text = Appointment.Properties.Resources.AddAppointmentTitle + " - " + _subject;
            _messageLabel.Text = Appointment.Properties.Resources.SMSMessage;
			_messageInfoLabel.Text = Appointment.Properties.Resources.MessageInformation;
			_delayLabel.Text = Appointment.Properties.Resources.Delay;
            _numberLabel.Text = Appointment.Properties.Resources.MobileNumber;
			_defaultCountryCodeLabel.Text = Appointment.Properties.Resources.DefaultCountryCode;
			_dontsendButton.Text = Appointment.Properties.Resources.DontSendSMSReminder;
			_okButton.Text = Appointment.Properties.Resources.SendSMSReminder;
			Log.Write("SetText - end");
        }

        private void SetValues()
        {
			Log.Write("SetValues - start");
			// This order defines the index-to-delay mapping used by Data and by the prefill below.
			_delayComboBox.Items.Add(Appointment.Properties.Resources.Delay1);
			_delayComboBox.Items.Add(Appointment.Properties.Resources.Delay2);
			_delayComboBox.Items.Add(Appointment.Properties.Resources.Delay8);
			_delayComboBox.Items.Add(Appointment.Properties.Resources.Delay24);
            _delayComboBox.Items.Add(Appointment.Properties.Resources.Delay48);
            _delayComboBox.Items.Add(Appointment.Properties.Resources.Delay72);
			_delayComboBox.Items.Add(Appointment.Properties.Resources.Delay168);
			_delayComboBox.Items.Add(Appointment.Properties.Resources.Delay336);
			
			List<Tools.ContactItem> contacts = Tools.GetContacts();
			_numberComboBox.Items.Clear();

			Log.Write("first we check if some names are in the attendees");
			// First pass: a contact is added in bold when its name occurs anywhere in either
			// attendee string, so a contact named "Ann" also matches an attendee string containing
			// "Anne".
			foreach (Tools.ContactItem contact in contacts)
			{
				string required = _required;
				string optional = _optional;
				if (contact == null) continue;
				if (contact._name == null) continue;
				if (contact._name == "") continue;

				if (((optional != null) && (optional.Contains(contact._name))) || 
					((required != null) && (required.Contains(contact._name))))
				{
					Log.Write("found optional or required attendee");
					//add all found items in bold at the beginning
					ContactItem item = new ContactItem();
					item._bold = true;
					item._name = contact._name;
					item._number = contact._number;
					_numberComboBox.Items.Add(item);
				}
			}

			Log.Write("add contact items");
			//now add all the other items
			foreach (Tools.ContactItem contact in contacts)
			{
				ContactItem item = new ContactItem();
				item._bold = false;
				item._name = contact._name;
				item._number = contact._number;
					
				_numberComboBox.Items.Add(item);
			}

			if (_data != null)
			{
				Log.Write("data not null");
				_messageTextBox.Text = _data._message;
				int delay = _data._delay;
				Log.Write("data: " + _data.ToString());
				// A stored delay outside the eight known values leaves the combo unselected, and
				// Data then returns 0.
				if (delay == 1)
				{
					_delayComboBox.SelectedIndex = 0;
				}
				if (delay == 2)
				{
					_delayComboBox.SelectedIndex = 1;
				}
				if (delay == 8)
				{
					_delayComboBox.SelectedIndex = 2;
				}
				if (delay == 24)
				{
					_delayComboBox.SelectedIndex = 3;
				}
				if (delay == 48)
				{
					_delayComboBox.SelectedIndex = 4;
				}
				if (delay == 72)
				{
					_delayComboBox.SelectedIndex = 5;
				}
				if (delay == 168)
				{
					_delayComboBox.SelectedIndex = 6;
				}
				if (delay == 336)
				{
					_delayComboBox.SelectedIndex = 7;
				}
				// Clears the designer's placeholder entries before loading the saved numbers.
				_listBoxNumbers.Items.Clear();
				if (_data._numbers != null)
				{
					foreach (PhoneNumber number in _data._numbers)
					{
						_listBoxNumbers.Items.Add(number);
					}
				}
			}

			_countryCodeValueLabel.Text = Server.DefaultCountry.ToString();
			Log.Write("Country code: " + _countryCodeValueLabel.Text);

			// Shows the preview for whatever the combo box holds at start-up.
			updateFinalNumber();
			Log.Write("SetValues - end");
        }

        private void _okButton_Click(object sender, EventArgs e)
        {
			Log.Write("_okButton_Click - start");
			// Only numbers already added to the list count; text still in the combo box is
			// ignored.
			if (_listBoxNumbers.Items.Count == 0)
            {
				//can't send -> no phone number
				MessageBox.Show(Appointment.Properties.Resources.NoPhoneNumber, Appointment.Properties.Resources.Error);
				Log.Write("_okButton_Click - end (error)");
				return;
            }
			// Closes without setting DialogResult; the caller tells the outcome apart through
			// ToSend and ClosedWithButtons.
			_toSend = true;
			_closedWithButtons = true;
			Close();
			Log.Write("_okButton_Click - end");
        }

        private void _cancelButton_Click(object sender, EventArgs e)
        {
            Log.Write("_cancelButton_Click - start");
            _toSend = false;
			_closedWithButtons = true;
			Close();
			Log.Write("_cancelButton_Click - end");
        }


        private void _numberComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            Log.Write("_numberComboBox_SelectedIndexChanged - start");
            updateFinalNumber();
			Log.Write("_numberComboBox_SelectedIndexChanged - end");
		}

        private void updateFinalNumber()
        {
            Log.Write("updateFinalNumber - start");
            string number;

			// TextUpdate is wired to the same handler, so the preview follows typing as well as
			// picking; a picked contact contributes its stored number, not its display text.
			if (_numberComboBox.SelectedItem is ContactItem)
			{
				Log.Write("number from combo");
				number = (_numberComboBox.SelectedItem as ContactItem)._number;
			}
			else
			{
				Log.Write("number manually entered");
				number = _numberComboBox.Text; //maybe a normal string entered manually
			}
			Log.Write("number:" + number);
			PhoneNumber phone = new PhoneNumber();
			// The preview shows the parsed number; any exception from parsing blanks it.
			try
			{
				phone.FromString(number, true);
                _finalPhoneNumber.Text = phone.ToString();
            }
			catch (Exception)
			{
                Log.Write("error with phone number");
                _finalPhoneNumber.Text = "";
            }
			Log.Write("updateFinalNumber - end");
        }

        private void _removeButton_Click(object sender, EventArgs e)
        {
			Log.Write("_removeButton_Click - start");
			// The remove button is enabled only while a list entry is selected, so a selection
			// normally exists here.
			PhoneNumber selectedNumber = _listBoxNumbers.SelectedItem as PhoneNumber;
			_listBoxNumbers.Items.Remove(selectedNumber);
			Log.Write("_removeButton_Click - end");
		}

		private void _listBoxNumbers_SelectedIndexChanged(object sender, EventArgs e)
		{
			Log.Write("_listBoxNumbers_SelectedIndexChanged - start");
			if (_listBoxNumbers.SelectedIndex != -1)
			{
				_removeButton.Enabled = true;
			}
			else
				_removeButton.Enabled = false;
			Log.Write("_listBoxNumbers_SelectedIndexChanged - end");
		}

		/// <summary>
		/// Takes the number the same way as updateFinalNumber, rejects empty text before parsing,
		/// and adds the number only when FromString reports success; an already listed number can
		/// be added again.
		/// </summary>
		private void button1_Click(object sender, EventArgs e)
		{
			//add to the list
			Log.Write("button1_Click - start");
			string number;

			if (_numberComboBox.SelectedItem is ContactItem)
			{
				number = (_numberComboBox.SelectedItem as ContactItem)._number;
				Log.Write("number from combo");
			}
			else
			{
				number = _numberComboBox.Text; //maybe a normal string entered manually
				Log.Write("number manually entered");
			}
			if (number == "")
			{
				MessageBox.Show(Appointment.Properties.Resources.EnterAValidPhoneNumber, Appointment.Properties.Resources.Error);
				Log.Write("button1_Click - end (error)");
				return;
			}
			Log.Write("Number: " + number);
			PhoneNumber phone = new PhoneNumber();
			if (phone.FromString(number, true))
			{
				_listBoxNumbers.Items.Add(phone);
			}
			else
			{
				MessageBox.Show(Appointment.Properties.Resources.EnterAValidPhoneNumber, Appointment.Properties.Resources.Error);
				Log.Write("button1_Click - error");
			}
			Log.Write("button1_Click - end");
		}
    }
}
