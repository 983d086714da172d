/*
 * Provides the common base window for the application's forms. At construction it takes the main
 * window's icon and hides itself from the taskbar, and it mirrors its layout when the static
 * switch is on and the current culture reads right to left. On Load it restores the bounds saved
 * under the form's Name, pushes the right-to-left setting down the control tree, subscribes to
 * Host's language-change event and keeps the window on screen. On close it unsubscribes and saves
 * its bounds. A language change reapplies resources from the runtime type's resource file and then
 * calls a virtual hook for subclasses, while static helpers let other forms and components share
 * the same right-to-left handling.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;
using C1.Win.C1Command;
using System.Globalization;

namespace NorleRio.Orion.UI
{
    /// <summary>
    /// The empty DesignerCategory stops Visual Studio from offering the form designer view for this
    /// file.
    /// </summary>
    [DesignerCategory("")]
    public class OrionFormBase : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Global switch read by OrionFormBaseInitialize and by the right-to-left helpers below,
        /// except ApplyRightToLeftLayoutForComponents; it must be set before a form is constructed
        /// to affect that form's initial layout.
        /// </summary>
        public static bool EnableRightToLeftLayout = false;
        /// <summary>
        /// Subclasses set this to persist Location and Size under the form's Name; it is checked on
        /// Load and again on FormClosed.
        /// </summary>
        protected bool _rememberFormLocation = false;

        public OrionFormBase()
        {
            // Subscribes the Load and FormClosed handlers ahead of any handler a subclass adds
            // later, so the base Load work runs before a subclass's own Load handler.
            InitializeComponent();
            // Runs inside the base constructor, so it comes before a derived form's own
            // InitializeComponent.
            OrionFormBaseInitialize();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(171, 83);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "OrionFormBase";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.OrionFormBase_FormClosed);
            this.Load += new System.EventHandler(this.OrionFormBase_Load);
            this.ResumeLayout(false);
        }

        private void OrionFormBaseInitialize()
        {
            // UsageMode is Designtime inside the Visual Studio designer, so Host is touched only
            // at run time.
            if (LicenseManager.UsageMode == LicenseUsageMode.Runtime) {
                this.Icon = Host.MainWindow.Icon;
                this.ShowInTaskbar = false;
                // In tablet mode the maximize box is removed unless the border style already lets
                // the user resize the window.
                if (Host.IsInTabletMode) {
                    if (this.FormBorderStyle != FormBorderStyle.Sizable &&
                        this.FormBorderStyle != FormBorderStyle.SizableToolWindow) {
                        this.MaximizeBox = false;
                    }
                }
                // Mirroring needs both the static switch and a right-to-left current culture.
                if (EnableRightToLeftLayout) {
                    if (System.Windows.Forms.Application.CurrentCulture.TextInfo.IsRightToLeft) {
                        this.SuspendLayout();
                        this.RightToLeft = RightToLeft.Yes;
                        this.RightToLeftLayout = true;
                        this.ResumeLayout();
                    }
                }
            }
        }

        /// <summary>
        /// Resize OperatorMode form width / height to match the main window.
        /// </summary>
        public void OperatorMode_ResizeOperatorModeForm(params Control[] resizeControls)
        {
            // Resizing OperatorMode
            bool allowResizingOperatorMode = Host.Settings.AllowResizingOperatorMode;
            // A Sizable border is used only when the setting allows resizing; otherwise the border
            // is FixedDialog and the passed controls and the minimize box are hidden.
            if (allowResizingOperatorMode) {
                this.FormBorderStyle = FormBorderStyle.Sizable;
            } else {
                this.FormBorderStyle = FormBorderStyle.FixedDialog;
            }
            foreach (Control ctrl in resizeControls) {
                ctrl.Visible = allowResizingOperatorMode;
            }
            this.MinimizeBox = allowResizingOperatorMode;

            Screen screen = Screen.FromControl(Host.MainWindow);
            // MaximizedBounds keeps its origin but takes the working-area size of the screen that
            // shows the main window.
            MaximizedBounds = new Rectangle(MaximizedBounds.Location, screen.WorkingArea.Size);

            // force maximize if not allow resizing in tablet mode
            if (Host.IsTabletPC && !Host.Settings.AllowResizingOperatorMode) {
                // On a tablet PC without resizing, the form always opens maximized.
                WindowState = FormWindowState.Maximized;
            } else {
                this.WindowState = Host.MainWindow.WindowState;
                // When Normal, the form takes the main window's location and size, capped at the
                // working area. For example, a 1200x700 main window on a 1920x1040 area gives
                // 1200x700, while a 2000-wide main window gives width 1920.
                if (WindowState == FormWindowState.Normal) {
                    Size size = screen.WorkingArea.Size;
                    if (Host.MainWindow.Width < screen.WorkingArea.Width) size.Width = Host.MainWindow.Width;
                    if (Host.MainWindow.Height < screen.WorkingArea.Height) size.Height = Host.MainWindow.Height;
                    Location = Host.MainWindow.Location;
                    Size = size;
                }
            }
        }

        private void OrionFormBase_Load(object sender, EventArgs e)
        {
            if (LicenseManager.UsageMode == LicenseUsageMode.Runtime) {

                // Saved bounds use sentinels. A location of short.MinValue in both coordinates,
                // passed as the default, means nothing to restore. A stored 32767 in either
                // dimension, written by FormClosed for a maximized window, reopens the form
                // maximized if MaximizeBox allows; any other size is applied in Normal state.
                if (_rememberFormLocation) {
                    // try restore y-previous location
                    System.Drawing.Point location = Host.Settings.GetFormLastLocation(this.Name, new System.Drawing.Point(short.MinValue, short.MinValue));
                    if (location.X != short.MinValue && location.Y != short.MinValue) {
                        this.WindowState = System.Windows.Forms.FormWindowState.Normal;
                        this.Location = location;
                    }

                    // try restore y-previous size
                    System.Drawing.Size size = Host.Settings.GetFormLastSize(this.Name, Size.Empty);
                    if (!size.IsEmpty) {
                        if ((size.Width == 32767 || size.Height == 32767) && MaximizeBox) {
                            this.WindowState = FormWindowState.Maximized;
                        } else {
                            this.WindowState = FormWindowState.Normal;
                            this.Size = size;
                        }
                    }
                }

                // Uses the RightToLeftLayout value chosen in OrionFormBaseInitialize and does
                // nothing unless EnableRightToLeftLayout is true.
                ApplyRightToLeftLayoutForAllControls(this.Controls, RightToLeftLayout);

                // to handle language change notification
                Host.LanguageChangedEventHandler -= new EventHandler(Host_LanguageChangedEventHandler);
                // Removing first leaves a single subscription if Load runs again, because
                // delegates to the same method on the same instance compare equal.
                Host.LanguageChangedEventHandler += new EventHandler(Host_LanguageChangedEventHandler);

                // ensure the window is appeared within screen boundary in case the previous screen resolution has been modified.
                GeneralUtility.EnsureWindowInScreenBound(this);
            }
        }

        private void OrionFormBase_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Unsubscribing on close stops Host's event from holding and calling into a closed
            // form.
            Host.LanguageChangedEventHandler -= new EventHandler(Host_LanguageChangedEventHandler);

            if (_rememberFormLocation) {
                Host.Settings.SetFormLastLocation(this.Name, this.Location);
                System.Drawing.Size size = this.Size;
                // Location is stored as is. A maximized window stores 32767 for both dimensions
                // instead of its size, so it reopens maximized, while a Normal 800x600 window
                // reopens at 800x600.
                if (this.WindowState == FormWindowState.Maximized) {
                    size.Width = size.Height = 32767;
                }
                Host.Settings.SetFormLastSize(this.Name, size);
            }
        }

        public static void ApplyRightToLeftLayoutForForm(Form form)
        {
            // Mirrors the form when the current culture is right to left and unmirrors it
            // otherwise.
            ApplyRightToLeftLayoutForFormInternal(form, Application.CurrentCulture.TextInfo.IsRightToLeft);
        }

        protected static void ApplyRightToLeftLayoutForFormInternal(Form form, bool rightToLeftLayout)
        {
            if (OrionFormBase.EnableRightToLeftLayout) {
                if (form != null) {
                    bool visible = form.Visible;
                    // Under Mono hiding and showing a form inside its Load raises Shown at once, so the
                    // form is hidden only when its layout flips.
                    bool flip = form.RightToLeftLayout != rightToLeftLayout;
                    // hide form before performing update for visual performance
                    if (flip) form.Visible = false;
                    // RightToLeftLayout only takes effect while RightToLeft is Yes, so RightToLeft
                    // is set first when mirroring and cleared last when unmirroring. The finally
                    // block resumes layout and restores visibility even if a control throws.
                    form.SuspendLayout();
                    try {
                        if (rightToLeftLayout) {
                            form.RightToLeft = RightToLeft.Yes;
                            form.RightToLeftLayout = true;
                        } else {
                            form.RightToLeftLayout = false;
                            form.RightToLeft = RightToLeft.No;
                        }
                        OrionFormBase.ApplyRightToLeftLayoutForAllControls(form.Controls, rightToLeftLayout);
                    } finally {
                        form.ResumeLayout();
                        // restore visible status
                        if (flip) form.Visible = visible;
                    }
                }
            }
        }

        public static void ApplyRightToLeftLayoutForAllControls(System.Windows.Forms.Control.ControlCollection controls, bool rightToLeftLayout)
        {
            // Recursive walk: each control gets RightToLeft, plus the layout flag where its type
            // has one, and then its children are processed. WebBrowser controls and everything
            // inside them are skipped.
            if (!OrionFormBase.EnableRightToLeftLayout) return;

            if (controls == null || controls.Count == 0) return;
            foreach (Control control in controls) {
                if (control is WebBrowser) continue;

                control.RightToLeft = rightToLeftLayout ? RightToLeft.Yes : RightToLeft.No;
                if (control is Form)
                    (control as Form).RightToLeftLayout = rightToLeftLayout;
                else if (control is TreeView)
                    (control as TreeView).RightToLeftLayout = rightToLeftLayout;
                else if (control is ListView)
                    (control as ListView).RightToLeftLayout = rightToLeftLayout;
                else if (control is ProgressBar)
                    (control as ProgressBar).RightToLeftLayout = rightToLeftLayout;
                else if (control is TabControl) {
                    (control as TabControl).RightToLeftLayout = rightToLeftLayout;
                    // TabPages are set here directly as well as being reached through the
                    // recursion below.
                    foreach (TabPage tp in (control as TabControl).TabPages) {
                        tp.RightToLeft = rightToLeftLayout ? RightToLeft.Yes : RightToLeft.No;
                    }
                } else if (control is DateTimePicker)
                    (control as DateTimePicker).RightToLeftLayout = rightToLeftLayout;
                else if (control is MonthCalendar)
                    (control as MonthCalendar).RightToLeftLayout = rightToLeftLayout;
                else if (control is TrackBar)
                    (control as TrackBar).RightToLeftLayout = rightToLeftLayout;
                else if (control is C1.Win.C1Command.C1DockingTab)
                    (control as C1.Win.C1Command.C1DockingTab).RightToLeftLayout = rightToLeftLayout;

                // Children of a GroupBox or TabPage are mirrored by position with new Left = width
                // - (Left + Width); for example, a 100-wide child at Left 20 in a 300-wide box
                // moves to Left 180. A zero-width container is left alone.
                if (control is GroupBox || control is TabPage)
                {
                    if (control.RightToLeft == RightToLeft.Yes)
                    {
                        if (control.Width > 0)
                        {
                            foreach (Control c in control.Controls)
                            {
                                c.Left = control.Width - (c.Left + c.Width);
                            }
                        }
                    }
                }


                // Children are processed after their own position was mirrored, so nested
                // containers mirror within their own coordinates.
                ApplyRightToLeftLayoutForAllControls(control.Controls, rightToLeftLayout);
            }
        }

        public static void ApplyRightToLeftLayoutForComponents(ComponentCollection components)
        {
            // Only ToolStrip components are changed, and this path does not check
            // EnableRightToLeftLayout.
            ApplyRightToLeftLayoutForComponents(components, Application.CurrentCulture.TextInfo.IsRightToLeft);
        }

        private static void ApplyRightToLeftLayoutForComponents(ComponentCollection components, bool rightToLeftLayout)
        {
            foreach (Component component in components) {
                if ((component is System.Windows.Forms.ToolStrip)) {
                    (component as System.Windows.Forms.ToolStrip).RightToLeft = rightToLeftLayout ? RightToLeft.Yes : RightToLeft.No;
                }
            }
        }


        private void Host_LanguageChangedEventHandler(object sender, EventArgs e)
        {
            this.SuspendLayout();
            try {
                // GetType() returns the runtime subclass, so its resources are read; "$this" is
                // the form's own key, as in designer code.
                ComponentResourceManager rm = new ComponentResourceManager(GetType());

                GeneralUtility.ApplyLangugageResourceForForm(this, "$this", rm);
                if (this.Controls != null && this.Controls.Count > 0) {
                    GeneralUtility.ApplyLangugageResourceForControls(this.Controls, rm, true, true);
                }
                if (components != null && components.Components != null) {
                    GeneralUtility.ApplyLangugageResourceForFormComponents(components.Components, rm);
                }

                // The subclass hook runs after the standard resources are applied and before the
                // resource manager releases them.
                ApplyLanguageChangeInternal(rm);

                rm.ReleaseAllResources();
            } catch {
            } finally {
                // Layout resumes whether or not applying resources threw.
                this.ResumeLayout();
            }
        }

        /// <summary>
        /// Empty by default; overrides receive the same resource manager and can refresh anything
        /// the generic passes above leave out.
        /// </summary>
        protected virtual void ApplyLanguageChangeInternal(ComponentResourceManager rm)
        {
        }
    }
}
