using System;
using System.Windows.Forms;
using System.Drawing;
using NorleRio.Orion.Model;
using NorleRio.Orion.Communication;

namespace NorleRio.Orion.UI
{
    /// <summary>
    /// show bitmap.
    /// </summary>
    public partial class ShowBitmapForm : OrionFormBase
    {
        #region Attributes
        private string _bmpFileName;
        private Image _bitmap = null;
        private float _bitmapZoomFactor = 1f;
        private float _zoomStep = 0.05f;

        #endregion
        #region Constructors
        /// <summary>
        /// ctor.
        /// </summary>
        protected ShowBitmapForm() : base()
        {
            InitializeComponent();
            _rememberFormLocation = true;
        }
        /// <summary>
        /// ctor.
        /// </summary>
        public ShowBitmapForm(Image bitmap) : this()
        {
            _bitmap = bitmap;
        }

        #endregion

        #region Methods
        /// <summary>
        /// Initial dialog.
        /// </summary>
        /// <param name="title"></param>
        /// <param name="bmpFileName"></param>
        public void Initialize(string title, string bmpFileName)
        {
            if (!String.IsNullOrEmpty(title))
            {
                Text = title;
            }
            _bmpFileName = bmpFileName;
        }

        #endregion

        #region Events handler

        private void ShowBitmapForm_Load(object sender, EventArgs e)
        {
            UpdateBitmap(_bitmap);
        }

