/*
 * Shows a startup window with a splash image, the version, a 64-bit marker and a status line, and
 * closes itself from a timer. Initialize runs at Load: it records the start tick, fills in the
 * version, loads the image, sizes the form around it and places the labels, then starts the timer
 * if the timeout is positive. CloseWhenTimeout and DisplayError use _timer, so they need the form
 * to have loaded.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion
{
	/// <summary>
	/// The SplashForm class. Displays title, company name and program status.
	/// </summary>
	public class SplashForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Timer	_timer;
		/// <summary>
		/// Milliseconds until automatic close; zero or less means Initialize does not start the
		/// timer.
		/// </summary>
		private int							_timeout = 60000;
		private int							_startTickCount;
		private string						_splashFile = string.Empty;
		
		private System.Windows.Forms.PictureBox splashImage;
		private System.Windows.Forms.Label copyrightLabel;
		private System.Windows.Forms.Label statusLabel;
		private System.Windows.Forms.Label versionLabel;
		private System.Windows.Forms.Label arch64bitLabel;

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Constructor.
		/// </summary>
		public SplashForm()
		{
			InitializeComponent();
		}

        public SplashForm(int timeout, string splashFile)
            : this()
        {
            _timeout = timeout;
            // A null or empty path falls back to the splash file in Host.GraphicsFolder; the
            // parameterless constructor leaves _splashFile empty.
            if (string.IsNullOrEmpty(splashFile)) _splashFile = Host.GraphicsFolder + "NorleRio.Orion.Splash.spl"; else _splashFile = splashFile;
        }

        public void DisplayStatusResource(string statusResourceName, params object[] args)
        {
            string status = ThisUtils.GetResourceString(statusResourceName, args);
            this.DisplayStatus(status);
            this.statusLabel.Text = status;
            this.Update();
        }

        public void DisplayStatus(string status)
        {
            this.statusLabel.Text = status;
            this.Update();
        }

        public void CloseWhenTimeout(int timeout)
        {
            _timer.Stop();

            // The deadline counts from load time, not from this call. With timeout 3000 and 1200
            // reported since _startTickCount, the interval becomes 1800; if 3500 have passed,
            // check is -500 and the form closes after 500.
            int check = timeout - (int)GeneralUtility.CalculateTickCount(_startTickCount);
            if (check <= 0)
                _timer.Interval = 500;
            else
                _timer.Interval = check;

            _timer.Start();
        }
		
        private void Initialize()
        {
            _startTickCount = Environment.TickCount;

            Version ver = GeneralUtility.ConvertVersionStringToNumbers(Application.ProductVersion);
            string formatString = this.versionLabel.Text;
            this.versionLabel.Text = string.Format(formatString, ver.ToString(3), ver.Revision.ToString("0000"));

            this.arch64bitLabel.Visible = Host.Is64Bit;

            int controlHeight;
            try
            {
                // Any load failure is swallowed; the finally block still sizes the form from
                // whatever size splashImage has from its resources.
                splashImage.Load(_splashFile);
                splashImage.Location = new Point(-1, -1);
            }
            catch
            {
            }
            finally 
            {
                controlHeight = this.copyrightLabel.Height + this.statusLabel.Height + 24;

                this.Width = splashImage.Left + splashImage.Width + 2;
                this.Height = splashImage.Height + controlHeight;

                this.versionLabel.Left = this.Width - this.versionLabel.Width;            
                this.versionLabel.Top = this.Height - this.versionLabel.Height - 5;

                this.copyrightLabel.Top = this.versionLabel.Top;

                this.statusLabel.Top = this.copyrightLabel.Top - this.statusLabel.Height - 6;

                this.arch64bitLabel.Left = this.Width - this.arch64bitLabel.Width;
                this.arch64bitLabel.Top = this.statusLabel.Top;
            }

            _timer = new System.Windows.Forms.Timer();
            // With a timeout of zero or less the timer is created and wired but not started, so
            // the form stays until CloseWhenTimeout or a mouse click starts it.
            if (_timeout > 0)
                _timer.Interval = _timeout;
            _timer.Tick += new System.EventHandler(_timer_Tick);

            if (_timeout > 0)
                _timer.Start();

        }

		private void SplashForm_Load(object sender, System.EventArgs e)
		{
            this.Initialize();
		}

		private void _timer_Tick(object myObject, System.EventArgs myEventArgs)
		{
			// Mono ignores Close on a form that an open modal dialog has disabled: wait for the next tick.
			if (!this.Enabled) return;
			_timer.Stop();
			this.Close();
		}

		private void SplashForm_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
            /*If we click on the SplashForm we simply want to restart the timer */

			_timer.Stop();

            _timer.Start();
		}

        public void DisplayError(object sender, GeneralErrorEventArgs e)
        {
            // Stopping the timer keeps the error on screen; the form no longer closes by itself
            // unless the timer is started again.
            _timer.Stop();

            System.Text.StringBuilder msg = new System.Text.StringBuilder(e.Message);
            if (e.ErrorException != null)
            {
                msg.Append(" - " + e.ErrorException.Message);

                if (Host.Settings.ShowErrorDetails)
                {
                    GeneralUtility.ShowError(this, e.ErrorException.ToString(), null);
                }
            }

            int index = msg.ToString().IndexOfAny(new char[] { '\n', '\r' });
            // Only the text before the first line break is shown. When no break is found, or the
            // break is the first character, the whole message is used, so "Load failed\r\nDetails"
            // shows "Load failed".
            if (index <= 0) index = msg.Length;

            this.statusLabel.Text = GeneralUtility.Left(msg.ToString(), index);
        }
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SplashForm));
			this.splashImage = new System.Windows.Forms.PictureBox();
			this.copyrightLabel = new System.Windows.Forms.Label();
			this.statusLabel = new System.Windows.Forms.Label();
			this.versionLabel = new System.Windows.Forms.Label();
			this.arch64bitLabel = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.splashImage)).BeginInit();
			this.SuspendLayout();
			// 
			// splashImage
			// 
			resources.ApplyResources(this.splashImage, "splashImage");
			this.splashImage.Name = "splashImage";
			this.splashImage.TabStop = false;
			// 
			// copyrightLabel
			// 
			resources.ApplyResources(this.copyrightLabel, "copyrightLabel");
			this.copyrightLabel.BackColor = System.Drawing.Color.Transparent;
			this.copyrightLabel.Name = "copyrightLabel";
			// 
			// statusLabel
			// 
			resources.ApplyResources(this.statusLabel, "statusLabel");
			this.statusLabel.Name = "statusLabel";
			// 
			// versionLabel
			// 
			this.versionLabel.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.versionLabel, "versionLabel");
			this.versionLabel.Name = "versionLabel";
			// 
			// arch64bitLabel
			// 
			this.arch64bitLabel.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.arch64bitLabel, "archLabel");
			this.arch64bitLabel.Name = "archLabel";
			// 
			// SplashForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.White;
			resources.ApplyResources(this, "$this");
			this.ControlBox = false;
			this.Controls.Add(this.arch64bitLabel);
			this.Controls.Add(this.statusLabel);
			this.Controls.Add(this.copyrightLabel);
			this.Controls.Add(this.splashImage);
			this.Controls.Add(this.versionLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SplashForm";
			this.Opacity = 0.8;
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.SplashForm_Load);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SplashForm_MouseDown);
			((System.ComponentModel.ISupportInitialize)(this.splashImage)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
        #endregion
    }
}
