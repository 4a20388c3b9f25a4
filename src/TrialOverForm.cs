/*
 * Sets the window's title, label and both buttons from the resource strings when the form is
 * built. Buy opens a web address through Server.OpenURL and then closes the form; Close only
 * closes it.
 */
using System;
using System.Windows.Forms;
using Appointment.Properties;

namespace Appointment
{
    /// <summary>
    /// Shown at start-up when the trial's SMS or days are used up: offers the way to buy.
    /// </summary>
    public partial class TrialOverForm : Form
    {
        public TrialOverForm()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates the label and buttons that SetText
            // writes to.
            SetText();
        }

        private void SetText()
        {
            Text = Resources.TrialOverTitle;
            _trialOverLabel.Text = Resources.TrialOverText;
            _buyButton.Text = Resources.BuyNow;
            _closeButton.Text = Resources.Close;
        }

        private void _buyButton_Click(object sender, EventArgs e)
        {
            Log.Write("_buyButton_Click start");
            Server.OpenURL("http://sites.fastspring.com/examplevendor/product/examplesms?source=sms");
            Close();
            Log.Write("_buyButton_Click end");
        }

        private void _closeButton_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
