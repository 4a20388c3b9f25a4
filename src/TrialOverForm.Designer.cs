namespace Appointment
{
    partial class TrialOverForm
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
            this._trialOverLabel = new System.Windows.Forms.Label();
            this._buyButton = new System.Windows.Forms.Button();
            this._closeButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _trialOverLabel
            // 
            this._trialOverLabel.AutoSize = true;
            this._trialOverLabel.BackColor = System.Drawing.Color.Transparent;
            this._trialOverLabel.Location = new System.Drawing.Point(12, 15);
            this._trialOverLabel.Name = "_trialOverLabel";
            this._trialOverLabel.Size = new System.Drawing.Size(300, 13);
            this._trialOverLabel.TabIndex = 0;
            // 
            // _buyButton
            // 
            this._buyButton.Location = new System.Drawing.Point(12, 50);
            this._buyButton.Name = "_buyButton";
            this._buyButton.Size = new System.Drawing.Size(200, 23);
            this._buyButton.TabIndex = 1;
            this._buyButton.UseVisualStyleBackColor = true;
            this._buyButton.Click += new System.EventHandler(this._buyButton_Click);
            // 
            // _closeButton
            // 
            this._closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._closeButton.Location = new System.Drawing.Point(375, 50);
            this._closeButton.Name = "_closeButton";
            this._closeButton.Size = new System.Drawing.Size(75, 23);
            this._closeButton.TabIndex = 2;
            this._closeButton.UseVisualStyleBackColor = true;
            this._closeButton.Click += new System.EventHandler(this._closeButton_Click);
            // 
            // TrialOverForm
            // 
            this.AcceptButton = this._buyButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._closeButton;
            this.ClientSize = new System.Drawing.Size(464, 85);
            this.Controls.Add(this._closeButton);
            this.Controls.Add(this._buyButton);
            this.Controls.Add(this._trialOverLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TrialOverForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "TrialOverForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label _trialOverLabel;
        private System.Windows.Forms.Button _buyButton;
        private System.Windows.Forms.Button _closeButton;
    }
}
