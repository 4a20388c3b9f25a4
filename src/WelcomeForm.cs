/*
 * A window for getting an account: resource texts are set once the designer controls exist.
 * Signing in stores the typed name and password in the registry and asks Server.GetData to load
 * data with them; on failure it removes them again and shows an error. Creating an account opens
 * CreateAccountForm modally and closes this window if the server is connected afterwards. A
 * forgotten-password request goes to Server.ForgotPassword, where an empty result means the
 * request was sent. Any other result is shown from its third character on.
 */
using System;
using System.Windows.Forms;
using Appointment.Properties;

namespace Appointment
{
    /// <summary>
    /// Shown while the add-in has no account: sign in, create an account, or ask for a forgotten password.
    /// </summary>
    public partial class WelcomeForm : Form
    {
        public WelcomeForm()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates the controls whose texts are set
            // here.
            SetText();
        }

        private void SetText()
        {
            Text = Resources.WelcomeTitle;
            _welcomeLabel.Text = Resources.WelcomeText;
            _usernameLabel.Text = Resources.Username;
            _passwordLabel.Text = Resources.Password;
            _signInButton.Text = Resources.SignIn;
            _createAccountButton.Text = Resources.CreateAnAccount;
            _forgotPasswordLabel.Text = Resources.ForgotPassword;
            _forgotPasswordButton.Text = Resources.SendPassword;
            _closeButton.Text = Resources.Close;
        }

        private void _signInButton_Click(object sender, EventArgs e)
        {
            Log.Write("_signInButton_Click start");
            // The credentials are stored before GetData runs. They are deleted again when GetData
            // returns false, so a failed sign-in leaves no name or password behind.
            Registry.SetString("Username", _usernameTextbox.Text);
            Registry.SetString("Password", _passwordTextbox.Text);
            Cursor = Cursors.WaitCursor;
            // Blocks the window until the server answers; the wait cursor shows that.
            bool found = Server.GetData();
            Cursor = Cursors.Default;
            if (found)
            {
                Close();
            }
            else
            {
                Registry.DeleteValue("Username");
                Registry.DeleteValue("Password");
                MessageBox.Show(Resources.UsernameOrPasswordNotFound, Resources.Error);
            }
            Log.Write("_signInButton_Click end");
        }

        private void _createAccountButton_Click(object sender, EventArgs e)
        {
            Log.Write("_createAccountButton_Click start");
            CreateAccountForm createAccount = new CreateAccountForm();
            createAccount.ShowDialog(this);
            // Whether to close is decided by the connection state after the dialog, not by the
            // dialog's result.
            if (Server.IsConnected())
            {
                Close();
            }
            Log.Write("_createAccountButton_Click end");
        }

        private void _forgotPasswordButton_Click(object sender, EventArgs e)
        {
            Log.Write("_forgotPasswordButton_Click start");
            Cursor = Cursors.WaitCursor;
            string result = Server.ForgotPassword(_forgotPasswordTextbox.Text);
            Cursor = Cursors.Default;
            // An empty result means success; any other result is an error, shown without its first
            // two characters.
            if (result != "")
            {
                MessageBox.Show(Resources.Error + ": " + result.Substring(2), Resources.Error);
            }
            else
            {
                MessageBox.Show(Resources.PasswordRequestSent, Resources.Message);
            }
            Log.Write("_forgotPasswordButton_Click end");
        }

        private void _closeButton_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