        private void ShowBitmapForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                Close();
            }
        }

        private void saveBmpToolStripButton_Click(object sender, EventArgs e)
        {
            Image image = bitmapPictureBox.Image;
            if(image != null)
            {
                #region Save as *.bmp/*.jpg/*.png
                string filter = ThisUtils.GetResourceString("OPERATOR_SAVEBITMAPFILE_FILTER");
                string title = ThisUtils.GetResourceString("OPERATOR_SAVEBITMAPFILE_TITLE");
                string fileName = _bmpFileName;
                fileName = Utility.FileIOUtility.SaveAsFileDialog(this, filter, null,
                    fileName, ".bmp", title);
                if (!String.IsNullOrEmpty(fileName))
                {
                    System.Drawing.Imaging.ImageFormat imageFormat =
                        System.Drawing.Imaging.ImageFormat.Bmp;
                    if (fileName.EndsWith(".jpg",
                        StringComparison.OrdinalIgnoreCase))
                        imageFormat = System.Drawing.Imaging.ImageFormat.Jpeg;
                    else if (fileName.EndsWith(".png",
                        StringComparison.OrdinalIgnoreCase))
                        imageFormat = System.Drawing.Imaging.ImageFormat.Png;

                    Utility.FileIOUtility.SaveBitmapFile(image, fileName, imageFormat);
                }
                #endregion
            }
        }

        private void printBmpToolStripButton_Click(object sender, EventArgs e)
        {
            Image image = bitmapPictureBox.Image;
            if (image != null)
            {
                using (System.Drawing.Printing.PrintDocument doc
                    = new System.Drawing.Printing.PrintDocument())
                {
                    using (System.Windows.Forms.PrintDialog dlg =
                        new System.Windows.Forms.PrintDialog())
                    {
                        dlg.Document = doc;
                        if (dlg.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                        {
                            doc.PrintPage +=
                                new System.Drawing.Printing.PrintPageEventHandler(printBitmapFunction);
                            doc.DefaultPageSettings.Landscape = image.Width > image.Height;
                            doc.Print();
                        }
                    }
                }
            }
        }

        private void zoomInToolStripButton_Click(object sender, EventArgs e)
        {
            float zoomFactor = bitmapPanel.ZoomFactor;
            if (Math.Round(zoomFactor - (int)(zoomFactor / _zoomStep + 0.05)
                * _zoomStep, 2) >= 0.01)
                zoomFactor = (float)Math.Round(((int)(zoomFactor / _zoomStep
                    + 0.05) + 1) * _zoomStep, 2);
            else
                zoomFactor += _zoomStep;
            bitmapPanel.ZoomFactor = zoomFactor;
        }

        private void zoomFitButton_Click(object sender, EventArgs e)
        {
            bitmapPanel.ZoomFactor = CalculateAutoZoomFactor();
        }

        private void zoomOriginalToolStripButton_Click(object sender, EventArgs e)
        {
            bitmapPanel.ZoomFactor = 1;
        }

        private void zoomOutToolStripButton_Click(object sender, EventArgs e)
        {
            float zoomFactor = bitmapPanel.ZoomFactor;
            if (Math.Round(zoomFactor - (int)(zoomFactor / _zoomStep + 0.05)
                * _zoomStep, 2) >= 0.01)
                zoomFactor = (float)Math.Round((int)(zoomFactor / _zoomStep
                    + 0.05) * _zoomStep, 2);
            else
                zoomFactor -= _zoomStep;
            bitmapPanel.ZoomFactor = zoomFactor;
        }

        private void zoomToToolStripComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (sender == zoomToToolStripComboBox && zoomToToolStripComboBox.Focused
                && zoomToToolStripComboBox.SelectedItem != null)
            {
                string zoomFactorString = zoomToToolStripComboBox.SelectedItem.ToString()
                    .Replace("%", String.Empty);
                float zoomFactor = -1;
                if (Single.TryParse(zoomFactorString, out zoomFactor))
                {
                    bitmapPanel.ZoomFactor = zoomFactor / 100;
                }
                else if (bitmapPictureBox.Image != null)
                {
                    // Auto
                    bitmapPanel.ZoomFactor = CalculateAutoZoomFactor();
                }
            }
        }

        private void bitmapPanel_ClientSizeChanged(object sender, EventArgs e)
        {
            bitmapPanel_ZoomFactorChanged(sender, e);
        }

        private void bitmapPanel_ZoomFactorChanged(object sender, EventArgs e)
        {
            RepositionBitmap();
            ReloadZoomFactor(bitmapPanel.ZoomFactor);
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Print page handler.
        /// </summary>
        /// <param name="o"></param>
        /// <param name="e"></param>
        private void printBitmapFunction(object o,
            System.Drawing.Printing.PrintPageEventArgs e)
        {
            Image image = bitmapPictureBox.Image;
            if (image != null && image.Width > 0 && image.Height > 0)
            {
                System.Drawing.Rectangle dimension = e.MarginBounds;
                if ((double)image.Width / (double)image.Height
                    > (double)dimension.Width / (double)dimension.Height)
                {
                    dimension.Height = (int)((double)image.Height / (double)image.Width * dimension.Width);
                }
                else
                {
                    dimension.Width = (int)((double)image.Width / (double)image.Height * dimension.Height);
                }
                e.Graphics.DrawImage(image, dimension);
            }
        }

        /// <summary>
        /// Calculate Auto zoom factor to fit to the bitmap panel size.
        /// </summary>
        /// <returns></returns>
        private float CalculateAutoZoomFactor()
        {
            float zoomFactor = 1;
            if (bitmapPictureBox.Image != null)
            {
                float zoomFactorWidth = (float)Math.Round((float)bitmapPanel.Width
                    / (float)bitmapPictureBox.Image.Width, 3);
                while (zoomFactorWidth * bitmapPictureBox.Image.Width
                    > bitmapPanel.ClientSize.Width - 2)
                    zoomFactorWidth -= 0.001f;

                float zoomFactorHeight = (float)Math.Round((float)bitmapPanel.Height
                    / (float)bitmapPictureBox.Image.Height, 3);
                while (zoomFactorHeight * bitmapPictureBox.Image.Height
                    > bitmapPanel.ClientSize.Height - 2)
                    zoomFactorHeight -= 0.001f;

                zoomFactor = zoomFactorWidth < zoomFactorHeight ? zoomFactorWidth : zoomFactorHeight;

                if (zoomFactor < bitmapPanel.MinZoomFactor)
                    zoomFactor = bitmapPanel.MinZoomFactor;
                if (zoomFactor > bitmapPanel.MaxZoomFactor)
                    zoomFactor = bitmapPanel.MaxZoomFactor;
            }
            return zoomFactor;
        }

        /// <summary>
        /// Reload zoom factor
        /// </summary>
        /// <param name="zoomFactor"></param>
        private void ReloadZoomFactor(float zoomFactor)
        {
            // Reload zoomToToolStripComboBox
            zoomToToolStripComboBox.BeginUpdate();

            // Clear content
            zoomToToolStripComboBox.Items.Clear(); ;

            // Add Auto
            zoomToToolStripComboBox.Items.Add(ThisUtils.GetResourceString("SHOWBMP_ZOOM_AUTOFIT"));

            // Add 25% ~ 175%
            int i = 25;
            for (; i < 200; i += 25)
            {
                zoomToToolStripComboBox.Items.Add(i.ToString() + "%");
            }

            zoomToToolStripComboBox.EndUpdate();

            String zoomFactoryString = Math.Round(zoomFactor * 100, 1).ToString("0.#") + "%";
            int zoomIndex = zoomToToolStripComboBox.Items.IndexOf(zoomFactoryString);
            if (zoomIndex < 0)
            {
                zoomIndex = zoomToToolStripComboBox.Items.Add(zoomFactoryString);
            }
            zoomToToolStripComboBox.SelectedIndex = zoomIndex;
            // Auto adjust buttons availability 
            zoomOutToolStripButton.Enabled = Math.Round(bitmapPanel.ZoomFactor, 2)
                > bitmapPanel.MinZoomFactor;
            zoomInToolStripButton.Enabled = Math.Round(bitmapPanel.ZoomFactor, 2)
                < bitmapPanel.MaxZoomFactor;
            zoomOriginalToolStripButton.Enabled = !(Math.Round(bitmapPanel.ZoomFactor, 2) == 1);
        }

        /// <summary>
        /// Update bitmap into form.
        /// </summary>
        /// <param name="image"></param>
        private void UpdateBitmap(System.Drawing.Image image)
        {
            Size previousSize = Size.Empty;
            if (bitmapPictureBox.Image != null)
                previousSize = bitmapPictureBox.Image.Size;
            bitmapPictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
            bitmapPictureBox.Image = image;
            bitmapPictureBox.Visible = !(bitmapPictureBox.Image == null);

            // Auto zoom factor
            float zoomFactor = 1;
            if (image != null && (image.Size.Width > bitmapPanel.Width
                || image.Size.Height > bitmapPanel.Height))
            {
                zoomFactor = CalculateAutoZoomFactor();
            }
            bitmapPanel.ChangeZoomFactor(zoomFactor, true);
        }

        /// <summary>
        /// Resize & reposition bitmap.
        /// </summary>
        private void RepositionBitmap()
        {
            Image image = bitmapPictureBox.Image;
            // Reposition
            if (image != null)
            {
                _bitmapZoomFactor = bitmapPanel.ZoomFactor;
                int width = (int)Math.Round(image.Width * _bitmapZoomFactor, 0);
                int height = (int)Math.Round(image.Height * _bitmapZoomFactor, 0);
                if (width < 8)
                    width = 1;
                if (height < 8)
                    height = 1;
                bitmapPictureBox.Size = new Size(width + 2, height + 2);

                // Center the bitmap when it is smaller than the panel
                int locationX = 0;
                int locationY = 0;
                if (width < bitmapPanel.ClientSize.Width)
                    locationX = (bitmapPanel.ClientSize.Width - width) / 2;
                if (height < bitmapPanel.ClientSize.Height)
                    locationY = (bitmapPanel.ClientSize.Height - height) / 2;
                bitmapPictureBox.Location = new Point(locationX + bitmapPanel.AutoScrollPosition.X,
                    locationY + bitmapPanel.AutoScrollPosition.Y);
                bitmapPictureBox.BorderStyle = BorderStyle.FixedSingle;
            }
        }
        #endregion
    }
}
