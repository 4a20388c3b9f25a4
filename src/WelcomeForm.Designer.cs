namespace Appointment
{
    partial class WelcomeForm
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
            this._welcomeLabel = new System.Windows.Forms.Label();
            this._usernameLabel = new System.Windows.Forms.Label();
            this._usernameTextbox = new System.Windows.Forms.TextBox();
            this._passwordLabel = new System.Windows.Forms.Label();
            this._passwordTextbox = new System.Windows.Forms.TextBox();
            this._signInButton = new System.Windows.Forms.Button();
            this._createAccountButton = new System.Windows.Forms.Button();
            this._forgotPasswordLabel = new System.Windows.Forms.Label();
            this._forgotPasswordTextbox = new System.Windows.Forms.TextBox();
            this._forgotPasswordButton = new System.Windows.Forms.Button();
            this._closeButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _welcomeLabel
            // 
            this._welcomeLabel.AutoSize = true;
            this._welcomeLabel.BackColor = System.Drawing.Color.Transparent;
            this._welcomeLabel.Location = new System.Drawing.Point(12, 15);
            this._welcomeLabel.Name = "_welcomeLabel";
            this._welcomeLabel.Size = new System.Drawing.Size(300, 13);
            this._welcomeLabel.TabIndex = 0;
            // 
            // _usernameLabel
            // 
            this._usernameLabel.AutoSize = true;
            this._usernameLabel.BackColor = System.Drawing.Color.Transparent;
            this._usernameLabel.Location = new System.Drawing.Point(12, 50);
            this._usernameLabel.Name = "_usernameLabel";
            this._usernameLabel.Size = new System.Drawing.Size(55, 13);
            this._usernameLabel.TabIndex = 1;
            // 
            // _usernameTextbox
            // 
            this._usernameTextbox.Location = new System.Drawing.Point(150, 47);
            this._usernameTextbox.Name = "_usernameTextbox";
            this._usernameTextbox.Size = new System.Drawing.Size(300, 20);
            this._usernameTextbox.TabIndex = 2;
            // 
            // _passwordLabel
            // 
            this._passwordLabel.AutoSize = true;
            this._passwordLabel.BackColor = System.Drawing.Color.Transparent;
            this._passwordLabel.Location = new System.Drawing.Point(12, 76);
            this._passwordLabel.Name = "_passwordLabel";
            this._passwordLabel.Size = new System.Drawing.Size(53, 13);
            this._passwordLabel.TabIndex = 3;
            // 
            // _passwordTextbox
            // 
            this._passwordTextbox.UseSystemPasswordChar = true;
            this._passwordTextbox.Location = new System.Drawing.Point(150, 73);
            this._passwordTextbox.Name = "_passwordTextbox";
            this._passwordTextbox.Size = new System.Drawing.Size(300, 20);
            this._passwordTextbox.TabIndex = 4;
            // 
            // _signInButton
            // 
            this._signInButton.Location = new System.Drawing.Point(300, 100);
            this._signInButton.Name = "_signInButton";
            this._signInButton.Size = new System.Drawing.Size(150, 23);
            this._signInButton.TabIndex = 5;
            this._signInButton.UseVisualStyleBackColor = true;
            this._signInButton.Click += new System.EventHandler(this._signInButton_Click);
            // 
            // _createAccountButton
            // 
            this._createAccountButton.Location = new System.Drawing.Point(12, 140);
            this._createAccountButton.Name = "_createAccountButton";
            this._createAccountButton.Size = new System.Drawing.Size(200, 23);
            this._createAccountButton.TabIndex = 6;
            this._createAccountButton.UseVisualStyleBackColor = true;
            this._createAccountButton.Click += new System.EventHandler(this._createAccountButton_Click);
            // 
            // _forgotPasswordLabel
            // 
            this._forgotPasswordLabel.AutoSize = true;
            this._forgotPasswordLabel.BackColor = System.Drawing.Color.Transparent;
            this._forgotPasswordLabel.Location = new System.Drawing.Point(12, 185);
            this._forgotPasswordLabel.Name = "_forgotPasswordLabel";
            this._forgotPasswordLabel.Size = new System.Drawing.Size(200, 13);
            this._forgotPasswordLabel.TabIndex = 7;
            // 
            // _forgotPasswordTextbox
            // 
            this._forgotPasswordTextbox.Location = new System.Drawing.Point(12, 205);
            this._forgotPasswordTextbox.Name = "_forgotPasswordTextbox";
            this._forgotPasswordTextbox.Size = new System.Drawing.Size(280, 20);
            this._forgotPasswordTextbox.TabIndex = 8;
            // 
            // _forgotPasswordButton
            // 
            this._forgotPasswordButton.Location = new System.Drawing.Point(300, 203);
            this._forgotPasswordButton.Name = "_forgotPasswordButton";
            this._forgotPasswordButton.Size = new System.Drawing.Size(150, 23);
            this._forgotPasswordButton.TabIndex = 9;
            this._forgotPasswordButton.UseVisualStyleBackColor = true;
            this._forgotPasswordButton.Click += new System.EventHandler(this._forgotPasswordButton_Click);
            // 
            // _closeButton
            // 
            this._closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._closeButton.Location = new System.Drawing.Point(375, 250);
            this._closeButton.Name = "_closeButton";
            this._closeButton.Size = new System.Drawing.Size(75, 23);
            this._closeButton.TabIndex = 10;
            this._closeButton.UseVisualStyleBackColor = true;
            this._closeButton.Click += new System.EventHandler(this._closeButton_Click);
            // 
            // WelcomeForm
            // 
            this.AcceptButton = this._signInButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._closeButton;
            this.ClientSize = new System.Drawing.Size(464, 285);
            this.Controls.Add(this._closeButton);
            this.Controls.Add(this._forgotPasswordButton);
            this.Controls.Add(this._forgotPasswordTextbox);
            this.Controls.Add(this._forgotPasswordLabel);
            this.Controls.Add(this._createAccountButton);
            this.Controls.Add(this._signInButton);
            this.Controls.Add(this._passwordTextbox);
            this.Controls.Add(this._passwordLabel);
            this.Controls.Add(this._usernameTextbox);
            this.Controls.Add(this._usernameLabel);
            this.Controls.Add(this._welcomeLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WelcomeForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "WelcomeForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label _welcomeLabel;
        private System.Windows.Forms.Label _usernameLabel;
        private System.Windows.Forms.TextBox _usernameTextbox;
        private System.Windows.Forms.Label _passwordLabel;
        private System.Windows.Forms.TextBox _passwordTextbox;
        private System.Windows.Forms.Button _signInButton;
        private System.Windows.Forms.Button _createAccountButton;
        private System.Windows.Forms.Label _forgotPasswordLabel;
        private System.Windows.Forms.TextBox _forgotPasswordTextbox;
        private System.Windows.Forms.Button _forgotPasswordButton;
        private System.Windows.Forms.Button _closeButton;
    }
}
