namespace Appointment
{
    partial class AddEditAppointmentForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.Label _messageLabel;
		private System.Windows.Forms.Label _messageInfoLabel;
		private System.Windows.Forms.Label _delayLabel;
		private System.Windows.Forms.Label _numberLabel;
		private System.Windows.Forms.Label _defaultCountryCodeLabel;
		private System.Windows.Forms.Label _countryCodeValueLabel;
    
		private System.Windows.Forms.TextBox _messageTextBox;
		private System.Windows.Forms.ComboBox _delayComboBox;
		private System.Windows.Forms.Button _okButton;
		private System.Windows.Forms.Button _dontsendButton;
		private System.Windows.Forms.ComboBox _numberComboBox;
		private System.Windows.Forms.Label _finalPhoneNumber;

		private class ContactItem
		{
			public bool _bold = false;
			public string _name = "";
			public string _number = "";
			public override string ToString()
			{
				if (_bold)
				{
					if (_name != "")
						return ("* " + _number + " (" + _name + ")");
					else
						return ("* " + _number);
				}
				else
				{
					if (_name != "")
						return (_number + " (" + _name + ")");
					else
						return (_number);
				}
			}
		}

		private DeleteListBox _listBoxNumbers;
		private System.Windows.Forms.Button _removeButton;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button _buttonCancel;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddEditAppointmentForm));
            this._messageLabel = new System.Windows.Forms.Label();
            this._messageInfoLabel = new System.Windows.Forms.Label();
            this._delayLabel = new System.Windows.Forms.Label();
            this._numberLabel = new System.Windows.Forms.Label();
            this._defaultCountryCodeLabel = new System.Windows.Forms.Label();
            this._countryCodeValueLabel = new System.Windows.Forms.Label();
            this._messageTextBox = new System.Windows.Forms.TextBox();
            this._delayComboBox = new System.Windows.Forms.ComboBox();
            this._okButton = new System.Windows.Forms.Button();
            this._dontsendButton = new System.Windows.Forms.Button();
            this._numberComboBox = new System.Windows.Forms.ComboBox();
            this._finalPhoneNumber = new System.Windows.Forms.Label();
            this._removeButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this._listBoxNumbers = new DeleteListBox();
            this._buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _messageLabel
            // 
            this._messageLabel.AutoSize = true;
            this._messageLabel.BackColor = System.Drawing.Color.Transparent;
            this._messageLabel.Location = new System.Drawing.Point(25, 25);
            this._messageLabel.Name = "_messageLabel";
            this._messageLabel.Size = new System.Drawing.Size(35, 13);
            this._messageLabel.TabIndex = 0;
            this._messageLabel.Text = "label1";
            // 
            // _messageInfoLabel
            // 
            this._messageInfoLabel.BackColor = System.Drawing.Color.Transparent;
            this._messageInfoLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._messageInfoLabel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this._messageInfoLabel.Location = new System.Drawing.Point(156, 45);
            this._messageInfoLabel.Name = "_messageInfoLabel";
            this._messageInfoLabel.Size = new System.Drawing.Size(429, 53);
            this._messageInfoLabel.TabIndex = 1;
            this._messageInfoLabel.Text = "label2";
            // 
            // _delayLabel
            // 
            this._delayLabel.AutoSize = true;
            this._delayLabel.BackColor = System.Drawing.Color.Transparent;
            this._delayLabel.Location = new System.Drawing.Point(25, 104);
            this._delayLabel.Name = "_delayLabel";
            this._delayLabel.Size = new System.Drawing.Size(35, 13);
            this._delayLabel.TabIndex = 2;
            this._delayLabel.Text = "label3";
            // 
            // _numberLabel
            // 
            this._numberLabel.AutoSize = true;
            this._numberLabel.BackColor = System.Drawing.Color.Transparent;
            this._numberLabel.Location = new System.Drawing.Point(25, 158);
            this._numberLabel.Name = "_numberLabel";
            this._numberLabel.Size = new System.Drawing.Size(35, 13);
            this._numberLabel.TabIndex = 3;
            this._numberLabel.Text = "label4";
            // 
            // _defaultCountryCodeLabel
            // 
            this._defaultCountryCodeLabel.AutoSize = true;
            this._defaultCountryCodeLabel.BackColor = System.Drawing.Color.Transparent;
            this._defaultCountryCodeLabel.Location = new System.Drawing.Point(25, 349);
            this._defaultCountryCodeLabel.Name = "_defaultCountryCodeLabel";
            this._defaultCountryCodeLabel.Size = new System.Drawing.Size(35, 13);
            this._defaultCountryCodeLabel.TabIndex = 4;
            this._defaultCountryCodeLabel.Text = "label5";
            // 
            // _countryCodeValueLabel
            // 
            this._countryCodeValueLabel.AutoSize = true;
            this._countryCodeValueLabel.BackColor = System.Drawing.Color.Transparent;
            this._countryCodeValueLabel.Location = new System.Drawing.Point(156, 349);
            this._countryCodeValueLabel.Name = "_countryCodeValueLabel";
            this._countryCodeValueLabel.Size = new System.Drawing.Size(35, 13);
            this._countryCodeValueLabel.TabIndex = 5;
            this._countryCodeValueLabel.Text = "label6";
            // 
            // _messageTextBox
            // 
            this._messageTextBox.Location = new System.Drawing.Point(159, 22);
            this._messageTextBox.MaxLength = 154;
            this._messageTextBox.Name = "_messageTextBox";
            this._messageTextBox.Size = new System.Drawing.Size(426, 20);
            this._messageTextBox.TabIndex = 1;
            // 
            // _delayComboBox
            // 
            this._delayComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._delayComboBox.FormattingEnabled = true;
            this._delayComboBox.Location = new System.Drawing.Point(159, 101);
            this._delayComboBox.Name = "_delayComboBox";
            this._delayComboBox.Size = new System.Drawing.Size(426, 21);
            this._delayComboBox.TabIndex = 2;
            // 
            // _okButton
            // 
            this._okButton.Location = new System.Drawing.Point(159, 432);
            this._okButton.Name = "_okButton";
            this._okButton.Size = new System.Drawing.Size(204, 35);
            this._okButton.TabIndex = 5;
            this._okButton.Text = "button1";
            this._okButton.UseVisualStyleBackColor = true;
            this._okButton.Click += new System.EventHandler(this._okButton_Click);
            // 
            // _dontsendButton
            // 
            this._dontsendButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._dontsendButton.Location = new System.Drawing.Point(381, 432);
            this._dontsendButton.Name = "_dontsendButton";
            this._dontsendButton.Size = new System.Drawing.Size(204, 35);
            this._dontsendButton.TabIndex = 6;
            this._dontsendButton.Text = "button2";
            this._dontsendButton.UseVisualStyleBackColor = true;
            this._dontsendButton.Click += new System.EventHandler(this._cancelButton_Click);
            // 
            // _numberComboBox
            // 
            this._numberComboBox.FormattingEnabled = true;
            this._numberComboBox.Location = new System.Drawing.Point(159, 319);
            this._numberComboBox.Name = "_numberComboBox";
            this._numberComboBox.Size = new System.Drawing.Size(258, 21);
            this._numberComboBox.TabIndex = 3;
            this._numberComboBox.SelectedIndexChanged += new System.EventHandler(this._numberComboBox_SelectedIndexChanged);
            this._numberComboBox.TextUpdate += new System.EventHandler(this._numberComboBox_SelectedIndexChanged);
            // 
            // _finalPhoneNumber
            // 
            this._finalPhoneNumber.AutoSize = true;
            this._finalPhoneNumber.BackColor = System.Drawing.Color.Transparent;
            this._finalPhoneNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._finalPhoneNumber.Location = new System.Drawing.Point(156, 374);
            this._finalPhoneNumber.Name = "_finalPhoneNumber";
            this._finalPhoneNumber.Size = new System.Drawing.Size(35, 13);
            this._finalPhoneNumber.TabIndex = 7;
            this._finalPhoneNumber.Text = "label1";
            // 
            // _removeButton
            // 
            this._removeButton.Location = new System.Drawing.Point(423, 158);
            this._removeButton.Name = "_removeButton";
            this._removeButton.Size = new System.Drawing.Size(162, 23);
            this._removeButton.TabIndex = 9;
            this._removeButton.Text = "Remove selected";
            this._removeButton.UseVisualStyleBackColor = true;
            this._removeButton.Click += new System.EventHandler(this._removeButton_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(25, 322);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(93, 13);
            this.label1.TabIndex = 10;
            this.label1.Text = "Add SMS number:";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(423, 317);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(162, 23);
            this.button1.TabIndex = 11;
            this.button1.Text = "Add to list";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // _listBoxNumbers
            // 
            this._listBoxNumbers.FormattingEnabled = true;
            this._listBoxNumbers.Items.AddRange(new object[] {
            "truc",
            "machin"});
            this._listBoxNumbers.Location = new System.Drawing.Point(159, 158);
            this._listBoxNumbers.Name = "_listBoxNumbers";
            this._listBoxNumbers.Size = new System.Drawing.Size(258, 121);
            this._listBoxNumbers.TabIndex = 8;
            this._listBoxNumbers.SelectedIndexChanged += new System.EventHandler(this._listBoxNumbers_SelectedIndexChanged);
            // 
            // _buttonCancel
            // 
            this._buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._buttonCancel.Location = new System.Drawing.Point(510, 514);
            this._buttonCancel.Name = "_buttonCancel";
            this._buttonCancel.Size = new System.Drawing.Size(75, 23);
            this._buttonCancel.TabIndex = 12;
            this._buttonCancel.Text = "Cancel";
            this._buttonCancel.UseVisualStyleBackColor = true;
            // 
            // AddEditAppointmentForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.CancelButton = this._buttonCancel;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.AcceptButton = this._okButton;
            this.ClientSize = new System.Drawing.Size(611, 549);
            this.ControlBox = false;
            this.Controls.Add(this._buttonCancel);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this._removeButton);
            this.Controls.Add(this._listBoxNumbers);
            this.Controls.Add(this._finalPhoneNumber);
            this.Controls.Add(this._numberComboBox);
            this.Controls.Add(this._dontsendButton);
            this.Controls.Add(this._okButton);
            this.Controls.Add(this._delayComboBox);
            this.Controls.Add(this._messageTextBox);
            this.Controls.Add(this._countryCodeValueLabel);
            this.Controls.Add(this._defaultCountryCodeLabel);
            this.Controls.Add(this._numberLabel);
            this.Controls.Add(this._delayLabel);
            this.Controls.Add(this._messageInfoLabel);
            this.Controls.Add(this._messageLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddEditAppointmentForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "AddEditAppointmentForm";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
