/*
 * Tests the add-in's account flows by setting form fields and invoking form click handlers by
 * name, then checking the dialog texts shown, the stored username and the Server state. The first
 * test starts the add-in twice on a fresh Outlook application: once with no stored username, and
 * once after SetSubscription on the SmsService has used up the trial's messages. Each other test
 * begins with SignIn, and its returned username serves as an existing account. Sign-in, account
 * creation and password recovery then run against the service's answers, so the expected error
 * texts are the service's E: lines after the Error prefix.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Appointment.Properties;
using SmsServiceStandIn;
using Xunit;
using Outlook = Microsoft.Office.Interop.Outlook;
using static Appointment.Tests.TestEnvironment;

namespace Appointment.Tests
{
    /// <summary>First run, signing in, account creation, the forgotten password and the trial-over notice.</summary>
    public class AccountTests
    {
        /// <summary>
        /// Sets the Text of the form's named control field, so the handler called afterwards reads
        /// it as if it had been typed.
        /// </summary>
        private static void SetText(object form, string field, string text)
        {
            Field<Control>(form, field).Text = text;
        }

        [Fact]
        public void FirstStartShowsWelcomeAndATrialOverAccountGetsTheNotice()
        {
            // With no stored username this is a first start, and the only dialog expected is the
            // welcome one.
            Registry.DeleteValue("Username");
            List<string> dialogs = new List<string>();
            Start(new Outlook._Application("16.0"), dialogs);
            Assert.Equal(new[] { Resources.WelcomeTitle }, dialogs);

            string username = SignIn();
            // A used count equal to TrialSMS (10 of 10) while the end date is still five days
            // ahead, so the trial is over by messages alone and not by date.
            Service.SetSubscription(username, 1, SmsService.TrialSMS, DateTime.Today.AddDays(5));
            // The second start must see the values just set, so the account data is fetched again
            // before it.
            Server.GetData();
            dialogs.Clear();
            Start(new Outlook._Application("16.0"), dialogs);
            Assert.Equal(new[] { Resources.TrialOverTitle }, dialogs);
        }

        [Fact]
        public void SignInWithRightAndWrongCredentials()
        {
            string username = SignIn();
            WelcomeForm welcome = new WelcomeForm();
            SetText(welcome, "_usernameTextbox", username);
            // With a wrong password there is exactly one not-found dialog, the "void" default
            // comes back because no username was stored, and Server stays unconnected.
            SetText(welcome, "_passwordTextbox", "wrong1");
            Assert.Equal(new[] { Resources.UsernameOrPasswordNotFound }, Dialogs(() => Call(welcome, "_signInButton_Click", null, EventArgs.Empty)));
            Assert.Equal("void", Registry.GetString("Username", "void"));
            Assert.False(Server.IsConnected());

            // The test relies on secret1 being the password that SignIn set up, since this attempt
            // must succeed.
            SetText(welcome, "_passwordTextbox", "secret1");
            Assert.Empty(Dialogs(() => Call(welcome, "_signInButton_Click", null, EventArgs.Empty)));
            Assert.Equal(username, Registry.GetString("Username", ""));
            Assert.True(Server.IsConnected());
        }

        [Fact]
        public void CreateAccountChecksItsFieldsThenStoresTheCredentialsServerReads()
        {
            string taken = SignIn();
            Registry.DeleteValue("Username");
            CreateAccountForm form = new CreateAccountForm();
            // Each case breaks one field so that exactly one check fails, taken in order: username
            // length ("short" has five characters), characters (a space), mismatched confirmation,
            // phone, e-mail, and a name the service already holds. Prefixing the taken name makes
            // the last case unique, so it succeeds.
            var cases = new[]
            {
                new { User = "short", Password = "secret1", Confirm = "secret1", Phone = "0171 1234567", Email = "a@b.de", Message = Resources.ErrorUsernameSize },
                new { User = "bad name", Password = "secret1", Confirm = "secret1", Phone = "0171 1234567", Email = "a@b.de", Message = Resources.ErrorInvalidCharacters },
                new { User = "newuser", Password = "secret1", Confirm = "secret2", Phone = "0171 1234567", Email = "a@b.de", Message = Resources.PasswordNotSame },
                new { User = "newuser", Password = "secret1", Confirm = "secret1", Phone = "123", Email = "a@b.de", Message = Resources.PhoneNumberNotValid },
                new { User = "newuser", Password = "secret1", Confirm = "secret1", Phone = "0171 1234567", Email = "nobody", Message = Resources.ErrorEmailNotValid },
                new { User = taken, Password = "secret1", Confirm = "secret1", Phone = "0171 1234567", Email = "a@b.de", Message = Resources.Error + ": This username is already taken" },
                new { User = "newuser" + taken, Password = "secret1", Confirm = "secret1", Phone = "0171 1234567", Email = "a@b.de", Message = Resources.AccountSuccessCreated },
            };
            foreach (var c in cases)
            {
                SetText(form, "_usernameTextbox", c.User);
                SetText(form, "_passwordTextbox", c.Password);
                SetText(form, "_confirmPasswordTextbox", c.Confirm);
                SetText(form, "_phoneTextbox", c.Phone);
                SetText(form, "_emailTextbox", c.Email);
                List<string> shown = Dialogs(() => Call(form, "_okButton_Click", null, EventArgs.Empty));
                // Single fails if a case shows more or fewer than one dialog, and StartsWith lets
                // the shown text carry more after the expected message.
                Assert.StartsWith(c.Message, Assert.Single(shown));
            }
            // Only the successful last case stores the username and connects, and Server then
            // reports the e-mail that was entered.
            Assert.Equal("newuser" + taken, Registry.GetString("Username", ""));
            Assert.True(Server.IsConnected());
            Assert.Equal("a@b.de", Server.Email);
        }

        [Fact]
        public void ForgottenPasswordAnswersBothWays()
        {
            string username = SignIn();
            WelcomeForm welcome = new WelcomeForm();
            // The service accepts an e-mail equal to an account's stored address or to a username.
            // This case relies on SignIn having registered the username at example.org as the
            // address.
            SetText(welcome, "_forgotPasswordTextbox", username + "@example.org");
            Assert.Equal(new[] { Resources.PasswordRequestSent }, Dialogs(() => Call(welcome, "_forgotPasswordButton_Click", null, EventArgs.Empty)));
            // An address that no account has makes the service answer S:0 with its error, which
            // appears after the Error prefix.
            SetText(welcome, "_forgotPasswordTextbox", "nobody@example.org");
            Assert.Equal(new[] { Resources.Error + ": Unknown username or e-mail" }, Dialogs(() => Call(welcome, "_forgotPasswordButton_Click", null, EventArgs.Empty)));
        }
    }
}
