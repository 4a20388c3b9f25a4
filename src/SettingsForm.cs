/*
 * Settings dialog that shows account data and lets the user change sending defaults. The
 * constructor fills localized captions, then loads values from `Server` and the registry into the
 * controls. Closing maps the chosen delay back to hours and sends message, delay and formats
 * through `Server.SetData`. It then stores both checkbox states in the registry. The link and
 * button handlers open web pages through `Server.OpenURL`.
 */
using System;
using System.Windows.Forms;
using Appointment.Properties;

namespace Appointment
{
	public partial class SettingsForm : Form
	{
		public SettingsForm()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
			// `SetText` must run first: it adds the date and time format items that `SetValues`
			// then selects by index.
			SetText();
			this.Cursor = Cursors.WaitCursor;
			SetValues();			
			this.Cursor = Cursors.Default;
		}
		
		/// <summary>
		/// Sets text for all controls, enable multilingual forms
		/// </summary>
		private void SetText()
		{
			this.Text = Resources.ToolsTitle;
			_usernameLabel.Text = Resources.Username;
			_subscriptionLabel.Text= Resources.SubscriptionType ;
			_smsUsedLabel.Text= Resources.SMSUsedThisMonth;
			_defaultMessageLabel.Text= Resources.DefaultSMSMessage;
			_defaultDelayLabel.Text = Resources.DefaultDelay;
			_phoneLabel.Text = Resources.MobileNumber;
			_popupOnAddCheckbox.Text = Resources.PopUpOnAddCheck;
			// A subscription type of 0 or 1 gets the trial caption; 2 or more gets the normal one.
			if (Server.SubscriptionType < 2)
				_upgradeButton.Text = Resources.AccountSettingsTrial;
			else
				_upgradeButton.Text = Resources.AccountSettings;
			_closeButton.Text = Resources.Close;
			_messageInfoLabel.Text = Resources.MessageInformation;
			_websiteLabel.Text = Resources.VisitWebsite;
			_dateFormatLabel.Text = Resources.DateFormat;
			_timeFormatLabel.Text = Resources.TimeFormat;
			_dateFormatComboBox.Items.Add(Resources.DateFormat0);
			_dateFormatComboBox.Items.Add(Resources.DateFormat1);
			_timeFormatComboBox.Items.Add(Resources.TimeFormat0);
			_timeFormatComboBox.Items.Add(Resources.TimeFormat1);
			_versionLabel.Text = Resources.Version;
			_appointmentsLinkLabel.Text = Resources.AppointmentScheduledLink;
			_checkBoxDebugLog.Text = Resources.DebugLog;
		}
		
		/// <summary>
		/// Sets the values for the subscription info
		/// </summary>
		private void SetValues()
		{
			
			this.Cursor = Cursors.WaitCursor;
			// Called before any `Server` property below is read; the wait cursor covers this call.
			Server.GetData();
			this.Cursor = Cursors.Default;
			
			_usernameValue.Text = Registry.GetString("Username","-unknown-");
			_popupOnAddCheckbox.Checked =  Registry.GetBool("PopUpOnAdd",true);
			_subscriptionValue.Text = Server.SubscriptionTypeAsText;
			// Shown as used over total, e.g. 12 and 50 give "12 / 50".
			_smsUsedValue.Text = Server.UsedSMS + " / " + Server.TotalSMS;
			_defaultMessageValue.Text = Server.DefaultMessage;
			_phoneValueLabel.Text= Server.PhoneNumber.ToString();
			// The eight items stand for 1, 2, 8, 24, 48, 72, 168 and 336 hours, in that order.
			// `_closeButton_Click` maps indexes back with the same table, so both lists must
			// change together.
			_defaultDelayValue.Items.Add(Resources.Delay1);
			_defaultDelayValue.Items.Add(Resources.Delay2);
			_defaultDelayValue.Items.Add(Resources.Delay8);
			_defaultDelayValue.Items.Add(Resources.Delay24);
			_defaultDelayValue.Items.Add(Resources.Delay48);
			_defaultDelayValue.Items.Add(Resources.Delay72);
			_defaultDelayValue.Items.Add(Resources.Delay168);
			_defaultDelayValue.Items.Add(Resources.Delay336);
			int currentDelay = Server.DefaultDelay ;
			// A delay not in the table, e.g. 12, matches no branch and leaves the list with no
			// selection.
			if (currentDelay == 1)
				_defaultDelayValue.SelectedIndex = 0;
			if (currentDelay == 2)
				_defaultDelayValue.SelectedIndex = 1;
			if (currentDelay == 8)
				_defaultDelayValue.SelectedIndex = 2;
			if (currentDelay == 24)
				_defaultDelayValue.SelectedIndex = 3;
			if (currentDelay == 48)
				_defaultDelayValue.SelectedIndex = 4;
			if (currentDelay == 72)
				_defaultDelayValue.SelectedIndex = 5;
			if (currentDelay == 168)
				_defaultDelayValue.SelectedIndex = 6;
			if (currentDelay == 336)
				_defaultDelayValue.SelectedIndex = 7;
			// Both formats are used directly as indexes into two-item lists, so only 0 and 1
			// select an entry.
			_dateFormatComboBox.SelectedIndex = Server.DateFormat;
			_timeFormatComboBox.SelectedIndex = Server.TimeFormat;
			_checkBoxDebugLog.Checked = Registry.GetBool("EnableDebug",false);
			
			_appointmentsLinkLabel.Visible = Server.ShowLastSMSLink;
			_upgradeButton.Visible = Server.ShowAccountButton;
			
		}

