using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Appointment.Properties;

namespace Appointment
{
	public partial class SettingsForm : Form
	{
		private IContainer components;
		private System.Windows.Forms.Label _usernameLabel;
		private System.Windows.Forms.Label _subscriptionLabel;
		private System.Windows.Forms.Label _defaultMessageLabel;
		private System.Windows.Forms.Label _defaultDelayLabel;
		private System.Windows.Forms.Label _phoneLabel;
		private System.Windows.Forms.Label _smsUsedLabel;
		private System.Windows.Forms.TextBox _defaultMessageValue;
		private System.Windows.Forms.Label _subscriptionValue;
		private System.Windows.Forms.Label _usernameValue;
		private System.Windows.Forms.ComboBox _defaultDelayValue;
		private System.Windows.Forms.Label _smsUsedValue;
		private System.Windows.Forms.Button _closeButton;
		private System.Windows.Forms.Button _upgradeButton;
		private System.Windows.Forms.Label _phoneValueLabel;
		private System.Windows.Forms.Label _messageInfoLabel;
		private System.Windows.Forms.LinkLabel _websiteLabel;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label _dateFormatLabel;
		private System.Windows.Forms.Label _timeFormatLabel;
		private System.Windows.Forms.ComboBox _dateFormatComboBox;
		private System.Windows.Forms.ComboBox _timeFormatComboBox;
		private System.Windows.Forms.Label _versionLabel;
		private System.Windows.Forms.LinkLabel _appointmentsLinkLabel;
		private System.Windows.Forms.CheckBox _popupOnAddCheckbox;
		private System.Windows.Forms.CheckBox _checkBoxDebugLog;
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// Initialize Component 
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsForm));
			this._usernameLabel = new System.Windows.Forms.Label();
			this._subscriptionLabel = new System.Windows.Forms.Label();
			this._defaultMessageLabel = new System.Windows.Forms.Label();
			this._defaultDelayLabel = new System.Windows.Forms.Label();
			this._phoneLabel = new System.Windows.Forms.Label();
			this._smsUsedLabel = new System.Windows.Forms.Label();
			this._defaultMessageValue = new System.Windows.Forms.TextBox();
			this._subscriptionValue = new System.Windows.Forms.Label();
			this._usernameValue = new System.Windows.Forms.Label();
			this._defaultDelayValue = new System.Windows.Forms.ComboBox();
			this._smsUsedValue = new System.Windows.Forms.Label();
			this._closeButton = new System.Windows.Forms.Button();
			this._upgradeButton = new System.Windows.Forms.Button();
			this._phoneValueLabel = new System.Windows.Forms.Label();
			this._messageInfoLabel = new System.Windows.Forms.Label();
			this._websiteLabel = new System.Windows.Forms.LinkLabel();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this._dateFormatLabel = new System.Windows.Forms.Label();
			this._timeFormatLabel = new System.Windows.Forms.Label();
			this._dateFormatComboBox = new System.Windows.Forms.ComboBox();
			this._timeFormatComboBox = new System.Windows.Forms.ComboBox();
			this._versionLabel = new System.Windows.Forms.Label();
			this._appointmentsLinkLabel = new System.Windows.Forms.LinkLabel();
			this._popupOnAddCheckbox = new System.Windows.Forms.CheckBox();
			this._checkBoxDebugLog = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// _usernameLabel
			// 
			this._usernameLabel.AutoSize = true;
			this._usernameLabel.BackColor = System.Drawing.Color.Transparent;
			this._usernameLabel.Location = new System.Drawing.Point(28, 105);
			this._usernameLabel.Name = "_usernameLabel";
			this._usernameLabel.Size = new System.Drawing.Size(35, 13);
			this._usernameLabel.TabIndex = 0;
			this._usernameLabel.Text = "label1";
			// 
			// _subscriptionLabel
			// 
			this._subscriptionLabel.AutoSize = true;
			this._subscriptionLabel.BackColor = System.Drawing.Color.Transparent;
			this._subscriptionLabel.Location = new System.Drawing.Point(28, 138);
			this._subscriptionLabel.Name = "_subscriptionLabel";
			this._subscriptionLabel.Size = new System.Drawing.Size(35, 13);
			this._subscriptionLabel.TabIndex = 1;
			this._subscriptionLabel.Text = "label2";
			// 
			// _defaultMessageLabel
			// 
			this._defaultMessageLabel.AutoSize = true;
			this._defaultMessageLabel.BackColor = System.Drawing.Color.Transparent;
			this._defaultMessageLabel.Location = new System.Drawing.Point(28, 204);
			this._defaultMessageLabel.Name = "_defaultMessageLabel";
			this._defaultMessageLabel.Size = new System.Drawing.Size(35, 13);
			this._defaultMessageLabel.TabIndex = 2;
			this._defaultMessageLabel.Text = "label3";
			// 
			// _defaultDelayLabel
			// 
			this._defaultDelayLabel.AutoSize = true;
			this._defaultDelayLabel.BackColor = System.Drawing.Color.Transparent;
			this._defaultDelayLabel.Location = new System.Drawing.Point(28, 270);
			this._defaultDelayLabel.Name = "_defaultDelayLabel";
			this._defaultDelayLabel.Size = new System.Drawing.Size(35, 13);
			this._defaultDelayLabel.TabIndex = 3;
			this._defaultDelayLabel.Text = "label4";
			// 
			// _phoneLabel
			// 
			this._phoneLabel.AutoSize = true;
			this._phoneLabel.BackColor = System.Drawing.Color.Transparent;
			this._phoneLabel.Location = new System.Drawing.Point(28, 304);
			this._phoneLabel.Name = "_phoneLabel";
			this._phoneLabel.Size = new System.Drawing.Size(35, 13);
			this._phoneLabel.TabIndex = 4;
			this._phoneLabel.Text = "label5";
			// 
			// _smsUsedLabel
			// 
			this._smsUsedLabel.AutoSize = true;
			this._smsUsedLabel.BackColor = System.Drawing.Color.Transparent;
			this._smsUsedLabel.Location = new System.Drawing.Point(28, 171);
			this._smsUsedLabel.Name = "_smsUsedLabel";
			this._smsUsedLabel.Size = new System.Drawing.Size(35, 13);
			this._smsUsedLabel.TabIndex = 5;
			this._smsUsedLabel.Text = "label6";
			// 
			// _defaultMessageValue
			// 
			this._defaultMessageValue.Location = new System.Drawing.Point(202, 201);
			this._defaultMessageValue.MaxLength = 154;
			this._defaultMessageValue.Name = "_defaultMessageValue";
			this._defaultMessageValue.Size = new System.Drawing.Size(457, 20);
			this._defaultMessageValue.TabIndex = 1;
			// 
			// _subscriptionValue
			// 
			this._subscriptionValue.AutoSize = true;
			this._subscriptionValue.BackColor = System.Drawing.Color.Transparent;
			this._subscriptionValue.Location = new System.Drawing.Point(199, 138);
			this._subscriptionValue.Name = "_subscriptionValue";
			this._subscriptionValue.Size = new System.Drawing.Size(35, 13);
			this._subscriptionValue.TabIndex = 7;
			this._subscriptionValue.Text = "label7";
			// 
			// _usernameValue
			// 
			this._usernameValue.AutoSize = true;
			this._usernameValue.BackColor = System.Drawing.Color.Transparent;
			this._usernameValue.Location = new System.Drawing.Point(199, 105);
			this._usernameValue.Name = "_usernameValue";
			this._usernameValue.Size = new System.Drawing.Size(35, 13);
			this._usernameValue.TabIndex = 8;
			this._usernameValue.Text = "label8";
			// 
			// _defaultDelayValue
			// 
			this._defaultDelayValue.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._defaultDelayValue.FormattingEnabled = true;
			this._defaultDelayValue.Location = new System.Drawing.Point(202, 267);
			this._defaultDelayValue.Name = "_defaultDelayValue";
			this._defaultDelayValue.Size = new System.Drawing.Size(457, 21);
			this._defaultDelayValue.TabIndex = 2;
			// 
			// _smsUsedValue
			// 
			this._smsUsedValue.AutoSize = true;
			this._smsUsedValue.BackColor = System.Drawing.Color.Transparent;
			this._smsUsedValue.Location = new System.Drawing.Point(199, 171);
			this._smsUsedValue.Name = "_smsUsedValue";
			this._smsUsedValue.Size = new System.Drawing.Size(35, 13);
			this._smsUsedValue.TabIndex = 11;
			this._smsUsedValue.Text = "label9";
			// 
			// _closeButton
			// 
			this._closeButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._closeButton.Location = new System.Drawing.Point(519, 498);
			this._closeButton.Name = "_closeButton";
			this._closeButton.Size = new System.Drawing.Size(140, 29);
			this._closeButton.TabIndex = 6;
			this._closeButton.Text = "button1";
			this._closeButton.UseVisualStyleBackColor = true;
			this._closeButton.Click += new System.EventHandler(this._closeButton_Click);
			// 
			// _upgradeButton
			// 
			this._upgradeButton.Location = new System.Drawing.Point(31, 498);
			this._upgradeButton.Name = "_upgradeButton";
			this._upgradeButton.Size = new System.Drawing.Size(140, 29);
			this._upgradeButton.TabIndex = 5;
			this._upgradeButton.Text = "button3";
			this._upgradeButton.UseVisualStyleBackColor = true;
			this._upgradeButton.Click += new System.EventHandler(this._upgradeButton_Click);
			// 
			// _phoneValueLabel
			// 
			this._phoneValueLabel.AutoSize = true;
			this._phoneValueLabel.BackColor = System.Drawing.Color.Transparent;
			this._phoneValueLabel.Location = new System.Drawing.Point(199, 304);
			this._phoneValueLabel.Name = "_phoneValueLabel";
			this._phoneValueLabel.Size = new System.Drawing.Size(35, 13);
			this._phoneValueLabel.TabIndex = 12;
			this._phoneValueLabel.Text = "label1";
			// 
			// _messageInfoLabel
			// 
			this._messageInfoLabel.AutoSize = true;
			this._messageInfoLabel.BackColor = System.Drawing.Color.Transparent;
			this._messageInfoLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._messageInfoLabel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this._messageInfoLabel.Location = new System.Drawing.Point(199, 224);
			this._messageInfoLabel.Name = "_messageInfoLabel";
			this._messageInfoLabel.Size = new System.Drawing.Size(35, 13);
			this._messageInfoLabel.TabIndex = 13;
			this._messageInfoLabel.Text = "label1";
			// 
			// _websiteLabel
			// 
			this._websiteLabel.AutoSize = true;
			this._websiteLabel.BackColor = System.Drawing.Color.Transparent;
			this._websiteLabel.LinkColor = System.Drawing.Color.SteelBlue;
			this._websiteLabel.Location = new System.Drawing.Point(199, 509);
			this._websiteLabel.Name = "_websiteLabel";
			this._websiteLabel.Size = new System.Drawing.Size(55, 13);
			this._websiteLabel.TabIndex = 14;
			this._websiteLabel.TabStop = true;
			this._websiteLabel.Text = "linkLabel1";
			this._websiteLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._websiteLabel_LinkClicked);
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = System.Drawing.Color.White;
			this.pictureBox1.Image = Resources.logo;
			this.pictureBox1.Location = new System.Drawing.Point(0, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(677, 88);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pictureBox1.TabIndex = 15;
			this.pictureBox1.TabStop = false;
			// 
			// _dateFormatLabel
			// 
			this._dateFormatLabel.AutoSize = true;
			this._dateFormatLabel.BackColor = System.Drawing.Color.Transparent;
			this._dateFormatLabel.Location = new System.Drawing.Point(28, 341);
			this._dateFormatLabel.Name = "_dateFormatLabel";
			this._dateFormatLabel.Size = new System.Drawing.Size(35, 13);
			this._dateFormatLabel.TabIndex = 16;
			this._dateFormatLabel.Text = "label1";
			// 
			// _timeFormatLabel
			// 
			this._timeFormatLabel.AutoSize = true;
			this._timeFormatLabel.BackColor = System.Drawing.Color.Transparent;
			this._timeFormatLabel.Location = new System.Drawing.Point(28, 368);
			this._timeFormatLabel.Name = "_timeFormatLabel";
			this._timeFormatLabel.Size = new System.Drawing.Size(35, 13);
			this._timeFormatLabel.TabIndex = 17;
			this._timeFormatLabel.Text = "label2";
			// 
			// _dateFormatComboBox
			// 
			this._dateFormatComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._dateFormatComboBox.FormattingEnabled = true;
			this._dateFormatComboBox.Location = new System.Drawing.Point(203, 338);
			this._dateFormatComboBox.Name = "_dateFormatComboBox";
			this._dateFormatComboBox.Size = new System.Drawing.Size(456, 21);
			this._dateFormatComboBox.TabIndex = 18;
			// 
			// _timeFormatComboBox
			// 
			this._timeFormatComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._timeFormatComboBox.FormattingEnabled = true;
			this._timeFormatComboBox.Location = new System.Drawing.Point(202, 365);
			this._timeFormatComboBox.Name = "_timeFormatComboBox";
			this._timeFormatComboBox.Size = new System.Drawing.Size(457, 21);
			this._timeFormatComboBox.TabIndex = 19;
			// 
			// _versionLabel
			// 
			this._versionLabel.AutoSize = true;
			this._versionLabel.BackColor = System.Drawing.Color.White;
			this._versionLabel.ForeColor = System.Drawing.Color.SteelBlue;
			this._versionLabel.Location = new System.Drawing.Point(543, 71);
			this._versionLabel.Name = "_versionLabel";
			this._versionLabel.Size = new System.Drawing.Size(35, 13);
			this._versionLabel.TabIndex = 20;
			this._versionLabel.Text = "label1";
			// 
			// _appointmentsLinkLabel
			// 
			this._appointmentsLinkLabel.AutoSize = true;
			this._appointmentsLinkLabel.BackColor = System.Drawing.Color.Transparent;
			this._appointmentsLinkLabel.LinkColor = System.Drawing.Color.SteelBlue;
			this._appointmentsLinkLabel.Location = new System.Drawing.Point(199, 435);
			this._appointmentsLinkLabel.Name = "_appointmentsLinkLabel";
			this._appointmentsLinkLabel.Size = new System.Drawing.Size(55, 13);
			this._appointmentsLinkLabel.TabIndex = 21;
			this._appointmentsLinkLabel.TabStop = true;
			this._appointmentsLinkLabel.Text = "linkLabel1";
			this._appointmentsLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._appointmentsLinkLabel_LinkClicked);
			// 
			// _popupOnAddCheckbox
			// 
			this._popupOnAddCheckbox.AutoSize = true;
			this._popupOnAddCheckbox.BackColor = System.Drawing.Color.Transparent;
			this._popupOnAddCheckbox.Location = new System.Drawing.Point(203, 464);
			this._popupOnAddCheckbox.Name = "_popupOnAddCheckbox";
			this._popupOnAddCheckbox.Size = new System.Drawing.Size(80, 17);
			this._popupOnAddCheckbox.TabIndex = 22;
			this._popupOnAddCheckbox.Text = "checkBox1";
			this._popupOnAddCheckbox.UseVisualStyleBackColor = false;
			this._popupOnAddCheckbox.Visible = false;
			// 
			// _checkBoxDebugLog
			// 
			this._checkBoxDebugLog.AutoSize = true;
			this._checkBoxDebugLog.Location = new System.Drawing.Point(202, 405);
			this._checkBoxDebugLog.Name = "_checkBoxDebugLog";
			this._checkBoxDebugLog.Size = new System.Drawing.Size(80, 17);
			this._checkBoxDebugLog.TabIndex = 23;
			this._checkBoxDebugLog.Text = "checkBox1";
			this._checkBoxDebugLog.UseVisualStyleBackColor = true;
			// 
			// SettingsForm
			// 
			this.AcceptButton = this._closeButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.ClientSize = new System.Drawing.Size(672, 539);
			this.Controls.Add(this._checkBoxDebugLog);
			this.Controls.Add(this._popupOnAddCheckbox);
			this.Controls.Add(this._appointmentsLinkLabel);
			this.Controls.Add(this._versionLabel);
			this.Controls.Add(this._timeFormatComboBox);
			this.Controls.Add(this._dateFormatComboBox);
			this.Controls.Add(this._timeFormatLabel);
			this.Controls.Add(this._dateFormatLabel);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this._websiteLabel);
			this.Controls.Add(this._messageInfoLabel);
			this.Controls.Add(this._phoneValueLabel);
			this.Controls.Add(this._upgradeButton);
			this.Controls.Add(this._closeButton);
			this.Controls.Add(this._smsUsedValue);
			this.Controls.Add(this._defaultDelayValue);
			this.Controls.Add(this._usernameValue);
			this.Controls.Add(this._subscriptionValue);
			this.Controls.Add(this._defaultMessageValue);
			this.Controls.Add(this._smsUsedLabel);
			this.Controls.Add(this._phoneLabel);
			this.Controls.Add(this._defaultDelayLabel);
			this.Controls.Add(this._defaultMessageLabel);
			this.Controls.Add(this._subscriptionLabel);
			this.Controls.Add(this._usernameLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SettingsForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "SMS Appointment Settings";
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
