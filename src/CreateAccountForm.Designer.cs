namespace Appointment
{
    partial class CreateAccountForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreateAccountForm));
            this._usernameLabel = new System.Windows.Forms.Label();
            this._passwordLabel = new System.Windows.Forms.Label();
            this._passwordLabel2 = new System.Windows.Forms.Label();
            this._countryLabel = new System.Windows.Forms.Label();
            this._phoneLabel = new System.Windows.Forms.Label();
            this._usernameTextbox = new System.Windows.Forms.TextBox();
            this._passwordTextbox = new System.Windows.Forms.TextBox();
            this._confirmPasswordTextbox = new System.Windows.Forms.TextBox();
            this._countryCombo = new System.Windows.Forms.ComboBox();
            this._phoneTextbox = new System.Windows.Forms.TextBox();
            this._okButton = new System.Windows.Forms.Button();
            this._cancelButton = new System.Windows.Forms.Button();
            this._emailLabel = new System.Windows.Forms.Label();
            this._emailTextbox = new System.Windows.Forms.TextBox();
            this._dateFormatLabel = new System.Windows.Forms.Label();
            this._timeFormatLabel = new System.Windows.Forms.Label();
            this._dateFormatComboBox = new System.Windows.Forms.ComboBox();
            this._timeFormatComboBox = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // _usernameLabel
            // 
            this._usernameLabel.AutoSize = true;
            this._usernameLabel.BackColor = System.Drawing.Color.Transparent;
            this._usernameLabel.Location = new System.Drawing.Point(22, 23);
            this._usernameLabel.Name = "_usernameLabel";
            this._usernameLabel.Size = new System.Drawing.Size(35, 13);
            this._usernameLabel.TabIndex = 0;
            this._usernameLabel.Text = "label1";
            // 
            // _passwordLabel
            // 
            this._passwordLabel.AutoSize = true;
            this._passwordLabel.BackColor = System.Drawing.Color.Transparent;
            this._passwordLabel.Location = new System.Drawing.Point(22, 49);
            this._passwordLabel.Name = "_passwordLabel";
            this._passwordLabel.Size = new System.Drawing.Size(35, 13);
            this._passwordLabel.TabIndex = 1;
            this._passwordLabel.Text = "label2";
            // 
            // _passwordLabel2
            // 
            this._passwordLabel2.AutoSize = true;
            this._passwordLabel2.BackColor = System.Drawing.Color.Transparent;
            this._passwordLabel2.Location = new System.Drawing.Point(22, 75);
            this._passwordLabel2.Name = "_passwordLabel2";
            this._passwordLabel2.Size = new System.Drawing.Size(35, 13);
            this._passwordLabel2.TabIndex = 2;
            this._passwordLabel2.Text = "label3";
            // 
            // _countryLabel
            // 
            this._countryLabel.AutoSize = true;
            this._countryLabel.BackColor = System.Drawing.Color.Transparent;
            this._countryLabel.Location = new System.Drawing.Point(22, 101);
            this._countryLabel.Name = "_countryLabel";
            this._countryLabel.Size = new System.Drawing.Size(35, 13);
            this._countryLabel.TabIndex = 3;
            this._countryLabel.Text = "label4";
            // 
            // _phoneLabel
            // 
            this._phoneLabel.AutoSize = true;
            this._phoneLabel.BackColor = System.Drawing.Color.Transparent;
            this._phoneLabel.Location = new System.Drawing.Point(22, 128);
            this._phoneLabel.Name = "_phoneLabel";
            this._phoneLabel.Size = new System.Drawing.Size(35, 13);
            this._phoneLabel.TabIndex = 4;
            this._phoneLabel.Text = "label5";
            // 
            // _usernameTextbox
            // 
            this._usernameTextbox.Location = new System.Drawing.Point(177, 20);
            this._usernameTextbox.Name = "_usernameTextbox";
            this._usernameTextbox.Size = new System.Drawing.Size(320, 20);
            this._usernameTextbox.TabIndex = 5;
            // 
            // _passwordTextbox
            // 
            this._passwordTextbox.Location = new System.Drawing.Point(177, 46);
            this._passwordTextbox.Name = "_passwordTextbox";
            this._passwordTextbox.Size = new System.Drawing.Size(320, 20);
            this._passwordTextbox.TabIndex = 6;
            this._passwordTextbox.UseSystemPasswordChar = true;
            // 
            // _confirmPasswordTextbox
            // 
            this._confirmPasswordTextbox.Location = new System.Drawing.Point(177, 72);
            this._confirmPasswordTextbox.Name = "_confirmPasswordTextbox";
            this._confirmPasswordTextbox.Size = new System.Drawing.Size(320, 20);
            this._confirmPasswordTextbox.TabIndex = 7;
            this._confirmPasswordTextbox.UseSystemPasswordChar = true;
            // 
            // _countryCombo
            // 
            this._countryCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._countryCombo.FormattingEnabled = true;
            this._countryCombo.Location = new System.Drawing.Point(177, 98);
            this._countryCombo.Name = "_countryCombo";
            this._countryCombo.Size = new System.Drawing.Size(320, 21);
            this._countryCombo.TabIndex = 8;
            // 
            // _phoneTextbox
            // 
            this._phoneTextbox.Location = new System.Drawing.Point(177, 125);
            this._phoneTextbox.Name = "_phoneTextbox";
            this._phoneTextbox.Size = new System.Drawing.Size(320, 20);
            this._phoneTextbox.TabIndex = 9;
            // 
            // _okButton
            // 
            this._okButton.Location = new System.Drawing.Point(297, 300);
            this._okButton.Name = "_okButton";
            this._okButton.Size = new System.Drawing.Size(200, 23);
            this._okButton.TabIndex = 14;
            this._okButton.Text = "button1";
            this._okButton.UseVisualStyleBackColor = true;
            this._okButton.Click += new System.EventHandler(this._okButton_Click);
            // 
            // _cancelButton
            // 
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelButton.Location = new System.Drawing.Point(72, 300);
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.Size = new System.Drawing.Size(200, 23);
            this._cancelButton.TabIndex = 13;
            this._cancelButton.Text = "button2";
            this._cancelButton.UseVisualStyleBackColor = true;
            this._cancelButton.Click += new System.EventHandler(this._cancelButton_Click);
            // 
            // _emailLabel
            // 
            this._emailLabel.AutoSize = true;
            this._emailLabel.BackColor = System.Drawing.Color.Transparent;
            this._emailLabel.Location = new System.Drawing.Point(22, 154);
            this._emailLabel.Name = "_emailLabel";
            this._emailLabel.Size = new System.Drawing.Size(35, 13);
            this._emailLabel.TabIndex = 12;
            this._emailLabel.Text = "label1";
            // 
            // _emailTextbox
            // 
            this._emailTextbox.Location = new System.Drawing.Point(177, 151);
            this._emailTextbox.Name = "_emailTextbox";
            this._emailTextbox.Size = new System.Drawing.Size(320, 20);
            this._emailTextbox.TabIndex = 10;
            // 
            // _dateFormatLabel
            // 
            this._dateFormatLabel.AutoSize = true;
            this._dateFormatLabel.BackColor = System.Drawing.Color.Transparent;
            this._dateFormatLabel.Location = new System.Drawing.Point(22, 180);
            this._dateFormatLabel.Name = "_dateFormatLabel";
            this._dateFormatLabel.Size = new System.Drawing.Size(35, 13);
            this._dateFormatLabel.TabIndex = 13;
            this._dateFormatLabel.Text = "label1";
            // 
            // _timeFormatLabel
            // 
            this._timeFormatLabel.AutoSize = true;
            this._timeFormatLabel.BackColor = System.Drawing.Color.Transparent;
            this._timeFormatLabel.Location = new System.Drawing.Point(22, 208);
            this._timeFormatLabel.Name = "_timeFormatLabel";
            this._timeFormatLabel.Size = new System.Drawing.Size(35, 13);
            this._timeFormatLabel.TabIndex = 14;
            this._timeFormatLabel.Text = "label2";
            // 
            // _dateFormatComboBox
            // 
            this._dateFormatComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._dateFormatComboBox.FormattingEnabled = true;
            this._dateFormatComboBox.Location = new System.Drawing.Point(177, 177);
            this._dateFormatComboBox.Name = "_dateFormatComboBox";
            this._dateFormatComboBox.Size = new System.Drawing.Size(320, 21);
            this._dateFormatComboBox.TabIndex = 11;
            // 
            // _timeFormatComboBox
            // 
            this._timeFormatComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._timeFormatComboBox.FormattingEnabled = true;
            this._timeFormatComboBox.Location = new System.Drawing.Point(177, 205);
            this._timeFormatComboBox.Name = "_timeFormatComboBox";
            this._timeFormatComboBox.Size = new System.Drawing.Size(320, 21);
            this._timeFormatComboBox.TabIndex = 12;
            // 
            // CreateAccountForm
            // 
            this.AcceptButton = this._okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.CancelButton = this._cancelButton;
            this.ClientSize = new System.Drawing.Size(509, 335);
            this.Controls.Add(this._timeFormatComboBox);
            this.Controls.Add(this._dateFormatComboBox);
            this.Controls.Add(this._timeFormatLabel);
            this.Controls.Add(this._dateFormatLabel);
            this.Controls.Add(this._emailTextbox);
            this.Controls.Add(this._emailLabel);
            this.Controls.Add(this._cancelButton);
            this.Controls.Add(this._okButton);
            this.Controls.Add(this._phoneTextbox);
            this.Controls.Add(this._countryCombo);
            this.Controls.Add(this._confirmPasswordTextbox);
            this.Controls.Add(this._passwordTextbox);
            this.Controls.Add(this._usernameTextbox);
            this.Controls.Add(this._phoneLabel);
            this.Controls.Add(this._countryLabel);
            this.Controls.Add(this._passwordLabel2);
            this.Controls.Add(this._passwordLabel);
            this.Controls.Add(this._usernameLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CreateAccountForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "CreateAccountForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label _usernameLabel;
        private System.Windows.Forms.Label _passwordLabel;
        private System.Windows.Forms.Label _passwordLabel2;
        private System.Windows.Forms.Label _countryLabel;
        private System.Windows.Forms.Label _phoneLabel;
        private System.Windows.Forms.TextBox _usernameTextbox;
        private System.Windows.Forms.TextBox _passwordTextbox;
        private System.Windows.Forms.TextBox _confirmPasswordTextbox;
        private System.Windows.Forms.ComboBox _countryCombo;
        private System.Windows.Forms.TextBox _phoneTextbox;
        private System.Windows.Forms.Button _okButton;
        private System.Windows.Forms.Button _cancelButton;
        private System.Windows.Forms.Label _emailLabel;
        private System.Windows.Forms.TextBox _emailTextbox;
        private System.Windows.Forms.Label _dateFormatLabel;
        private System.Windows.Forms.Label _timeFormatLabel;
        private System.Windows.Forms.ComboBox _dateFormatComboBox;
        private System.Windows.Forms.ComboBox _timeFormatComboBox;
    }
}
