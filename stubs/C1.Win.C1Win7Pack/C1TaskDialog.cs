// Stand-in for ComponentOne C1.Win.C1Win7Pack (C1TaskDialog, C1CustomButton and their enums), written from
// its callers (008 UIFactory.ShowTaskDialog and the removable-drive choice): a plain WinForms dialog with the
// content text, an optional check box, the common buttons and one button per custom button; Show returns
// the button the user chose.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1Win7Pack
{
    /// <summary>
    /// Builds a plain WinForms dialog on each Show call: a content label with an optional warning
    /// icon, one wide button per custom button, a check box that is visible only when
    /// EnableCheckBox is set, and OK and Close buttons for the flags set in CommonButtons. Each
    /// button's handler writes the shared result and closes the form. Result starts as Cancel, so
    /// closing the form any other way, or pressing Escape when AllowCancel is set, returns Cancel.
    /// The modal argument is not read. _form holds the open form only while Show runs, so Close and
    /// Dispose can shut it.
    /// </summary>
    [Flags]
    public enum TaskDialogCommonButtons
    {
        OK = 1,
        Close = 32
    }

    public enum TaskDialogCommonIcon
    {
        Warning = 1
    }

    public enum TaskDialogResult
    {
        OK = 1,
        Cancel = 2,
        Close = 8,
        CustomButtonClicked = 100
    }

    /// <summary>A button of the dialog's own.</summary>
    public class C1CustomButton
    {
        public string Text { get; set; }
    }

    public class C1TaskDialog : IDisposable
    {
        private readonly List<C1CustomButton> _customButtons = new List<C1CustomButton>();
        private Form _form;

        public string WindowTitle { get; set; }

        public string Content { get; set; }

        /// <summary>Escape and the window's close box cancel the dialog when set.</summary>
        public bool AllowCancel { get; set; }

        public TaskDialogCommonButtons CommonButtons { get; set; }

        public TaskDialogCommonIcon MainCommonIcon { get; set; }

        public string CheckBoxText { get; set; }

        public bool EnableCheckBox { get; set; }

        public bool CheckedByDefault { get; set; }

        /// <summary>State of the check box when the dialog closed.</summary>
        public bool CheckBoxChecked { get; private set; }

        public List<C1CustomButton> CustomButtons
        {
            get { return _customButtons; }
        }

        public C1CustomButton ClickedCustomButton { get; private set; }

        /// <summary>Shows the dialog (modal) and returns the button chosen.</summary>
        public TaskDialogResult Show(bool modal)
        {
            TaskDialogResult result = TaskDialogResult.Cancel;
            ClickedCustomButton = null;
            using (Form form = new Form())
            {
                _form = form;
                form.Text = WindowTitle ?? string.Empty;
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterScreen;
                form.MinimizeBox = form.MaximizeBox = false;
                form.ShowInTaskbar = false;
                form.AutoSize = true;
                form.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                form.ControlBox = AllowCancel;

                FlowLayoutPanel panel = new FlowLayoutPanel();
                panel.FlowDirection = FlowDirection.TopDown;
                panel.AutoSize = true;
                panel.Padding = new Padding(12);
                form.Controls.Add(panel);

                FlowLayoutPanel top = new FlowLayoutPanel();
                top.AutoSize = true;
                top.Margin = new Padding(3, 3, 3, 12);
                if (MainCommonIcon == TaskDialogCommonIcon.Warning)
                {
                    PictureBox icon = new PictureBox();
                    icon.Image = SystemIcons.Warning.ToBitmap();
                    icon.SizeMode = PictureBoxSizeMode.AutoSize;
                    top.Controls.Add(icon);
                }
                Label content = new Label();
                content.AutoSize = true;
                content.MaximumSize = new Size(440, 0);
                content.Text = Content ?? string.Empty;
                top.Controls.Add(content);
                panel.Controls.Add(top);

                foreach (C1CustomButton custom in _customButtons)
                {
                    C1CustomButton chosen = custom;
                    Button b = new Button();
                    b.Text = custom.Text;
                    b.AutoSize = true;
                    b.MinimumSize = new Size(300, 32);
                    b.TextAlign = ContentAlignment.MiddleLeft;
                    b.Click += delegate
                    {
                        ClickedCustomButton = chosen;
                        result = TaskDialogResult.CustomButtonClicked;
                        form.Close();
                    };
                    panel.Controls.Add(b);
                }

                CheckBox check = new CheckBox();
                check.AutoSize = true;
                check.Text = CheckBoxText ?? string.Empty;
                check.Checked = CheckedByDefault;
                check.Visible = EnableCheckBox;
                panel.Controls.Add(check);

                FlowLayoutPanel buttons = new FlowLayoutPanel();
                buttons.AutoSize = true;
                buttons.Anchor = AnchorStyles.Right;
                panel.Controls.Add(buttons);
                AddCommonButton(form, buttons, TaskDialogCommonButtons.OK, "OK", TaskDialogResult.OK, r => result = r);
                AddCommonButton(form, buttons, TaskDialogCommonButtons.Close, "Close", TaskDialogResult.Close, r => result = r);

                form.KeyPreview = true;
                form.KeyDown += delegate (object s, KeyEventArgs e)
                {
                    if (e.KeyCode == Keys.Escape && AllowCancel)
                    {
                        result = TaskDialogResult.Cancel;
                        form.Close();
                    }
                };
                form.ShowDialog();
                CheckBoxChecked = check.Checked;
                _form = null;
            }
            return result;
        }

        private void AddCommonButton(Form form, FlowLayoutPanel buttons, TaskDialogCommonButtons which, string text,
            TaskDialogResult value, Action<TaskDialogResult> set)
        {
            if ((CommonButtons & which) == 0)
                return;
            Button b = new Button();
            b.Text = text;
            b.Click += delegate
            {
                set(value);
                form.Close();
            };
            buttons.Controls.Add(b);
            if (form.AcceptButton == null)
                form.AcceptButton = b;
        }

        /// <summary>Closes the dialog when it is showing.</summary>
        public void Close()
        {
            if (_form != null)
                _form.Close();
        }

        public void Dispose()
        {
            Close();
        }
    }
}
