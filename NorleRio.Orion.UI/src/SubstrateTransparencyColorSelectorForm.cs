/*
 * Lets the user pick which colour of a substrate bitmap becomes transparent, and how wide a
 * tolerance around it counts, with a live preview. The caller supplies the bitmap, colour and
 * tolerance through SetData, opens the dialog with SelectDataUI and reads the choice with GetData.
 * Clicks on the original image, the colour button and the track bar all funnel into
 * SetSelectedColorAndTollerance, which redraws a transparent copy in the preview box. The two
 * panels mirror each other's scrolling so the same region stays in view.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UI
{
    /// <summary>
    /// Selects the transparency color and tolerance of a substrate bitmap
    /// </summary>
    public partial class SubstrateTransparencyColorSelectorForm : OrionFormBase, IDataSelectorUI
    {
        //------------------------------------------------------
        //
        //  Private Members
        //
        //------------------------------------------------------
        #region Private Members

        Bitmap _originalBitmap = null;
        /// <summary>
        /// UpdatePreviewGraphic rewrites this and the tolerance from the controls on every change,
        /// so they always match the preview.
        /// </summary>
        Color _transparencyColor = Color.White;
        float _tollerance = 10f;

        #endregion //Private Members

        //------------------------------------------------------
        //
        //  Constructors
        //
        //------------------------------------------------------
        #region Constructors

        public SubstrateTransparencyColorSelectorForm()
        {
            InitializeComponent();
        }

        #endregion //Constructors

        //------------------------------------------------------
        //
        //  Private Methods
        //
        //------------------------------------------------------
        #region Private Methods
        private void InitializeUI()
        {
            originalPanel.BackColor = Host.PaintTheme.WorkspaceBackgroundColor;

            originalPictureBox.BackColor = Host.PaintTheme.WorkspaceBackgroundColor;
            originalPictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
            originalPictureBox.Image = _originalBitmap;

            // Centres the image in its panel, clamped at zero: a 200-pixel-wide image in a
            // 300-pixel panel sits at X 50, while a 400-pixel one sits at 0 rather than -50. The
            // preview reuses the point so both images line up.
            Point pt = new Point(0, 0);
            pt.X = (originalPanel.Width - originalPictureBox.Width) / 2;
            pt.Y = (originalPanel.Height - originalPictureBox.Height) / 2;
            if (pt.X < 0) pt.X = 0;
            if (pt.Y < 0) pt.Y = 0;
            originalPictureBox.Location = pt;

            previewPanel.BackColor = Host.PaintTheme.WorkspaceBackgroundColor;

            previewPictureBox.BackColor = Host.PaintTheme.WorkspaceBackgroundColor;
            previewPictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
            previewPictureBox.Location = pt;

            // Rounds the stored tolerance for the track bar, so 12.5 becomes 12 under banker's
            // rounding. A value outside the bar's 0 to 100 range makes the assignment throw.
            SetSelectedColorAndTollerance(_transparencyColor, (int)Math.Round(_tollerance, 0));
        }

        private void SetSelectedColorAndTollerance(Color color, int tollerance)
        {
            selectedColorValueLabel.Text = string.Format("R:{0}  G:{1}  B:{2}", color.R, color.G, color.B);
            // The button's back colour is the live store of the selected colour. It is set before
            // the track bar so the ValueChanged handler, which re-enters this method, reads the
            // new colour.
            selectedColorButton.BackColor = color;
            // Assigning only on a real change stops the re-entered call from setting the value
            // again, so recursion ends after one level.
            if (toleranceTrackBar.Value != tollerance)
                toleranceTrackBar.Value = tollerance;

            tolerancePercentLabel.Text = string.Format("+/- {0}%", toleranceTrackBar.Value);

            UpdatePreviewGraphic();
        }

        private void UpdatePreviewGraphic()
        {
            _transparencyColor = selectedColorButton.BackColor;
            _tollerance = (float)toleranceTrackBar.Value;
            this.Cursor = Cursors.WaitCursor;
            Image _oldImage = previewPictureBox.Image;
            Bitmap bmp = null;
            try
            {
                // Works on a clone so the original bitmap is never altered. The percentage becomes
                // a fraction, so 10 gives 0.1.
                bmp = _originalBitmap.Clone() as Bitmap;
                MonoBitmapDotMatrixHelper.MakeBitmapTransparent(bmp, _transparencyColor, _tollerance / 100);
                previewPictureBox.Image = bmp;
            }
            catch
            {
                // Any failure, including a null original bitmap, leaves the preview empty instead
                // of propagating.
                previewPictureBox.Image = null;
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
            // The old image is disposed only after the box holds its replacement, so the control
            // never paints a disposed bitmap.
            if (_oldImage != null) _oldImage.Dispose();
        }
        #endregion //Private Methods

        //------------------------------------------------------
        //
        //  Event Handlers
        //
        //------------------------------------------------------
        #region Event Handlers

        private void SubstrateTransparencyColorSelectorForm_Load(object sender, EventArgs e)
        {
            InitializeUI();
        }

        private void originalPictureBox_MouseMove(object sender, MouseEventArgs e)
        {
            // AutoSize makes the picture box match the bitmap, so mouse coordinates map one to one
            // onto bitmap pixels.
            Color color = _originalBitmap.GetPixel(e.Location.X, e.Location.Y);
            currentColorValueLabel.Text = string.Format("R:{0}  G:{1}  B:{2}", color.R, color.G, color.B);
            currentColorLabel.BackColor = color;
        }

        private void originalPictureBox_MouseClick(object sender, MouseEventArgs e)
        {
            Color color = _originalBitmap.GetPixel(e.Location.X, e.Location.Y);
            SetSelectedColorAndTollerance(color, toleranceTrackBar.Value);
        }

        private void tolleranceTrackBar_ValueChanged(object sender, EventArgs e)
        {
            SetSelectedColorAndTollerance(selectedColorButton.BackColor, toleranceTrackBar.Value);
        }

        private void originalPanel_Scroll(object sender, ScrollEventArgs e)
        {
            // Copies the new offset to the preview panel on the same axis. The comparison skips
            // the write when the panels already agree; previewPanel_Scroll does the reverse.
            if (e.ScrollOrientation == ScrollOrientation.HorizontalScroll)
            {
                if (previewPanel.HorizontalScroll.Value != e.NewValue)
                {
                    previewPanel.HorizontalScroll.Value = e.NewValue;
                }
            }
            else
            {
                if (previewPanel.VerticalScroll.Value != e.NewValue)
                {
                    previewPanel.VerticalScroll.Value = e.NewValue;
                }
            }
        }

        private void previewPanel_Scroll(object sender, ScrollEventArgs e)
        {
            if (e.ScrollOrientation == ScrollOrientation.HorizontalScroll)
            {
                if (originalPanel.HorizontalScroll.Value != e.NewValue)
                {
                    originalPanel.HorizontalScroll.Value = e.NewValue;
                }
            }
            else
            {
                if (originalPanel.VerticalScroll.Value != e.NewValue)
                {
                    originalPanel.VerticalScroll.Value = e.NewValue;
                }
            }
        }

        private void selectedColorButton_Click(object sender, EventArgs e)
        {
            // Seeds the dialog with the current colour. Cancelling it leaves the selection
            // unchanged.
            colorDialog.Color = selectedColorButton.BackColor;
            colorDialog.AnyColor = true;
            colorDialog.FullOpen = true;
            colorDialog.SolidColorOnly = false;
            if (colorDialog.ShowDialog(this) == DialogResult.OK)
            {
                SetSelectedColorAndTollerance(colorDialog.Color, toleranceTrackBar.Value);
            }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }
        #endregion //Event Handlers

        #region Public Methods

        public void SetData(object data)
        {
            // Expects bitmap, colour and float tolerance in that order, and ignores extra items.
            // Unboxing throws if slot 1 is not a Color or slot 2 is not boxed as a float (a boxed
            // int fails too).
            object[] param = data as object[];
            if (param == null || param.Length < 3)
            {
                throw new ArgumentException("Invalid argument type - data.");
            }
            _originalBitmap = param[0] as Bitmap;
            _transparencyColor = (Color)param[1];
            _tollerance = (float)param[2];
        }

        public object GetData()
        {
            // Because the fields follow the controls live, a cancelled dialog still yields the
            // last colour and tolerance tried, so check SelectDataUI's result first.
            return new object[] { _transparencyColor, _tollerance };
        }

        public bool SelectDataUI(IWin32Window parent, params object[] args)
        {
            // The args are not read. The method returns true only when OK closed the dialog.
            DialogResult result = ShowDialog(parent);
            Close();
            return result == DialogResult.OK;
        }
        #endregion //Public Methods

    }
}