		void _closeButton_Click(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
			// Stays 1 when nothing is selected (index -1), so an unmatched delay is saved as 1
			// hour.
			int delay = 1;
			if (_defaultDelayValue.SelectedIndex==0)
				delay = 1;
			if (_defaultDelayValue.SelectedIndex==1)
				delay = 2;
			if (_defaultDelayValue.SelectedIndex==2)
				delay = 8;
			if (_defaultDelayValue.SelectedIndex==3)
				delay = 24;
			if (_defaultDelayValue.SelectedIndex==4)
				delay = 48;
			if (_defaultDelayValue.SelectedIndex==5)
				delay = 72;
			if (_defaultDelayValue.SelectedIndex==6)
				delay = 168;
			if (_defaultDelayValue.SelectedIndex==7)
				delay = 336;
			
			// Phone, email and country are passed back as `Server` holds them; only message, delay
			// and the two format indexes come from this form.
			string output = Server.SetData(Server.PhoneNumber,Server.Email,_defaultMessageValue.Text,delay,Server.DefaultCountry._id,_dateFormatComboBox.SelectedIndex,_timeFormatComboBox.SelectedIndex);
			this.Cursor = Cursors.Default;
			// Any non-empty result counts as an error; its first two characters are dropped before
			// it is shown.
			if (output != "")
			{
				output = Resources.Error +": "+ output.Substring(2) ;
				MessageBox.Show(output,Resources.Error);
			}
			// Checkbox states are saved and the form closes even when the server reported an
			// error.
			Registry.SetBool("PopUpOnAdd",_popupOnAddCheckbox.Checked);
			Registry.SetBool("EnableDebug",_checkBoxDebugLog.Checked);
			
			this.Close();	
		}

		void _upgradeButton_Click(object sender, EventArgs e)
		{
			// Only type 1 opens the purchase page; every other type opens `Server.AccountUrl`.
			if (Server.SubscriptionType == 1)
			{
				Server.OpenURL("http://sites.fastspring.com/gallenia/product/lanrera");
			}
			else
			{
				Server.OpenURL(Server.AccountUrl);
			}
		}

		void _websiteLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			Server.OpenURL("https://www.lanrera.example?utm_source=application_sms&utm_medium=link&utm_campaign=settings");			
		}


		void _appointmentsLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			string user = Registry.GetString("Username","");
			// The stored username is URL-encoded into the `u` query parameter; with no stored name
			// `u` is empty.
			string url = "?u=" + System.Web.HttpUtility.UrlEncode(user);
			Server.OpenURL("https://www.lanrera.example/SMS/currentappointments.php"+url);			
		}
	}
}
