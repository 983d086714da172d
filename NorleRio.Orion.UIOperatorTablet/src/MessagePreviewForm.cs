/*
 * Reads a preview index, adds one combo item for each listed bitmap file that exists, and shows
 * the selected item's bitmap zoomed in the picture box. Initialize has to run before the form is
 * shown, because it fills the list and selects the first item. Each bitmap is loaded the first
 * time its item is selected and is then kept on that item. Dispose detaches the shown image and
 * then disposes every item.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using NorleRio.Orion.UI;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UIOperatorTablet
{
    /// <summary>
    /// Shows the preview bitmaps of an extracted message: the Graphics\Preview\preview.xml index
    /// ("count", then "substrateN"/"fileN" from 1) lists one bitmap per substrate.
    /// </summary>
    public class MessagePreviewForm : OrionFormBase
    {
        private ComboBox substrateComboBox;
        private PictureBox previewPictureBox;
        private Button closeButton;

        public MessagePreviewForm()
        {
            InitializeComponent();
        }

        public void Initialize(string messageName, string previewFile)
        {
            Text = messageName;
            // The file name read from the index is appended straight to this folder to build each
            // bitmap path.
            string previewFolder = FileIOUtility.NormalizeFolderName(Path.GetDirectoryName(previewFile));
            PropertyList prop = new PropertyList();
            prop.Load(previewFile);
            // If "count" is missing it defaults to 0, so no items are added, the combo stays
            // hidden and nothing is shown. If count is 3 and file2 does not exist, two items are
            // added, carrying the numbers 1 and 3.
            int count = prop.GetIntProperty("count", 0);
            for (int i = 1; i <= count; i++)
            {
                string file = previewFolder + prop.GetProperty("file" + i, string.Empty);
                if (File.Exists(file))
                {
                    substrateComboBox.Items.Add(new MessagePreviewData(messageName, i, prop.GetProperty("substrate" + i, string.Empty), file));
                }
            }
            // The combo is shown only when there are two or more substrates to choose between.
            substrateComboBox.Visible = substrateComboBox.Items.Count > 1;
            // Moving SelectedIndex from -1 to 0 raises SelectedIndexChanged, which loads and shows
            // the first bitmap.
            if (substrateComboBox.Items.Count > 0) substrateComboBox.SelectedIndex = 0;
        }

        private void substrateComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            MessagePreviewData data = substrateComboBox.SelectedItem as MessagePreviewData;
            if (data == null) return;
            // The bitmap is read into memory so the extracted file can be deleted while it shows.
            if (data.PreviewBitmap == null) data.PreviewBitmap = new Bitmap(new MemoryStream(File.ReadAllBytes(data.PreviewBitmapFileName)));
            previewPictureBox.Image = data.PreviewBitmap;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The picture box lets go of the image before the items' Dispose runs.
                previewPictureBox.Image = null;
                foreach (object item in substrateComboBox.Items) (item as MessagePreviewData).Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.substrateComboBox = new ComboBox();
            this.previewPictureBox = new PictureBox();
            this.closeButton = new Button();
            this.SuspendLayout();
            this.substrateComboBox.Dock = DockStyle.Top;
            this.substrateComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.substrateComboBox.SelectedIndexChanged += new EventHandler(this.substrateComboBox_SelectedIndexChanged);
            this.previewPictureBox.Dock = DockStyle.Fill;
            this.previewPictureBox.BackColor = Color.White;
            this.previewPictureBox.SizeMode = PictureBoxSizeMode.Zoom;
            this.closeButton.Dock = DockStyle.Bottom;
            this.closeButton.Height = 40;
            this.closeButton.DialogResult = DialogResult.Cancel;
            this.closeButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_CLOSE");
            this.Controls.Add(this.previewPictureBox);
            this.Controls.Add(this.substrateComboBox);
            this.Controls.Add(this.closeButton);
            this.CancelButton = this.closeButton;
            this.ClientSize = new Size(800, 480);
            this.MinimizeBox = false;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
