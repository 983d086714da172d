namespace NorleRio.Orion.UI
{
    partial class OrionFormBaseWithScanner
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox scannedBarcodeTextBox;
        #region Codes for Barcode Scanner

        private bool _isBarcodeScanning = false;
        private System.Collections.Generic.List<System.Windows.Forms.Keys> _bufferedKeypadKeys = new System.Collections.Generic.List<System.Windows.Forms.Keys>();
        private System.Collections.Generic.List<byte> _bufferedKeypadBytes = new System.Collections.Generic.List<byte>();
        private System.Text.Encoding _barcodeScannerEncoding = null;

        #endregion //Codes for Barcode Scanner
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {

            this.scannedBarcodeTextBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();

            //
            // scannedBarcodeTextBox
            //
            this.scannedBarcodeTextBox.Location = new System.Drawing.Point(12, 12);
            this.scannedBarcodeTextBox.Name = "scannedBarcodeTextBox";
            this.scannedBarcodeTextBox.Size = new System.Drawing.Size(76, 21);
            this.scannedBarcodeTextBox.TabIndex = 5;
            this.scannedBarcodeTextBox.TabStop = false;
            this.scannedBarcodeTextBox.Visible = false;
            // 
            // OrionFormBaseWithScanner
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(254, 90);
            this.Controls.Add(this.scannedBarcodeTextBox);
            this.Name = "OrionFormBaseWithScanner";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
#endregion
    }
}
