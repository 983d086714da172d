/*
 * Base window for the program's dialogs. It scales by font and centres on its parent. When loaded
 * at run time, it copies the icon and font from the host main window if there is one, then keeps
 * itself inside the screen. In the forms designer, LicenseManager reports design mode, so the load
 * step is skipped.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using NorleRio.Orion.Utility;
using NorleRio.PrintMonitor.Model;

namespace NorleRio.PrintMonitor
{
    public class FormBase : Form
    {
        private IContainer components = null;

        public FormBase()
        {
            InitializeComponent();
        }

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
            this.SuspendLayout();
            // 
            // FormBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 261);
            this.Name = "FormBase";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FormBase";
            this.Load += new System.EventHandler(this.FormBase_Load);
            this.ResumeLayout(false);
        }

        private void FormBase_Load(object sender, EventArgs e)
        {
            if (LicenseManager.UsageMode == LicenseUsageMode.Runtime)
            {
                if (Model.Host.MainWindow != null)
                {
                    this.Icon = Model.Host.MainWindow.Icon;
                    this.Font = Model.Host.MainWindow.Font;
                }

                GeneralUtility.EnsureWindowInScreenBound(this);
            }
        }
    }
}
